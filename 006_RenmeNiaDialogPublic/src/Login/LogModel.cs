/*
 * Wraps a repository model and its repository server as entries in a login chooser. A LogModel
 * copies names, icon and description from a Model and a LogRepository when it is built.
 * GetUserList then fills its user list from the model's allowed logins, users and roles. Login
 * connects the repository server, runs the login that fits the user kind and returns the model's
 * login object. The static LogControl.SortByModel flag sets both the sort key and ToString, so
 * sort order and shown text always match. LogRepository takes its name, icon and owner fields from
 * a RepositoryServer and sorts by name.
 */
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.API.srv.excellence;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Windows;
using StandardDialog = RenmeNia.Windows.StandardDialog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RenmeNia.Dialog.Public.Login
{
    public class LogModel : IComparable
    {
        /// <summary>
        /// Version models show their version name and other models their model name; the null-safe
        /// pattern returns ModelName for entries built by the name-only constructor, where RepModel
        /// is null.
        /// </summary>
        public string ModelDisplayName { get => RepModel is {IsVersionModel: true} ? VersionName : ModelName; }

        public string ModelName { get; private set; }

        public string VersionName { get; private set; }

        public string DisplayName { get; private set; }

        public string Description { get; private set; }

        public string IconName { get; private set; }

        public Model RepModel { get; private set; }

        public LogRepository Repository { get; set; }

        public K_ADMODEL Kind { get; private set; }

        public List<LogUser> Users { get; private set; }

        public string RepName { get; set; }

        public string RepInfo { get; private set; }

        public object Sons { get; set; }

        public string LastKnownLoginTime { get; set; }

        public string LastKnownLoginRole { get; set; }

        public bool IsPrivate { get; private set; }

        public string VersionDescription { get; set; }

        /// <summary>
        /// Entries built by the name-only constructor are never reachable, because their RepModel
        /// is null.
        /// </summary>
        public bool IsReachable { get => RepModel != null && RepModel.Server.IsReachable; }

        public long LastKnownLoginTimeAsNumber
        {
            get
            {
                // Converts to a Windows file time so entries can be compared as numbers; an empty
                // or whitespace value gives 0, which puts models never logged into before all
                // others, and text that DateTime.Parse cannot read throws a FormatException.
                return string.IsNullOrWhiteSpace(LastKnownLoginTime) ? 0 : DateTime.Parse(LastKnownLoginTime).ToFileTime();
            }
        }

        public LogModel(Model model, LogRepository rep, bool useShortName = false)
        {
            Sons = null;
            Users = new List<LogUser>();
            Repository = rep;
            RepModel = model;
            Kind = model.ModelType;
            ModelName = model.Name;
            RepName = rep.Name;
            // Formats the repository's name, host and owner into one localized line.
            RepInfo = NlsText.Get(NlsDlg.MdlWizardStep2BRepEntry, rep.Name, rep.Host, rep.Owner);
            Description = model.Description;
            IsPrivate = rep.IsPrivate;
            IconName = model.IconName;
            // DisplayName has three forms: model "Sales" with version "V2" gives "Sales (V2)"; in
            // a private repository it is just "Sales"; otherwise the last path segment of the
            // repository name is appended, so repository "Root\Dept" gives "Sales (Dept)" on
            // Windows.
            if (model.IsVersionModel)
            {
                VersionName = model.VersionName;
                DisplayName = ModelName + " (" + VersionName + ")";
                VersionDescription = model.XmlInfo.VersionDescription;
            }
            else if (rep.RepServer.IsPrivate)
            {
                VersionName = string.Empty;
                DisplayName = ModelName;
                VersionDescription = string.Empty;
            }
            else
            {
                VersionName = string.Empty;
                var trueRepName = rep.Name.Split(Path.DirectorySeparatorChar);
                DisplayName = ModelName + " (" + trueRepName.Last() + ")";
                VersionDescription = string.Empty;
            }

            // Only RepName is shortened, to the text after the last backslash; DisplayName was
            // already built from the full rep.Name above and keeps its form.
            if (useShortName)
            {
                var repParts = rep.Name.Split('\\');
                RepName = repParts.Last();
            }
        }

        /// <summary>
        /// Builds a folder-like group entry with no model or repository; RepModel and Repository
        /// stay null, so GetUserList, Login and IsReachable's server check must not be used on it.
        /// </summary>
        public LogModel(string name)
        {
            Users = new List<LogUser>();
            DisplayName = name;
            IconName = "crep_directory";
            RepName = string.Empty;
            ModelName = string.Empty;
        }

        /// <see cref="System.IComparable.CompareTo(Object)"/>
        int IComparable.CompareTo(object obj)
        {
            // Throws InvalidCastException for non-LogModel arguments; the key is read from
            // LogControl.SortByModel at each comparison, so changing the flag between sorts
            // changes the order.
            LogModel other = (LogModel)obj;
            return LogControl.SortByModel ? DisplayName.CompareTo(other.DisplayName) : RepName.CompareTo(other.RepName);
        }

        public void GetUserList(bool isSSo)
        {
            // Index where the admin and guest entries are inserted: under single sign-on it is 1,
            // which keeps the first sorted user above them.
            var ssoupgrade = isSSo ? 1 : 0;
            Users.Clear();
            ARG_LoginAllow usersAllowed, guestAllowed;
            ((ExcellenceModel)this.RepModel).GetAllowedLogins(out usersAllowed, out guestAllowed);
            if (usersAllowed.AllowLogin)
            {
                var users = RepModel.GetUsers(true);
                // With single sign-on and no stored users, the current system user is added so the
                // list still offers a personal login.
                if (isSSo && users.Count == 0)
                {
                    users.Add(InoUser.CreateSystemUser());
                }

                foreach (var user in users)
                {
                    // Uses the model login name and falls back to the system login name when it is
                    // null.
                    var logUser = new LogUser(user.ModelLoginName ?? user.SystemLoginName);
                    var roleList = RepModel.GetUserRoleList(user, out string recentRole);
                    logUser.RecentRole = recentRole;
                    foreach (var role in roleList)
                    {
                        // With the extended information-architect license, the "Mapping ERDB" role
                        // is left out of the offered roles.
                        if (LicenseManager.Instance.IsInformationArchitectExtended && role.Equals("Mapping ERDB"))
                        {
                            continue;
                        }

                        logUser.Roles.Add(new LogRole(role));
                    }

                    Users.Add(logUser);
                }
            }

            // With no users at all, the insert index goes back to 0, because Insert at index 1 on
            // an empty list throws ArgumentOutOfRangeException.
            if (Users.Count == 0 && ssoupgrade == 1)
            {
                ssoupgrade = 0;
            }

            // Sorting happens before the admin and guest entries are inserted, so those two keep
            // fixed places and are not sorted in with the users.
            Users.Sort();
            // Private repositories get no guest or admin entries.
            if (!IsPrivate)
            {
                if (guestAllowed.AllowLogin)
                {
                    Users.Insert(ssoupgrade, new LogUser(false));
                }

                // Admin goes in at the same index after guest, so it lands above guest: SSO users
                // [A,B] become [A,Guest,B], then [A,Admin,Guest,B].
                if (RepModel.AsExcellenceModel.UserHasAdminPrivileges)
                {
                    Users.Insert(ssoupgrade, new LogUser(true));
                }
            }
        }

        public SrvLogin Login(LogUser user, LogRole role, string pwd)
        {
            RepositoryServer RepServer = Repository.RepServer;
            // A NONE user returns null before any connection is made.
            if (user.Kind == LogUserKind.NONE)
            {
                return null;
            }

            // The repository server is connected before each login kind below.
            RepServer.Connect();
            switch (user.Kind)
            {
                case LogUserKind.ADMIN:
                    if (LicenseManager.Instance.IsLicenseReadOnly)
                    {
                        StandardDialog.Msg.Error(NlsErr.LoginNotPossible, NlsErr.LoginNoAdminInROEdition);
                        return null;
                    }

                    if (!RepModel.AsExcellenceModel.UserHasAdminPrivileges)
                    {
                        StandardDialog.Msg.Error(NlsErr.LoginNotPossible, NlsErr.LoginNoAdminPrivilegesMissing);
                        return null;
                    }

                    // Single sign-on admin logins pass no password.
                    if (RepModel.Server.IsSingleSignOn)
                    {
                        RepModel.LoginModelAdmin(false);
                    }
                    else
                    {
                        RepModel.LoginModelAdmin(pwd);
                    }

                    break;
                case LogUserKind.GUEST:
                    RepModel.LoginModelGuest(pwd);
                    break;
                case LogUserKind.USER:
                    {
                        // A still-valid session for this user is reused first; only if that fails
                        // does a full login run with the password and the role name, which is null
                        // when no role is given.
                        if (!RepModel.TryReLogin(user.Name))
                        {
                            RepModel.LoginUser(user.Name, pwd, role?.Name);
                        }
                    }
                    break;
            }
            return RepModel.Login;
        }

        public override string ToString()
        {
            // Shows the same field that CompareTo sorts by.
            return (LogControl.SortByModel) ? DisplayName : RepName;
        }
    }

    public sealed class LogRepository : IComparable
    {
        public RepositoryServer RepServer { get; private set; }

        public string Name { get; private set; }

        public bool IsCompany
        {
            get { return RepServer.IsCompany; }
        }

        public bool IsPrivate
        {
            get { return RepServer.IsPrivate; }
        }

        public string IconName
        {
            get
            {
                // Company is checked before private, so a company server that is also private gets
                // the company icon.
                return (IsCompany) ? "cadm_globprj" : (IsPrivate) ? "crep_modelfile" : "crep_repository";
            }
        }

        public string FullName
        {
            get { return RepServer.FullName; }
        }

        public string Owner
        {
            get { return RepServer.UserName; }
        }

        public string Host
        {
            get { return RepServer.HostName; }
        }

        public LogRepository(RepositoryServer rep, string name = null)
        {
            RepServer = rep;
            // Without an explicit name, the lines of FullName are joined with the platform
            // directory separator, e.g. "Root\nDept" becomes "Root\Dept" on Windows; LogModel
            // later splits on this separator.
            Name = name ?? FullName.Replace('\n', Path.DirectorySeparatorChar);
        }

        /// <see cref="System.IComparable.CompareTo(Object)"/>
        int IComparable.CompareTo(object obj)
        {
            LogRepository other = (LogRepository)obj;
            // Culture-sensitive comparison of Name; a non-LogRepository argument throws
            // InvalidCastException.
            return Name.CompareTo(other.Name);
        }
    }
}
