/*
 * Holds a name string together with an MEAttachment; the two-argument constructor sets both, and
 * they are read through getName and getAttachment or the virtual Name and Attachment properties,
 * which call those methods.
 */
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2model;
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.Attachments
{
    public class FileAttachmentInfo
    {
        protected string _Name;
        protected MEAttachment _Attachment;
        public string getName()
        {
            return _Name;
        }

        public MEAttachment getAttachment()
        {
            return _Attachment;
        }
        /// <summary>
        /// Leaves both fields null, so Name and Attachment return null until a subclass assigns the
        /// protected fields.
        /// </summary>
        public FileAttachmentInfo()
        {
        }
        public FileAttachmentInfo(string name, MEAttachment attachment)
        {
            this._Name = name;
            this._Attachment = attachment;
        }
        public virtual string Name { 
            get
            {
                return getName();
            }
        }
        public virtual MEAttachment Attachment
        {
            get
            {
                return getAttachment();
            }
        }
    }
}
