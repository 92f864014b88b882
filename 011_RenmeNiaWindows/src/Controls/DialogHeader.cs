/*
 * Builds the header in code: the Border holds a DockPanel with the image docked left and the
 * caption filling the rest. The Text and Image setters switch each part between Collapsed and
 * Visible, so an unset part takes no layout space.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RenmeNia.Windows.Controls
{
    /// <summary>
    /// Header band at the top of a dialog: an optional image beside a wrapping caption. Image and
    /// text are hidden while empty.
    /// </summary>
    public class DialogHeader : Border
    {
        /// <summary>
        /// Top-aligned so the image stays at the top beside a caption that wraps over several
        /// lines; the right margin of 8 keeps it off the text.
        /// </summary>
        private readonly Image _image = new Image { Width = 32, Height = 32, Margin = new Thickness(0, 0, 8, 0), VerticalAlignment = VerticalAlignment.Top, Visibility = Visibility.Collapsed };
        private readonly TextBlock _text = new TextBlock { TextWrapping = TextWrapping.Wrap, FontSize = 14, VerticalAlignment = VerticalAlignment.Center, Visibility = Visibility.Collapsed };

        public DialogHeader()
        {
            Padding = new Thickness(8);
            var panel = new DockPanel();
            DockPanel.SetDock(_image, Dock.Left);
            panel.Children.Add(_image);
            // Added last, so the DockPanel's last-child fill gives the caption all the width
            // beside the image, where it wraps.
            panel.Children.Add(_text);
            Child = panel;
        }

        public string Text
        {
            get { return _text.Text; }
            set
            {
                _text.Text = value;
                _text.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public ImageSource Image
        {
            get { return _image.Source; }
            set
            {
                _image.Source = value;
                _image.Visibility = value == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }
    }
}
