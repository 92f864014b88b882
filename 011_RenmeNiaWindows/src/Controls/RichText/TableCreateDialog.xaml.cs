/*
 * Shows a modal dialog where the user picks the row count, column count and header option for a
 * new table, prefilled with the caller's values.
 */
using System.Windows;
using ActiproSoftware.Windows.Controls.Editors;

namespace RenmeNia.Windows.Controls.RichText {
    public partial class TableCreateDialog : ModalDialog {
        public TableCreateDialog() {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true and writes the choices back through the ref parameters only when OK closed
        /// the dialog; on any other close the values stay as passed in.
        /// </summary>
        internal static bool Open(ref int rowCnt, ref int colCnt, ref bool isHeader) {
            TableCreateDialog dlg = new TableCreateDialog();
            dlg.uxRowCnt.Value = rowCnt;
            dlg.uxColCnt.Value = colCnt;
            dlg.uxHeader.IsChecked = isHeader;
            dlg.ShowDialog();
            if ((dlg.DialogResult == true)) {
                // An empty field keeps the caller's value; for example, rowCnt 3 with the row box
                // cleared still returns 3.
                if ((dlg.uxRowCnt.Value != null)) {
                    rowCnt = dlg.uxRowCnt.Value.Value;
                }
                if ((dlg.uxColCnt.Value != null)) {
                    colCnt = dlg.uxColCnt.Value.Value;
                }
                // An indeterminate checkbox becomes false.
                isHeader = dlg.uxHeader.IsChecked.GetValueOrDefault();
                return true;
            } else {
                return false;
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e) {
            // This is the only place that sets DialogResult to true, which is the value Open
            // checks.
            this.DialogResult = true;
            this.Close();
        }
    }
}
