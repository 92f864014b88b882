using System.Windows;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    /// <summary>
    /// Shows an element cell: its image in front of its text.
    /// </summary>
    internal class ElementDisplay : StringDisplay
    {
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(object), typeof(ElementDisplay));

        public object Image
        {
            get { return GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        protected CellDecoration Decoration;

        public ElementDisplay()
        {
            Decoration = new CellDecoration();
            Container.Children.Insert(0, Decoration);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ImageProperty)
            {
                Decoration.SetIcon(e.NewValue);
            }
        }
    }

    /// <summary>
    /// Shows an element-list cell like an element cell.
    /// </summary>
    internal class NullableElementPreSelectionDisplay : ElementDisplay
    {
    }
}
