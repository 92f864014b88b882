/*
 * Runs a ribbon drop-down color menu with a gallery of preset swatches, a recent-colors list, a
 * More Colors chooser and an optional reset button. Setting MenuType builds the swatch brushes for
 * that type and feeds them to the gallery; each type is built once and cached in a static
 * dictionary shared by all instances. Picks go out through the bound ExtCommand properties:
 * recent-color clicks send a Commit parameter to PickerCommand, and the reset button runs
 * ResetCommand. Opening More Colors seeds the chooser from the gallery's selection through
 * BrushToColorConverter, and the recent list reloads from the shared RecentColorService each time
 * the menu is shown.
 */
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives;
using ActiproSoftware.Windows.Controls.Ribbon.Input;
using ActiproSoftware.Windows.Controls.Ribbon.UI;
using RenmeNia.Nls;
using RenmeNia.Util.Public;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace RenmeNia.Windows.Controls.Ribbon
{
    public partial class ColorMenu : UserControl
    {
        /// <summary>
        /// Holds the swatch arrays per menu type, filled lazily in OnPropertyChanged. Because it is
        /// static, every ColorMenu of the same type gets the very same brush instances.
        /// </summary>
        private static readonly Dictionary<ColorMenuType, SolidColorBrush[]> ItemsDict =
            new Dictionary<ColorMenuType, SolidColorBrush[]>();


        public ColorMenu()
        {
            InitializeComponent();
            // Every menu uses this one service instance as the recent list's data context.
            uxRecentColors.DataContext = RecentColorService.Instance;
            Loaded += ColorMenu_Loaded;
            IsVisibleChanged += ColorMenu_IsVisibleChanged;
        }

        private void ColorMenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                // Reloads on every show; hiding the menu (NewValue false) does nothing.
                RecentColorService.Instance.Load();
            }
        }
        #region Brushes
        /// <summary>
        /// Parses a hex string such as "#EB6B42" into a Color and makes it a theme swatch.
        /// </summary>
        private SolidColorBrush CreateThemeBrush(string colorValue, string colorName)
        {
            var color = (Color)ColorConverter.ConvertFromString(colorValue);
            return CreateBrush(color, colorName, false);
        }

        private SolidColorBrush CreateStandardBrush(string colorValue, string colorName)
        {
            var color = (Color)
                ColorConverter.ConvertFromString(colorValue);
            return CreateStandardBrush(color, colorName);
        }

        private SolidColorBrush CreateStandardBrush(Color color, string colorName)
        {
            return CreateBrush(color, colorName, true);
        }

        /// <summary>
        /// Uses attached properties to give the brush its color name as the screen-tip header and a
        /// category header, standard or theme, that groups the swatch in the gallery.
        /// </summary>
        private SolidColorBrush CreateBrush(Color color, string colorName, bool isStandard)
        {
            var brush = new SolidColorBrush(color);

            brush.SetValue(ScreenTipService.ScreenTipHeaderProperty, colorName);
            brush.SetValue(PopupGallery.CategoryProperty, isStandard
                ? NlsMenu.HdrStandardColors
                : NlsMenu.HdrThemeColors);

            // Only theme swatches get the text-and-image-above layout; standard swatches keep the
            // gallery's default layout.
            if (!isStandard)
            {
                brush.SetValue(ColorPickerGallery.LayoutBehaviorProperty,
                    ColorPickerGalleryItemLayoutBehavior.TextAndImageAbove);
            }

            return brush;
        }

        /// <summary>
        /// Every type starts with the same ten theme swatches. Standard and Highlight each append
        /// ten standard swatches, giving twenty, and any other type gets only the ten.
        /// </summary>
        private SolidColorBrush[] CreateItems(ColorMenuType type)
        {
            var items = new List<SolidColorBrush>();

            items.Add(CreateThemeBrush("#FFFFFF", NlsName.ColorWhite));
            items.Add(CreateThemeBrush("#000000", NlsName.ColorBlack));
            items.Add(CreateThemeBrush("#94A6AA", NlsName.ColorSlate));
            items.Add(CreateThemeBrush("#EB6B42", NlsName.ColorRed));
            items.Add(CreateThemeBrush("#F6A800", NlsName.ColorOrange));
            items.Add(CreateThemeBrush("#CCB400", NlsName.ColorYellow));
            items.Add(CreateThemeBrush("#7AB51D", NlsName.ColorGreen));
            items.Add(CreateThemeBrush("#42BBD3", NlsName.ColorTeal));
            items.Add(CreateThemeBrush("#4084C0", NlsName.ColorBlue));
            items.Add(CreateThemeBrush("#AC6AA5", NlsName.ColorPurple));

            if (type == ColorMenuType.Standard)
            {
                items.Add(CreateStandardBrush("#C00000", NlsName.ColorDarkRed));
                items.Add(CreateStandardBrush("#FF0000", NlsName.ColorRed));
                items.Add(CreateStandardBrush("#FFC000", NlsName.ColorOrange));
                items.Add(CreateStandardBrush("#FFFF00", NlsName.ColorYellow));
                items.Add(CreateStandardBrush("#92D050", NlsName.ColorLime));
                items.Add(CreateStandardBrush("#00B050", NlsName.ColorGreen));
                items.Add(CreateStandardBrush("#00B0F0", NlsName.ColorLightBlue));
                items.Add(CreateStandardBrush("#0070C0", NlsName.ColorBlue));
                items.Add(CreateStandardBrush("#002060", NlsName.ColorNavy));
                items.Add(CreateStandardBrush("#7030A0", NlsName.ColorPurple));
            }

            // Highlight swatches come from named WPF Colors, and several share a display name; for
            // example, Yellow and LightGoldenrodYellow both show the yellow name.
            if (type == ColorMenuType.Highlight)
            {
                items.Add(CreateStandardBrush(Colors.Yellow, NlsName.ColorYellow));
                items.Add(CreateStandardBrush(Colors.LightGoldenrodYellow, NlsName.ColorYellow));
                items.Add(CreateStandardBrush(Colors.Lime, NlsName.ColorLime));
                items.Add(CreateStandardBrush(Colors.LightGreen, NlsName.ColorGreen));
                items.Add(CreateStandardBrush(Colors.Cyan, NlsName.ColorCyan));
                items.Add(CreateStandardBrush(Colors.LightCyan, NlsName.ColorCyan));
                items.Add(CreateStandardBrush(Colors.LightBlue, NlsName.ColorBlue));
                items.Add(CreateStandardBrush(Colors.Pink, NlsName.ColorPink));
                items.Add(CreateStandardBrush(Colors.LightSalmon, NlsName.ColorOrange));
                items.Add(CreateStandardBrush(Colors.LightCoral, NlsName.ColorRed));
            }

            return items.ToArray();
        }
        #endregion
        #region Properties
        /// <summary>
        /// These are registered without metadata, so each takes its type default: MenuType is the
        /// enum's zero value, InitialColor is transparent black, both commands are null and preview
        /// is off.
        /// </summary>
        public static readonly DependencyProperty MenuTypeProperty =
            DependencyProperty.Register("MenuType", typeof(ColorMenuType), typeof(ColorMenu));

        public static readonly DependencyProperty InitialColorProperty =
            DependencyProperty.Register("InitialColor", typeof(Color), typeof(ColorMenu));

        public static readonly DependencyProperty PickerCommandProperty =
            DependencyProperty.Register("PickerCommand", typeof(ExtCommand), typeof(ColorMenu));

        public static readonly DependencyProperty ResetCommandProperty =
            DependencyProperty.Register("ResetCommand", typeof(ExtCommand), typeof(ColorMenu));

        public static readonly DependencyProperty IsPreviewEnabledProperty =
            DependencyProperty.Register("IsPreviewEnabled", typeof(bool), typeof(ColorMenu));

        public virtual ColorMenuType MenuType
        {
            get { return (ColorMenuType)GetValue(MenuTypeProperty); }
            set { SetValue(MenuTypeProperty, value); }
        }

        public virtual Color InitialColor
        {
            get { return (Color)GetValue(InitialColorProperty); }
            set { SetValue(InitialColorProperty, value); }
        }

        public virtual ExtCommand PickerCommand
        {
            get { return (ExtCommand)GetValue(PickerCommandProperty); }
            set { SetValue(PickerCommandProperty, value); }
        }

        public virtual ExtCommand ResetCommand
        {
            get { return (ExtCommand)GetValue(ResetCommandProperty); }
            set { SetValue(ResetCommandProperty, value); }
        }

        public virtual bool IsPreviewEnabled
        {
            get { return (bool)GetValue(IsPreviewEnabledProperty); }
            set { SetValue(IsPreviewEnabledProperty, value); }
        }
        #endregion
        /// <summary>
        /// Fills the gallery only when MenuType actually changes, so a menu whose MenuType stays at
        /// its default never gets its gallery source assigned here.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property.Equals(MenuTypeProperty))
            {
                var type = (ColorMenuType) e.NewValue;

                // Builds the swatch array on the first use of a type and reuses it for every later
                // menu of that type.
                if (!ItemsDict.ContainsKey(type))
                {
                    ItemsDict.Add(type, CreateItems(type));
                }

                uxColorGallery.CategorizedItemsSource = ItemsDict[type];
            }
        }
        #region Event Handlers
        private void ColorMenu_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing at once makes this setup run on the first load only. ResetCommand is
            // therefore read once, so later changes to it don't update the button, and
            // PopupOpening is never subscribed twice.
            Loaded -= ColorMenu_Loaded;
            uxResetButton.Visibility = ResetCommand == null ? Visibility.Collapsed : Visibility.Visible;

            if (ResetCommand != null)
            {
                uxResetButton.Label = ResetCommand.LabelTitle;
                uxResetButton.ImageSourceSmall = ResetCommand.SmallImageSource;
            }

            uxMore.PopupOpening += MoreColors_PopupOpening;
        }


        /// <summary>
        /// Seeds the chooser with the gallery's selected swatch. With no selection, or a selection
        /// that isn't a solid brush, the converter supplies the SOLNONEXRedBase theme color.
        /// </summary>
        private void MoreColors_PopupOpening(object sender, CancelRoutedEventArgs e)
        {
            var converter = new BrushToColorConverter();
            uxColorChooser.SelectedColor = (Color)converter.Convert(uxColorGallery.SelectedItem, typeof(Color), null, System.Globalization.CultureInfo.InvariantCulture);
            // The preview setting is copied on every opening, so a change to IsPreviewEnabled
            // takes effect the next time the popup opens.
            uxColorChooser.IsPreviewEnabled = IsPreviewEnabled;
        }

        private void UxResetButton_OnClick(object sender, ExecuteRoutedEventArgs e)
        {
            if (ResetCommand != null)
            {
                // Preview is switched off before the reset command runs, so the chooser is no
                // longer previewing while that command executes.
                uxColorChooser.IsPreviewEnabled = false;

                // Runs with no parameter, targeting the application's main window.
                ResetCommand.Execute(null, System.Windows.Application.Current.MainWindow);
            }
        }

        /// <summary>
        /// A recent-color swatch can be hit on its Rectangle or its Border, and both carry the
        /// swatch brush in Tag. A click on anything else leaves color null and is ignored.
        /// </summary>
        private void RecentColor_Click(object sender, MouseButtonEventArgs e)
        {
            SolidColorBrush color = null;

            if (e.OriginalSource is Rectangle r)
            {
                color = (SolidColorBrush)r.Tag;
            }
            else if (e.OriginalSource is Border b)
            {
                color = (SolidColorBrush)b.Tag;
            }
            
            if(color == null) return; //no valid object clicked
            
			// The Commit action sends the clicked brush as a final choice.
			var parameter = new BrushValueCommandParameter
			{
				Action = ValueCommandParameterAction.Commit, 
				Value = color
			};

            PickerCommand.Execute(parameter, System.Windows.Application.Current.MainWindow);
            // Closes the popup only when this menu's direct parent is a RibbonSplitButton;
            // otherwise the popup stays open.
            var button = Parent as RibbonSplitButton;
            if (button != null) button.IsPopupOpen = false;
        }

        #endregion
    }
}
