/*
 * Wraps one access rule stored as an XML element, reading Role, Model and Version lazily from
 * child elements, with absent text reading as "*". Same and SameProperties test for exact
 * equality. ContainedBy scans the rules that GetUserGroupElement returns for this rule and reports
 * an earlier rule whose patterns cover this one. SetReachable hands that rule to the base class to
 * mark this rule unreachable. Modify rewrites the children in the order Not, Role, Project,
 * Repository, Model, Version and clears the caches only when text changed or an element was
 * removed.
 */
using RenmeNia.Util;
using System;
using System.Xml;

namespace RenmeNia.ApplicationFramework.UserManagement.Classes
{
    public class UserConfRule : UserConfRuleElement
    {
        /// <summary>
        /// Cached Role, where null means unread. An absent or empty Role child becomes "*", so
        /// after the first read the field stays non-null until ClearCache.
        /// </summary>
        private string _role;
        public string Role
        {
            get
            {
                if (_role == null)
                {
                    _role = this.XmlElement2String(STR_Role);
                    if (string.IsNullOrEmpty(_role))
                        _role = "*";
                }
                return _role;
            }
        }
        private string _model;
        public string Model
        {
            get
            {
                if (_model == null)
                {
                    _model = this.XmlElement2String(STR_Model);
                    if (string.IsNullOrEmpty(_model))
                        _model = "*";
                }
                return _model;
            }
        }

        /// <summary>
        /// True only when the Version child has non-empty text. Version itself falls back to "*",
        /// so this flag is what separates version rules from the others.
        /// </summary>
        private bool? _isVersion;
        public bool IsVersion { get { return _isVersion.HasValue ? _isVersion.Value : (_isVersion = !String.IsNullOrEmpty(this.XmlElement2String(STR_Version))) == true; } }

        private string _version;
        public string Version
        {
            get
            {
                if (_version == null)
                {
                    _version = this.XmlElement2String(STR_Version);
                    if (string.IsNullOrEmpty(_version))
                        _version = "*";
                }
                return _version;
            }
        }

        public UserConfRule(UserConfiguration userConf, XmlElement xmlEl) : base(userConf, xmlEl) { }

        /// <summary>
        /// Exact match: same parent node and equal properties. Name and domain are passed as null,
        /// so the base check accepts any user or group.
        /// </summary>
        public bool Same(UserConfRule rule)
        {
            return XmlParentNode == rule.XmlParentNode
                && SameProperties(rule.IsNot, rule.Role, rule.Inohost, rule.Repository, rule.Model, rule.IsVersion, rule.Version);
        }

        /// <summary>
        /// A version rule compares Version and ignores Repository, and a non-version rule compares
        /// Repository and ignores Version. IsNot, Role, Inohost and Model are always compared, with
        /// text compared case-sensitively by String.Equals, so Role "Admin" and "admin" differ.
        /// Name and domain go to the base overload, where null means any.
        /// </summary>
        public bool SameProperties(
            bool isNot, string role, string inohost, string repository, string model, bool isVersion, string version,
            string name = null, string domain = null // user
            )
        {
            return IsNot == isNot
                && IsVersion == isVersion && (IsVersion || String.Equals(Repository, repository))
                && String.Equals(Role, role) && String.Equals(Inohost, inohost) && String.Equals(Model, model) && (!IsVersion || String.Equals(Version, version))
                && SameProperties(name, domain);
        }

        /// <summary>
        /// Walks the rules in list order and returns the first one that covers this rule. Meeting a
        /// rule that Same judges equal stops the search with null, so only rules listed before that
        /// match can shadow this one. If no rule covers it, the result is null as well.
        /// </summary>
        public UserConfRule ContainedBy(UserConfiguration userConf)
        {
            foreach (var r in userConf.GetUserGroupElement(this).GetRules())
            {
                if (Same(r))
                    return null;
                if (this.ContainedBy(r))
                    return r;
            }
            return null;
        }
        /// <summary>
        /// Each field of this rule is matched against the other rule's value, which serves as the
        /// pattern. A version rule and a non-version rule never cover each other. Unlike
        /// SameProperties, Repository is checked for version rules too. IsNot is not checked, so a
        /// Not rule can be covered by a plain one and the other way round.
        /// </summary>
        internal bool ContainedBy(UserConfRule rule)
        {
            if (IsVersion != rule.IsVersion)
                return false;
            if (IsVersion && !StringUtil.MatchesPattern(Version, rule.Version))
                return false;
            if (!StringUtil.MatchesPattern(Role, rule.Role))
                return false;
            if (!StringUtil.MatchesPattern(Inohost, rule.Inohost))
                return false;
            if (!StringUtil.MatchesPattern(Repository, rule.Repository))
                return false;
            if (!StringUtil.MatchesPattern(Model, rule.Model))
                return false;
            return true;
        }
        /// <summary>
        /// A covering rule found by ContainedBy makes this rule unreachable, and none makes it
        /// reachable. The base method ignores rules whose project is invalid.
        /// </summary>
        internal void SetReachable(UserConfiguration userConf)
        {
            SetReachable(ContainedBy(userConf));
        }
        /// <summary>
        /// Each argument is tri-state: null keeps the field, a value writes it, and empty or false
        /// removes the child. Repository and version are the exception, because null removes them
        /// too. The method returns true only when text changed or an element was removed, and only
        /// then are the caches cleared.
        /// </summary>
        internal bool Modify(bool? not, string role, string project, string repository, string model, string version)
        {
            bool wasModified = false;
            // All children are fetched up front because each insertion below anchors on existing
            // siblings to keep the order Not, Role, Project, Repository, Model, Version.
            var xmlNot = XmlEl.GetXmlChildElement(STR_Not);
            var xmlRole = XmlEl.GetXmlChildElement(STR_Role);
            var xmlProject = XmlEl.GetXmlChildElement(STR_Project);
            var xmlRepository = XmlEl.GetXmlChildElement(STR_Repository);
            var xmlModel = XmlEl.GetXmlChildElement(STR_Model);
            var xmlVersion = XmlEl.GetXmlChildElement(STR_Version);
            if (not != null)
            {
                if (not.Value)
                {
                    if (xmlNot == null)
                    {
                        xmlNot = XmlDoc.CreateElement(STR_Not);
                        // Not is placed in front of the earliest of Role, Project, Repository and
                        // Model that exists, or appended when none exist.
                        var xmlInsertBefore = xmlRole ?? xmlProject ?? xmlRepository ?? xmlModel;
                        if (xmlInsertBefore != null)
                            XmlEl.InsertBefore(xmlNot, xmlInsertBefore);
                        else
                            XmlEl.AppendChild(xmlNot);
                    }
                    // A newly created element starts with empty text, so creating it always counts
                    // as a change.
                    wasModified |= !xmlNot.InnerText.Equals("1");
                    xmlNot.InnerText = "1";
                }
                else if (xmlNot != null)
                {
                    XmlEl.RemoveChild(xmlNot);
                    xmlNot = null;
                    wasModified = true;
                }
            }
            if (role != null)
            {
                if (role.Length > 0)
                {
                    if (xmlRole == null)
                    {
                        xmlRole = XmlDoc.CreateElement(STR_Role);
                        // Role follows Not; without Not it goes in front of Project, Repository or
                        // Model.
                        var xmlInsertAfter = xmlNot;
                        var xmlInsertBefore = xmlProject ?? xmlRepository ?? xmlModel;
                        if (xmlInsertAfter != null)
                            XmlEl.InsertAfter(xmlRole, xmlInsertAfter);
                        else if (xmlInsertBefore != null)
                            XmlEl.InsertBefore(xmlRole, xmlInsertBefore);
                        else
                            XmlEl.AppendChild(xmlRole);
                    }
                    wasModified |= !xmlRole.InnerText.Equals(role);
                    xmlRole.InnerText = role;
                }
                else if (xmlRole != null)
                {
                    XmlEl.RemoveChild(xmlRole);
                    xmlRole = null;
                    wasModified = true;
                }
            }
            if (project != null)
            {
                if (project.Length > 0)
                {
                    if (xmlProject == null)
                    {
                        xmlProject = XmlDoc.CreateElement(STR_Project);
                        // Project follows Role or Not, and otherwise goes in front of Repository
                        // or Model.
                        var xmlInsertAfter = xmlRole ?? xmlNot;
                        var xmlInsertBefore = xmlRepository ?? xmlModel;
                        if (xmlInsertAfter != null)
                            XmlEl.InsertAfter(xmlProject, xmlInsertAfter);
                        else if (xmlInsertBefore != null)
                            XmlEl.InsertBefore(xmlProject, xmlInsertBefore);
                        else
                            XmlEl.AppendChild(xmlProject);
                    }
                    wasModified |= !xmlProject.InnerText.Equals(project);
                    xmlProject.InnerText = project;
                }
                else if (xmlProject != null)
                {
                    XmlEl.RemoveChild(xmlProject);
                    xmlProject = null;
                    wasModified = true;
                }
            }
            if (repository != null)
            {
                if (repository.Length > 0)
                {
                    if (xmlRepository == null)
                    {
                        xmlRepository = XmlDoc.CreateElement(STR_Repository);
                        // Repository follows Project, Role or Not, and otherwise goes in front of
                        // Model.
                        var xmlInsertAfter = xmlProject ?? xmlRole ?? xmlNot;
                        var xmlInsertBefore = xmlModel;
                        if (xmlInsertAfter != null)
                            XmlEl.InsertAfter(xmlRepository, xmlInsertAfter);
                        else if (xmlInsertBefore != null)
                            XmlEl.InsertBefore(xmlRepository, xmlInsertBefore);
                        else
                            XmlEl.AppendChild(xmlRepository);
                    }
                    wasModified |= !xmlRepository.InnerText.Equals(repository);
                    xmlRepository.InnerText = repository;
                }
                else if (xmlRepository != null)
                {
                    XmlEl.RemoveChild(xmlRepository);
                    xmlRepository = null;
                    wasModified = true;
                }
            }
            else if (xmlRepository != null)
            {
                // A null repository deletes the element, unlike a null role, project or model, so
                // callers must pass the current value to keep it.
                XmlEl.RemoveChild(xmlRepository);
                xmlRepository = null;
                wasModified = true;
            }
            if (model != null)
            {
                if (model.Length > 0)
                {
                    if (xmlModel == null)
                    {
                        xmlModel = XmlDoc.CreateElement(STR_Model);
                        // Model follows the last existing field among Repository, Project, Role
                        // and Not, or is appended.
                        var xmlInsertAfter = xmlRepository ?? xmlProject ?? xmlRole ?? xmlNot;
                        if (xmlInsertAfter != null)
                            XmlEl.InsertAfter(xmlModel, xmlInsertAfter);
                        else
                            XmlEl.AppendChild(xmlModel);
                    }
                    wasModified |= !xmlModel.InnerText.Equals(model);
                    xmlModel.InnerText = model;
                }
                else if (xmlModel != null)
                {
                    XmlEl.RemoveChild(xmlModel);
                    xmlModel = null;
                    wasModified = true;
                }
            }
            if (version != null)
            {
                if (version.Length > 0)
                {
                    if (xmlVersion == null)
                    {
                        xmlVersion = XmlDoc.CreateElement(STR_Version);
                        // Version goes after the last existing field among Model, Repository,
                        // Project, Role and Not.
                        var xmlInsertAfter = xmlModel ?? xmlRepository ?? xmlProject ?? xmlRole ?? xmlNot;
                        if (xmlInsertAfter != null)
                            XmlEl.InsertAfter(xmlVersion, xmlInsertAfter);
                        else
                            XmlEl.AppendChild(xmlVersion);
                    }
                    wasModified |= !xmlVersion.InnerText.Equals(version);
                    xmlVersion.InnerText = version;
                }
                else if (xmlVersion != null)
                {
                    XmlEl.RemoveChild(xmlVersion);
                    wasModified = true;
                }
            }
            else if (xmlVersion != null)
            {
                // A null version also removes the element, which turns the rule into a non-version
                // rule.
                XmlEl.RemoveChild(xmlVersion);
                wasModified = true;
            }
            if (wasModified)
                ClearCache();

            return wasModified;
        }
        /// <summary>
        /// Resets the base caches and then this class's fields, so every lazy property re-reads the
        /// XML.
        /// </summary>
        internal void ClearCache()
        {
            base.ClearCache();
            _role = null;
            _model = null;
            _isVersion = null;
            _version = null;
        }
        /// <summary>
        /// Diagnostic text built from the effective values, with "*" shown for missing fields.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("IsNot=" + IsNot.ToString());
            sb.Append(" Role=" + Role);
            sb.Append(" Inohost=" + Inohost);
            sb.Append(" Repository=" + Repository);
            sb.Append(" Model=" + Model);
            sb.Append(" IsVersion=" + IsVersion.ToString());
            sb.Append(" Version=" + Version);
            return sb.ToString();
        }
    }
}
