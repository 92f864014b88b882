/*
 * Displays a nullable date-time as its short time string, reusing the DateTimeDisplay rendering.
 */
using RenmeNia.Util.Sys;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class TimeDisplay : DateTimeDisplay
    {
        protected override string GetDisplayString(System.DateTime? dt)
        {
            return InoDateTime.GetShortTimeDisplayString(dt);
        }
    }
}
