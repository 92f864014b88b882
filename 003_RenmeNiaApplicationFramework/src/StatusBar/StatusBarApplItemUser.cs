/*
 * Shows the logged-in user as a status-bar button whose text and icon depend on whether the login
 * is super user, administrator, guest or an ordinary user. Clicking runs the admin login command
 * if it can execute, otherwise the admin logout command, and the hover footer follows the same
 * order. RefreshModel also decides whether the button is enabled. Any exception there is
 * swallowed, which leaves the remaining state from the previous refresh.
 */
using System;
using System.Windows;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Util;
using RenmeNia.Util.Command;
using RenmeNia.Nls;
using RenmeNia.Util.ScreenTip;
using RenmeNia.Windows;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.Ribbon.UI;

namespace RenmeNia.ApplicationFramework.StatusBar
{
	public class StatusBarApplItemUser : StatusBarButtonItem
	{
		#region Public Methods
		public override void RefreshModel()
		{
			this.oRefreshModel();
		}
		#endregion Public Methods

		#region Constructor
		public StatusBarApplItemUser() : base()
		{
			this.ChangeIcon("pack://application:,,,/RenmeNia.ApplicationFramework;component/images/User.png", IconSourceType.Uri);
			this.MinWidth = 100;
		}
		#endregion Constructor

		#region Private Methods
		private void oRefreshModel()
		{
			try
			{
				ModelLogin login = Ino.Site.Login;
				this.SetVisibility(Visibility.Visible);
				// Super user is tested first, so it wins over the administrator branch and adds
				// the user name to the admin label.
				if (login.IsSuperUser)
				{
					this.Text = RenmeNia.Nls.IcwModel.NlsK_LOGSTATUS.ModelAdmin + ": " + login.UserName;
					this.ChangeIcon("pack://application:,,,/RenmeNia.ApplicationFramework;component/images/Superuser.png", IconSourceType.Uri);
				}
				else if (login.IsAdministrator)
				{
					this.Text = RenmeNia.Nls.IcwModel.NlsK_LOGSTATUS.ModelAdmin;
					this.ChangeIcon("pack://application:,,,/RenmeNia.ApplicationFramework;component/images/Admin.png", IconSourceType.Uri);
				}
				else if (login.LoginStatus == API.icw2elem.K_LOGSTATUS.LoggedInAsGuest)
				{
					this.Text = RenmeNia.Nls.IcwModel.NlsK_LOGSTATUS.Guest;
					this.ChangeIcon("pack://application:,,,/RenmeNia.ApplicationFramework;component/images/Guest.png", IconSourceType.Uri);
				}
				else
				{
					this.Text = login.UserName;
					this.ChangeIcon("pack://application:,,,/RenmeNia.ApplicationFramework;component/images/User.png", IconSourceType.Uri);
				}

				// Enabled only when the login is not a plain administrator (a super user passes),
				// is not read-only in ApplicationAndWrite mode, and the model reports admin
				// privileges. For example, an administrator who is not super user is always
				// disabled.
				this.Enabled = (!login.IsAdministrator || login.IsSuperUser)
							   && !login.IsReadOnly(ROMode.ApplicationAndWrite, false)
							   && Ino.Model.AsExcellenceModel.UserHasAdminPrivileges;
			}
			catch
			{

			}
		}
		protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
		{
			base.OnMouseEnter(e);
			FrameworkElement footer = null;
			// No footer is shown while the animation tab is selected, or when neither command can
			// execute.
			if (!Ino.IsAnimationTabSelected && InoCommands.AdminLogin.CanExecute(null, null))
			{
				footer = ScreenTipFormatter.GetText("°I!" + NlsWin.StatusUserTT);
			}
			else if (!Ino.IsAnimationTabSelected && InoCommands.AdminLogout.CanExecute(null, null))
			{
				footer = ScreenTipFormatter.GetText("°I!" + NlsWin.StatusUser2TT);
			}

			buttonControl.SetValue(ScreenTipService.ScreenTipHeaderProperty, NlsWin.StatusUser);
			buttonControl.SetValue(ScreenTipService.ScreenTipFooterProperty, footer);
		}

		protected override void OnClick(object sender, EventArgs args)
		{
			if (Ino.Site != null && !Ino.IsAnimationTabSelected)
			{
				// Login is tried before logout, matching the footer chosen in OnMouseEnter.
				if (InoCommands.AdminLogin.CanExecute(null, null))
				{
					InoCommands.AdminLogin.Execute(null, null);
				}
				else if (InoCommands.AdminLogout.CanExecute(null, null))
				{
					InoCommands.AdminLogout.Execute(null, null);
				}
			}
		}
		#endregion Private Methods
	}
}
