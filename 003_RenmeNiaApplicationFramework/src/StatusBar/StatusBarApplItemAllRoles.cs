using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ActiproSoftware.Windows.Controls.Ribbon.UI;
using RenmeNia.Util;
using RenmeNia.Windows;
using RenmeNia.ApplicationFramework.Public;
using ScreenTipFormatter=RenmeNia.Util.ScreenTip.ScreenTipFormatter;

namespace RenmeNia.ApplicationFramework.StatusBar
{
	/// <summary>
	/// StatusBarButton for disaplying the current value of all roles
	/// </summary>
	public class StatusBarApplItemAllRoles : StatusBarButtonItem
	{
		/// <summary>
		/// DependencyProperty for the Item's Checked property
		/// </summary>
		public static readonly DependencyProperty CheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(StatusBarButtonItem));

		/// <summary>
		/// Item's Checked property
		/// </summary>
		public bool Checked
		{
			get
			{
				return (bool)GetValue(CheckedProperty);
			}
			set
			{
				SetValue(CheckedProperty, value);
				// The button's IsChecked is pushed only through this setter, so a change made
				// straight to the dependency property is not shown on the button.
				buttonControl.IsChecked= value;
			}
		}

        /// <summary>
        /// Default Constructor
        /// </summary>
		public StatusBarApplItemAllRoles() : base()
		{
			// The role icon comes from a pack URI, so it is shown by the image path and not looked
			// up by name in the icon manager.
			ChangeIcon("pack://application:,,,/RenmeNia.ApplicationFramework;component/images/Role.png", IconSourceType.Uri);
			MinWidth = 20;
		}

		/// <summary>
		/// This event happens if the mouse is over a control
		/// </summary>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			//Base call
			base.OnMouseEnter(e);

			object tmpObj = null;

			// The footer hint is left empty while the animation tab is selected, which matches
			// OnClick ignoring clicks in that state.
			if (!Ino.IsAnimationTabSelected)
			{
				//Ausgebe Hilfetext im Footer
				tmpObj = ScreenTipFormatter.GetText("°I!" + (this.Checked ? RenmeNia.Nls.NlsWin.StatusAllRolesYesFooter : RenmeNia.Nls.NlsWin.StatusAllRolesNoFooter));
			}

			this.buttonControl.SetValue(ScreenTipService.ScreenTipHeaderProperty, RenmeNia.Nls.NlsWin.StatusAllRoles);
			this.buttonControl.SetValue(ScreenTipService.ScreenTipDescriptionProperty, Checked ? ScreenTipFormatter.GetText(RenmeNia.Nls.NlsWin.StatusAllRolesYes) : ScreenTipFormatter.GetText(RenmeNia.Nls.NlsWin.StatusAllRolesNo));
			this.buttonControl.SetValue(ScreenTipService.ScreenTipFooterProperty, tmpObj);
		}

		/// <summary>
		/// Refresh the Gui on Model change
		/// </summary>
		public override void RefreshModel()
		{
			try
			{
				// Get the ModelLogin
				ModelLogin ml = Ino.Site.Login;

				// Get the UseAllRoles information
				Checked = ml.UseAllRoles;
				// Reset to enabled first; the read-only checks further down can disable it again
				// on every refresh.
				Enabled = true;

				// Set the visibility of the control
				if ((ml.IsAdministrator && (!ml.IsSuperUser)) || (Ino.Site.Login.IsReadOnly(ROMode.NoLogin, true)))
				{
					SetVisibility(Visibility.Collapsed);
				}
				else
				{
					SetVisibility(Visibility.Visible);

					// Übersteuern
					this.buttonControl.SetValue(ScreenTipService.ScreenTipDescriptionProperty, Checked ? RenmeNia.Nls.NlsWin.StatusAllRolesYes : RenmeNia.Nls.NlsWin.StatusAllRolesNo);
					this.buttonControl.SetValue(ScreenTipService.ScreenTipFooterProperty, this.Checked ? RenmeNia.Nls.NlsWin.StatusAllRolesYesFooter : RenmeNia.Nls.NlsWin.StatusAllRolesNoFooter);

					if(Ino.Site.Login.IsReadOnly(ROMode.NoSwitchRoleInUse, true) || Ino.Site.Login.IsReadOnly(ROMode.NoSwitchRoles, true))
					{
						Enabled = false;
					}
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Occurs on a click on this button
		/// </summary>
		protected override void OnClick(object sender, EventArgs args)
		{
			if (Ino.Site != null)
			{
				if (!Ino.IsAnimationTabSelected)
				{
					//Change model
					Checked = !Checked;
					string resultRole = ModelOperation.SwitchRole(Ino.Site.Login.RoleName, Checked);
					if (resultRole != null)
					{
						Checked = !Checked;
						RenmeNia.Windows.StandardDialog.Msg.Error(resultRole);
					}
					else
					{
						// Übersteuern
						this.buttonControl.SetValue(ScreenTipService.ScreenTipDescriptionProperty, Checked ? RenmeNia.Nls.NlsWin.StatusAllRolesYes : RenmeNia.Nls.NlsWin.StatusAllRolesNo);
						this.buttonControl.SetValue(ScreenTipService.ScreenTipFooterProperty, this.Checked ? RenmeNia.Nls.NlsWin.StatusAllRolesYesFooter : RenmeNia.Nls.NlsWin.StatusAllRolesNoFooter);
					}
				}
			}
		}

		/// <summary>
		/// This event occurs on a Property change
		/// </summary>
		/// <param name="e">Event arguments containing the old and new value</param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			//Base call
			base.OnPropertyChanged(e);

			//Forward the ScreenTip description
			if (e.Property == ScreenTipService.ScreenTipDescriptionProperty)
			{
				this.buttonControl.SetValue(ScreenTipService.ScreenTipDescriptionProperty, e.NewValue);
			}
			//Forward the ScreenTip footer
			else if (e.Property == ScreenTipService.ScreenTipFooterProperty)
			{
				this.buttonControl.SetValue(ScreenTipService.ScreenTipFooterProperty, e.NewValue);
			}
		}
	}
}
