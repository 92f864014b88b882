using System.Windows;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    /// <summary>
    /// Shows a name cell: colour flag and icon in front of the name, indented for tree-style
    /// rows.
    /// </summary>
    internal class NameDisplay : ElementDisplay
    {
        public static readonly DependencyProperty IconProperty = ImageProperty.AddOwner(typeof(NameDisplay));
        public static readonly DependencyProperty ColorFlagProperty =
            DependencyProperty.Register("ColorFlag", typeof(object), typeof(NameDisplay));
        public static readonly DependencyProperty IndentProperty =
            DependencyProperty.Register("Indent", typeof(int), typeof(NameDisplay));

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            HandleDecoration(Decoration, e);
        }

        /// <summary>
        /// Applies a change of the icon, colour flag or indent to the decoration.
        /// </summary>
        internal static void HandleDecoration(CellDecoration decoration, DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == IconProperty)
            {
                decoration.SetIcon(e.NewValue);
            }
            else if (e.Property == ColorFlagProperty)
            {
                decoration.SetColorFlag(e.NewValue);
            }
            else if (e.Property == IndentProperty)
            {
                decoration.SetIndent((int)e.NewValue);
            }
        }
    }

    /// <summary>
    /// Edits a name as text, with the display's colour flag, icon and indent.
    /// </summary>
    internal class NameEditor : StringEditor
    {
        public static readonly DependencyProperty IconProperty = NameDisplay.IconProperty.AddOwner(typeof(NameEditor));
        public static readonly DependencyProperty ColorFlagProperty = NameDisplay.ColorFlagProperty.AddOwner(typeof(NameEditor));
        public static readonly DependencyProperty IndentProperty = NameDisplay.IndentProperty.AddOwner(typeof(NameEditor));

        private readonly CellDecoration _decoration;

        public NameEditor()
        {
            _decoration = new CellDecoration();
            Container.Children.Insert(0, _decoration);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (_decoration != null)
            {
                NameDisplay.HandleDecoration(_decoration, e);
            }
        }
    }
}
