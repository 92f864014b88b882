/*
 * Shows a modal login prompt for one model and sends the entered credentials to
 * LoginHelper.PerformLogin. The constructor fills the repository and model fields and chooses
 * which user and role controls to show from the login kind. It applies a stored edition from
 * LogIniFile if one exists, then blocks in ShowDialog with the cursor lock held. A login is
 * attempted from the OK button or from Return in the password box, and the window closes only when
 * PerformLogin returns true. Escape and Cancel close it without a login.
 */
namespace RenmeNia.Dialog.Public.Login
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using static RenmeNia.ApplicationFramework.Public.Ino;
	using RenmeNia.Windows;
	using RenmeNia.Windows.Controls;
	using icw2elem = RenmeNia.API.icw2elem;
	using RenmeNia.API.icw2elem;
	using RenmeNia.Nls;
	using RenmeNia.Util;
	using RenmeNia.Util.ConfigurationFile.LogIniFile;
	using RenmeNia.Util.Help;
	using RenmeNia.Util.Windows;
	using srv=RenmeNia.API.srv;
	using RenmeNia.API.srv;
	
	/// <summary>Login dialog</summary>
	public partial class ModelLoginPasswordWindow: ModalDialog
	{
		private readonly Model Model;
		private readonly K_LOGSTATUS LoginKind;
		
		private string RepositoryName { get { return this.uxRepName.Text; } }
		private string ModelName { get { return this.uxModel.Text; } }
		private string UserName { get { return this.uxUser.Text; } }
		/// <summary>
		/// An empty role box yields null rather than "", so PerformLogin gets null when no role was
		/// typed.
		/// </summary>
		private string RoleName { get { return this.uxRole.Text.Length > 0 ? this.uxRole.Text : null; } }
		private string Password { get { return this.uxPasswordBox.Password.Length > 0 ? this.uxPasswordBox.Password : null; } }
		/// <summary>
		/// Only admin and guest have their own mapping; any other LoginKind value is treated as an
		/// ordinary USER login.
		/// </summary>
		private LogUserKind LoginUserKind
		{
			get
			{
				switch(LoginKind)
				{
					case icw2elem.K_LOGSTATUS.K_LS_ADMIN: return LogUserKind.ADMIN;
					case icw2elem.K_LOGSTATUS.K_LS_GUEST: return LogUserKind.GUEST;
					default                             : return LogUserKind.USER;
				}
			}
		}
		public ModelLoginPasswordWindow(Model model, string userName, string roleName, K_LOGSTATUS loginKind)
		{
			this.Model     = model;
			this.LoginKind = loginKind;
			
			this.InitializeComponent();

			HelpStarter.CreateHelpStarter(this, "DLG_LOGIN_MODEL");

			((TextBox)this.uxRepLabel).Text = model.IsVersionModel ? NlsDlg.Version : NlsDlg.Repository;

			this.uxRepName.Text = model.IsVersionModel ? model.VersionName : model.Server.Name;
			this.uxModel  .Text = model.Name;
			// For guest and admin logins the userName and roleName arguments are not copied into
			// the fields, and a label naming the login kind replaces the user and role rows.
			if(LoginKind == icw2elem.K_LOGSTATUS.K_LS_GUEST)
			{
				this.uxUserLabel   .Visibility = Visibility.Collapsed;
				this.uxOtherLoginKind.Text     = NlsDlg.UserLogEntryGuest;
				this.uxUser        .Visibility = Visibility.Collapsed;
				this.uxRoleLabel   .Visibility = Visibility.Collapsed;
				this.uxRole        .Visibility = Visibility.Collapsed;
			}
			else if(LoginKind == icw2elem.K_LOGSTATUS.K_LS_ADMIN)
			{
				this.uxUserLabel   .Visibility = Visibility.Collapsed;
				this.uxOtherLoginKind.Text     = NlsDlg.UserLogEntryAdmin;
				this.uxUser        .Visibility = Visibility.Collapsed;
				this.uxRoleLabel   .Visibility = Visibility.Collapsed;
				this.uxRole        .Visibility = Visibility.Collapsed;
			}
			else
			{
				this.uxOtherLoginKind.Visibility = Visibility.Collapsed;
				this.uxUser.Text = userName;
				this.uxRole.Text = roleName;
			}
			// The lookup reads back the text set just above, so it must come after those
			// assignments. For a version model the key is the version name, not the server name.
			LogEntry entry = LogIniFile.FindEntry(this.RepositoryName, this.ModelName);
			if(entry != null)
			{
				this.uxLicenseEdition.Text = entry.Edition.ToString();
				// A stored entry changes the shared LicenseManager edition as well as the
				// displayed text.
				LicenseManager.Instance.Edition = entry.Edition;
			}
			else
			{
              this.uxLicenseEdition.Text = LicenseManager.Instance.EditionName; 
			}
			// ShowDialog blocks, so the cursor lock is released only after the dialog has closed,
			// and the constructor returns only then.
			MouseCursor.SetCursorLock(true);
			this.ShowDialog();	// modal
			MouseCursor.SetCursorLock(false);
		}
		private void IDOK_Click(object sender, RoutedEventArgs e)
		{
			if(LoginHelper.PerformLogin(this.Model, this.LoginUserKind, this.UserName, this.RoleName, this.Password))
			{
				this.Close();
			}
		}
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Repository, model and user are already filled in, so the focus goes straight to the
			// password.
			FocusHelper.Set(this.uxPasswordBox);
		}
		void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
		{
			// The hint shows only while the box is empty; Hidden keeps its layout space so the
			// form does not shift as the user types.
			this.uxPasswordHint.Visibility = (!string.IsNullOrEmpty(this.uxPasswordBox.Password) ? Visibility.Hidden : Visibility.Visible);
		}
		void PasswordBox_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.Key)
			{
				case Key.Return:
					if(LoginHelper.PerformLogin(this.Model, this.LoginUserKind, this.UserName, this.RoleName, this.Password))
					{
						this.Close();
					}
					// The key is consumed even when login fails, and the dialog stays open for
					// another try.
					e.Handled = true;
					break;
				case Key.Escape:
					this.Close();
					e.Handled = true;
					break;
			}
		}
		private void IDCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}
}
