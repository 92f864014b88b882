/*
 * Base for user-configuration objects that wrap one XmlElement. It supplies the element and child
 * names used in that XML; navigation to the owning document, its UserConfig users and groups, and
 * this element's rule children; and helpers that read a child's text as a string or a flag. Every
 * instance also gets a sequence number from a shared static counter.
 */
using System;
using RenmeNia.Util;
using System.Xml;
using System.Collections.Generic;

namespace RenmeNia.ApplicationFramework.UserManagement.Classes
{
    public class UserConfXmlElement : UserConfGridElement
    {
        /// <summary>
        /// Element names and fixed values of the user configuration XML; STR_1 is the true value
        /// for flags, and STR_STAR is the default for a missing Model.
        /// </summary>
        internal const string STR_Not = "Not";
        internal const string STR_Project = "Project";
        internal const string STR_Repository = "Repository";
        internal const string STR_Model = "Model";
        internal const string STR_Name = "Name";
        internal const string STR_Domain = "Domain";
        internal const string STR_Auto = "Auto";
        internal const string STR_UserRight = "UserRight";
        internal const string STR_EnvironmentRight = "EnvironmentRight";
        internal const string STR_User = "User";
        internal const string STR_Group = "Group";
        internal const string STR_Member = "Member";
        internal const string STR_Id = "Id";
        internal const string STR_DisplayName = "DisplayName";
        internal const string STR_Email = "Email";
        internal const string STR_NotifyLanguage = "NotifyLanguage";
        internal const string STR_Role = "Role";
        internal const string STR_Rule = "Rule";
        internal const string STR_RepAdminRule = "RepAdminRule";
        internal const string STR_MdlAdminRule = "MdlAdminRule";
        internal const string STR_VersAdminRule = "VersAdminRule";
        internal const string STR_UserConfig = "UserConfig";
        internal const string STR_1 = "1";
        internal const string STR_STAR = "*";
        internal const string STR_Api = "API";
        internal const string STR_Version = "Version";

        /// <summary>
        /// Set only in the constructor; XmlDoc and XmlParentNode are derived from it on every
        /// access and are not cached.
        /// </summary>
        internal XmlElement XmlEl
        {
            get;
        }

        internal XmlDocument XmlDoc
        {
            get
            {
                return XmlEl.OwnerDocument;
            }
        }

        internal XmlNode XmlParentNode
        {
            get
            {
                return XmlEl.ParentNode;
            }
        }

        internal List<XmlElement> XmlUsers
        {
            get
            {
                // Users and groups are looked up under the document's UserConfig element, not
                // under this element, so the result is the same for every wrapper of one document.
                return XmlHelper.GetXmlChildElements(XmlHelper.GetXmlElement(XmlDoc, STR_UserConfig), STR_User);
            }
        }

        internal List<XmlElement> XmlGroups
        {
            get
            {
                return XmlHelper.GetXmlChildElements(XmlHelper.GetXmlElement(XmlDoc, STR_UserConfig), STR_Group);
            }
        }

        internal List<XmlElement> XmlRules
        {
            get
            {
                return XmlHelper.GetXmlChildElements(XmlEl, STR_Rule);
            }
        }

        internal List<XmlElement> XmlAdminRules
        {
            get
            {
                return XmlHelper.GetXmlChildElements(XmlEl, STR_RepAdminRule);
            }
        }

        internal List<XmlElement> XmlMdlAdminRules
        {
            get
            {
                return XmlHelper.GetXmlChildElements(XmlEl, STR_MdlAdminRule);
            }
        }

        internal List<XmlElement> XmlVersAdminRules
        {
            get
            {
                return XmlHelper.GetXmlChildElements(XmlEl, STR_VersAdminRule);
            }
        }

        public UserConfiguration UserConf
        {
            get; set;
        }

        /// <summary>
        /// Shared counter across all instances: each constructor takes its current value as No and
        /// increments it, so with the default start of 0, instances are numbered 0, 1, 2 in
        /// creation order. Setting Number changes where the numbering continues.
        /// </summary>
        public static long Number
        {
            get; set;
        }

        public long No
        {
            get; set;
        }

        protected UserConfXmlElement(UserConfiguration userConf, XmlElement xmlEl)
        {
            long no = Number++;
            No = no;
            UserConf = userConf;
            XmlEl = xmlEl;
        }

        protected string XmlElement2String(string elName)
        {
            return XmlElement2String(XmlHelper.GetXmlChildElement(XmlEl, elName));
        }

        protected static string XmlElement2String(XmlNode el)
        {
            // A missing child reads as String.Empty rather than null, so callers can test it with
            // IsNullOrEmpty.
            if (el == null)
            {
                return String.Empty;
            }
            return el.InnerText;
        }

        protected bool XmlElement2Bool(string elName)
        {
            return XmlElement2Bool(XmlHelper.GetXmlChildElement(XmlEl, elName));
        }

        protected static bool XmlElement2Bool(XmlNode el)
        {
            // A flag is true only when the child exists and its text is exactly "1"; "true", " 1"
            // or a missing element all read as false.
            return el != null && el.InnerText == STR_1;
        }

    }
}
