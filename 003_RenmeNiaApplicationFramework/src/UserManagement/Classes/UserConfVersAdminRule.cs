/*
 * A version-admin rule backed by one XML element whose optional Not, Project and Model children
 * hold its values. Model is read lazily and cached. Modify edits those children in place and
 * clears the cache when anything changed. ContainedBy finds an earlier rule of the same group that
 * already covers this one, and SetReachable passes that result on.
 */
using System;
using RenmeNia.Util;
using System.Xml;
using System.Text;

namespace RenmeNia.ApplicationFramework.UserManagement.Classes
{
    public class UserConfVersAdminRule : UserConfRuleElement
    {
        private string _Model;

        public string Model
        {
            get
            {
                // Read once and cached; a missing or empty Model element yields "*", so Model is
                // never empty. ClearCache resets the cache.
                if (_Model == null)
                {
                    _Model = XmlElement2String(STR_Model);
                    if (String.IsNullOrEmpty(_Model))
                    {
                        _Model = STR_STAR;
                    }
                }
                return _Model;
            }
        }

        public UserConfVersAdminRule(UserConfiguration userConf, XmlElement xmlEl)
            : base(userConf, xmlEl)
        { }

        public bool Same(UserConfVersAdminRule rule)
        {
            // Equal only when both rules sit under the same XML parent node and Not, host and
            // model match, with no name or domain passed to the base comparison.
            return XmlParentNode == rule.XmlParentNode
                && SameProperties(rule.IsNot, rule.Inohost, rule.Model);
        }

        public bool SameProperties(bool isNot, string project, string model, string name = null, string domain = null)
        {
            return IsNot == isNot
                && String.Equals(Inohost, project)
                && String.Equals(Model, model)
                && SameProperties(name, domain);
        }

        public UserConfVersAdminRule ContainedBy(UserConfiguration userConf)
        {
            // Walks the group's rules in order and stops at the first one that Same matches, so
            // only rules listed before this one can contain it; the first of those that contains
            // it is returned, otherwise null.
            foreach (UserConfVersAdminRule otherRule in userConf.GetUserGroupElement(this).GetVersAdminRules())
            {
                if (Same(otherRule))
                {
                    break;
                }
                if (ContainedBy(otherRule))
                {
                    return otherRule;
                }
            }
            return null;
        }

        internal bool ContainedBy(UserConfVersAdminRule rule)
        {
            // Checks Inohost and Model with StringUtil.MatchesPattern against the other rule's
            // values; both must match.
            return StringUtil.MatchesPattern(Inohost, rule.Inohost, false)
                && StringUtil.MatchesPattern(Model, rule.Model, false);
        }

        internal void SetReachable(UserConfiguration userConf)
        {
            SetReachable(ContainedBy(userConf));
        }

        /// <summary>
        /// A null argument leaves that part untouched, an empty string removes its element, and any
        /// other value creates the element if needed and sets its text. Children are kept in the
        /// order Not, Project, Model. Example: Modify(null, "", "M") on a rule with only Project
        /// "P" removes Project, appends Model with text "M" and returns true.
        /// </summary>
        internal bool Modify(bool? not, string project, string model)
        {
            bool changed = false;
            XmlNode xmlNot = XmlHelper.GetXmlChildElement(XmlEl, STR_Not);
            XmlNode xmlProject = XmlHelper.GetXmlChildElement(XmlEl, STR_Project);
            XmlNode xmlModel = XmlHelper.GetXmlChildElement(XmlEl, STR_Model);

            if (not != null)
            {
                // Not is stored as the text "1" when true and removed when false, matching
                // XmlElement2Bool.
                if ((bool)not)
                {
                    if (xmlNot == null)
                    {
                        xmlNot = XmlDoc.CreateElement(STR_Not);
                        XmlNode next = xmlProject ?? xmlModel;
                        if (next != null)
                        {
                            XmlEl.InsertBefore(xmlNot, next);
                        }
                        else
                        {
                            XmlEl.AppendChild(xmlNot);
                        }
                    }
                    // changed is computed before the text is overwritten, so it becomes true only
                    // when the text actually differs.
                    changed |= !xmlNot.InnerText.Equals(STR_1);
                    xmlNot.InnerText = STR_1;
                }
                else if (xmlNot != null)
                {
                    XmlEl.RemoveChild(xmlNot);
                    xmlNot = null;
                    changed = true;
                }
            }

            if (project != null)
            {
                if (project.Length > 0)
                {
                    if (xmlProject == null)
                    {
                        xmlProject = XmlDoc.CreateElement(STR_Project);
                        XmlNode prev = xmlNot;
                        XmlNode next = xmlModel;
                        if (prev != null)
                        {
                            XmlEl.InsertAfter(xmlProject, prev);
                        }
                        else if (next != null)
                        {
                            XmlEl.InsertBefore(xmlProject, next);
                        }
                        else
                        {
                            XmlEl.AppendChild(xmlProject);
                        }
                    }
                    changed |= !xmlProject.InnerText.Equals(project);
                    xmlProject.InnerText = project;
                }
                else if (xmlProject != null)
                {
                    XmlEl.RemoveChild(xmlProject);
                    xmlProject = null;
                    changed = true;
                }
            }

            if (model != null)
            {
                if (model.Length > 0)
                {
                    if (xmlModel == null)
                    {
                        xmlModel = XmlDoc.CreateElement(STR_Model);
                        XmlNode prev = xmlProject ?? xmlNot;
                        if (prev != null)
                        {
                            XmlEl.InsertAfter(xmlModel, prev);
                        }
                        else
                        {
                            XmlEl.AppendChild(xmlModel);
                        }
                    }
                    changed |= !xmlModel.InnerText.Equals(model);
                    xmlModel.InnerText = model;
                }
                else if (xmlModel != null)
                {
                    XmlEl.RemoveChild(xmlModel);
                    changed = true;
                }
            }

            if (changed)
            {
                // Drops the cached Model so it is read again from the edited XML.
                ClearCache();
            }

            return changed;
        }

        /// <summary>
        /// Hides the base ClearCache rather than overriding it, so the Model cache is reset only
        /// when the call is made through this type.
        /// </summary>
        internal new void ClearCache()
        {
            base.ClearCache();
            _Model = null;
        }

        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            // Example output: "IsNot=False Inohost=h Repository=r Model=*".
            strBuilder.Append("IsNot=" + IsNot.ToString());
            strBuilder.Append(" Inohost=" + Inohost);
            strBuilder.Append(" Repository=" + Repository);
            strBuilder.Append(" Model=" + Model);
            return strBuilder.ToString();
        }
    }
}
