/*
 * Wraps a role XML element whose Name child is read once and cached. Roles sort by that name
 * through CompareTo, which casts its argument and therefore throws InvalidCastException for
 * anything but a UserConfRole. Modify requires an existing Name child, overwrites its text, and
 * clears the cache only when the text changed.
 */
using RenmeNia.Util;
using System;
using System.Xml;

namespace RenmeNia.ApplicationFramework.UserManagement.Classes
{
    public class UserConfRole : UserConfXmlElement, IComparable

    {
        private string _Name;
        public string Name { get { return _Name ?? (_Name = this.XmlElement2String(STR_Name)); } }

        public int CompareTo(object obj)
        {
            UserConfRole role = (UserConfRole)obj;
            return Name.CompareTo(role.Name);
        }

        public UserConfRole(UserConfiguration userConf, XmlElement xmlEl) : base(userConf, xmlEl) { }

        internal bool Modify(string name)
        {
            var xmlName = XmlHelper.GetXmlChildElement(XmlEl, STR_Name);
            var wasModified = !xmlName.InnerText.Equals(name);
            xmlName.InnerText = name;
            if (wasModified)
                ClearCache();
            return wasModified;
        }
        internal void ClearCache()
        {
            _Name = null;
        }
        public override string ToString()
        {
            return Name;
        }
    }
}
