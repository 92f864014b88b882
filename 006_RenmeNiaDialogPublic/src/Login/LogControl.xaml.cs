/*
 * A WPF control for logging in: the user picks a model from a model tree, then a user and a role,
 * and enters a password. Changing the model clears the user, role and password fields and shows
 * the model's details and its last user and machine. Opening the user drop-down, or a pending
 * preselection, runs InitUsers. InitUsers connects, reuses any existing login or loads the user
 * list, and then disconnects. Login state is read from controls: CanLogin is the first button's
 * enabled state, and IsLoggedIn is true while the user combo is disabled. Init must run after
 * construction to configure and fill the model list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.API.srv.excellence;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.ConfigurationFile.LogIniFile;
using RenmeNia.Util.Windows;
using RenmeNia.Windows;
using StandardDialog = RenmeNia.Windows.StandardDialog;

namespace RenmeNia.Dialog.Public.Login
{
	/// <summary>
	/// Interaction logic for LogControl.xaml
	/// </summary>
	public partial class LogControl : UserControl
	{
		/// <summary>
		/// The constructor sets this property and SupportIniFileProperty to true, so the registered
		/// default of false only shows before that point.
		/// </summary>
		public static readonly DependencyProperty IsButtonVisibleProperty = DependencyProperty.Register("IsButtonVisible", typeof (bool), typeof (LogControl));

		public static readonly DependencyProperty SupportIniFileProperty = DependencyProperty.Register("SupportIniFile", typeof (bool), typeof (LogControl));

		public bool IsButtonVisible
		{
			get { return (bool)GetValue(IsButtonVisibleProperty); }
			set { SetValue(IsButtonVisibleProperty, value); }
		}

		public bool SupportIniFile
		{
			get { return (bool)GetValue(SupportIniFileProperty); }
			set { SetValue(SupportIniFileProperty, value); }
		}

		/// <summary>
		/// Mirrors the enabled state of the first button-bar button, which EnableLogin and the
		/// model-selection handler switch.
		/// </summary>
		public bool CanLogin
		{
			get { return this.getCanLogin(); }
		}

		/// <summary>
		/// Returns null when no model entry is selected.
		/// </summary>
		public Model Model
		{
			get { return this.getModel(); }
		}

		/// <summary>
		/// Raised only from LoginNow(true), that is from the login button; the public Login() never
		/// raises it.
		/// </summary>
		public event EventHandler DoLogin;

		/// <summary>
		/// Raised by EnableLogin, and only when the button state actually flips.
		/// </summary>
		public event EventHandler CanLoginChanged;

		/// <summary>
		/// Set after a login attempt when SupportIniFile is true, even if that attempt returned no
		/// login.
		/// </summary>
		public LogEntry SelectedEntry { get; private set; }

		public static bool SortByModel
		{
			get { return true; }
		}

		#region Public Interface

		/// <summary>
		/// The alsoExModels argument is ignored.
		/// </summary>
		[Obsolete("Init(bool alsoExModels, LicenseManager lMgr) is deprecated, please use Init(LicenseManager lMgr) instead.")]
		public void Init(bool alsoExModels, LicenseManager lMgr)
		{
			this.Init(lMgr);
		}

		/// <summary>
		/// Copies ShowPrivateModels and the Selected* values into the model list before
		/// RefreshTreeFromData, so those values must be set before this call. Exceptions are shown
		/// in an error dialog and not rethrown.
		/// </summary>
		public void Init(LicenseManager lMgr)
		{
			try
			{
				this.uxModelList.ShowPrivateModels = this.ShowPrivateModels;
				this.uxModelList.LicSrv = lMgr.LicenseServer;
				this.uxModelList.SelectVersion = this.SelectedVersion;
				this.uxModelList.SelectModel = this.SelectedModel;
				this.uxModelList.SelectRep = this.SelectedRep;
				this.uxModelList.RefreshTreeFromData();
                FocusHelper.SetDelayed(this.uxModelList);
			}
			catch (Exception ex)
			{
				StandardDialog.Msg.Error(ex);
			}
		}

		public void Init(LicenseServer lSrv)
		{
			// Only the license server of the LicenseManager singleton is handled; calls for any
			// other server return without doing anything.
			if (lSrv != LicenseManager.Instance.LicenseServer) return;
            if(!PrivateCloudModelSelector.AreModelsInitiallyLoaded)
            {
                // Active models are loaded the first time only; after that the cached list is
                // used.
                uxModelList.GetActiveModelsInitial();
            }

            this.Init(LicenseManager.Instance);
		}

		public string SelectedVersion { get; set; }
		public string SelectedModel { get; set; }
		public string SelectedRep { get; set; }
		/// <summary>
		/// SelectedAdmin, SelectedGuest and SelectedUser act once. The next model-selection change
		/// uses them to run InitUsers and then resets them. SelectedRole is never reset.
		/// </summary>
		public bool SelectedAdmin { get; set; }
		public bool SelectedGuest { get; set; }
		public string SelectedUser { get; set; }
		public string SelectedRole { get; set; }
		/// <summary>
		/// Set when InitUsers reuses a login, or when the button click's result has DoLogout true.
		/// </summary>
		internal bool DidLogin { get; private set; }

		#endregion

		#region Constructor

		public LogControl()
		{
			this.InitializeComponent();

			this.SupportIniFile = true;
			this.IsButtonVisible = true;
		}

		#endregion

		#region Events

		/// <summary>
		/// The details, login and info groups are shown only when the selected model is an
		/// excellence model whose server can be connected. Otherwise all fields are blanked.
		/// </summary>
		private void ModelListSelectionChanged(object sender, EventArgs e)
		{
			uxInfoText.Text = null;

			LogModel selModel = this.uxModelList.SelectedModel;
            ExcellenceModel selExcModel = selModel?.RepModel.AsExcellenceModel;

			if (selExcModel != null && selExcModel.Server.Status.HasFlag(ServerStatus.CanBeConnected))
			{
				this.uxModelDescription.Text = selModel.Description;
				// The MRU key is the model name plus the last backslash segment of the repository
				// name. For example, model "M" in "srv\repo" gives "M@repo".
				string[] strs = selModel.RepName.Split('\\');
				LogEntry e2;
				if (this.uxModelList.MruList.TryGetValue(selModel.ModelName + "@" + strs[strs.Length - 1], out e2))
				{
					this.uxLogEntryUserName.Text = e2.UserName;
					this.uxLogEntryMachine.Text = e2.MachineName;
				}
				else
				{
					this.uxLogEntryUserName.Text = string.Empty;
					this.uxLogEntryMachine.Text = string.Empty;
				}

				this.uxDetailGroup.Visibility = Visibility.Visible;
				this.uxLogGroup.Visibility = Visibility.Visible;
				this.UxButtonBar.Buttons[0].IsEnabled = true;
				this.uxInfoGroup.Visibility = Visibility.Visible;
			}
			else
			{
				this.uxModelDescription.Text = string.Empty;
				this.uxLogEntryUserName.Text = string.Empty;
				this.uxLogEntryMachine.Text = string.Empty;

				this.uxDetailGroup.Visibility = Visibility.Collapsed;
				this.uxLogGroup.Visibility = Visibility.Collapsed;
				this.UxButtonBar.Buttons[0].IsEnabled = false;
				this.uxInfoGroup.Visibility = Visibility.Collapsed;
			}
			// In both branches the button ends disabled until InitUsers enables it. The user combo
			// is re-enabled, so IsLoggedIn reads false again.
			this.EnableLogin(false);
			this.uxUserName.ItemsSource = null;
			this.uxUserName.Text = string.Empty;
			this.uxUserName.IsEnabled = true;
			this.uxUserRole.Text = string.Empty;
			this.uxUserRole.IsEnabled = false;
			this.uxPasswordBox.Password = string.Empty;
			this.uxPasswordBox.Visibility = Visibility.Hidden;

			// A pending preselection loads users at once. Otherwise users load when the drop-down
			// opens.
			if (selExcModel != null)
			{
				if(SelectedAdmin || SelectedGuest || !string.IsNullOrWhiteSpace(SelectedUser))
				{
					this.InitUsers();
				}
			}
			this.SelectedAdmin = false;
			this.SelectedGuest = false;
			this.SelectedUser = string.Empty;
		}

		/// <summary>
		/// Users are reloaded on every opening of the drop-down.
		/// </summary>
		private void uxUserName_DropDownOpened(object sender, EventArgs e)
		{
			this.InitUsers();
		}

		/// <summary>
		/// Runs under a busy cursor while connected to the model's server. The finally block always
		/// disconnects and clears the cursor, even after an error dialog.
		/// </summary>
		private void InitUsers()
		{
			LogModel selModel = this.uxModelList.SelectedModel;
            ExcellenceModel selExcModel = selModel?.RepModel.AsExcellenceModel;
			bool isSingleSignOn = selExcModel?.Server.IsSingleSignOn ?? false;

			this.uxUserName.IsEnabled = true;
			this.uxUserRole.IsEnabled = true;

			this.uxPasswordBox.Visibility = Visibility.Visible;
			this.EnableLogin(true);
			this.uxInfoText.Text = null;

            if (selExcModel != null && selExcModel.Server.Status.HasFlag(ServerStatus.CanBeConnected))
			{
				this.EnableLogin(true);

				// WaitCursor on
				object cookie = MouseCursor.RegisterUntimedBusyObject(this);

				try
				{
					// Argh! Hardcoded dependencies
					selExcModel.Server.Connect();

					ADLoginAble adLA;
					string uName;
					string rName;
					// relogin stays true when the existing login is for this same model, and the
					// values then come from that login. Otherwise the three login kinds are tried
					// in order, stopping at the first that succeeds.
					bool relogin = true;
					if(Ino.Model == null || Ino.Site == null || Ino.Site.Login == null || !Ino.Model.Equals(selExcModel))
					{
						relogin = selExcModel.TryReLogin(K_LOGINKIND.LOGIN_KIND_REGULAR);
						if(!relogin)
							relogin = selExcModel.TryReLogin(K_LOGINKIND.LOGIN_KIND_EVENTHANDLER);
						if(!relogin)
							relogin = selExcModel.TryReLogin(K_LOGINKIND.LOGIN_KIND_WEBSERVICE);

						if(relogin && selExcModel.Login != null)
						{
							ADLogin adL = selExcModel.Login.AsExcellence.LoginId;

							adLA = adL.LoginAble;
							// Admin and guest logins show the model user's name; other logins show
							// the display name.
							if(adL.LogStatus == K_LOGSTATUS.LOG_ADMIN || adL.LogStatus == K_LOGSTATUS.LOG_GUEST)
								uName = adL.MdlUser.Name;
							else
								uName = adL.DisplayName;
							rName = adL.RoleName;

							this.DidLogin = true;
						}
						else
						{
							adLA = null;
							uName = null;
							rName = null;
						}
					}
					else
					{
						adLA = Ino.Site.Login.ID.LoginAble;
						uName = Ino.Site.Login.UserName;
						rName = Ino.Site.Login.RoleName;
					}

					// With an existing login the user combo gets a single fixed entry and is
					// disabled, which makes IsLoggedIn true. The password box is shown only for an
					// admin.
					if(relogin)
					{
						// already logged in
						ADMdlUser adMU;
						if((adMU = adLA as ADMdlUser) != null)
						{
							this.uxUserName.ItemsSource = new List<LogUser>
							{
								new LogUser(adMU,uName)
							};
							this.uxUserName.IsEnabled = false;
							// The role is offered only if the user has a role matching the login's
							// role name.
							if (adMU.GetUsrRoleByPattern(rName).Count > 0)
							{
								this.uxUserRole.ItemsSource = new List<LogRole>
								{
									new LogRole(rName)
								};
							}
							this.uxUserRole.IsEnabled = false;
							this.uxPasswordBox.Visibility = Visibility.Hidden;
						}
						else
						{
							if ((adLA as ADMdlAdmin) != null)
							{
								this.uxUserName.ItemsSource = new List<LogUser>
								{
									new LogUser(true)
								};
								this.uxUserName.IsEnabled = false;
								this.uxUserRole.Text = "";
								this.uxUserRole.IsEnabled = false;
								this.uxPasswordBox.Visibility = Visibility.Visible;
							}
							else
							{
								if ((adLA as ADMdlGuest) != null)
								{
									this.uxUserName.ItemsSource = new List<LogUser>
									{
										new LogUser(false)
									};
									this.uxUserName.IsEnabled = false;
									this.uxUserRole.Text = "";
									this.uxUserRole.IsEnabled = false;
									this.uxPasswordBox.Visibility = Visibility.Hidden;
								}
							}
						}
						this.uxInfoText.Text = NlsDlg.UserIsAlreadyLoggedIn;
					}
					else
					{
						// No existing login, so the full user list is fetched; the single-sign-on
						// flag is passed along.
						selModel.GetUserList(isSingleSignOn);
					}

					// Removes user kinds the model currently disallows before the list is bound
					// below.
					CheckIfLoginIsRevoked(selModel);

					if(adLA == null)
					{
						// Clearing first makes the combo rebind even when Users is the same list
						// instance as before.
						this.uxUserName.ItemsSource = null;
						this.uxUserName.ItemsSource = selModel.Users;
						if (SelectedAdmin)
						{
							LogUser sel = selModel.Users.Find(u => u.Kind == LogUserKind.ADMIN);
							if (sel != null)
							{
								this.uxUserName.SelectedItem = sel;
							}
						}
						else if (SelectedGuest)
						{
							LogUser sel = selModel.Users.Find(u => u.Kind == LogUserKind.GUEST);
							if (sel != null)
							{
								this.uxUserName.SelectedItem = sel;
							}
						}
						else if(!string.IsNullOrWhiteSpace(SelectedUser))
						{
							LogUser user = selModel.Users.Find(u => Equals(u.Name, SelectedUser));
							if(user != null)
							{
								this.uxUserName.SelectedItem = user;
								if (!string.IsNullOrWhiteSpace(SelectedRole))
								{
									// The role list is read back from the role combo, so a
									// preselected role is only found if selecting the user has
									// already filled that combo.
									List<LogRole> l = this.uxUserRole.ItemsSource as List<LogRole>;
									if (l != null)
									{
										LogRole role = l.Find(r => Equals(r.Name, SelectedRole));
										if (role != null)
										{
											this.uxUserRole.SelectedItem = role;
										}
									}
								}
							}
						}
					}
				}
				catch (Exception e1)
				{
					StandardDialog.Msg.Error(e1);
				}
				finally
				{
                    selExcModel.Server.Disconnect();
					MouseCursor.UnregisterUntimedBusyObject(cookie);
				}
			}
		}

		/// <summary>
		/// GetLoginInfo may rewrite the info text and reports which user kinds may log in.
		/// Disallowed entries are removed from the model's user list itself.
		/// </summary>
		private void CheckIfLoginIsRevoked(LogModel imodel)
		{
			string strInfo = this.uxInfoText.Text;

			bool userAllowed, guestAllowed, adminAllowed;

			ModelLoginWindow.GetLoginInfo(imodel.RepModel.AsExcellenceModel, ref strInfo, out userAllowed, out guestAllowed, out adminAllowed);

			if (!userAllowed || !guestAllowed || !adminAllowed)
			{
				// The loop runs backwards so a removal does not shift entries not yet visited.
				for(int i = imodel.Users.Count - 1; i >= 0; i--)
				{
					LogUser user = imodel.Users[i];
					if((!userAllowed && user.Kind == LogUserKind.USER) || (!guestAllowed && user.Kind == LogUserKind.GUEST) || (!adminAllowed && user.Kind == LogUserKind.ADMIN))
					{
						imodel.Users.Remove(user);
					}
				}
			}

			if (!uxInfoText.Text.Equals(strInfo))
			{
				this.uxInfoText.Text = strInfo;
			}

			// The info line is visible only when it holds text.
			this.uxInfoText.Visibility = (this.uxInfoText.Text?.Length ?? 0) > 0 ? Visibility.Visible : Visibility.Hidden; 
		}


		/// <summary>
		/// Sets the role choices and password visibility by user kind. An admin hides the password
		/// under single sign-on. A guest always shows it. A user hides it under single sign-on only
		/// when roles exist.
		/// </summary>
		private void uxUserName_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			LogModel selModel = this.uxModelList.SelectedModel;
			if (selModel == null) return;
			RepositoryServer repServer = selModel.Repository.RepServer;
			if (repServer == null) return;

			LogUser selUser = (LogUser)this.uxUserName.SelectedItem;
			if (selUser == null) return;

			this.uxPasswordBox.Password = string.Empty;
			switch (selUser.Kind)
			{
				case LogUserKind.ADMIN:
					this.uxUserRole.ItemsSource = null;
					this.uxUserRole.IsEnabled = false;
					this.uxPasswordBox.Visibility = selModel.RepModel.Server.IsSingleSignOn
						? Visibility.Hidden
						: Visibility.Visible;
					break;
				case LogUserKind.GUEST:
					this.uxUserRole.ItemsSource = null;
					this.uxUserRole.IsEnabled = false;
					this.uxPasswordBox.Visibility = Visibility.Visible;
					break;
				case LogUserKind.USER:
					this.uxUserRole.IsEnabled = true;
					this.uxUserRole.ItemsSource = selUser.Roles;
					if (selUser.Roles != null)
					{
						// Picks the recent role, or else the first role. For example, with roles
						// [A, B, C] a recent role of "B" gives index 1, and "X" gives 0.
						int i = -1;
						if (!string.IsNullOrEmpty(selUser.RecentRole))
						{
							foreach (LogRole role in selUser.Roles)
							{
								if (role.Name.Equals(selUser.RecentRole))
								{
									i = selUser.Roles.IndexOf(role);
									break;
								}
							}
						}
						if (i < 0) i = 0;
						this.uxUserRole.SelectedIndex = i;
						this.uxPasswordBox.Visibility = repServer.IsSingleSignOn ? Visibility.Hidden : Visibility.Visible;
					}
					else
					{
						this.uxUserRole.ItemsSource = new List<LogRole>();
						this.uxPasswordBox.Visibility = Visibility.Visible;
					}
					break;
			}
		}

		/// <summary>
		/// Performs the login without raising DoLogin.
		/// </summary>
		public LoginResult Login()
		{
			return this.LoginNow(false);
		}

		private LoginResult LoginNow(bool fireDoLogin)
		{
			// The result starts as cancelled, with DoLogout true unless the user combo is
			// disabled.
			LoginResult res = new LoginResult
                                  {
                                      DoLogout = !this.IsLoggedIn,
                                      Cancel = true,
                                      Model = this.Model
                                  };
			LogModel lModel = this.uxModelList.SelectedModel;
			if(lModel?.RepModel != null)
			{
				LogUser lUser = this.uxUserName.SelectedItem as LogUser;
				if (lUser != null)
				{
					LogRole lRole = this.uxUserRole.SelectedItem as LogRole;

					Model selExcModel = lModel.RepModel;
					// If the model already has a login, this counts as success and no new login is
					// made.
					if(selExcModel.HasLogin)
					{
						res.Cancel = false;
						res.DoLogout = false;

						if(fireDoLogin && DoLogin != null)
						{
							DoLogin(this, EventArgs.Empty);
						}
						return res;
					}

					if(lUser.Kind == LogUserKind.USER && lRole == null)
					{
						StandardDialog.Msg.Error(NlsErr.LoginNotPossible, NlsErr.LoginNoRoleInModel);
						return res;
					}
					RepositoryServer remServer = selExcModel.Server;
					try
					{
						SrvLogin login;
						// A single-sign-on user logs in by role name after connecting. Every other
						// case goes through the password login of the model entry.
						if(lUser.Kind == LogUserKind.USER && remServer.IsSingleSignOn)
						{
							string rName = lRole != null ? lRole.Name : null;

							remServer.Connect();
							selExcModel.LoginUser(rName);
							login = selExcModel.Login;
						}
						else
						{
							login = lModel.Login(lUser, lRole, this.uxPasswordBox.Password);
						}
						if(login != null)
						{
							res.Cancel = false;
							if(fireDoLogin && DoLogin != null)
							{
								DoLogin(this, EventArgs.Empty);
							}
						}
						if(this.SupportIniFile)
						{
							this.SelectedEntry = LogIniFile.RecentLoginListUpdate(selExcModel, null);
						}
					}
					catch (Exception ex)
					{
						StandardDialog.Msg.Error(ex);
						remServer.Disconnect();
					}
				}
			}

			return res;
		}

		private void myLogButton_Click(object sender, RoutedEventArgs e)
		{
			LoginResult dr = this.LoginNow(true);
			// The OR keeps DidLogin true once any click has reported DoLogout.
			this.DidLogin |= dr.DoLogout;
		}

		private void LoginWindow_KeyDown(object sender, KeyEventArgs e)
		{
			// F5 clears the user, role and password fields and reloads the model list under a busy
			// cursor.
			if (e.Key == Key.F5)
			{
				this.uxUserName.ItemsSource = null;
				this.uxUserRole.ItemsSource = null;
				this.uxPasswordBox.Password = string.Empty;

				// WaitCursor on
				object cookie = MouseCursor.RegisterUntimedBusyObject(this);

				try
				{
                    this.uxModelList.Refresh(false);
				}
				finally
				{
					MouseCursor.UnregisterUntimedBusyObject(cookie);
				}
			}
		}

		#endregion

		/// <summary>
		/// Changes the button and raises CanLoginChanged only when the value differs, so repeated
		/// calls do not repeat the event.
		/// </summary>
		private void EnableLogin(bool value)
		{
			if(this.UxButtonBar.Buttons[0].IsEnabled != value)
			{
				this.UxButtonBar.Buttons[0].IsEnabled = value;

				if(this.CanLoginChanged != null)
				{
					this.CanLoginChanged(this, EventArgs.Empty);
				}
			}
		}

		private Model getModel()
		{
			LogModel lM = this.uxModelList.SelectedModel;
			return lM != null ? lM.RepModel : null;
		}

		private bool getCanLogin()
		{
			return this.UxButtonBar.Buttons[0].IsEnabled;
		}

		/// <summary>
		/// True only after InitUsers found an existing login and disabled the user combo.
		/// </summary>
		private bool IsLoggedIn
		{
			get { return !this.uxUserName.IsEnabled; }
		}

		/// <summary>
		/// Read by Init when it configures the model list.
		/// </summary>
		public bool ShowPrivateModels { get; internal set; }
    }
}
