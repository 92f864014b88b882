/*
 * Shows a status-bar button for the display language. The button is hidden when there are no
 * display languages, and a click opens a popup menu of them above the button. RefreshModel takes
 * the icon and screen-tip description from the current display language, falls back to the model
 * language, and closes any open popup. OnClick toggles that popup, and OnMouseEnter resets the
 * screen-tip header and footer on each hover.
 */
using RenmeNia.ApplicationFramework.ModelConfiguration;
using RenmeNia.ApplicationFramework.ModelConfiguration.Languages;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Nls;
using RenmeNia.Util.ScreenTip;
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.Ribbon.UI;

namespace RenmeNia.ApplicationFramework.StatusBar
{
	public class StatusBarApplItemLang : StatusBarButtonItem
	{
		#region Members
		/// <summary>
		/// Holds the popup from the last click that got past the empty-list check. It stays set
		/// after the popup closes itself, so the open checks test IsOpen as well as null.
		/// </summary>
		private Popup _popup;
		#endregion Members

		#region Public Methods
		public override void RefreshModel()
		{
			this.oRefreshModel();
		}
		#endregion Public Methods

		#region Constructor
		public StatusBarApplItemLang() : base()
		{
			this.buttonControl.ImageSourceSmallSize = new Size(16, 16);
		}
		#endregion Constructor

		#region Protected Methods
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);
			FrameworkElement footer = Ino.IsAnimationTabSelected
											  ? null
											  : ScreenTipFormatter.GetText("°I!" + NlsWin.StatusLangTTFooter);
			this.buttonControl.SetValue(ScreenTipService.ScreenTipHeaderProperty, NlsWin.StatusLangTTHeader);
			this.buttonControl.SetValue(ScreenTipService.ScreenTipFooterProperty, footer);
		}
		private void oRefreshModel()
		{
			if (ModelConfig.DisplayLanguageItemList.Count == 0)
			{
				this.SetVisibility(Visibility.Collapsed);
				return;
			}

			this.SetVisibility(Visibility.Visible);

			// An open popup is closed and dropped so a refresh never leaves a menu of outdated
			// languages on screen.
			if (_popup != null && _popup.IsOpen)
			{
				_popup.IsOpen = false;
				_popup = null;
			}

			LanguageItem li = ModelConfig.CurrentDisplayLanguageItem;
			string modelName = ModelConfig.ModelLanguageItem.DisplayName;

			string tt;
			// With no current display language, the model language's bitmap is used, and
			// StatusLangTTDesc2 with only the model name replaces the two-name description.
			if (li != null)
			{
				this.buttonControl.ImageSourceSmall = li.SmallBitmap as ImageSource;
				tt = string.Format(NlsWin.StatusLangTTDesc, modelName, li.DisplayName);
			}
			else
			{
				this.buttonControl.ImageSourceSmall = ModelConfig.ModelLanguageItem.SmallBitmap as ImageSource;
				tt = string.Format(NlsWin.StatusLangTTDesc2, modelName);
			}
			this.buttonControl.SetValue(ScreenTipService.ScreenTipDescriptionProperty, tt);
			this.buttonControl.SetValue(ScreenTipService.ScreenTipFooterProperty,
										ModelConfig.DisplayLanguageItemList.Count == 0
												? null
												: ScreenTipFormatter.GetText("°I!" + NlsWin.StatusLangTTFooter));
		}
		protected override void OnClick(object sender, EventArgs args)
		{
			if (Ino.IsAnimationTabSelected)
			{
				return;
			}

			// A click while the popup is open only closes it, which makes the button a toggle.
			if (_popup != null && _popup.IsOpen)
			{
				_popup.IsOpen = false;
				_popup = null;
				return;
			}

			var menu = new DisplayLanguages(Ino.Site);
            menu.SetCurrentItem(ModelConfig.CurrentDisplayLanguage != null ? ModelConfig.CurrentDisplayLanguage.Name : null);

            if(ModelConfig.DisplayLanguageItemList.Count == 0)
			{
				return;
			}

			// StaysOpen false lets a click elsewhere close the popup; it opens above the button,
			// shifted two pixels left and up.
			_popup = new Popup
						 {
							 PlacementTarget = this,
							 Placement = PlacementMode.Top,
							 HorizontalOffset = -2,
							 VerticalOffset = -2,
							 StaysOpen = false
						 };

			var border = new System.Windows.Controls.Border
							 {
								 BorderBrush = Brushes.Black,
								 BorderThickness = new Thickness(1),
								 Child = menu.Menu
							 };

			_popup.Child = border;

			_popup.IsOpen = true;
		}
		#endregion Protected Methods
	}
}
