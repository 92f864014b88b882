/*
 * Edits time values by giving the DateTime editor a time edit box and switching its format to the
 * time format.
 */
using ActiproSoftware.Windows.Controls.Editors;
using RenmeNia.Util.Sys;
using RenmeNia.Windows.Controls.DateTimeEdit;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class TimeEditor : DateTimeEditor
    {
        public TimeEditor()
            : base(new InoTimeEditBox())
        {
            DTCtrl.Format = InoDateTime.TimeFormat;
        }

    }
}
