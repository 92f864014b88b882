/*
 * Wraps one directory search result for a group as a grid element for the user configuration. The
 * names of the attributes to read come from the LDAP ini file through LDapHelper. They are fetched
 * once, stored in static fields and given defaults when empty. The constructor reads and stores
 * the group's values, and FilteredList, IsInList and SameProperties work only on those stored
 * values. GetUserList goes back to the kept search result, reads the member attribute and resolves
 * each member with a further LDapHelper lookup.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.UserManagement.Classes
{
  /// <summary>
  /// ADSearchResult of group with relevant properties for UserConfiguration
  /// </summary>
  public class LDapGroup : UserConfGridElement, IComparable
  {
    /// <summary>
    /// Static caches shared by all instances; null means the ini file has not been read yet, and
    /// after the first get they are never null because an empty ini value is replaced by a default.
    /// </summary>
    private static string _FilterObjectClass;
    private static string _LdapGroupName;
    private static string _LdapGroupMemberOf;
    private static string _LdapGroupUniqueMember;

    /// <summary>
    /// Kept only so that GetUserList can read the member values later; the constructor is the only
    /// place that sets it.
    /// </summary>
    private readonly SearchResult _SearchResult;

    #region Interface IComparable

    /// <summary>
    /// IComparable Interface
    /// </summary>
    public int CompareTo(object obj)
    {
      LDapGroup _que = this;
      // The cast throws if obj is not an LDapGroup, so only lists of groups can be sorted with
      // this.
      LDapGroup _was = (LDapGroup) obj;

      // Ordinal order is case-sensitive, but Name has already passed through Helper.ToLower in the
      // constructor.
      return string.Compare(_que.Name, _was.Name, StringComparison.Ordinal);
    }

    #endregion

    #region Properties

    public string Name { get; }

    public string Domain { get; }

    public string EMail { get; }

    /// <summary>
    /// Filled from the attribute named by LdapGroupMemberOf, by default "distinguishedname", and
    /// never null after construction.
    /// </summary>
    public string FullPath { get; }

    /// <summary>
    /// For example, Domain "corp" and Name "admins" give "corp\admins".
    /// </summary>
    public string DomainGroupName => Domain + @"\" + Name;

    public static string FilterObjectClass
    {
      get
      {
        if (_FilterObjectClass == null)
        {
          _FilterObjectClass = LDapHelper.GetValueFromLdapIniFile("Attr GroupFilterObjectClass");

          // Defaultwert
          if (string.IsNullOrEmpty(_FilterObjectClass))
            _FilterObjectClass = "user";
        }
        return _FilterObjectClass;
      }
    }

    /// <summary>
    /// LdapGroupUniqueMember is in this list, so GetUserList can read that attribute from the
    /// search result.
    /// </summary>
    public static List<string> PropertiesToLoad 
    { 
      // Builds a new list on every get, so a caller may change it without affecting other callers.
      get { return new List<string> {LdapGroupName, LdapGroupMemberOf, LdapGroupMail, LdapGroupUniqueMember}; } 
    }

    #endregion

    #region Nested Groups

    public List<LDapUser> MemberList { get; set; }

    #endregion

    #region LDap Properties

    private static string LdapGroupName
    {
      get
      {
        if (_LdapGroupName == null)
        {
          _LdapGroupName = LDapHelper.GetValueFromLdapIniFile("Attr GroupName");

          // Defaultwert
          if (string.IsNullOrEmpty(_LdapGroupName))
            _LdapGroupName = "SamAccountName";
        }
        return _LdapGroupName;
      }
    }
    
    private static string LdapGroupMemberOf
    {
      get
      {
        if (_LdapGroupMemberOf == null)
        {
          _LdapGroupMemberOf = LDapHelper.GetValueFromLdapIniFile("Attr GroupMemberOf");

          // Defaultwert
          if (string.IsNullOrEmpty(_LdapGroupMemberOf))
            _LdapGroupMemberOf = "distinguishedname";
        }
        return _LdapGroupMemberOf;
      }
    }

    private static string LdapGroupUniqueMember
    {
      get
      {
        if (_LdapGroupUniqueMember == null)
        {
          _LdapGroupUniqueMember = LDapHelper.GetValueFromLdapIniFile("Attr GroupUniqueMember");

          // Defaultwert
          if (string.IsNullOrEmpty(_LdapGroupUniqueMember))
            _LdapGroupUniqueMember = "uniquemember";
        }
        return _LdapGroupUniqueMember;
      }
    }

    private static string LdapGroupMail
    {
      get { return "mail"; }
    }

    #endregion

    #region CTOR

    public LDapGroup(SearchResult ldapSearchResult, string domain)
    {
      _SearchResult = ldapSearchResult;

      Name = LDapHelper.GetPropertyValue(ldapSearchResult, LdapGroupName, true);
      FullPath = LDapHelper.GetPropertyValue(ldapSearchResult, LdapGroupMemberOf, true);
      EMail = LDapHelper.GetPropertyValue(ldapSearchResult, LdapGroupMail, true);
      Domain = domain;

      // Every new group starts as NotContained; the status is set elsewhere once it has been
      // compared with the configuration.
      Status = StatusType.NotContained;
      Name = Helper.ToLower(Name);
      Domain = Helper.ToLower(Domain);
      EMail = Helper.ToLower(EMail);

      // Only FullPath gets an empty-string fallback; Name and EMail keep whatever Helper.ToLower
      // returned.
      if (FullPath == null)
        FullPath = string.Empty;
    }

    #endregion

    #region FilteredList

    /// <summary>
    /// Keeps groups whose Name or Domain contains the pattern, using a case-sensitive match.
    /// Checked groups that are filtered out are counted, so the caller can report selections hidden
    /// by the filter. For example, pattern "adm" over checked "admins" and checked "users" returns
    /// [admins] with a count of 1. A null or empty pattern returns the same list instance with a
    /// count of 0.
    /// </summary>
    public static List<LDapGroup> FilteredList(List<LDapGroup> list, string pattern, out int hiddenCheckedCount)
    {
      hiddenCheckedCount = 0;

      if (!string.IsNullOrEmpty(pattern))
      {
        List<LDapGroup> _result = new List<LDapGroup>();

        foreach (LDapGroup _group in list)
        {
          if (_group.Name.Contains(pattern) || _group.Domain.Contains(pattern))
            _result.Add(_group);
          else if (_group.Checked)
            ++hiddenCheckedCount;
        }
        return _result;
      }
      return list;
    }

    #endregion

    #region IsInUserConf

    public bool IsInUserConf(UserConfiguration userConf)
    {
      // The group counts as present whenever the configuration's own lookup returns an entry,
      // whatever that entry's other settings are.
      UserConfGroup _confGrp = userConf.GetGroup(this);
      return _confGrp != null;
    }

    /// <summary>
    /// A linear scan that stops at the first group with the same name and domain; a null list
    /// counts as not found.
    /// </summary>
    public bool IsInList(List<LDapGroup> ldapGroupList)
    {
      if (ldapGroupList == null)
        return false;

      foreach (LDapGroup _element in ldapGroupList)
      {
        if (SameProperties(_element))
          return true;
      }
      return false;
    }

    #endregion
    #region SameProperties

    public bool SameProperties(UserConfGroup confGroup)
    {
      return SameProperties(confGroup.Name, confGroup.Domain);
    }

    public bool SameProperties(LDapGroup ldapGroup)
    {
      return SameProperties(ldapGroup.Name, ldapGroup.Domain);
    }

    /// <summary>
    /// Both parts compare without regard to case, so "Admins"/"CORP" matches "admins"/"corp".
    /// </summary>
    public bool SameProperties(string name, string domain)
    {
      return string.Equals(Name, name, StringComparison.OrdinalIgnoreCase) && 
             string.Equals(Domain, domain, StringComparison.OrdinalIgnoreCase);
    }

    #endregion

    #region GetUserList

    public List<LDapUser> GetUserList(string server, string searchUser, string pwd, bool useSSL)
    {
      List<LDapUser> _result = new List<LDapUser>();

      string _memberKey = LdapGroupUniqueMember;
      // Every value of the member attribute is visited, and each qualifying entry triggers its own
      // directory lookup.
      foreach (string _member in LDapHelper.GetPropertyValueList(_SearchResult, _memberKey, false))
      {
        // Members are split at the first comma, e.g. "cn=bob,ou=x,dc=y" gives "cn=bob" and
        // "ou=x,dc=y". Only entries starting with "cn" in any case and having text before the comma
        // are resolved.
        int _idx = _member.IndexOf(',');
        if (_idx > 0 && _member.StartsWith("cn", StringComparison.OrdinalIgnoreCase))
        {
          string _user = _member.Substring(0, _idx);
          string _rest = _member.Substring(_idx + 1);

          // Each member's users are appended in member order; users that appear under several
          // members are not merged.
          _result.AddRange(LDapHelper.GetUserList(server, searchUser, pwd, _rest, _user, useSSL));
        }
      }
      return _result;
    }

    #endregion
  }
}
