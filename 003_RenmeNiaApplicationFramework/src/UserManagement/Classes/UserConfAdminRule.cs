using System.Text;
using System.Xml;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.UserManagement.Classes
{
  /// <summary>
  /// Rule setting for administrator rights of securitable elements.
  /// </summary>
  public class UserConfAdminRule : UserConfRuleElement
  {
    #region IsVersionRule

    /// <summary>
    /// Returns a flag indicating whether the current rule is a version rule.
    /// </summary>
    private bool IsVersionRule => !string.IsNullOrEmpty(Repository) && Repository[0] == '#';

    #endregion

    #region CTOR

    /// <summary>
    /// Create objekt and add to UserConfig.
    /// Do not call outside UserConfig.
    /// </summary>
    public UserConfAdminRule(UserConfiguration userConf, XmlElement xmlEl)
      : base(userConf, xmlEl)
    {
    }

    #endregion

    #region ContainedBy
    /// <summary>
    /// Checks this rule is a child of the given <paramref name="userConf"/> object.
    /// If there is a rule with the same parent and the same properties in the parent.
    /// Returns the first rule which matches.
    /// </summary>
    public UserConfAdminRule ContainedBy(UserConfiguration userConf)
    {
      // Walks the parent's rules in order and stops at this rule itself, so only rules placed
      // before it can contain it. Throws if GetUserGroupElement returns null.
      UserConfUserGroupElement _conf = userConf.GetUserGroupElement(this);
      foreach (UserConfAdminRule _rule in _conf.GetAdminRules())
      {
        if (Same(_rule))
          break;

        if (ContainedBy(_rule))
          return _rule;
      }
      return null;
    }

    /// <summary>
    /// Comares two rules. Returns true if both belong to the same parent node
    /// and both rules have the same properties.
    /// </summary>
    public bool Same(UserConfAdminRule rule)
    {
      // Rules count as the same only when they share the same XML parent instance, not an equal
      // one.
      return ReferenceEquals(XmlParentNode, rule.XmlParentNode) &&
             SameProperties(rule.IsNot, rule.Inohost, rule.Repository);
    }

    /// <summary>
    /// Compares the properties of the rule with the given values.
    /// </summary>
    /// <remarks>
    /// One call finds this rule only if there is only one
    /// rule with these setting in one group.
    /// </remarks>
    public bool SameProperties(bool isNot, string inohost, string repository, string name = null, string domain = null)
    {
      // With the default nulls, the base SameProperties is called with null name and domain.
      return IsNot == isNot &&
             string.Equals(Inohost, inohost) &&
             string.Equals(Repository, repository) &&
             SameProperties(name, domain);
    }

    /// <summary>
    /// Modifies one or more properies of this rule.
    /// </summary>
    /// <remarks>
    /// Use NULL for do not modify a property, or the value of the property.
    /// Use an empty string for removing a property or its value.
    /// </remarks>
    internal bool Modify(bool? not, string project, string repository)
    {
      bool _change = false;
      // Child order is kept as Not, Project, Repository; every insert below chooses its anchor so
      // that this order holds.
      XmlElement _notEl = XmlHelper.GetXmlChildElement(XmlEl, STR_Not);
      XmlElement _projectEl = XmlHelper.GetXmlChildElement(XmlEl, STR_Project);
      XmlElement _repositoryEl = XmlHelper.GetXmlChildElement(XmlEl, STR_Repository);

      if (not.HasValue)
      {
        if (not.Value)
        {
          if (_notEl == null)
          {
            _notEl = XmlDoc.CreateElement(STR_Not);
            XmlNode _insert = _projectEl ?? _repositoryEl;
            if (_insert != null)
              XmlEl.InsertBefore(_notEl, _insert);
            else
              XmlEl.AppendChild(_notEl);
          }
          // Writing the same value counts as no change, so ClearCache runs only when the XML
          // really differs.
          _change |= !_notEl.InnerText.Equals("1");
          _notEl.InnerText = "1";
        }
        else if (_notEl != null)
        {
          XmlEl.RemoveChild(_notEl);
          // Reset so that a Project inserted later is not anchored to a removed node.
          _notEl = null;
          _change = true;
        }
      }

      if (project != null)
      {
        if (project.Length > 0)
        {
          if (_projectEl == null)
          {
            _projectEl = XmlDoc.CreateElement(STR_Project);
            XmlNode _insertAfter = _notEl;
            XmlNode _insertBefore = _repositoryEl;
            if (_insertAfter != null)
              XmlEl.InsertAfter(_projectEl, _insertAfter);
            else if (_insertBefore != null)
              XmlEl.InsertBefore(_projectEl, _insertBefore);
            else
              XmlEl.AppendChild(_projectEl);
          }
          _change |= !_projectEl.InnerText.Equals(project);
          _projectEl.InnerText = project;
        }
        else if (_projectEl != null)
        {
          XmlEl.RemoveChild(_projectEl);
          _projectEl = null;
          _change = true;
        }
      }

      if (repository != null)
      {
        if (repository.Length > 0)
        {
          if (_repositoryEl == null)
          {
            _repositoryEl = XmlDoc.CreateElement(STR_Repository);
            // Placed after Project, or else after Not, so that it stays last.
            XmlNode _insertAfter = _projectEl ?? _notEl;
            if (_insertAfter != null)
              XmlEl.InsertAfter(_repositoryEl, _insertAfter);
            else
              XmlEl.AppendChild(_repositoryEl);
          }
          _change |= !_repositoryEl.InnerText.Equals(repository);
          _repositoryEl.InnerText = repository;
        }
        else if (_repositoryEl != null)
        {
          XmlEl.RemoveChild(_repositoryEl);
          _change = true;
        }
      }

      if (_change)
        ClearCache();

      return _change;
    }
    #endregion

    #region ContainedBy (of Rule)
    /// <summary>
    /// Checks this rule is a child of the given <paramref name="rule"/> object.
    /// The inohost and repository attributes are child-patterns which match
    /// to the params in the parent rule.
    /// </summary>
    internal bool ContainedBy(UserConfAdminRule rule)
    {
      // Version and non-version rules never contain each other; otherwise both of this rule's
      // fields must match the parent's patterns.
      return IsVersionRule == rule.IsVersionRule &&
             StringUtil.MatchesPattern(Inohost, rule.Inohost, false) &&
             StringUtil.MatchesPattern(Repository, rule.Repository, false);
    }
    #endregion

    #region SetReachable
    /// <summary>
    /// Sets the IsReachable flag of this rule and its child rules.
    /// </summary>
    internal void SetReachable(UserConfiguration userConf)
    {
      // A rule is passed true-ish only when an earlier sibling rule contains it.
      SetReachable(ContainedBy(userConf));
    }
    #endregion

    #region ClearCache

    internal void ClearCache()
    {
      base.ClearCache();
    }

    #endregion

    #region ToString

    public override string ToString()
    {
      StringBuilder _info = new StringBuilder();

      _info.Append("IsNot=" + IsNot);
      _info.Append(" Inohost=" + Inohost);
      _info.Append(" Repository=" + Repository);
      _info.Append(" IsVersionRule=" + IsVersionRule);
      return _info.ToString();
    }

    #endregion
  }
}
