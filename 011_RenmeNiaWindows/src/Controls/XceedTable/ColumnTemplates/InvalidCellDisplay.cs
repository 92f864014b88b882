/*
 * Empty canvas that stretches across its cell and is painted with the theme's invalid-cell
 * background brush.
 */
namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class InvalidCellDisplay : System.Windows.Controls.Canvas
    {
        public InvalidCellDisplay()
        {
            this.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            this.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            this.Background = Theme.DynamicBrushes.Instance.XCeedInvalidCellBackgroundBrush;
        }
    }
}
