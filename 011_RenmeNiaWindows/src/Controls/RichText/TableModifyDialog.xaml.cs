/*
 * Modal dialog, owned by the main window, that shows a list of ColumnWidthData items in a grid.
 * Open reports whether the button handler confirmed the dialog.
 */
using System.Collections.Generic;
using System.Windows;
using RenmeNia.Util.Document;
using RenmeNia.Windows.Controls.ExtDataGrid;

namespace RenmeNia.Windows.Controls.RichText {

	public partial class TableModifyDialog : ModalDialog {
		public TableModifyDialog(List<ColumnWidthData> items) {
			InitializeComponent();
			this.Owner = Application.Current.MainWindow;
			this.uxTable.ItemsSource = items;
		}
		
		internal static bool Open(System.Windows.Documents.Table tbl, List<ColumnWidthData> items) {
			var dlg = new TableModifyDialog(items);
			dlg.ShowDialog();
			// Closing the dialog without the button leaves DialogResult null, which is returned as
			// false.
			return dlg.DialogResult ?? false;
		}
		private void ButtonBase_OnClick(object sender, RoutedEventArgs e) {
			this.DialogResult = true;
			this.Close();
		}
	}
}
