using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    /// <summary>
    /// Colour flag and icon docked in front of a cell's text; the indent moves both to the right,
    /// for tree-style rows.
    /// </summary>
    internal class CellDecoration : StackPanel
    {
        private const double IndentWidth = 16;

        private readonly Rectangle _colorFlag;
        private readonly Image _icon;

        public CellDecoration()
        {
            Orientation = Orientation.Horizontal;
            DockPanel.SetDock(this, Dock.Left);
            _colorFlag = new Rectangle { Width = 4, Margin = new Thickness(0, 2, 2, 2), Visibility = Visibility.Collapsed };
            _icon = new Image { Width = 16, Height = 16, VerticalAlignment = VerticalAlignment.Center, Visibility = Visibility.Collapsed };
            Children.Add(_colorFlag);
            Children.Add(_icon);
        }

        /// <summary>
        /// Takes an image source or the source of an Image element; the element itself may
        /// already stand in another cell.
        /// </summary>
        public void SetIcon(object image)
        {
            var element = image as Image;
            _icon.Source = element != null ? element.Source : image as ImageSource;
            _icon.Visibility = _icon.Source == null ? Visibility.Collapsed : Visibility.Visible;
        }

        public void SetColorFlag(object colorFlag)
        {
            _colorFlag.Fill = colorFlag as Brush;
            _colorFlag.Visibility = _colorFlag.Fill == null ? Visibility.Collapsed : Visibility.Visible;
        }

        public void SetIndent(int indent)
        {
            Margin = new Thickness(indent * IndentWidth, 0, 0, 0);
        }
    }
}
