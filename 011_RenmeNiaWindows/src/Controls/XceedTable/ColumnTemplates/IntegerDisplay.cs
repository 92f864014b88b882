/*
 * StringDisplay subclass that adds nothing, so integer cells display exactly like strings.
 */
using System.Windows;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class IntegerDisplay : StringDisplay
    {
        public IntegerDisplay()
        {

        }
    }
}
