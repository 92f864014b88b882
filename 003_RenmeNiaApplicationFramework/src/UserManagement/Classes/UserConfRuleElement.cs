/*
 * Base class for rule elements. It lazily reads and caches the shared fields of a rule (the Not
 * flag, the project inohost and the repository) and of its parent user or group element (name,
 * display name, domain and e-mail). It also holds display state: a reachability flag, its tooltip
 * and image, and a user or group icon. Reachability starts from whether UserConf considers the
 * project inohost valid. It is later updated through SetReachable with the covering rule that the
 * concrete subclass's ContainedBy finds.
 */
using RenmeNia.API.client;
using RenmeNia.IconLibrary;
using RenmeNia.Nls;
using RenmeNia.Util;
using System;
using System.Text;
using System.Windows.Media.Imaging;
using System.Xml;

namespace RenmeNia.ApplicationFramework.UserManagement.Classes
{
    public class UserConfRuleElement : UserConfXmlElement
    {
        #region Public
        #region ReachableProperties
        public bool IsReachable { get; internal set; }
        public string ReachableToolTip { get; internal set; }
        /// <summary>
        /// Null while the rule is reachable. An invalid project shows the placeholder image, and
        /// any other unreachable rule shows the warning image. A new BitmapImage is created on each
        /// read.
        /// </summary>
        public BitmapImage ReachableSymbol
        {
            get
            {
                if (IsReachable)
                    return null;
                if (!IsValidProject)
                    return new BitmapImage(new Uri("pack://application:,,,/RenmeNia.ApplicationFramework;component/Images/IsPlaceholder.png"));
                return new BitmapImage(new Uri("pack://application:,,,/RenmeNia.ApplicationFramework;component/Images/Warning_16.png"));
            }
        }

        /// <summary>
        /// Dispatches on the runtime type to the subclass's own ContainedBy(UserConfiguration). Any
        /// other type gets null and is treated as not covered.
        /// </summary>
        public UserConfRuleElement ContainedBy(UserConfiguration userConf)
        {
            if (this is UserConfRule)
                return ((UserConfRule)this).ContainedBy(userConf);
            if (this is UserConfAdminRule)
                return ((UserConfAdminRule)this).ContainedBy(userConf);
            if (this is UserConfMdlAdminRule)
                return ((UserConfMdlAdminRule)this).ContainedBy(userConf);
            if (this is UserConfVersAdminRule)
                return ((UserConfVersAdminRule)this).ContainedBy(userConf);
            return null;
        }


        /// <summary>
        /// Set only through SetInheritedGroup; a rule with a non-null group counts as inherited.
        /// </summary>
        public UserConfGroup InheritedGroup { get; private set; }
        public bool IsInherited { get { return InheritedGroup != null; } }
        #endregion


        /// <summary>
        /// Cached Not flag: the getter calls XmlElement2Bool once and keeps the result until
        /// ClearCache.
        /// </summary>
        private bool? _IsNot;
        public bool IsNot
        {
            get
            {
                bool isNot = _IsNot ?? false;
                if (_IsNot == null)
                {
                    isNot = this.XmlElement2Bool(STR_Not);
                    _IsNot = isNot;
                }
                return isNot;
            }
        }

        /// <summary>
        /// Derived from the parent element's name; with no parent the comparison yields false.
        /// IsGroupRule below works the same way.
        /// </summary>
        private bool? _IsUserRule;
        public bool IsUserRule
        {
            get
            {
                if (_IsUserRule == null)
                    _IsUserRule = XmlParentNode?.Name == STR_User;
                return _IsUserRule.Value;
            }
        }
        private bool? _IsGroupRule;
        public bool IsGroupRule
        {
            get
            {
                if (_IsGroupRule == null)
                    _IsGroupRule = XmlParentNode?.Name == STR_Group;
                return _IsGroupRule.Value;
            }
        }

        /// <summary>
        /// Project inohost taken from the Project child. An absent or empty child becomes "*",
        /// which ProjectToolTip treats as a pattern.
        /// </summary>
        private string _Inohost;
        public string Inohost
        {
            get
            {
                if (_Inohost == null)
                {
                    _Inohost = this.XmlElement2String(STR_Project);
                    if (string.IsNullOrEmpty(_Inohost))
                        _Inohost = "*";
                }
                return _Inohost;
            }
        }
        private string _ProjectName;
        public string ProjectName { get { return (_ProjectName ?? (_ProjectName = UserConf.ProjectInohost2Name(Inohost))); } }
        public string ProjectDisplayName { get { return ProjectName; } }
        /// <summary>
        /// For a pattern, lists each known project whose inohost matches it, one "name (value)" per
        /// line, with the trailing line break trimmed; it returns null when nothing matches. A
        /// concrete valid inohost gives "name (inohost)", and an unknown one gives the raw inohost.
        /// </summary>
        public string ProjectToolTip
        {
            get
            {
                if (Inohost.Contains("*"))
                {
                    var sb = new StringBuilder();
                    foreach (var item in UserConf.ProjectNameInohostDict)
                    {
                        if (StringUtil.MatchesPattern(item.Value.InoHostStr, Inohost, true))
                            sb.AppendLine(item.Key + $" ({item.Value})");
                    }
                    if (sb.Length == 0)
                        return null;
                    return sb.ToString().TrimEnd('\n', '\r');
                }
                if (UserConf.IsProjectValidInohost(Inohost))
                    return ProjectName + $" ({Inohost})";
                return Inohost;
            }
        }

        private string _Repository;
        public string Repository
        {
            get
            {
                if (_Repository == null)
                {
                    _Repository = this.XmlElement2String(STR_Repository);
                    if (string.IsNullOrEmpty(_Repository))
                        _Repository = "*";
                }
                return _Repository;
            }
        }

        /// <summary>
        /// Name, Domain and EMail come from the parent user or group element, not from the rule
        /// itself, and a missing child yields an empty string. XmlParentNode is dereferenced
        /// directly, so these require a parent.
        /// </summary>
        private string _Name;
        public string Name
        {
            get
            {
                if (_Name == null)
                {
                    var xmlEl = XmlParentNode.GetXmlChildElement(STR_Name);
                    _Name = xmlEl != null ? xmlEl.InnerText : String.Empty;
                }
                return _Name;
            }
        }
        /// <summary>
        /// Only user rules load a display name; for other rules it stays null.
        /// </summary>
        private string _DisplayName;
        public string DisplayName
        {
            get
            {
                if (IsUserRule && _DisplayName == null)
                {
                    var xmlEl = XmlParentNode.GetXmlChildElement(STR_DisplayName);
                    _DisplayName = xmlEl != null ? xmlEl.InnerText : String.Empty;
                }
                return _DisplayName;
            }
        }
        private string _Domain;
        public string Domain
        {
            get
            {
                if (_Domain == null)
                {
                    var xmlEl = XmlParentNode.GetXmlChildElement(STR_Domain);
                    _Domain = xmlEl != null ? xmlEl.InnerText : String.Empty;
                }
                return _Domain;
            }
        }
        public string DomainUserName
        {
            get
            {
                if (!String.IsNullOrEmpty(Domain))
                    return Domain + "\\" + Name;
                return Name;
            }
        }
        private string _EMail;
        public string EMail
        {
            get
            {
                if (_EMail == null)
                {
                    var xmlEl = XmlParentNode.GetXmlChildElement(STR_Email);
                    _EMail = xmlEl != null ? xmlEl.InnerText : String.Empty;
                }
                return _EMail;
            }
        }

        public BitmapImage UserGroupSymbol
        {
            get
            {
                if (IsUserRule)
                    return IconLoader.Instance.GetBitmap("user");
                if (IsGroupRule)
                    return IconLoader.Instance.GetBitmap("group");
                return null;
            }
        }
        /// <summary>
        /// Prefixing the parent element's name keeps users and groups apart before entries are
        /// ordered by name.
        /// </summary>
        public string UserGroupSortPropertyName { get { return (XmlParentNode != null ? XmlParentNode.Name : String.Empty) + Name; } }
        #endregion
        #region Private
        bool IsValidProject { get { return UserConf.IsProjectValidInohost(Inohost); } }
        #endregion

        /// <summary>
        /// Initial reachability depends only on whether the project is valid; SetReachable refines
        /// it later for valid projects.
        /// </summary>
        public UserConfRuleElement(UserConfiguration userConf, XmlElement xmlEl) : base(userConf, xmlEl)
        {
            if (!IsValidProject)
            {
                IsReachable = false;
                ReachableToolTip = NlsDlg.UserConfig_ProjectNotExistsTT;
            }
            else
            {
                IsReachable = true;
                ReachableToolTip = NlsDlg.UserConfig_ReachableTT;
            }
        }

        /// <summary>
        /// A null argument matches anything; otherwise names and domains compare ordinally,
        /// ignoring case.
        /// </summary>
        public bool SameProperties(string name, string domain)
        {
            return (name == null || String.Equals(Name, name, StringComparison.OrdinalIgnoreCase))
                && (domain == null || String.Equals(Domain, domain, StringComparison.OrdinalIgnoreCase));
        }

        internal void SetInheritedGroup(UserConfGroup group = null)
        {
            InheritedGroup = group;
        }
        /// <summary>
        /// Rules with an invalid project are left untouched, so their project-missing tooltip
        /// stays. Otherwise a non-null covering rule makes this one unreachable, and null makes it
        /// reachable.
        /// </summary>
        internal void SetReachable(UserConfRuleElement containedBy)
        {
            if (!IsValidProject)
                return;
            if (containedBy != null)
            {
                IsReachable = false;
                ReachableToolTip = NlsDlg.UserConfig_UnReachableTT;
            }
            else
            {
                IsReachable = true;
                ReachableToolTip = NlsDlg.UserConfig_ReachableTT;
            }
        }

        /// <summary>
        /// Subclasses call this from their own ClearCache after Modify, so the next property reads
        /// re-parse the XML.
        /// </summary>
        protected void ClearCache()
        {
            _IsNot = null;
            _IsUserRule = null;
            _IsGroupRule = null;
            _Inohost = null;
            _ProjectName = null;
            _Repository = null;
            _Name = null;
            _Domain = null;
        }


        /// <summary>
        /// Diagnostic text of the shared fields, showing their "*" defaults.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("IsNot=" + IsNot.ToString());
            sb.Append(" Inohost=" + Inohost);
            sb.Append(" Repository=" + Repository);
            return sb.ToString();
        }
    }
}
