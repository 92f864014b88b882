/*
 * Shows one debug window with an upper and a lower text box. Win creates the window on first use,
 * and the Closed handler clears it so the next Out call creates a new one. Out does nothing unless
 * RegMan.DebugLevel equals 91.
 */
using System.Windows;
using RenmeNia.Core.Registry;

namespace RenmeNia.Windows.Controls.RichText.RichTextTest {
	/// <summary>
	/// Interaction logic for RichTextTestWindow.xaml
	/// </summary>
	public partial class RichTextTestWindow : Window {
		static RichTextTestWindow _instance;
		static RichTextTestWindow Win { get { if (_instance == null) _instance = new RichTextTestWindow(); return _instance; } }
		public RichTextTestWindow() {
			this.InitializeComponent();
			this.Closed += this.RichTextTestWindow_Closed;
		}

		private void RichTextTestWindow_Closed(object sender, System.EventArgs e) {
			// A WPF window cannot be shown again after it has closed, so the cached instance has
			// to be dropped here.
			RichTextTestWindow._instance = null;
		}

		internal static void Out(string text, bool upper) {
			if (RegMan.DebugLevel != 91) {
				return;
			}

			var win = RichTextTestWindow.Win;
			win.Show();
			win.SetText(text, upper);
		}
		internal void SetText(string text, bool upper) {
			var tbX = upper ? this.uxUpper : this.uxLower;
			tbX.Text = text;
		}
	}
}
