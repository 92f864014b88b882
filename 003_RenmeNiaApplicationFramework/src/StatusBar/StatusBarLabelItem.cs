/*
 * A non-clickable status bar item that shows an icon and text in a horizontal panel. The icon
 * comes either from the icon library by name or from a Uri image. The constructor builds the panel
 * and binds text, text visibility and the icon tooltip to this item's properties. ChangeIcon binds
 * Icon to whichever icon control matches IconSource, and OnPropertyChanged keeps both icon
 * controls' visibility in step with IconVisibility and IconSource.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using RenmeNia.Util.IconManager;
using ActiproSoftware.Windows.Themes;
using RenmeNia.ApplicationFramework.ContentManager.StatusBar;

namespace RenmeNia.ApplicationFramework.StatusBar
{
	/// <summary>
	/// StatusBarItem for displaying an Text and an icon
	/// </summary>
	public class StatusBarLabelItem : StatusBarTextItemBase
	{
		/// <summary>
		/// Container for the Image
		/// </summary>
		private readonly IconControl iconControl;

		/// <summary>
		/// Standard image
		/// </summary>
		private readonly Image image;

		/// <summary>
		/// Text for the StatusBar item
		/// </summary>
		protected readonly TextBlock TextControl;

		/// <summary>
		/// DP for the ToolTipProperty
		/// </summary>
		public static readonly DependencyProperty IconToolTipProperty = DependencyProperty.Register("IconToolTip", typeof(object), typeof(StatusBarLabelItem));

		/// <summary>
		/// Get/Set the ToolTip
		/// </summary>
		public virtual object IconToolTip
		{
			get
			{
				return GetValue(IconToolTipProperty);
			}
			set
			{
				SetValue(IconToolTipProperty, value);
			}
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		public StatusBarLabelItem() : base()
		{
			// The icon library is the default source, so the ChangeIcon call at the end of the
			// constructor binds iconControl.
			IconSource = IconSourceType.IconManager;

			StackPanel panel = new StackPanel();
			panel.Orientation = Orientation.Horizontal;

			iconControl = new IconControl();
			iconControl.MaxWidth = 16;
			iconControl.MaxHeight = 16;
			iconControl.VerticalAlignment = VerticalAlignment.Center;
			panel.Children.Add(iconControl);

			image = new Image();
			image.Visibility = Visibility.Hidden;
			image.Width = 16;
			image.VerticalAlignment = VerticalAlignment.Center;
			panel.Children.Add(image);

			// TextControl is protected so subclasses can reach the text element directly.
			TextControl = new TextBlock();
			TextControl.Padding = new Thickness(0);
			TextControl.Margin = new Thickness(3, 0, 3, 0);
			TextControl.VerticalAlignment = VerticalAlignment.Center;
			TextControl.Foreground = Application.Current.FindResource(AssetResourceKeys.StatusBarForegroundNormalBrushKey) as Brush;
			panel.Children.Add(TextControl);

			Content = panel;

			Binding myBinding = new Binding("Text");
			myBinding.Source = this;
			myBinding.Mode = BindingMode.OneWay;
			BindingOperations.SetBinding(TextControl, TextBlock.TextProperty, myBinding);
			myBinding = new Binding("TextVisibility");
			myBinding.Source = this;
			myBinding.Mode = BindingMode.OneWay;
			BindingOperations.SetBinding(TextControl, TextBlock.VisibilityProperty, myBinding);
			// The same IconToolTip is bound to both icon controls, so the tooltip follows
			// whichever one is visible.
			myBinding = new Binding("IconToolTip");
			myBinding.Source = this;
			myBinding.Mode = BindingMode.OneWay;
			BindingOperations.SetBinding(iconControl, IconControl.ToolTipProperty, myBinding);
			myBinding = new Binding("IconToolTip");
			myBinding.Source = this;
			myBinding.Mode = BindingMode.OneWay;
			BindingOperations.SetBinding(image, Image.ToolTipProperty, myBinding);

			// Only to see the control before it's linked to view model
			ChangeIcon();
		}

		/// <summary>
		/// Clears the Icon
		/// </summary>
		public void ClearIcon()
		{
			Icon = null;
		}

		/// <summary>
		/// Change the icon
		/// </summary>
		public void ChangeIcon(string icon, IconSourceType type)
		{
			//Clear any Bindings
			BindingOperations.ClearBinding(iconControl, IconControl.IconNameProperty);
			// Both bindings are cleared first; ChangeIcon() then rebinds only the control for the
			// new source, so the other stops following Icon.
			BindingOperations.ClearBinding(image, Image.SourceProperty);
			// Both values are set before ChangeIcon(), which reads IconSource to pick the branch.
			Icon = icon;
			IconSource = type;
			ChangeIcon();
		}

		/// <summary>
		/// Updates the icon
		/// </summary>
		public void ChangeIcon()
		{
			if (IconSource == IconSourceType.IconManager)
			{
				// IconVisibility is copied as a value, not bound; later changes arrive through
				// OnPropertyChanged.
				iconControl.Visibility = IconVisibility;
				image.Visibility = Visibility.Collapsed;

				BindingOperations.ClearBinding(iconControl, IconControl.IconNameProperty);
				Binding myBinding = new Binding("Icon");
				myBinding.Source = this;
				myBinding.Mode = BindingMode.OneWay;
				BindingOperations.SetBinding(iconControl, IconControl.IconNameProperty, myBinding);
			}
			else
			{
				image.Visibility = IconVisibility;
				iconControl.Visibility = Visibility.Collapsed;
				BindingOperations.ClearBinding(image, Image.SourceProperty);
				Binding myBinding = new Binding("Icon");
				myBinding.Source = this;
				myBinding.Mode = BindingMode.OneWay;
				// Uri strings are converted to bitmaps here, whereas the icon-library branch
				// passes the name straight to IconControl.
				myBinding.Converter = new UriToBitmapImageConverter();
				BindingOperations.SetBinding(image, Image.SourceProperty, myBinding);
			}
		}

		/// <summary>
		/// This event occurs on a Property change
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			//Base call
			base.OnPropertyChanged(e);

			//Local event
			if (e.Property == StatusBarTextItemBase.IconVisibilityProperty || e.Property == IconSourceProperty)
			{
				// Collapsed hides both controls. Otherwise the control matching IconSource gets
				// IconVisibility and the other is collapsed, so Hidden with a Uri source gives a
				// Hidden image and a Collapsed iconControl.
				if (IconVisibility == Visibility.Collapsed)
				{
					image.Visibility = IconVisibility;
					iconControl.Visibility = IconVisibility;
				}
				else
				{
					if (IconSource == IconSourceType.IconManager)
					{
						image.Visibility = Visibility.Collapsed;
						iconControl.Visibility = IconVisibility;
					}
					else
					{
						image.Visibility = IconVisibility;
						iconControl.Visibility = Visibility.Collapsed;
					}
				}
			}
		}

		/// <summary>
		/// Update the item if the theme was updated
		/// </summary>
        protected internal override void UpdateTheme()
		{
			// Re-reads the theme brush, since the constructor's lookup was a one-time value.
			TextControl.Foreground = Application.Current.FindResource(AssetResourceKeys.StatusBarForegroundNormalBrushKey) as Brush;
		}
	}
}
