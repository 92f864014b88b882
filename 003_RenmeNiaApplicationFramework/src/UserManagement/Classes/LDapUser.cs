/*
 * Wraps one directory search result for a user as a grid element for the user configuration.
 * Attribute names are read lazily from the LDAP ini file into static caches, with defaults. The
 * constructor copies name, display name and mail into immutable properties. GetStatusType,
 * GetStatusToolTip, Same and GetDifference compare those values with a UserConfUser from the
 * configuration to decide whether the stored entry is missing, current or outdated, and which
 * fields differ.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Text;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.UserManagement.Classes
{
  /// <summary>
  /// ADSearchResult of user with relevant properties for UserConfiguration
  /// </summary>
  public class LDapUser : UserConfGridElement, IComparable
  {
    /// <summary>
    /// Process-wide caches; null means not yet read, and an empty ini value is replaced by a
    /// default, so they stay set after the first get.
    /// </summary>
    private static string _LdapUserName;
    private static string _LdapUserDisplayName;

    #region Interface IComparable

    /// <summary>
    /// IComparable Interface
    /// </summary>
    public int CompareTo(object obj)
    {
      LDapUser _que = this;
      // The cast throws if obj is not an LDapUser; the order is by Name only, using ordinal
      // comparison.
      LDapUser _was = (LDapUser) obj;

      return string.Compare(_que.Name, _was.Name, StringComparison.Ordinal);
    }

    #endregion

    #region Properties

    public string Name { get; }

    public string DisplayName { get; }

    public string Domain { get; }

    public string EMail { get; }

    /// <summary>
    /// For example, Domain "corp" and Name "bob" give "corp\bob".
    /// </summary>
    public string DomainUserName => Domain + @"\" + Name;

    public static List<string> PropertiesToLoad 
    { 
      // A fresh list on each get; unlike the group list it includes the display name attribute.
      get { return new List<string> {LdapUserName, LdapUserDisplayName, LdapUserMail}; }
    }

    #endregion

    #region LDap Properties

    private static string LdapUserName
    {
      get
      {
        if (_LdapUserName == null)
        {
          _LdapUserName = LDapHelper.GetValueFromLdapIniFile("Attr Name");

          // Defaultwert
          if (string.IsNullOrEmpty(_LdapUserName))
            _LdapUserName = "SamAccountName";
        }
        return _LdapUserName;
      }
    }

    private static string LdapUserDisplayName
    {
      get
      {
        if (_LdapUserDisplayName == null)
        {
          _LdapUserDisplayName = LDapHelper.GetValueFromLdapIniFile("Attr DisplayName");

          // Defaultwert
          if (string.IsNullOrEmpty(_LdapUserDisplayName))
            _LdapUserDisplayName = "displayname";
        }
        return _LdapUserDisplayName;
      }
    }

    private static string LdapUserMail
    {
      get { return "mail"; }
    }

    #endregion

    #region CTOR

    /// <summary>
    /// Unlike LDapGroup, the search result itself is not kept, because nothing here reads it again.
    /// </summary>
    internal LDapUser(SearchResult ldapSearchResult, string domain)
    {
      Name = LDapHelper.GetPropertyValue(ldapSearchResult, LdapUserName, true);
      DisplayName = LDapHelper.GetPropertyValue(ldapSearchResult, LdapUserDisplayName, true);
      EMail = LDapHelper.GetPropertyValue(ldapSearchResult, LdapUserMail, true);
      Domain = domain;

      Status = StatusType.NotContained;
      Name = Helper.ToLower(Name);
      Domain = Helper.ToLower(Domain);
      EMail = Helper.ToLower(EMail);

      // Display name falls back to empty, so Same and GetDifference compare against "" rather than
      // null.
      if (DisplayName == null)
        DisplayName = string.Empty;
    }

    #endregion

    #region FilteredList

    /// <summary>
    /// Same filtering as for groups, but DisplayName is matched as well. For example, pattern "smi"
    /// keeps a user whose display name is "Ann Smith" even if the name is "ann". A null or empty
    /// pattern returns the input list itself.
    /// </summary>
    public static List<LDapUser> FilteredList(List<LDapUser> list, string pattern, out int hiddenCheckedCount)
    {
      hiddenCheckedCount = 0;

      if (!string.IsNullOrEmpty(pattern))
      {
        List<LDapUser> _result = new List<LDapUser>();

        foreach (LDapUser _user in list)
        {
          if (_user.Name.Contains(pattern) 
            || (_user.DisplayName != null && _user.DisplayName.Contains(pattern))
            || _user.Domain.Contains(pattern))
            _result.Add(_user);
          else if (_user.Checked)
            ++hiddenCheckedCount;
        }
        return _result;
      }
      return list;
    }

    #endregion

    #region GetStatus

    public StatusType GetStatusType(UserConfiguration userConf, UserConfGroup userConfGrp = null)
    {
      // Looks the user up by name and domain only; other differences are judged below.
      UserConfUser _confUser = userConf.GetUser(Name, Domain);
      if (_confUser == null)
        return StatusType.NotContained;

      // Change membership for groups
      if (userConfGrp != null)
      {
        if (!_confUser.IsMemberOf(userConfGrp))
          return StatusType.NotContained;
      }

      // UpToDate needs display name and mail to match as well; any difference there gives
      // NotUpToDate.
      if (Same(_confUser))
        return StatusType.UpToDate;

      return StatusType.NotUpToDate;
    }

    /// <summary>
    /// Uses the stored Status rather than recomputing it, and only for NotUpToDate builds a text of
    /// "old -&gt; new" lines per changed field. For example, a changed display name gives the label
    /// line followed by "  Bob -&gt; Bobby". Otherwise StatusString is returned.
    /// </summary>
    public string GetStatusToolTip(UserConfiguration userConf)
    {
      UserConfUser _confUser = userConf.GetUser(this);
      if (_confUser != null)
      {
        if (Status == StatusType.NotUpToDate)
        {
          StringBuilder _difference = new StringBuilder();

          // Display names compare case-sensitively while mail below ignores case, so a case-only
          // change in the display name is listed.
          if (!string.Equals(DisplayName, _confUser.DisplayName))
          {
            _difference.AppendLine(Nls.NlsDlg.UserConfig_UserNameInModel);
            _difference.Append("  " + _confUser.DisplayName + @" -> " + DisplayName);
          }

          if (!string.Equals(EMail, _confUser.EMail, StringComparison.OrdinalIgnoreCase))
          {
            // Puts a line break between the display name block and the mail block only when both
            // are present.
            if (_difference.Length > 0)
              _difference.AppendLine();
            _difference.AppendLine(Nls.NlsDlg.UserConfig_EMail);
            _difference.Append("  " + _confUser.EMail + @" -> " + EMail);
          }

          if (_difference.Length > 0)
            return _difference.ToString();
        }
      }
      return StatusString;
    }

    #endregion
    #region IsInList

    /// <summary>
    /// A linear scan by name and domain, ignoring case; a null list gives false.
    /// </summary>
    public bool IsInList(List<LDapUser> ldapUserList)
    {
      if (ldapUserList == null)
        return false;

      foreach (LDapUser _element in ldapUserList)
      {
        if (SameProperties(_element))
          return true;
      }
      return false;
    }

    #endregion
    #region Same

    /// <summary>
    /// Full compare with info of UserConfUser.
    /// </summary>
    public bool Same(UserConfUser confUser)
    {
      // Name and domain ignore case, display name is case-sensitive and mail ignores case,
      // matching the rules used for the tooltip.
      return SameProperties(confUser.Name, confUser.Domain) &&
             string.Equals(DisplayName, confUser.DisplayName) &&
             string.Equals(EMail, confUser.EMail, StringComparison.OrdinalIgnoreCase);
    }

    #endregion
    #region SameProperties

    /// <summary>
    /// Only compare name and domain with info of UserConfUser.
    /// </summary>
    public bool SameProperties(UserConfUser confUser)
    {
      return SameProperties(confUser.Name, confUser.Domain);
    }

    /// <summary>
    /// Only compare name and domain with info of LDapUser.
    /// </summary>
    public bool SameProperties(LDapUser ldapUser)
    {
      return SameProperties(ldapUser.Name, ldapUser.Domain);
    }

    /// <summary>
    /// Only compare name and domain.
    /// </summary>
    public bool SameProperties(string name, string domain)
    {
      return string.Equals(Name, name, StringComparison.OrdinalIgnoreCase) && 
             string.Equals(Domain, domain, StringComparison.OrdinalIgnoreCase);
    }

    #endregion

    /// <summary>
    /// Reports only the first difference, checking display name before mail. For example, if both
    /// differ, the result is just "Bob -&gt; Bobby"; when both match, it is an empty string.
    /// </summary>
    public string GetDifference(UserConfUser confUser)
    {
      if (!string.Equals(DisplayName, confUser.DisplayName))
        return confUser.DisplayName + @" -> " + DisplayName;

      if (!string.Equals(EMail, confUser.EMail, StringComparison.OrdinalIgnoreCase))
        return confUser.EMail + @" -> " + EMail;

      return string.Empty;
    }
  }
}
