/*
 * A status bar item that shows an icon and text either as a clickable ribbon button or as a plain
 * panel, switching between them whenever Enabled changes. The constructor builds both visuals once
 * and binds their text, visibility and label to this item's Text, TextVisibility and
 * IconVisibility properties. Callers therefore only set properties and call ChangeIcon to pick how
 * Icon is resolved. A click on the button runs the overridable OnClick, which raises Click.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using RenmeNia.Util;
using RenmeNia.Util.IconManager;
using RenmeNia.IconLibrary;
using ActiproSoftware.Windows.Themes;
using RenmeNia.ApplicationFramework.ContentManager.StatusBar;
using Button = ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;

namespace RenmeNia.ApplicationFramework.StatusBar
{
	/// <summary>
	/// StatusBarItem for displaying a button
	/// </summary>
	public class StatusBarButtonItem : StatusBarTextItemBase
	{
		/// <summary>
		/// Event occurs on a click on this item
		/// </summary>
		public event EventHandler Click;
		/// <summary>
		/// DP for the Enabled property
		/// </summary>
		public static readonly DependencyProperty EnabledProperty = DependencyProperty.Register("Enabled", typeof(bool), typeof(StatusBarButtonItem));

		/// <summary>
		/// The Proxy Button instance used in the XamStatusBar
		/// </summary>
		internal Button buttonControl;

		/// <summary>
		/// Container for the icon and the Text
		/// </summary>
		private readonly StackPanel panel;

		/// <summary>
		/// Text for the StatusBar item
		/// </summary>
		private readonly TextBlock textControl;

		/// <summary>
		/// Icon Control
		/// </summary>
		private readonly IconControl iconControl;

		/// <summary>
		/// Standard image
		/// </summary>
		private readonly Image image;

		/// <summary>
		/// Is Disabled
		/// </summary>
		public virtual bool Enabled
		{
			get
			{
				// The property was registered without metadata, so it reads false until the
				// constructor sets it to true.
				return (bool)GetValue(EnabledProperty);
			}
			set
			{
				SetValue(EnabledProperty, value);
			}
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		public StatusBarButtonItem() : base()
		{
			// The panel is the Content shown while disabled; it lays out the icon control, image
			// and text in one row.
			panel = new StackPanel();
			panel.Orientation = Orientation.Horizontal;
			panel.HorizontalAlignment = HorizontalAlignment.Stretch;

			iconControl = new IconControl();
			iconControl.MaxWidth = 16;
			iconControl.MaxHeight = 16;
			iconControl.VerticalAlignment = VerticalAlignment.Center;
			panel.Children.Add(iconControl);

			// The image starts Hidden and is used only for Uri icons; ChangeIcon decides which of
			// image and iconControl is visible.
			image = new Image();
			image.Visibility = Visibility.Hidden;
			image.Width = 16;
			image.VerticalAlignment = VerticalAlignment.Center;
			panel.Children.Add(image);

			textControl = new TextBlock();
			textControl.Padding = new Thickness(0);
			textControl.Margin = new Thickness(3, 0, 3, 0);
			textControl.VerticalAlignment = VerticalAlignment.Center;
			textControl.HorizontalAlignment = HorizontalAlignment.Stretch;
			textControl.TextTrimming = TextTrimming.CharacterEllipsis;
			// The brush is looked up once here from the theme resources; UpdateTheme refreshes
			// only the button's brush.
			textControl.Foreground = Application.Current.FindResource(AssetResourceKeys.StatusBarForegroundNormalBrushKey) as Brush;
			panel.Children.Add(textControl);

			// All bindings are one-way from this item, so setting Text or the visibility
			// properties updates the visuals, but nothing flows back.
			Binding myBinding = new Binding("Text");
			myBinding.Source = this;
			myBinding.Mode = BindingMode.OneWay;
			BindingOperations.SetBinding(textControl, TextBlock.TextProperty, myBinding);

			myBinding = new Binding("TextVisibility");
			myBinding.Source = this;
			myBinding.Mode = BindingMode.OneWay;
			BindingOperations.SetBinding(textControl, TextBlock.VisibilityProperty, myBinding);

			myBinding = new Binding("IconVisibility");
			myBinding.Source = this;
			myBinding.Mode = BindingMode.OneWay;
			BindingOperations.SetBinding(iconControl, IconControl.VisibilityProperty, myBinding);

			//Create the custom button
			buttonControl = new Button();
			buttonControl.SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.HighQuality);
			buttonControl.Foreground = Application.Current.FindResource(AssetResourceKeys.StatusBarForegroundNormalBrushKey) as Brush;
			buttonControl.Click += OnClick;
			// Not focusable, so clicking the status bar button does not take keyboard focus.
			buttonControl.Focusable = false;
			// The Loaded handler tweaks parts of the button template, which exist only once the
			// button is loaded.
			buttonControl.Loaded += new RoutedEventHandler(buttonControl_Loaded);
			// Filters double clicks before the button sees them.
			buttonControl.PreviewMouseLeftButtonDown += ButtonControl_PreviewMouseLeftButtonDown;
			myBinding = new Binding("Text");
			myBinding.Source = this;
			myBinding.Mode = BindingMode.OneWay;
			// The button label is bound to the same Text as the panel, so both states show
			// identical text.
			BindingOperations.SetBinding(buttonControl, Button.LabelProperty, myBinding);

			Padding = new Thickness(0);
			// Because the property defaults to false, this is a real change. It triggers
			// OnPropertyChanged, which puts the button into Content; no other code here sets
			// Content at first.
			Enabled = true;
		}

		private void ButtonControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The second press of a double click (ClickCount 2 or more) is marked handled, so a
			// double click fires OnClick once rather than twice.
			if (1 < e.ClickCount)
			{
				e.Handled = true;
			}
		}

		void buttonControl_Loaded(object sender, RoutedEventArgs e)
		{
			// The TextBlock and StackPanel are searched for in the button's visual tree and, when
			// found, stretched with ellipsis trimming so long labels are cut to the available
			// width.
			TextBlock tb = ElementNavigator.TryFindVisualChild<TextBlock>(buttonControl);
			if (tb != null)
			{
				tb.HorizontalAlignment = HorizontalAlignment.Stretch;
				tb.TextTrimming = TextTrimming.CharacterEllipsis;
			}
			StackPanel sp = ElementNavigator.TryFindVisualChild<StackPanel>(buttonControl);
			if (tb != null)
			{
				tb.HorizontalAlignment = HorizontalAlignment.Stretch;
				tb.TextTrimming = TextTrimming.CharacterEllipsis;
			}
			if (sp != null)
			{
				sp.HorizontalAlignment = HorizontalAlignment.Stretch;
			}
		}

		/// <summary>
		/// Update the item if the theme was updated
		/// </summary>
		protected internal override void UpdateTheme()
		{
			buttonControl.Foreground = Application.Current.FindResource(AssetResourceKeys.StatusBarForegroundNormalBrushKey) as Brush;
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
			BindingOperations.ClearBinding(buttonControl, Button.ImageSourceSmallProperty);
			// Icon and IconSource are stored before ChangeIcon(), which reads IconSource to choose
			// converters and the visible control.
			Icon = icon;
			IconSource = type;
			ChangeIcon();
		}

		/// <summary>
		/// Updates the icon
		/// </summary>
		public void ChangeIcon()
		{
			//Clear any Bindings
			BindingOperations.ClearBinding(buttonControl, Button.ImageSourceSmallProperty);

			//Icon as ImageSource
			if (IconSource == IconSourceType.IconManager)
			{
				// Icon-library names go through a converter to a small icon image, while other
				// values are treated as Uri strings and loaded as bitmaps.
				Binding myBinding = new Binding("Icon");
				myBinding.Source = this;
				myBinding.Mode = BindingMode.OneWay;
				myBinding.Converter = new IconnameToSmalliconConverter();
				BindingOperations.SetBinding(buttonControl, Button.ImageSourceSmallProperty, myBinding);
			}
			else
			{
				Binding myBinding = new Binding("Icon");
				myBinding.Source = this;
				myBinding.Mode = BindingMode.OneWay;
				myBinding.Converter = new UriToBitmapImageConverter();
				BindingOperations.SetBinding(buttonControl, Button.ImageSourceSmallProperty, myBinding);
			}

			// The second branch rebinds the disabled-state panel. Icon-library names bind to
			// iconControl and collapse the image, while Uri icons bind the image through the
			// bitmap converter and hide iconControl.
			if (IconSource == IconSourceType.IconManager)
			{
				//Binding for the icon
				BindingOperations.ClearBinding(iconControl, IconControl.IconNameProperty);
				Binding myBinding = new Binding("Icon");
				myBinding.Source = this;
				myBinding.Mode = BindingMode.OneWay;
				BindingOperations.SetBinding(iconControl, IconControl.IconNameProperty, myBinding);

				image.Visibility = Visibility.Collapsed;
				iconControl.Visibility = Visibility.Visible;
			}
			else
			{
				BindingOperations.ClearBinding(image, Image.SourceProperty);
				Binding myBinding = new Binding("Icon");
				myBinding.Source = this;
				myBinding.Mode = BindingMode.OneWay;
				myBinding.Converter = new UriToBitmapImageConverter();
				BindingOperations.SetBinding(image, Image.SourceProperty, myBinding);

				image.Visibility = Visibility.Visible;
				iconControl.Visibility = Visibility.Hidden;
			}
		}

		/// <summary>
		/// This event occurs on a click
		/// </summary>
		protected virtual void OnClick(object sender, EventArgs args)
		{
			// Raised only when handlers are attached, with this item rather than the inner button
			// as sender.
			if (Click != null)
			{
				Click(this, args);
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
			if (e.Property == EnabledProperty)
			{
				// When enabled, the interactive button is shown; when disabled, the panel shows
				// the same text and icon without button behaviour, so it cannot be clicked.
				if (Enabled)
				{
					this.Content = buttonControl;
				}
				else
				{
					this.Content = panel;
				}
			}
		}
	}
}
