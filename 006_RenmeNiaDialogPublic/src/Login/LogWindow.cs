/*
 * Shows the embedded login control in its own window. The constructors pass preselected model,
 * repository, version, user and role to the control, initialize it against a license server and
 * then make it visible. The control's login event closes the window with DialogResult true, and
 * Escape closes it with false. Model, SelectedEntry and DidLogin forward to the control so callers
 * can read the outcome after the window closes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ActiproSoftware.Windows.Themes;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Util;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Util.Help;
using RenmeNia.Windows;

namespace RenmeNia.Dialog.Public.Login
{
    public partial class LogWindow
    {
        public virtual Model Model { get { return this.uxLogin.Model; } }

        public virtual Util.ConfigurationFile.LogIniFile.LogEntry SelectedEntry
        {
            get { return this.uxLogin.SelectedEntry; }
        }

        public bool DidLogin
        {
            get { return this.uxLogin.DidLogin; }
        }

        /// <summary>
        /// Chains to the license-server constructor and then sets SupportIniFile; that constructor
        /// turns it off after Init, so this later assignment decides its final value.
        /// </summary>
        public LogWindow(bool supportIniFile = true, string selectedModel = null, string selectedRep = null, string selectVersion = null, bool selectAdmin = false, string selectedUser = null, string selectedRole = null, bool selectGuest = false, bool showPrivateModels = false)
            : this(LicenseManager.Instance.LicenseServer, selectedModel, selectedRep, selectVersion, selectAdmin, selectedUser, selectedRole, selectGuest, showPrivateModels)
        {
            this.uxLogin.SupportIniFile = supportIniFile;
        }

        public LogWindow(LicenseServer lsrv, string selectedModel = null, string selectedRep = null, string selectVersion = null, bool selectAdmin = false, string selectedUser = null, string selectedRole = null, bool selectGuest = false, bool showPrivateModels = false)
        {
            InitializeComponent();

            HelpStarter.CreateHelpStarter(this, "DLG_LOGIN_ONLY");

            // The control stays hidden while it is set up and is made visible again below, after
            // Init.
            this.uxLogin.Visibility = Visibility.Collapsed;

            // With no WPF Application running, the theme is set here.
            if (Application.Current == null)
            {
                ThemeManager.CurrentTheme = "MetroLight";
            }

            // Appends the license server's host string to the window title.
            if (lsrv.InoHost != null)
            {
                this.Title = this.Title + " (" + lsrv.InoHost.InoHostStr + ")";
            }

            this.uxLogin.SelectedVersion = selectVersion;
            this.uxLogin.SelectedModel = selectedModel;
            this.uxLogin.SelectedRep = selectedRep;
            this.uxLogin.SelectedUser = selectedUser;
            this.uxLogin.SelectedRole = selectedRole;
            this.uxLogin.SelectedAdmin = selectAdmin;
            this.uxLogin.SelectedGuest = selectGuest;
            this.uxLogin.ShowPrivateModels = showPrivateModels;
            this.uxLogin.Init(lsrv);
            // Turned off after Init; the other constructor may turn it back on afterwards.
            this.uxLogin.SupportIniFile = false;

            // Centers on the owner only if Owner is already set at this point in construction;
            // otherwise centers on the screen.
            this.WindowStartupLocation = (this.Owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen);
            this.uxLogin.Visibility = Visibility.Visible;

            // Focus moves to the model list's search box with a delay.
            FocusHelper.SetDelayed(this.uxLogin.uxModelList.uxSearch);
        }

        private void LogControl_DoLogin(object sender, EventArgs e)
        {
            this.DialogResult = true;
            Close();
        }

        private void uxLogWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marked handled so no other handler also acts on the Escape key.
                e.Handled = true;
                this.DialogResult = false;
                this.Close();
            }
        }
    }
}
