using System.Globalization;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    /// <summary>
    /// Number editor that also takes a decimal point.
    /// </summary>
    internal class DecimalEditor : IntegerEditor
    {
        public DecimalEditor()
        {
            textBox.NumberStyles = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
        }
    }
}
