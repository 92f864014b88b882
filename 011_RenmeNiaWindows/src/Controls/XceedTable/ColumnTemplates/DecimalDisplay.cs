/*
 * Shows decimal cells exactly as its base StringDisplay shows values.
 */
namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class DecimalDisplay : StringDisplay
    {
    }
}
