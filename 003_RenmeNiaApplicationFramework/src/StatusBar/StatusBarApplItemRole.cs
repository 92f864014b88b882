/*
 * Shows the login's role name as a status-bar button whose screen tip lists the login's operation
 * modes, and opens a role popup above it on click. RefreshModel hides the button for an
 * administrator who is not super user, or for a login that is read-only in LatestItemLocked mode
 * outside translation. It disables the button when the login is read-only in Application mode
 * outside translation. The description is set on the item and copied to the inner button by
 * OnPropertyChanged.
 */
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.ScreenTip;
using System;
using System.Text;
using System.Windows;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.Ribbon.UI;

namespace RenmeNia.ApplicationFramework.StatusBar
{
	public class StatusBarApplItemRole : StatusBarButtonItem
	{
		#region Members
		private RolePopup _rolePopup;
		#endregion Members

		#region Public Methods
		public override void RefreshModel()
		{
			this.oRefreshModel();
		}
		#endregion Public Methods

		#region Constructor
		public StatusBarApplItemRole() : base()
		{
			this.MinWidth = 100;
		}
		#endregion Constructor
		
		#region Protected Methods
		protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
		{
			base.OnMouseEnter(e);
			FrameworkElement footer = Ino.IsAnimationTabSelected
											  ? null
											  : ScreenTipFormatter.GetText("°I!" + NlsWin.StatusRoleTT);
			this.buttonControl.SetValue(ScreenTipService.ScreenTipHeaderProperty, NlsWin.StatusRole);
			this.buttonControl.SetValue(ScreenTipService.ScreenTipFooterProperty, footer);
		}
		#endregion Protected Methods

		#region Private Methods
		private void oRefreshModel()
		{
			// Exceptions are swallowed, so a failure after the role name is set leaves visibility
			// and enabled state as the previous refresh left them.
			try
			{
				ModelLogin login = Ino.Site.Login;
				this.Text = login.RoleName;

				// && binds tighter than ||, so either condition alone hides the item.
				if ( login.IsAdministrator && !login.IsSuperUser || Ino.Site.Login.IsReadOnly(ROMode.LatestItemLocked, false) && !ModelLogin.InTranslation)
				{
					this.SetVisibility(Visibility.Collapsed);
				}
				else
				{
					this.SetVisibility(Visibility.Visible);
					// Written to the item itself; OnPropertyChanged forwards it to buttonControl.
					this.SetValue(ScreenTipService.ScreenTipDescriptionProperty, MakeOpModesDescription(login) );
					if (Ino.Site.Login.IsReadOnly(ROMode.Application, false) && !ModelLogin.InTranslation)
					{
						this.Enabled = false;
					}
					else
					{
						this.Enabled = true;
					}
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Builds a header line from the operation-mode attribute name plus a colon, then one
		/// bullet line per mode. For modes A and B it yields the header, "• A" and "• B", with each
		/// bullet line ending in "\n".
		/// </summary>
		private static string MakeOpModesDescription(ModelLogin login)
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendLine(NlsName.NlsKVATTR_ADUsrRole_OperationModeAsString + ":");
			foreach(string item in login.OperationModesAsStringList() )
			{
				sb.AppendFormat("• {0}\n", item);
			}
			return sb.ToString();
		}

		protected override void OnClick(object sender, EventArgs args)
		{
			if (Ino.Site != null && !Ino.IsAnimationTabSelected)
			{
				// A click while the popup is open closes it and keeps the instance; otherwise a
				// new popup sized to the button's width replaces it.
				if (_rolePopup!=null && _rolePopup.IsOpen)
				{
					_rolePopup.IsOpen=false;
					return;
				}

				_rolePopup = new RolePopup(this.ActualWidth);
				// A popup whose CanBeOpened is false is kept in the field but never shown.
				if (_rolePopup.CanBeOpened)
				{
					_rolePopup.PlacementTarget=this;
					_rolePopup.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
					_rolePopup.HorizontalOffset=-2;
					_rolePopup.VerticalOffset   =-2;
					_rolePopup.IsOpen = true;
				}
			}
		}
		#endregion Private Methods

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			// Only the screen-tip description is mirrored, because that is the value the refresh
			// writes to the item rather than to the button.
			if (e.Property == ScreenTipService.ScreenTipDescriptionProperty)
			{
				this.buttonControl.SetValue(ScreenTipService.ScreenTipDescriptionProperty, e.NewValue);
			}
		}
	}
}
