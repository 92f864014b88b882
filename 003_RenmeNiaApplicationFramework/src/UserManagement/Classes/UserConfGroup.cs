/*
 * Wraps a group element of the user configuration XML. Member text, the member list, the domain
 * name, and the users and groups that belong to it are computed lazily from the XML and cached in
 * fields. Modify and ModifyMemberEl edit the child elements in place. Modify keeps the order name,
 * domain, auto, user right and environment right, and ModifyMemberEl places the member element
 * after the last of those that exists. ClearCache resets the cached fields so the next access
 * reads the changed XML again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Xml;
using RenmeNia.IconLibrary;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.UserManagement.Classes
{
  /// <summary>
  /// I-Views group with relevant properties for UserConfiguration.
  /// </summary>
  public class UserConfGroup : UserConfUserGroupElement
  {
    #region MemberEl

    /// <summary>
    /// A separate flag is needed because a null _memberEl also means "looked up, no member
    /// element", and without the flag the child search would repeat on every access.
    /// </summary>
    private bool _memberElDetermined;
    private XmlElement _memberEl;

    internal XmlElement MemberEl
    {
      get
      {
        if (!_memberElDetermined)
        {
          _memberElDetermined = true;
          _memberEl = XmlHelper.GetXmlChildElement(XmlEl, STR_Member);
        }
        return _memberEl;
      }
    }

    #endregion

    #region MemberList

    string _members;
    private string Members
    {
      get
      {
        if (_members == null)
        {
          XmlElement _memberEl = MemberEl;
          _members = _memberEl != null ? _memberEl.InnerText : string.Empty;
          // Newlines become spaces and runs of spaces collapse to one; for example, "a\n  b"
          // becomes "a b".
          _members = _members.Replace("\n", " ");
          while (_members.Contains("  "))
          {
            _members = _members.Replace("  ", " ");
          }
        }
        return _members;
      }
    }

    List<string> _memberList;
    public List<string> MemberList
    {
      get
      {
        if (_memberList == null)
        {
          string _members = Members;
          // No member text gives an empty list; otherwise the text is split on single spaces.
          _memberList = string.IsNullOrEmpty(_members) ? new List<string>() : _members.Split(' ').ToList();
        }
        return _memberList;
      }
    }
    #endregion

    #region HasMembers

    bool? _hasMembers;
    public bool HasMembers
    {
      get
      {
        if (!_hasMembers.HasValue)
        {
          // Computed once from MemberList and kept until ClearCache resets it.
          _hasMembers = MemberList.Count > 0;
        }
        return _hasMembers.Value;
      }
    }
    #endregion

    #region S y m b o l

    private static BitmapImage _symbol;

    /// <summary>
    /// Loaded on first access and then shared by every group.
    /// </summary>
    public static BitmapImage Symbol => _symbol ?? (_symbol = IconLoader.Instance.GetBitmap("group"));

    #endregion

    #region DomainGroupName

    private string _domainGroupName;
    public string DomainGroupName
    {
      get
      {
        if (_domainGroupName == null)
        {
          XmlElement _domainEl = XmlHelper.GetXmlChildElement(XmlEl, STR_Domain);
          XmlElement _nameEl = XmlHelper.GetXmlChildElement(XmlEl, STR_Name);

          string _domain = _domainEl?.InnerText;
          string _name = _nameEl?.InnerText;

          // An empty or missing domain gives just the name; for example, domain "corp" and name
          // "admins" give "corp\admins", while no domain gives "admins".
          if (!string.IsNullOrEmpty(_domain))
            _domainGroupName = _domain + @"\" + _name;
          else
            _domainGroupName = _name;
        }
        return _domainGroupName;
      }
    }
    #endregion

    #region Users

    List<UserConfUser> _users;
    /// <summary>
    /// Returns all UserConfUser of this element of type group.
    /// Do not save this list, because it add itself to new created UserConfUser!
    /// </summary>
    public List<UserConfUser> Users
    {
      get
      {
        if (_users == null)
        {
          _users = new List<UserConfUser>();
          // A new UserConfUser is created for every user element in the configuration, and only
          // those reporting membership in this group are kept. The result is sorted and then
          // cached.
          foreach (XmlElement _xmlEl in XmlUsers)
          {
            UserConfUser _user = new UserConfUser(UserConf, _xmlEl);
            if (_user.IsMemberOf(this))
              _users.Add(_user);
          }
          _users.Sort();
        }
        return _users;
      }
    }

    #endregion

    #region ContainedGroups

    List<UserConfGroup> _containedGroups;
    /// <summary>
    /// Only needed for technical admin/all/designer for nesting designer with admin and admin,
    /// technical admin, all with designer.
    /// Do not save this list, because it add itself to new created UserConfGroup!
    /// </summary>
    public List<UserConfGroup> ContainedGroups
    {
      get
      {
        if (_containedGroups == null)
        {
          _containedGroups = new List<UserConfGroup>();
          // Every group element is wrapped anew, and only groups that report membership in this
          // group are kept and sorted.
          foreach (XmlElement _xmlEl in XmlGroups)
          {
            UserConfGroup _conf = new UserConfGroup(UserConf, _xmlEl);
            if (_conf.IsMemberOf(this))
              _containedGroups.Add(_conf);
          }
          _containedGroups.Sort();
        }
        return _containedGroups;
      }
    }

    #endregion
    #region CTOR

    /// <summary>
    /// Create objekt and add to UserConfig.
    /// Do not call outside UserConfig.
    /// </summary>
    public UserConfGroup(UserConfiguration userConf, XmlElement xmlEl)
      : base(userConf, xmlEl)
    {
    }

    #endregion
    #region IsInList

    public bool IsInList(List<UserConfGroup> groupList)
    {
      if (groupList == null)
        return false;

      foreach (UserConfGroup _element in groupList)
      {
        if (Same(_element))
          return true;
      }
      return false;
    }

    public bool IsInList(List<LDapGroup> ldapList)
    {
      // True when at least one directory group has the same name and domain.
      return GetLdapGroup(ldapList) != null;
    }

    #endregion

    #region GetLdapGroup
    // Find the first element.
    public LDapGroup GetLdapGroup(List<LDapGroup> ldapList)
    {
      if (ldapList == null)
        return null;

      foreach (LDapGroup _element in ldapList)
      {
        // Matching uses the directory group's name and domain comparison, ignoring case; the first
        // match wins.
        if (_element.SameProperties(this))
          return _element;
      }
      return null;
    }

    #endregion

    #region Modify
    /// <summary>
    /// Modifies one or more properies of this object.
    /// </summary>
    /// <remarks>
    /// Use NULL for do not modify a property, or the value of the property.
    /// Use an empty string for removing a property or its value.
    /// </remarks>
    internal bool Modify(string name, string domain, bool? auto, bool? admin, bool? environ)
    {
      bool _change = false;
      XmlNode _nameEl = XmlHelper.GetXmlChildElement(XmlEl, STR_Name);
      XmlNode _domainEl = XmlHelper.GetXmlChildElement(XmlEl, STR_Domain);
      XmlNode _autoEl = XmlHelper.GetXmlChildElement(XmlEl, STR_Auto);
      XmlNode _adminEl = XmlHelper.GetXmlChildElement(XmlEl, STR_UserRight);
      XmlNode _environEl = XmlHelper.GetXmlChildElement(XmlEl, STR_EnvironmentRight);

      // Name and domain pass through Helper.ToLower before any comparison, so stored values follow
      // that form.
      name = Helper.ToLower(name);
      domain = Helper.ToLower(domain);

      _change |= !_nameEl.InnerText.Equals(name);
      // The name element is always rewritten, with null stored as an empty string.
      _nameEl.InnerText = (name ?? string.Empty);
      // _addAfter follows the last element present in the order name, domain, auto, user right and
      // environment right, so a new element goes straight after its predecessor. For example, with
      // only a name element and admin true, the user right element is inserted after the name.
      XmlNode _addAfter = _nameEl;

      if (domain != null)
      {
        if (domain.Length > 0)
        {
          if (_domainEl == null)
          {
            _domainEl =XmlDoc.CreateElement(STR_Domain);
            XmlEl.InsertAfter(_domainEl, _addAfter);
          }
          _change |= !_domainEl.InnerText.Equals(domain);
          _domainEl.InnerText = domain;
          _addAfter = _domainEl;
        }
        else if (_domainEl != null)
        {
          // A removed domain is not used as an anchor, so later inserts go after the name.
          XmlEl.RemoveChild(_domainEl);
          _change = true;
        }
      }
      else if (_domainEl != null)
      {
        // An unchanged existing domain still serves as the anchor for the elements that follow.
        _addAfter = _domainEl;
      }

      if (auto != null)
      {
        if ((bool)auto)
        {
          if (_autoEl == null)
          {
            _autoEl = XmlDoc.CreateElement(STR_Auto);
            XmlEl.InsertAfter(_autoEl, _addAfter);
          }
          _change |= !_autoEl.InnerText.Equals("1");
          _autoEl.InnerText = "1";
          _addAfter = _autoEl;
        }
        else if (_autoEl != null)
        {
          XmlEl.RemoveChild(_autoEl);
          _change = true;
        }
      }
      else if (_autoEl != null)
      {
        _addAfter = _autoEl;
      }

      if (admin != null)
      {
        if ((bool)admin)
        {
          if (_adminEl == null)
          {
            _adminEl = XmlDoc.CreateElement(STR_UserRight);
            XmlEl.InsertAfter(_adminEl, _addAfter);
          }
          _change |= _adminEl.InnerText != "1";
          _adminEl.InnerText = "1";
          _addAfter = _adminEl;
        }
        else if (_adminEl != null)
        {
          XmlEl.RemoveChild(_adminEl);
          _change = true;
        }
      }
      else if (_adminEl != null)
      {
        _addAfter = _adminEl;
      }

      if (environ != null)
      {
        if ((bool) environ)
        {
          if (_environEl == null)
          {
            _environEl = XmlDoc.CreateElement(STR_EnvironmentRight);
            XmlEl.InsertAfter(_environEl, _addAfter);
          }
          _change |= !_environEl.InnerText.Equals("1");
          _environEl.InnerText = "1";
        }
        else if (_environEl != null)
        {
          XmlEl.RemoveChild(_environEl);
          _change = true;
        }
      }

      // Caches are reset only when something actually changed, so the next reads reflect the new
      // XML.
      if (_change)
        ClearCache();

      return _change;
    }
    #endregion

    #region ModifyMemberEl
    /// <summary>
    /// Writing the inner text for the member tag of the group node.
    /// </summary>
    /// <param name="innerText"></param>
    internal void ModifyMemberEl(string innerText)
    {
      XmlElement _memberEl = MemberEl;
      if (_memberEl == null)
      {
        _memberEl = XmlDoc.CreateElement(STR_Member);
        // The checks run from the last to the first of the expected elements, so the member
        // element follows whichever existing element comes latest in that order.
        XmlNode _insertAfter =
          XmlHelper.GetXmlChildElement(XmlEl, STR_EnvironmentRight) ??
          XmlHelper.GetXmlChildElement(XmlEl, STR_UserRight) ??
          XmlHelper.GetXmlChildElement(XmlEl, STR_Auto) ??
          XmlHelper.GetXmlChildElement(XmlEl, STR_Domain) ??
          XmlHelper.GetXmlChildElement(XmlEl, STR_Name) ??
          XmlHelper.GetXmlChildElement(XmlEl, STR_Id);
        if (_insertAfter != null)
          XmlEl.InsertAfter(_memberEl, _insertAfter);
        else
          XmlEl.InsertBefore(_memberEl, XmlEl.FirstChild);
      }
      _memberEl.InnerText = innerText;
    }

    #endregion

    #region ClearCache

    internal void ClearCache()
    {
      // The base caches are cleared first, then this class's lazy fields, so every later access
      // reads the XML again.
      base.ClearCache();
      _users = null;
      _domainGroupName = null;

      _memberElDetermined = false;
      _members = null;
      _memberList = null;
      _hasMembers = null;
    }
    #endregion

  }
}
