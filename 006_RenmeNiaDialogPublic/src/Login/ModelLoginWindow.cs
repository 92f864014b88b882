/*
 * Logs into one model through a modal dialog whose constructor calls ShowDialog, so creating the
 * window blocks until it closes and callers read DialogResult and Mdl afterwards. Before showing,
 * it reads the model's login permissions with GetLoginInfo and fills the user list, placing admin
 * and guest entries by sign-on mode. Choosing a user loads and caches that user's roles and picks
 * a default role. Login_Click checks the choice, connects the server and hands off to
 * LoginHelper.PerformLogin, disconnecting again on failure. A debug level of 100 turns on a test
 * mode that filters single sign-on users and hides the role box for admin and guest.
 */
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.API.srv.excellence;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Dialog.Public.EditionSelection;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Util.Help;
using RenmeNia.Util.Windows;
using RenmeNia.Windows;
using StandardDialog = RenmeNia.Windows.StandardDialog;
using RenmeNia.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RenmeNia.Dialog.Public.Login
{
    public partial class ModelLoginWindow : ModalDialog
    {
        /// <summary>
        /// Items for the user combo box, rebuilt on each FillData call.
        /// </summary>
        private ObservableCollection<LogUser> _userList = null;
        /// <summary>
        /// Preselected user and role names from the caller; the name-lookup constructor passes
        /// empty strings, which leaves the default selections in place.
        /// </summary>
        private readonly string _userName;
        private readonly string _roleName;

        public Model Mdl { get; set; }

        public SrvLogin Login { get; set; }

        private bool Test
        {
            // Test mode is on only when Ino.DebugLevel is exactly 100.
            get { return Ino.DebugLevel == 100; }
        }

        /// <summary>
        /// If FindModel finds no model, it returns null and the main constructor throws
        /// ArgumentNullException.
        /// </summary>
        public ModelLoginWindow(string repName, string mdlName, K_ADMODEL mtype)
            : this(FindModel(repName, mdlName, mtype), "", "", false)
        { }

        public ModelLoginWindow(Model mdl, string userName, string roleName)
            : this(mdl, userName, roleName, false)
        { }

        public ModelLoginWindow(Model mdl, string userName, string roleName, bool isCustomDialog)
        {
            _userName = userName;
            _roleName = roleName;
            HelpStarter.CreateHelpStarter(this, "DLG_LOGIN_MODEL");

            // A null model throws here, before any control is created.
            this.Mdl = mdl ?? throw new ArgumentNullException();
            // The global recent-change-set option is copied onto the model before any login is
            // tried.
            this.Mdl.AsExcellenceModel.UseRecentChangeSet = GlobalOptions.UseRecentChangeSet;
            this.Login = null;
            InitializeComponent();
            // FillData reads and writes named controls, so it must run after InitializeComponent.
            FillData();

            // Custom dialogs hide the edition selector and the log grid and lock the user box to
            // the preselected user, so only the role can be changed.
            if (isCustomDialog)
            {
                this.uxSelectEdition.Visibility = this.logGrid.Visibility = Visibility.Collapsed;
                this.uxUserName.IsEnabled = false;
                FocusHelper.Set(this.uxRoleName);
            }
            else
            {
                FocusHelper.Set(this.uxUserName);
            }

            // The cursor lock is held for as long as the modal dialog is open, because ShowDialog
            // does not return until the window closes.
            MouseCursor.SetCursorLock(true);
            ShowDialog();
            MouseCursor.SetCursorLock(false);
        }

        private void FillData()
        {
            // The current info text is passed in so GetLoginInfo can append reasons to it; it is
            // written back only if it changed.
            string temp = this.uxInfoText.Text;
            bool userloginok, guestloginok, adminloginok;
            GetLoginInfo(this.Mdl.AsExcellenceModel, ref temp, out userloginok, out guestloginok, out adminloginok);
            if (!this.uxInfoText.Text.Equals(temp))
            {
                this.uxInfoText.Text = temp;
            }

            _userList = new ObservableCollection<LogUser>();
            // User entries are added only when user login is allowed; admin and guest are handled
            // below.
            if (userloginok)
            {
                if (Test)
                {
                    if (Mdl.Server.IsSingleSignOn)
                    {
                        var systemUser = InoUser.CreateSystemUser();

                        var users = Mdl.GetUsers(true);
                        users.Sort(CompareByName);
                        foreach (var user in users)
                        {
                            // In test mode with single sign-on, users whose domain system login
                            // matches the current system user are left out unless normal login is
                            // allowed.
                            if (Mdl.NormalLoginAllowed || !user.DomainSystemLogin.Equals(systemUser.DomainSystemLogin))
                            {
                                _userList.Add(new LogUser(user));
                            }
                        }

                        // The system user is added as a fallback only when no users exist and
                        // normal login is allowed.
                        if (Mdl.Server.IsSingleSignOn && users.Count == 0 && Mdl.NormalLoginAllowed)
                        {
                            _userList.Add(new LogUser(systemUser.DisplayName));
                        }
                    }
                    else
                    {
                        var users = Mdl.GetUsers(true);
                        users.Sort(CompareByName);
                        foreach (var user in users)
                        {
                            _userList.Add(new LogUser(user));
                        }

                        if (Mdl.Server.IsSingleSignOn && users.Count == 0)
                        {
                            var systemUser = InoUser.CreateSystemUser();
                            _userList.Add(new LogUser(systemUser.DisplayName));
                        }
                    }
                }
                else
                {
                    var users = Mdl.GetUsers(true);
                    users.Sort(CompareByName);
                    foreach (var user in users)
                    {
                        _userList.Add(new LogUser(user));
                    }

                    if (Mdl.Server.IsSingleSignOn && users.Count == 0)
                    {
                        var systemUser = InoUser.CreateSystemUser();
                        _userList.Add(new LogUser(systemUser.DisplayName));
                    }
                }
            }

            // Under single sign-on, admin and guest go after the users; otherwise guest and then
            // admin are inserted at 0, so users [A,B] become [Admin,Guest,A,B].
            if (Mdl.Server.IsSingleSignOn)
            {
                if (adminloginok)
                {
                    _userList.Add(new LogUser(true));
                }

                if (guestloginok)
                {
                    _userList.Add(new LogUser(false));
                }
            }
            else
            {
                if (guestloginok)
                {
                    _userList.Insert(0, new LogUser(false));
                }

                if (adminloginok)
                {
                    _userList.Insert(0, new LogUser(true));
                }
            }

            this.uxUserName.ItemsSource = _userList;
            // Preselects the first entry whose name equals the caller's user name, and the first
            // entry when none matches.
            int selectedIndex = 0;
            for (int i = 0; i < _userList.Count; i++)
            {
                if (_userList[i].Name.Equals(_userName))
                {
                    selectedIndex = i;
                    break;
                }
            }

            this.uxUserName.SelectedIndex = selectedIndex;

            this.uxModel.Text = this.Mdl.Name;
            // Version models show the version label and version name; others show the repository
            // label and the server name.
            this.uxRepLabel.Text = this.Mdl.IsVersionModel ? NlsDlg.Version : NlsDlg.Repository;
            this.uxRepName.Text = this.Mdl.IsVersionModel ? this.Mdl.VersionName : Mdl.Server.Name;
            this.uxLicenseEdition.Text = LicenseManager.Instance.EditionName;
        }

        /// <summary>
        /// Null users sort before non-null ones; two non-null users compare their ModelLoginName by
        /// culture-sensitive order.
        /// </summary>
        private static int CompareByName(InoUser x, InoUser y)
        {
            if (x != null)
            {
                return y != null ? x.ModelLoginName.CompareTo(y.ModelLoginName) : 1;
            }
            else
            {
                if (y != null)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Returns null when no server matches repName; otherwise it returns whatever the server's
        /// GetModel gives back.
        /// </summary>
        private static Model FindModel(string repName, string mdlName, K_ADMODEL mtype)
        {
            Model mdl = null;
            var srv = LicenseServer.GetLicenseServer().FindServer(repName);
            if (srv != null)
            {
                mdl = srv.GetModel(mdlName, mtype);
            }
            return mdl;
        }

        /// <summary>
        /// Starts with all three logins allowed and turns them off one by one, appending a line to
        /// temp for some refusals: on a read-only server that also refuses users, temp gains the
        /// read-only note and then the users' refusal text, while a guest refusal adds no text.
        /// </summary>
        internal static void GetLoginInfo(ExcellenceModel model, ref string temp, out bool userLoginAllowed, out bool guestLoginAllowed, out bool adminLoginAllowed)
        {
            userLoginAllowed = true;
            guestLoginAllowed = true;
            adminLoginAllowed = true;

            if (!model.AsExcellenceModel.UserHasAdminPrivileges)
            {
                adminLoginAllowed = false;
            }

            // A read-only server disables admin login even for users with admin privileges.
            if (model.Server.IsReadOnly)
            {
                adminLoginAllowed = false;
                temp += "\n" + NlsWin.ReadAccessOnly;
            }

            model.GetAllowedLogins(out var usersAllowed, out var guestAllowed);
            if (!usersAllowed.AllowLogin)
            {
                temp += "\n" + usersAllowed.Text;
                userLoginAllowed = false;
            }

            if (!guestAllowed.AllowLogin)
            {
                guestLoginAllowed = false;
            }
        }

        private void UserSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.uxUserName.SelectedItem is LogUser logUser)
            {
                switch (logUser.Kind)
                {
                    case LogUserKind.ADMIN:
                        this.uxRoleName.ItemsSource = null;
                        this.uxRoleName.IsEnabled = false;
                        if (Test)
                        {
                            this.uxRoleName.Visibility = Visibility.Collapsed;
                        }

                        // Single sign-on admins enter no password; guests always see the password
                        // box.
                        this.uxBoxPwd.Visibility = Mdl.Server.IsSingleSignOn ? Visibility.Collapsed : Visibility.Visible;
                        break;
                    case LogUserKind.GUEST:
                        this.uxRoleName.ItemsSource = null;
                        this.uxRoleName.IsEnabled = false;
                        if (Test)
                        {
                            this.uxRoleName.Visibility = Visibility.Collapsed;
                        }

                        this.uxBoxPwd.Visibility = Visibility.Visible;
                        break;
                    case LogUserKind.USER:
                        this.uxRoleName.IsEnabled = true;
                        this.uxRoleName.Visibility = Visibility.Visible;
                        this.uxBoxPwd.Visibility = Mdl.Server.IsSingleSignOn ? Visibility.Collapsed : Visibility.Visible;
                        // Roles are fetched once per LogUser and cached through RolesLoaded, so
                        // switching back to a user reuses its list.
                        if (!logUser.RolesLoaded)
                        {
                            logUser.UserRoles = Mdl.GetUserRoleList(logUser.UserIno, out string recentRole);
                            logUser.RecentRole = recentRole;
                            logUser.Roles = new List<LogRole>();
                            for (int i = 0; i < logUser.UserRoles.Count; i++)
                            {
                                var role = logUser.UserRoles[i];
                                // Removing at i and then stepping i back keeps the loop on the
                                // element that moved into slot i: [X,"Mapping ERDB",Y] removes
                                // index 1, i goes back to 0 and then on to 1, which is now Y.
                                if (LicenseManager.Instance.IsInformationArchitectExtended && role.Equals("Mapping ERDB"))
                                {
                                    logUser.UserRoles.RemoveAt(i);
                                    i--;
                                    continue;
                                }

                                logUser.Roles.Add(new LogRole(role));
                            }

                            // Sorted after filtering, so the indexes found below refer to the
                            // sorted list.
                            logUser.Roles.Sort();
                            logUser.RolesLoaded = true;

                        }

                        if (logUser.Roles != null)
                        {
                            this.uxRoleName.ItemsSource = logUser.Roles;
                            int recentRoleIndex = -1;
                            int selectedRoleIndex = -1;
                            // Both roles are searched for only when there is a recent role or a
                            // preselected role name.
                            if (!string.IsNullOrEmpty(logUser.RecentRole) || !string.IsNullOrEmpty(_roleName))
                            {
                                foreach (var role in logUser.Roles)
                                {
                                    if (!string.IsNullOrEmpty(_roleName) && role.Name.Equals(_roleName))
                                    {
                                        selectedRoleIndex = logUser.Roles.IndexOf(role);
                                    }


                                    if (role.Name.Equals(logUser.RecentRole))
                                    {
                                        recentRoleIndex = logUser.Roles.IndexOf(role);
                                    }
                                }
                            }

                            // The recent role wins over the caller's role, which wins over the
                            // first entry; a leading "Configurator" is skipped when another role
                            // exists, so [Configurator, Editor] selects index 1.
                            if (recentRoleIndex < 0)
                            {
                                if (selectedRoleIndex > -1)
                                {
                                    recentRoleIndex = selectedRoleIndex;
                                }
                                else
                                {
                                    recentRoleIndex = 0;
                                    if (logUser.Roles.Count > 1 && logUser.Roles[0].Name.Equals("Configurator"))
                                    {
                                        recentRoleIndex++;
                                    }
                                }
                            }

                            this.uxRoleName.SelectedIndex = recentRoleIndex;
                        }
                        else
                        {
                            this.uxRoleName.ItemsSource = new List<LogRole>();
                        }

                        break;
                }
            }
        }

        private void Login_Click(object sender, RoutedEventArgs e)
        {
            LogUser user = (LogUser)this.uxUserName.SelectedItem;
            string role = (this.uxRoleName.SelectedItem as LogRole)?.Name;
            string pwd = this.uxBoxPwd.Password;

            // With no user selected, the click does nothing.
            if (user == null)
            {
                return;
            }

            // Only named users need a role; admin and guest log in without one.
            if (user.Kind == LogUserKind.USER && role == null)
            {
                StandardDialog.Msg.Error(this, NlsErr.LoginNotPossible, NlsErr.LoginNoRoleInModel);
                return;
            }

            // The admin checks repeat here because the list was built before any change of license
            // edition in this dialog.
            if (user.Kind == LogUserKind.ADMIN && LicenseManager.Instance.IsLicenseReadOnly)
            {
                StandardDialog.Msg.Error(this, NlsErr.LoginNotPossible, NlsErr.LoginNoAdminInROEdition);
                return;
            }

            if (user.Kind == LogUserKind.ADMIN && !Mdl.AsExcellenceModel.UserHasAdminPrivileges)
            {
                StandardDialog.Msg.Error(NlsErr.LoginNotPossible, NlsErr.LoginNoAdminPrivilegesMissing);
                return;
            }

            //ICW2-Layer: Wenn primär-Server geschlossen, dann ReConnect
            Mdl.Server.Connect();


            // Success closes the dialog with DialogResult true; on failure the server connection
            // opened just above is released.
            if (LoginHelper.PerformLogin(Mdl, user.Kind, user.Name, role, pwd))
            {
                DialogResult = true;
                Close();
            }
            else
            {
                Mdl.Server.Disconnect();
            }
        }

        private void LoginWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without setting DialogResult.
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void SelectEdition_Click(object sender, ActiproSoftware.Windows.Controls.Ribbon.Controls.ExecuteRoutedEventArgs e)
        {
            var dlg = new EditionDialog();
            dlg.ShowDialog();
            // The edition is changed only when the edition dialog returns true; the license
            // edition, the edition label and the application name then all take the new edition
            // name.
            if (dlg.DialogResult.GetValueOrDefault())
            {
                LicenseManager.Instance.Edition = dlg.SelectedEdition;
#pragma warning disable S1121 // Assignments should not be made from within sub-expressions
                Ino.Window.ApplicationName = this.uxLicenseEdition.Text = LicenseManager.Instance.EditionName;
#pragma warning restore S1121 // Assignments should not be made from within sub-expressions
            }
        }
    }
}
