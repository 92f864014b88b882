/*
 * Combo box that removes the context menu from its template's editable text box, when the applied
 * template has a part of that name.
 */
using System.Windows.Controls;
using ComboBox = ActiproSoftware.Windows.Controls.Ribbon.Controls.ComboBox;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    public class EnumComboBox : ComboBox
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var textbox = (TextBox)Template.FindName("PART_EditableTextBox", this);
            if (textbox != null)
            {
                textbox.ContextMenu = null;
            }
        }
    }
}
