/*
 * Wraps one model-administration rule stored as an XML element and exposes its fields as lazily
 * cached properties, with absent text fields reading as "*". Same and SameProperties test for
 * exact equality. ContainedBy scans the rules that userConf.GetUserGroupElement returns for this
 * rule and reports an earlier one whose patterns cover it. SetReachable passes that result to the
 * base class, which marks a covered rule unreachable. Modify rewrites the child elements in the
 * fixed order Not, Api, Project, Repository, Model, Version, and clears the caches only when
 * something changed, so later property reads see the new XML.
 */
using RenmeNia.Util;
using System;
using System.Xml;

namespace RenmeNia.ApplicationFramework.UserManagement.Classes
{
    public class UserConfMdlAdminRule : UserConfRuleElement
    {
        /// <summary>
        /// Cached Model text, where null means not yet read, so ClearCache forces a re-read. An
        /// absent or empty Model child is stored as "*", so after the first read the field is not
        /// null until the next ClearCache.
        /// </summary>
        private string _Model;
        public string Model
        {
            get
            {
                if (_Model == null)
                {
                    _Model = this.XmlElement2String(STR_Model);
                    if (string.IsNullOrEmpty(_Model))
                        _Model = "*";
                }
                return _Model;
            }
        }

        /// <summary>
        /// Null until first read. It becomes true when the Version child has non-empty text.
        /// Version itself falls back to "*", so this flag is what separates a version rule from one
        /// without a version.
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

        /// <summary>
        /// Cached result of XmlElement2Bool on the Api child; ClearCache resets it.
        /// </summary>
        private bool? _IsApi;
        public bool IsApi { get { return _IsApi.HasValue ? _IsApi.Value : (_IsApi = this.XmlElement2Bool(STR_Api)).Value; } }

        public UserConfMdlAdminRule(UserConfiguration userConf, XmlElement xmlEl) : base(userConf, xmlEl) { }

        /// <summary>
        /// Equal only when both rules sit under the same parent node and SameProperties agrees.
        /// Name and domain are left null, so the base check accepts any user or group.
        /// </summary>
        public bool Same(UserConfMdlAdminRule rule)
        {
            return XmlParentNode == rule.XmlParentNode
                && SameProperties(
                    rule.IsNot, rule.Inohost, rule.Repository, rule.Model, rule.IsVersion, rule.Version, rule.IsApi // MdlAdmin
                    );
        }

        /// <summary>
        /// Which location field counts depends on the kind of rule: a version rule compares Version
        /// and ignores Repository, and a non-version rule compares Repository and ignores Version.
        /// IsNot, IsApi, Inohost and Model are always compared, with text compared case-sensitively
        /// by String.Equals. Name and domain go to the base overload, where null means any.
        /// Example: two version rules with Version "2" but Repository "A" and "B" still count as
        /// the same.
        /// </summary>
        public bool SameProperties(
            // MdlAdmin 
            bool isNot, string project, string repository, string model, bool isVersion, string version,
            bool isApi,
            // ---
            string name = null, string domain = null
            ) // user
        {
            return IsNot == isNot
                && IsVersion == isVersion && (IsVersion || String.Equals(Repository, repository))
                && IsApi == isApi
                && String.Equals(Inohost, project) && String.Equals(Model, model) && (!IsVersion || String.Equals(Version, version))
                && SameProperties(name, domain);
        }
        /// <summary>
        /// Walks the rule list in order and returns the first rule that covers this one. Reaching a
        /// rule that Same judges equal ends the search with null, so only rules listed before that
        /// match can shadow this rule. If no rule covers it, null is returned as well.
        /// </summary>
        public UserConfMdlAdminRule ContainedBy(UserConfiguration userConf)
        {
            foreach (var r in userConf.GetUserGroupElement(this).GetMdlAdminRules())
            {
                if (Same(r))
                    return null;
                if (this.ContainedBy(r))
                    return r;
            }
            return null;
        }
        /// <summary>
        /// Coverage test: each relevant field of this rule must match the other rule's value, which
        /// StringUtil.MatchesPattern uses as the pattern. A version rule and a non-version rule
        /// never cover each other. IsNot and IsApi are not consulted here, so a rule can be covered
        /// by one with the opposite Not or Api flag.
        /// </summary>
        internal bool ContainedBy(UserConfMdlAdminRule rule)
        {
            if (IsVersion != rule.IsVersion)
                return false;
            if (IsVersion && !RenmeNia.Util.StringUtil.MatchesPattern(this.Version, rule.Version))
                return false;
            if (!IsVersion && !RenmeNia.Util.StringUtil.MatchesPattern(Repository, rule.Repository))
                return false;
            if (!RenmeNia.Util.StringUtil.MatchesPattern(this.Inohost, rule.Inohost))
                return false;
            if (!RenmeNia.Util.StringUtil.MatchesPattern(this.Model, rule.Model))
                return false;
            return true;
        }
        /// <summary>
        /// Marks this rule unreachable when ContainedBy finds a covering rule, and reachable
        /// otherwise. The base method leaves rules with an invalid project untouched.
        /// </summary>
        internal void SetReachable(UserConfiguration userConf)
        {
            SetReachable(ContainedBy(userConf));
        }

        /// <summary>
        /// Each nullable argument is tri-state: null leaves that field as it is, a value writes it,
        /// and an empty string or false removes the child element. Repository and version differ,
        /// because null removes their elements too. The method returns true only when text changed
        /// or an element was removed. For example, passing model "Pump" when the Model child
        /// already holds "Pump" changes nothing and keeps the caches.
        /// </summary>
        internal bool Modify(bool? not, string project, string repository, string model, string version, bool? isApi)
        {
            bool wasModified = false;
            // All children are looked up first because the insertion code below uses whichever
            // siblings exist as anchors, which keeps the order Not, Api, Project, Repository,
            // Model, Version.
            var xmlNot = XmlEl.GetXmlChildElement(STR_Not);
            var xmlApi = XmlEl.GetXmlChildElement(STR_Api);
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
                        // Not belongs at the front, so it goes before the earliest of Api,
                        // Project, Repository and Model that exists; with none of them present it
                        // is appended.
                        var xmlInsertBefore = xmlApi ?? xmlProject ?? xmlRepository ?? xmlModel;
                        if (xmlInsertBefore != null)
                            XmlEl.InsertBefore(xmlNot, xmlInsertBefore);
                        else
                            XmlEl.AppendChild(xmlNot);
                    }
                    // A freshly created element has empty text, so creating it always counts as a
                    // modification.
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
            if (isApi != null)
            {
                if (isApi.Value)
                {
                    if (xmlApi == null)
                    {
                        xmlApi = XmlDoc.CreateElement(STR_Api);
                        // Api is placed in front of Project, Repository or Model if one exists;
                        // failing those it follows Not, and otherwise it is appended.
                        var xmlInsertBefore = xmlProject ?? xmlRepository ?? xmlModel;
                        var xmlInsertAfter = xmlNot;
                        if (xmlInsertBefore != null)
                            XmlEl.InsertBefore(xmlApi, xmlInsertBefore);
                        else if (xmlInsertAfter != null)
                            XmlEl.InsertAfter(xmlApi, xmlInsertAfter);
                        else
                            XmlEl.AppendChild(xmlApi);
                    }
                    wasModified |= !xmlApi.InnerText.Equals("1");
                    xmlApi.InnerText = "1";
                }
                else if (xmlApi != null)
                {
                    XmlEl.RemoveChild(xmlApi);
                    xmlApi = null;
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
                        // Project follows Api or Not when either exists, and otherwise goes in
                        // front of Repository or Model.
                        var xmlInsertAfter = xmlApi ?? xmlNot;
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
                        var xmlInsertAfter = xmlProject ?? xmlNot;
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
                // Unlike a null project or model, a null repository deletes the element, so
                // callers must pass the current repository to keep it.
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
                        var xmlInsertAfter = xmlRepository ?? xmlProject ?? xmlNot;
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
                        // Version is placed after the last existing field among Model, Repository,
                        // Project and Not, or appended when there are none.
                        var xmlInsertAfter = xmlModel ?? xmlRepository ?? xmlProject ?? xmlNot;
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
                // As with repository, a null version removes the element, which turns the rule
                // into a non-version rule.
                XmlEl.RemoveChild(xmlVersion);
                wasModified = true;
            }
            // Caches are cleared only after a real change, so unchanged rules keep their computed
            // values.
            if (wasModified)
                ClearCache();

            return wasModified;
        }
        /// <summary>
        /// Resets the base-class caches first and then this class's own, so the properties above
        /// re-read the XML on their next access.
        /// </summary>
        internal void ClearCache()
        {
            base.ClearCache();
            _Model = null;
            _IsApi = null;
            _isVersion = null;
            _version = null;
        }
        /// <summary>
        /// Diagnostic text built from the effective values, so missing fields show as "*".
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("IsNot=" + IsNot.ToString());
            sb.Append(" Inohost=" + Inohost);
            sb.Append(" Repository=" + Repository);
            sb.Append(" Model=" + Model);
            sb.Append(" IsVersion=" + IsVersion.ToString());
            sb.Append(" Version=" + Version);
            sb.Append(" IsApi=" + IsApi.ToString());
            return sb.ToString();
        }
    }
}
