/*
 * Orders config commands by LabelTitle, then by IsModel, with false before true.
 */
using System;

namespace RenmeNia.Util.Public
{
    public class ConfigCommand : ExtCommand, IComparable
    {
        public bool IsModel { get; set; } = false;

        public int CompareTo(object obj)
        {
            var obj1 = (ConfigCommand)obj;

            // The cast throws for an argument that is not a ConfigCommand; a null argument fails
            // at obj1.LabelTitle.
            if (!string.Equals(LabelTitle, obj1.LabelTitle))
            {
                return LabelTitle.CompareTo(obj1.LabelTitle);
            }

            return IsModel.CompareTo(obj1.IsModel);
        }
    }
}
