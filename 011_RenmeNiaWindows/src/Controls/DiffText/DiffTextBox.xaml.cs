/*
 * Opens a modal dialog, owned by a given window, that shows two texts side by side for comparison
 * under a title.
 */
using System.Windows;

namespace RenmeNia.Windows.Controls.DiffText {

	public partial class DiffTextBox : ModalDialog {
		/// <summary>
		/// Static, so every dialog opened through Show shares it, and it is passed by ref so
		/// ShowDialog can update the stored value.
		/// </summary>
		static WindowConfig DlgConfig;

		public DiffTextBox() {
			InitializeComponent();
		}

		public static void Show(Window parent, string title, string leftText, string rightText) {
			DiffTextBox dlg = new DiffTextBox();
			dlg.Owner = parent;
			dlg.UxHeaderText.Text = title;
			dlg.uxDiffText.SetText(leftText, rightText);
			dlg.ShowDialog(ref DlgConfig, true);
		}
	}
}
