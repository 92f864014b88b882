/*
 * Backs the settings panel of an Excel add-in where the user picks a stored repository login,
 * chooses a user name and role, and logs in, out or forgets the entry. Choosing a row in
 * ListViewLogInData stores a copy of it in SelectedLoginSettings; the property setter refills
 * UserNames through the application controller, the user name handler refills Roles, and
 * VerifyIfLoginDataIsCompleted switches the login button on only when the data is complete. Login
 * entries are also kept in a BinaryFormatter file under the roaming application data folder, which
 * the load, save and remove methods read and rewrite as a whole list. Most handlers show Excel's
 * wait cursor and restore the old one in a finally block, and they log failures through
 * ApplicationLogManager instead of letting them escape.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Controls;
using System.Windows.Threading;

using RenmeNia.API;
using RenmeNia.API.util;

using SOLNONEX.Office.IR4E.Windows;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Interfaces;

using SOLNONEX.Office.Shared.Internationalization;
using Resources = SOLNONEX.Office.Shared.Internationalization.Resources;

using System.Windows.Input;
using System.Windows;
using Application = Microsoft.Office.Interop.Excel.Application;

using ListBox = System.Windows.Controls.ListBox;
using SOLNONEX.Office.IR4E.Utils;

using SOLNONEX.Office.Shared.Enums;
using System.Windows.Media;

using SOLNONEX.Office.Shared.MouseHelper;
using Excel = Microsoft.Office.Interop.Excel;

using SOLNONEX.Office.IR4E.Utils.Helpers;

using SOLNONEX.Office.IR4E.Utils.Data;


using SOLNONEX.Office.ApplicationController;
using SOLNONEX.Office.Shared.Exceptions;
using Office = Microsoft.Office.Interop.Excel;

namespace SOLNONEX.Office.IR4E.UserPanels
{
    /// <summary>
    /// Interaction logic for Settings.xaml
    /// </summary>
    public partial class Settings : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Role names offered for the chosen user, refilled in place by
        /// OnTxtUsernameSelectionChanged and emptied by FilterUsersForSession.
        /// </summary>
        private ObservableCollection<string> _roles = new ObservableCollection<string>();
        /// <summary>
        /// User names offered for the chosen session, rebuilt in place by FilterUsersForSession,
        /// including the suffixed names of users logged in on another machine.
        /// </summary>
        private ObservableCollection<string> _userNames = new ObservableCollection<string>();
        private List<ITableElementNode> _rootNodes;
        private ObservableCollection<LogInDataInSettings> _logInData;
        /// <summary>
        /// Gives user lists, roles, login checks and role changes; it stays null if the
        /// constructor's lookup throws.
        /// </summary>
        private readonly ApplicationController.ApplicationController _appController = null;

        public delegate void LoadedStereotypesHandler(object sender, EventArgs e);

        public delegate void LoadedElementsHandler(object sender, EventArgs e);

        /// <summary>
        /// The setter raises PropertyChanged only when a different collection instance is assigned;
        /// in-place Clear and Add calls rely on the collection's own change events instead.
        /// </summary>
        public ObservableCollection<string> Roles
        {
            get
            {
                return _roles;
            }
            set
            {
                if (_roles != value)
                {
                    _roles = value;
                    NotifyPropertyChanged(nameof(Roles));
                }
            }
        }

        public ObservableCollection<string> UserNames
        {
            get
            {
                return _userNames;
            }
            set
            {
                if (_userNames != value)
                {
                    _userNames = value;
                    NotifyPropertyChanged(nameof(UserNames));
                }
            }
        }

        public Settings()
        {
            InitializeComponent();
            // If creating LogInData or fetching the controller throws, the constructor still
            // completes and the panel is built without them.
            try
            {
                LogInData = new ObservableCollection<LogInDataInSettings>();

                _appController = AppControllerHandlers.Instance.AppController;
            }
            catch (Exception) { }
        }

        #region Properties

        public ObservableCollection<LogInDataInSettings> LogInData
        {
            get { return _logInData; }
            set
            {
                if (value != _logInData)
                {
                    _logInData = value;
                    NotifyPropertyChanged(nameof(LogInData));
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one raises PropertyChanged even when the same list is
        /// assigned again.
        /// </summary>
        public List<ITableElementNode> RootNodes
        {
            get { return _rootNodes; }
            set
            {
                _rootNodes = value;
                NotifyPropertyChanged(nameof(RootNodes));
            }
        }

        private LogInDataInSettings _selectedLoginSettings;
        /// <summary>
        /// Normally holds a copy of the chosen list row made in OnListViewSelectionChanged, so
        /// edits to it, such as the not-found text on RepositoryName, do not change the row in
        /// LogInData.
        /// </summary>
        public LogInDataInSettings SelectedLoginSettings
        {
            get { return _selectedLoginSettings; }
            set
            {
                // The cursor is saved first so the finally block can put it back whether or not
                // the update throws.
                Microsoft.Office.Interop.Excel.XlMousePointer oldcursor = Globals.ThisAddIn.Application.Cursor;
                try
                {
                    Globals.ThisAddIn.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlWait;
                    // Assigning the same instance again does nothing, so the user lists are not
                    // reloaded and no notification is raised.
                    if (_selectedLoginSettings != value)
                    {
                        // Runs before the field is stored: it reloads UserNames for the new
                        // session and may rewrite value.UserName to a single offered name or to
                        // its suffixed form, which the loop below then matches.
                        FilterUsersForSession(value);
                        _selectedLoginSettings = value;
                        NotifyPropertyChanged(nameof(SelectedLoginSettings));

                        if (value != null)
                        {
                            foreach (var item in txtUsername.Items)
                            {
                                var userName = item as string;
                                if (!string.IsNullOrEmpty(userName))
                                {
                                    // A combo item matches when it equals the stored name or the
                                    // stored name ends with it; for example, a stored "xbob"
                                    // matches the item "bob", and the first match wins.
                                    if (userName.Equals(_selectedLoginSettings.UserName) || _selectedLoginSettings.UserName.EndsWith(userName))
                                    {
                                        txtUsername.SelectedItem = item;

                                        break;
                                    }
                                }
                            }

                            // The role is set after the user name so it is applied once the user
                            // name combo has its selection.
                            txtRole.SelectedItem = SelectedLoginSettings.Role;
                        }
                        else
                        {
                            // With no session, both combos lose their selection, while
                            // FilterUsersForSession has already emptied Roles and UserNames.
                            txtUsername.SelectedItem = null;
                            txtRole.SelectedItem = null;
                        }
                    }
                }
                finally
                {
                    Globals.ThisAddIn.Application.Cursor = oldcursor;
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The clear is queued on the dispatcher, so it runs after the current call returns instead
        /// of during it.
        /// </summary>
        public void ClearSelected()
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                ListViewLogInData.SelectedItems.Clear();
            }));
        }

        /// <summary>
        /// Logs in with the chosen saved login using the typed password, user name and role, then
        /// persists that login and resets the panel's selection.
        /// </summary>
        private void OnBtnLogginSessionClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Microsoft.Office.Interop.Excel.XlMousePointer oldcursor = Globals.ThisAddIn.Application.Cursor;
            try
            {
                Globals.ThisAddIn.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlWait;
                // Only a chosen session that is logged out can be logged in; in any other case the
                // click does nothing.
                if (SelectedLoginSettings != null && SelectedLoginSettings.Status == SessionStatus.IsLoggedOut)
                {
                    var userName = txtUsername.Text;
                    var userRole = txtRole.Text;
                    // The object passed to Login is the list's own row, not the
                    // SelectedLoginSettings copy, so any status change made by the login shows up
                    // in LogInData.
                    var login = (ListViewLogInData.SelectedValue as LogInDataInSettings);

                    LogHelper.Instance.Login(ExcelSelection.Instance.SelectedSheet, login, password.Password, userName, userRole);
                    LicenseHelper.RegisterLicense();

                    // The row is saved to the settings file before the selection is cleared, which
                    // would otherwise lose the reference.
                    SaveLoginSettings(login);
                    SelectedLoginSettings = null;
                    ListViewLogInData.SelectedItem = null;

                    // The button stays disabled only when the login really moved the row to logged
                    // in.
                    if(login.Status == SessionStatus.IsLoggedIn)
                    {
                        btnLogIn.IsEnabled = false;
                    }
                }

            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
                WindowManager.ShowError(ex.Message, MessageBoxButton.OK, SOLNONEX.Office.Shared.Internationalization.Resources.SettingsBtnLogIn);
            }
            finally
            {
                Globals.ThisAddIn.Application.Cursor = oldcursor;
            }
        }

        /// <summary>
        /// Starts a login that only needs a model name and a repository name, taken from the chosen
        /// row, else the first row, else both null.
        /// </summary>
        private void OnBtnNewLogginSessionClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Microsoft.Office.Interop.Excel.XlMousePointer oldcursor = Globals.ThisAddIn.Application.Cursor;
            try
            {
                Globals.ThisAddIn.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlWait;
                LicenseHelper.RegisterLicense();

                // If the user presses log in without selecting a login setting, use the info from the first
                LogInDataInSettings setting = null;
                string modelName = null;
                string dbName = null;
                if (ListViewLogInData.SelectedItem != null)
                {
                    setting = (LogInDataInSettings)ListViewLogInData.SelectedItem;
                }

                // Falls back to the first listed login when nothing is chosen; with an empty list,
                // the setting stays null.
                if (setting == null && ListViewLogInData.Items.Count > 0)
                {
                    setting = (LogInDataInSettings)ListViewLogInData.Items[0];
                }

                if (setting != null)
                {
                    modelName = setting.ModelName;
                    dbName = setting.RepositoryName;
                }

                LogHelper.Instance.Login(ExcelSelection.Instance.SelectedSheet,
                                         modelName, dbName);
                SelectedLoginSettings = null;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
                WindowManager.ShowError(ex.Message, MessageBoxButton.OK, SOLNONEX.Office.Shared.Internationalization.Resources.SettingsBtnLogIn);
            }
            finally
            {
                Globals.ThisAddIn.Application.Cursor = oldcursor;
            }
        }

        /// <summary>
        /// Rebuilds the role list whenever a user name is chosen, then keeps the previous role if
        /// it is still offered.
        /// </summary>
        private void OnTxtUsernameSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems.Count > 0)
                {
                    // These reads throw if SelectedLoginSettings or its Model is null; the catch
                    // below logs the error.
                    int port = SelectedLoginSettings.Port;
                    string server = SelectedLoginSettings.RepositoryName;
                    string model = SelectedLoginSettings.Model.Name;
                    string selUser = (sender as ComboBox).SelectedItem as string;
                    string prevRole = SelectedLoginSettings.Role;

                    Roles.Clear();
                    // Names carrying this suffix belong to users logged in on another machine (see
                    // FilterUsersForSession), so the roles stay empty and the login check is
                    // skipped.
                    if (selUser.EndsWith(SOLNONEX.Office.Shared.Internationalization.Resources.OtherInfoLoginAccount))
                    {
                        return;
                    }
                    List<string> roles = _appController.GetRolesForUser(server, model, selUser);
                    foreach (string role in roles)
                    {
                        Roles.Add(role);
                    }
                    // Example: roles ["A", "B"] with previous role "C" sets Role to "A"; with
                    // previous role "B", Role stays "B" and the combo selects index 1; with no
                    // roles, IndexOf returns -1 and the combo loses its selection.
                    if (Roles.Count > 0 && !Roles.Contains(prevRole))
                    {
                        SelectedLoginSettings.Role = Roles[0];
                    }
                    else
                    {
                        SelectedLoginSettings.Role = prevRole;
                        txtRole.SelectedIndex = Roles.IndexOf(prevRole);
                    }

                    // Re-checks the login button now that the user name and role may have changed.
                    VerifyIfLoginDataIsCompleted(SelectedLoginSettings.Status);
                }

            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, SOLNONEX.Office.Shared.Internationalization.Resources.MessageTitleLoading);
            }
        }

        /// <summary>
        /// Applies a role change right away, but only for a session that is already logged in; for
        /// logged-out sessions the role is only kept for the next login.
        /// </summary>
        private void OnTxtRoleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedSheet = ExcelSelection.Instance.SelectedSheet;
            try
            {
                // OnListViewSelectionChanged detaches this handler while it loads a row, so
                // filling the combos there does not reach ChangeRole.
                if (SelectedLoginSettings != null && SelectedLoginSettings.Model != null)
                {
                    IModel model = SelectedLoginSettings.Model;
                    if (SelectedLoginSettings != null && SelectedLoginSettings.Status == SessionStatus.IsLoggedIn)
                    {
                        if (e.AddedItems.Count > 0)
                        {
                            string userRole = e.AddedItems[0] as string;
                            if (userRole != null)
                            {
                                // The controller switches role first; if it throws, the stored
                                // role, the saved XML and the grid layout stay unchanged.
                                _appController.ChangeRole(userRole, model);

                                SelectedLoginSettings.Role = userRole;
                                // Writes the changed role into the active workbook's login XML and
                                // saves the grid layout of the current model.
                                LogInDataInSettings.SaveLoginsDataInXML(Globals.ThisAddIn.Application.ActiveWorkbook);

                                ExcelGridLayoutHelper.SaveJanusLayoutToXml(TaskPaneHelper.Instance.JanusControl.CurrentModel);
                            }
                            // The refresh and the tab switch run for any added item, even when it
                            // is not a string.
                            Globals.Ribbons.ExcelRibbon.GenerateForcefullRefresh(model, Globals.ThisAddIn.Application.ActiveSheet);
                            TaskPaneHelper.Instance.TaskPane.tabAddBuildingBlock.IsSelected = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, "Settings", true);
            }
            finally
            {
                // Runs after both success and failure, so the login button always shows the latest
                // state.
                if (SelectedLoginSettings != null)
                {
                    VerifyIfLoginDataIsCompleted(SelectedLoginSettings.Status);
                }
            }
        }

        /// <summary>
        /// Adds a login row and returns its index, or -1 if adding fails.
        /// </summary>
        public int AddNewLogInData(string username, string role, string host, int port, IModel model, string repository,
                                   SessionStatus status)
        {
            try
            {
                var logIn = new LogInDataInSettings
                                {
                                    UserName = username,
                                    Role = role,
                                    Model = model,
                                    RepositoryName = repository,
                                    Status = status
                                };
                LogInData.Add(logIn);
                // Selecting is deferred to ApplicationIdle, so the list has processed the new item
                // before its index is selected.
                Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                                       new System.Threading.SendOrPostCallback(delegate
                                                       {
                                                           ListViewLogInData.SelectedIndex = LogInData.IndexOf(logIn);
                                                       }), null);

                return LogInData.IndexOf(logIn);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, "", false);
            }
            return -1;
        }

        /// <summary>
        /// Whatever the arguments, the add tab is shown and the create tab is hidden.
        /// </summary>
        public void UpdateTabsVisibility(IModel model, Excel.Worksheet sheet)
        {
            TaskPaneHelper.Instance.TaskPane.tabAddBuildingBlock.Visibility = Visibility.Visible;
            TaskPaneHelper.Instance.TaskPane.tabCreateBuildingBlock.Visibility = Visibility.Collapsed;
        }

        public void UpdateItemSourceForContainersList(IModel Model, Excel.Worksheet sheet)
        {
            try
            {
                TaskPaneHelper.Instance.JanusControl.SetItemSourceForContainersList(Model);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, "Settings", false);
            }
        }

        /// <summary>
        /// Returns true after the role change and the ribbon enable succeed, and false if either
        /// throws, after logging the error.
        /// </summary>
        public bool ChangeLogginRole(IModel model, string role, Excel.Worksheet sheet)
        {
            try
            {
                _appController.ChangeRole(role, model);

                Globals.Ribbons.ExcelRibbon.SetEnabled(true);

                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, "Settings", false);
            }
            return false;
        }

        /// <summary>
        /// Returns the deepest ancestor shared by all the given nodes, found by comparing their
        /// root-first ancestor paths; null or empty input gives null, and an exception gives an
        /// empty TableElementNode.
        /// </summary>
        public ITableElementNode GetRootSoThatNodesAreVisible(ITableElementNode[] nodes)
        {
            try
            {
                if (nodes == null || nodes.Count() == 0)
                {
                    return null;
                }
                var pathTable = new List<List<ITableElementNode>>();
                foreach (var node in nodes)
                {
                    pathTable.Add(new List<ITableElementNode>());
                }

                // Each row lists a node's ancestors from the root down, not counting the node
                // itself, because every parent is inserted at the front.
                for (var i = 0; i < nodes.Count(); i++)
                {
                    for (var node = nodes[i].Parent; node != null; node = node.Parent)
                    {
                        pathTable[i].Insert(0, node);
                    }
                }
                // Only positions present in every path can be shared; if any node has no parent,
                // the minimum is 0 and the result is null.
                var minimumRowLength = pathTable.Min(x => x.Count);
                ITableElementNode lowestCommonAncestor = null;
                // Example: paths [R, A] and [R, A, B] share R and A, so A is returned; paths [R,
                // A] and [R, C] differ at index 1, so R is returned. A single node returns its
                // direct parent.
                for (var i = 0; i < minimumRowLength; i++)
                {
                    var ancestor = pathTable[0][i];
                    var isCommon = true;
                    for (var j = 1; j < pathTable.Count; j++)
                    {
                        if (pathTable[j].Count > i && !ancestor.Equals(pathTable[j][i]))
                        {
                            isCommon = false;
                            break;
                        }
                    }
                    if (!isCommon)
                    {
                        break;
                    }
                    lowestCommonAncestor = ancestor;
                }

                return lowestCommonAncestor;
            }
            catch (Exception)
            {
                return new TableElementNode();
            }
        }

        /// <summary>
        /// Loads the chosen row into the task pane's Settings panel, checks whether a logged-out
        /// connection is still valid, and sets which fields and buttons are enabled.
        /// </summary>
        private void OnListViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Excel.XlMousePointer oldcursor = Globals.ThisAddIn.Application.Cursor;
            try
            {
                Globals.ThisAddIn.Application.Cursor = Excel.XlMousePointer.xlWait;
                var taskNav = TaskPaneHelper.Instance.TaskPane;
                if (e.AddedItems.Count > 0)
                {
                    // The role handler is detached so that filling the role combo from the row
                    // does not count as a role change for a logged-in session.
                    taskNav.Settings.txtRole.SelectionChanged -= OnTxtRoleSelectionChanged;
                    using (new OverrideCursor(Cursors.Wait))
                    {
                        var row = (e.AddedItems[0] as LogInDataInSettings);
                        // A fresh copy is stored, so later changes through SelectedLoginSettings
                        // do not modify the list row.
                        taskNav.Settings.SelectedLoginSettings = new LogInDataInSettings
                        {
                            Host = row.Host,
                            Model = row.Model,
                            Port = row.Port,
                            RepositoryName = row.RepositoryName,
                            Role = row.Role,
                            Status = row.Status,
                            UserName = row.UserName,
                            XmlTag = row.XmlTag,
                        };
                        LoginProblems problems = LoginProblems.None;
                        // The connection is only checked for logged-out rows; logged-in rows keep
                        // no problems.
                        if (row.Status == SessionStatus.IsLoggedOut)
                        {
                            problems = _appController.IsConnectionInformationValid(row.RepositoryName);
                        }
                        taskNav.Settings.SelectedLoginSettings.RepositoryName = row.RepositoryName;
                        taskNav.Settings.SelectedLoginSettings.Model = row.Model;
                        taskNav.Settings.SelectedLoginSettings.ModelType = row.ModelType;
                        // The password box is emptied on every selection so a password never
                        // carries over to another login.
                        taskNav.Settings.password.Password = string.Empty;

                        // All three labels are reset before marking, so highlights from a
                        // previously chosen row do not remain.
                        taskNav.Settings.labelDetailsPort.Background = Brushes.Transparent;
                        taskNav.Settings.labelDetailsHost.Background = Brushes.Transparent;
                        taskNav.Settings.labelDetailsRepository.Background = Brushes.Transparent;
                        if (problems != LoginProblems.None)
                        {
                            // Host-and-port problems mark both fields, port problems mark only the
                            // port, and any other problem marks the repository and appends the
                            // not-found text to the copy's name.
                            if (problems == LoginProblems.HostAndPortInvalid)
                            {
                                taskNav.Settings.labelDetailsPort.Background = Brushes.PaleVioletRed;
                                taskNav.Settings.labelDetailsHost.Background = Brushes.PaleVioletRed;
                                taskNav.Settings.txtHost.Text += SOLNONEX.Office.Shared.Internationalization.Resources.SettingsInvalid;
                                taskNav.Settings.txtPort.Text += SOLNONEX.Office.Shared.Internationalization.Resources.SettingsInvalid;
                            }
                            else if (LoginProblems.PortInvalid == problems)
                            {
                                taskNav.Settings.labelDetailsPort.Background = Brushes.PaleVioletRed;
                                taskNav.Settings.txtPort.Text += SOLNONEX.Office.Shared.Internationalization.Resources.SettingsInvalid;
                            }
                            else
                            {
                                taskNav.Settings.labelDetailsRepository.Background = Brushes.PaleVioletRed;
                                taskNav.Settings.SelectedLoginSettings.RepositoryName += SOLNONEX.Office.Shared.Internationalization.Resources.SettingsNotFound;
                            }
                            // When the connection is invalid, the user name and role combos are
                            // disabled and the list selection is cleared.
                            taskNav.Settings.txtUsername.IsEnabled = false;
                            taskNav.Settings.txtRole.IsEnabled = false;
                            taskNav.Settings.ListViewLogInData.SelectedItems.Clear();

                        }
                        // Forget stays available for any chosen row, while login and logout start
                        // disabled and the status below enables the right one.
                        taskNav.Settings.btnForget.IsEnabled = true;
                        taskNav.Settings.btnLogIn.IsEnabled = false;
                        taskNav.Settings.btnLogOut.IsEnabled = false;

                        // Statuses other than these two leave only Forget enabled.
                        switch (row.Status)
                        {
                            case SessionStatus.IsLoggedOut:
                                taskNav.Settings.password.Background = Brushes.AntiqueWhite;
                                taskNav.Settings.txtUsername.IsEnabled = true;
                                taskNav.Settings.txtRole.IsEnabled = true;
                                taskNav.Settings.btnLogIn.IsEnabled = true;
                                break;
                            case SessionStatus.IsLoggedIn:
                                taskNav.Settings.password.Background = txtHost.Background;
                                taskNav.Settings.txtUsername.IsEnabled = false;
                                taskNav.Settings.txtRole.IsEnabled = true;
                                taskNav.Settings.btnLogOut.IsEnabled = true;
                                break;

                        }
                        // This may disable the login button again if the user name or role is
                        // still missing.
                        VerifyIfLoginDataIsCompleted(row.Status);
                    }
                    // The role handler is attached again only after the row is fully loaded.
                    taskNav.Settings.txtRole.SelectionChanged += OnTxtRoleSelectionChanged;
                }
                else
                {
                    // When the selection becomes empty, every action and combo is disabled.
                    taskNav.Settings.SelectedLoginSettings = null;
                    taskNav.Settings.btnForget.IsEnabled = false;
                    taskNav.Settings.btnLogIn.IsEnabled = false;
                    taskNav.Settings.btnLogOut.IsEnabled = false;
                    taskNav.Settings.txtRole.IsEnabled = false;
                    taskNav.Settings.txtUsername.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
            finally
            {
                Globals.ThisAddIn.Application.Cursor = oldcursor;
            }
        }

        /// <summary>
        /// Enables the login button only for a session that is not logged in, has a user name, and
        /// has a role or is a special user without a role; in every other case, including an
        /// exception, it stays disabled.
        /// </summary>
        private void VerifyIfLoginDataIsCompleted(SessionStatus status)
        {
            try
            {
                // Disabling first means each early return and each exception leaves the button
                // off.
                btnLogIn.IsEnabled = false;

                if (status == SessionStatus.IsLoggedIn)
                {
                    return;
                }

                var cmbUserName = txtUsername.SelectedValue as string;
                var cmbRole = txtRole.SelectedValue as string;

                //check if username is missing
                if (string.IsNullOrEmpty(cmbUserName))
                {
                    return;
                }

                //check if role is missing for normal user
                if (!string.IsNullOrEmpty(cmbRole) || (string.IsNullOrEmpty(cmbRole) && _appController.IsSpecialUser(cmbUserName, cmbRole)))
                {
                    btnLogIn.IsEnabled = true;
                }

            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        private string GetHostName()
        {
            return SystemUtils.FQHostName;
        }
        private string GetDisplayName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// The fully qualified host name is what FilterUsersForSession looks for inside each
        /// login's HostDisplay.
        /// </summary>
        private string GetHostDisplay()
        {
            return this.GetHostName();
        }

        /// <summary>
        /// Fills the user names that can be chosen for the given login session.
        /// </summary>
        private void FilterUsersForSession(LogInDataInSettings logginSession)
        {
            // Both lists are emptied first, so a null session leaves no choices on show.
            Roles.Clear();
            UserNames.Clear();

            if (logginSession == null)
            {
                return;
            }

            var allUsernames = _appController.GetAllUsers(logginSession.RepositoryName, logginSession.ModelName, logginSession.ModelType);

            var allLogins = _appController.GetCurrentLogins(logginSession.RepositoryName, logginSession.ModelName, logginSession.ModelType);

            var currentMachine = this.GetHostDisplay();
            // A login counts as made from this machine when its HostDisplay contains this
            // machine's fully qualified host name.
            var ownLogins = allLogins.Where(o => o.HostDisplay != null && o.HostDisplay.Contains(currentMachine)).ToList();

            // When this machine already holds a login, only the first such user is offered.
            if (ownLogins.Count > 0)
            {
                // We can login as the user that is already logged
                allUsernames.Clear();
                allUsernames.Add(ownLogins[0].UserName);
            }
            else
            {
                // Users logged on a different machine cannot be logged in -> append the warning at the end
                foreach (var login in allLogins)
                {
                    var pos = allUsernames.IndexOf(login.UserName);
                    // Each user logged in elsewhere is replaced in place by the name plus the
                    // suffix, which OnTxtUsernameSelectionChanged later treats as not selectable.
                    allUsernames[pos] = login.UserName + SOLNONEX.Office.Shared.Internationalization.Resources.OtherInfoLoginAccount;
                }
            }

            foreach (var user in allUsernames)
            {
                UserNames.Add(user);
            }

            var prevUser = logginSession.UserName;

            // With exactly one name, it is assigned to the session; with several, the previous
            // name is kept if it is offered plainly or with the suffix, and otherwise left
            // unchanged.
            if (allUsernames.Count == 1)
            {
                logginSession.UserName = UserNames[0];
            }
            else
            {
                // Try to at least select the username/append if its there
                var prevUserOwn = prevUser + SOLNONEX.Office.Shared.Internationalization.Resources.OtherInfoLoginAccount;
                if (UserNames.Contains(prevUser))
                {
                    logginSession.UserName = prevUser;
                }
                else if (UserNames.Contains(prevUserOwn))
                {
                    logginSession.UserName = prevUserOwn;
                }
            }
        }

        /// <summary>
        /// Logs out the chosen session with the full logout path, then clears the list selection
        /// and the task pane panel's selected settings.
        /// </summary>
        private void OnBtnLogOutClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var selectedSheet = ExcelSelection.Instance.SelectedSheet;
                var taskNav = TaskPaneHelper.Instance.TaskPane;

                IModel logginContext = SelectedLoginSettings.Model;
                LogOutFromModel(logginContext, false);
                ListViewLogInData.SelectedItem = null;
                taskNav.Settings.SelectedLoginSettings = null;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, SOLNONEX.Office.Shared.Internationalization.Resources.MessageLogOutTitle);
            }
        }

        /// <summary>
        /// Marks the matching row as logged out and clears the model's grid layout if it is the
        /// current one. The real logout and the removal from LoggedInModels happen only when silent
        /// is false or forceLogout is true.
        /// </summary>
        public void LogOutFromModel(IModel model, bool silent, bool forceLogout = false)
        {
            try
            {
                // Rows are matched by the model's ComboName; if no row matches, only the layout
                // and logout steps run.
                LogInDataInSettings logData = LogInData.FirstOrDefault(p => p.Model.ComboName.Equals(model.ComboName));
                if (logData != null)
                {
                    logData.Status = SessionStatus.IsLoggedOut;
                }


                var selectedSheet = ExcelSelection.Instance.SelectedSheet;

                string currentModel = string.Empty;
                if (TaskPaneHelper.Instance.JanusControl.CurrentModel != null)
                {
                    currentModel = TaskPaneHelper.Instance.JanusControl.CurrentModel.ComboName;
                }

                bool isCurrentModelSelected = false;
                // Only the model on show in the Janus control has its layout saved and its cached
                // columns cleared.
                if (currentModel.Equals(model.ComboName))
                {
                    isCurrentModelSelected = true;

                    ExcelGridLayoutHelper.SaveJanusLayoutToXml(model);
                    LoggedInModels.Instance[model].JanusColumns = null;
                }

                SelectedLoginSettings = null;
                // With silent true and forceLogout false, the model stays in LoggedInModels and no
                // logout call is made.
                if (!silent || forceLogout)
                {
                    try
                    {
                        LogHelper.Instance.LogoutFromModel(model, true, forceLogout);
                    }
                    catch (Exception ex)
                    {
                        ApplicationLogManager.ProcessError(ex, null, false);
                    }
                    finally
                    {
                        if (isCurrentModelSelected)
                        {
                            // Clearing the tree and the grid on every sheet removes data from the
                            // logged-out model wherever it was shown.
                            Action<Excel.Worksheet> clear = (Excel.Worksheet s) =>
                            {
                                TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(s).treeView.Clear();
                                TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(s).gridView.Clear();
                            };

                            ExcelCOMMethods.Instance.ExecuteEachSheet(clear);
                        }
                        // Runs in finally, so the model is removed from LoggedInModels even when
                        // the logout call throws.
                        LoggedInModels.Instance.Remove(model);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, SOLNONEX.Office.Shared.Internationalization.Resources.MessageLogOutTitle);
            }
        }

        /// <summary>
        /// Forgets the chosen login: logs it out first if needed, then removes it from the settings
        /// file, from LogInData and from the workbook's login XML.
        /// </summary>
        private void OnBtnForgetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var selectedSheet = ExcelSelection.Instance.SelectedSheet;
                var taskpane = TaskPaneHelper.Instance.TaskPane;


                if (taskpane.Settings.ListViewLogInData.SelectedItem != null)
                {
                    LogInDataInSettings logginSession = taskpane.Settings.ListViewLogInData.SelectedItem as LogInDataInSettings;
                    if (logginSession.Status == SessionStatus.IsLoggedIn)
                    {
                        LogOutFromModel(logginSession.Model, false);
                    }

                    // File removal goes before the collection removal and the XML save, so the
                    // workbook XML is written without the forgotten row.
                    RemoveLoginSettings(logginSession);

                    taskpane.Settings.LogInData.Remove(logginSession);
                    
                    LogInDataInSettings.SaveLoginsDataInXML(Globals.ThisAddIn.Application.ActiveWorkbook);
                }
                ListViewLogInData.SelectedItem = null;
                SelectedLoginSettings = null;

            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, SOLNONEX.Office.Shared.Internationalization.Resources.SettingsBtnForget);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        #region User Settings
        /// <summary>
        /// Builds the settings file path under the roaming application data folder and also returns
        /// the directory and file name through the out parameters.
        /// </summary>
        private string GetSettingsFilePath(out string directoryPath, out string fileName)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Example Vendor");
            directoryPath = Path.Combine(path, "I4ME");
            fileName = "logins.i4me";
            path = Path.Combine(directoryPath, fileName);

            return path;
        }

        /// <summary>
        /// Loads the user login settings
        /// </summary>
        /// <returns></returns>
        public List<LogInDataInSettings> LoadLoginUserSettings()
        {
            string directoryPath;
            string fileName;

            var path = GetSettingsFilePath(out directoryPath, out fileName);

            try
            {
                var logInSetings = new List<LogInDataInSettings>();
                if (Directory.Exists(directoryPath) && File.Exists(path))
                {
                    using (FileStream fs = File.OpenRead(path))
                    {
                        if (fs.Length != 0)
                        {
                            var formatter = new BinaryFormatter();
                            fs.Position = 0;
                            logInSetings = (List<LogInDataInSettings>)formatter.Deserialize(fs);
                        }
                    }
                }

                return logInSetings;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
                File.Delete(path);
            }
            return new List<LogInDataInSettings>();
        }

        /// <summary>
        /// Deletes every saved entry whose host, model name, model type, port, repository and user
        /// name all equal the given login's, then writes the list back.
        /// </summary>
        public void RemoveLoginSettings(LogInDataInSettings login)
        {
            string directoryPath;
            string fileName;

            var path = GetSettingsFilePath(out directoryPath, out fileName);
            try
            {
                if (Directory.Exists(directoryPath) && File.Exists(path))
                {
                    var logInSetings = new List<LogInDataInSettings>();
                    var formatter = new BinaryFormatter();
                    using (FileStream fs = File.OpenRead(path))
                    {
                        if (fs.Length > 0)
                        {
                            logInSetings = (List<LogInDataInSettings>)formatter.Deserialize(fs);
                            List<LogInDataInSettings> existing =
                                logInSetings.Where(o => o.Host == login.Host && o.ModelName == login.ModelName
                                                         && o.ModelType == login.ModelType && o.Port == login.Port &&
                                                        o.RepositoryName == login.RepositoryName &&
                                                        o.UserName == login.UserName).ToList();
                            if (existing.Count > 0)
                            {
                                logInSetings.RemoveAll(p => existing.Contains(p));
                            }
                        }
                    }

                    // The list is written back even when nothing matched or the file was empty.
                    using (FileStream fs = File.OpenWrite(path))
                    {
                        formatter.Serialize(fs, logInSetings);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
                // A file that cannot be read or written is deleted, so the next save starts a
                // fresh list.
                File.Delete(path);
            }
        }

        /// <summary>
        /// Saves a login, replacing any entry for the same connection; it creates the folder and
        /// the file when they do not exist yet.
        /// </summary>
        public void SaveLoginSettings(LogInDataInSettings login)
        {
            string directoryPath, fileName;
            var path = GetSettingsFilePath(out directoryPath, out fileName);
            try
            {
                if (Directory.Exists(directoryPath))
                {
                    if (File.Exists(path))
                    {
                        var formatter = new BinaryFormatter();
                        var logInSettings = new List<LogInDataInSettings>();
                        using (FileStream fs = File.OpenRead(path))
                        {
                            if (fs.Length > 0)
                            {
                                logInSettings = (List<LogInDataInSettings>)formatter.Deserialize(fs);
                                // An entry matches on model name, port and model type, and on host
                                // without case (a stored null host matches any host); a stored
                                // repository is compared by its part after the last separator, so
                                // "C:\data\repo" matches "repo".
                                List<LogInDataInSettings> existing =
                                    logInSettings.Where(o => (o.Host == null || o.Host.ToUpper().Equals(login.Host?.ToUpper())) &&
                                                             o.ModelName == login.ModelName && o.Port == login.Port && o.ModelType == login.ModelType
                                                            && (o.RepositoryName?.Contains(Path.DirectorySeparatorChar) == true ? o.RepositoryName.Substring(o.RepositoryName.LastIndexOf(Path.DirectorySeparatorChar) + 1) :
                                                                                                             o.RepositoryName) == login.RepositoryName).ToList();
                                if (existing.Count > 0)
                                {
                                    logInSettings.RemoveAll(p => existing.Contains(p));
                                }
                            }
                            // The login is added even when the file was empty, so each path
                            // through this branch writes it.
                            logInSettings.Add(login);
                        }

                        using (FileStream fs = File.OpenWrite(path))
                        {
                            formatter.Serialize(fs, logInSettings);
                        }
                        // Returning here skips the single-entry write below, which is only for a
                        // newly created file.
                        return;
                    }
                    else
                    {
                        // The file is created and its handle closed at once, so OpenWrite below
                        // can open it again.
                        using (File.Create(path)) ;
                    }
                }
                else
                {
                    Directory.CreateDirectory(directoryPath);
                    using (File.Create(path)) ;
                }

                // Reached only after creating the file: it writes a new list holding just this
                // login.
                using (FileStream fs = File.OpenWrite(path))
                {
                    var formatter = new BinaryFormatter();
                    var logInSettings = new List<LogInDataInSettings>();
                    logInSettings.Add(login);
                    formatter.Serialize(fs, logInSettings);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
                // On any failure the file is deleted after logging, so a bad file does not block
                // later saves.
                File.Delete(path);
            }
        }
        #endregion
        #endregion
    }
}
