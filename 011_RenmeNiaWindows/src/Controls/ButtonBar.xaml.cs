/*
 * A Border that takes Buttons as its XAML content and, the first time it loads, moves each one
 * into one of two panels. Buttons with Left horizontal alignment go to uxLeftContainer; all others
 * go to uxContainer. Each button gets a minimum width of ButtonWidth, a height of 24 and an 8-unit
 * gap. Buttons are placed only on that first load, so buttons added to the collection later, or a
 * later ButtonWidth change, are not applied. GetButton finds a button by its text content.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Effects;
using ActiproSoftware.Windows.Controls.Editors;
using ActiproSoftware.Windows.Controls.Editors.Primitives;

namespace RenmeNia.Windows.Controls
{
    /// <summary>
    /// Interaction logic for ButtonBar.xaml
    /// </summary>
    [ContentProperty("Buttons")]
    public partial class ButtonBar : Border
    {
        public ButtonBar()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(ButtonBar_Loaded);
        }

        private void ButtonBar_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing keeps a second Loaded, for example after re-parenting, from adding the
            // same buttons again, which would throw because they already have a parent.
            this.Loaded -= new RoutedEventHandler(ButtonBar_Loaded);
            bool first = true;
            foreach (Button button in _Buttons) {
                // Set DockPanel.Dock and Margin
                button.SetValue(DockPanel.DockProperty, Dock.Left);
                button.MinWidth = _ButtonWidth;
                button.Height = 24.0;
                if (button.HorizontalAlignment == HorizontalAlignment.Left) {
                    button.Margin = new Thickness(0d, 0d, 8d, 0d);
                    // Add to left container
                    uxLeftContainer.Children.Add(button);
                }
                else {
                    // first is cleared after the first button in the collection, whichever panel
                    // it went to. So if that button is left-aligned, the first right-hand button
                    // still gets an 8-unit left gap.
                    button.Margin = new Thickness(first ? 0d : 8d, 0d, 0d, 0d);
                    // Add to none left container
                    uxContainer.Children.Add(button);
                }
                first = false;  // Override the value for second button only
            }
        }

        private double _ButtonWidth = 80.0;
        public virtual double ButtonWidth
        {
            get { return _ButtonWidth; }
            set { _ButtonWidth = value; }
        }

        private ObservableCollection<Button> _Buttons = new ObservableCollection<Button>();
        public virtual ObservableCollection<Button> Buttons
        {
            get { return _Buttons; }
            set { _Buttons = value; }
        }

        public virtual Button GetButton(string name)
        {
            return oGetButton(name);
        }

        private Button oGetButton(string name)
        {
            foreach (Button button in _Buttons)
            {
                // Only buttons whose content is a string exactly equal to name (case-sensitive)
                // match, so image content never matches; null is returned when none does.
                if (button.Content is string && (string)button.Content == name) return button;
            }
            return null;
        }
    }
}
