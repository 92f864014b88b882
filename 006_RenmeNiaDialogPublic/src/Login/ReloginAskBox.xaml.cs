using System.Windows;
using RenmeNia.Windows.Controls;
using RenmeNia.Nls;
using RenmeNia.Util.Server;

namespace RenmeNia.Dialog.Public.Login
{
    /// <summary>
    /// Interaction logic for ReloginAskBox.xaml
    /// </summary>
    public partial class ReloginAskBox : ModalDialog
    {
        public ReloginAskBox(string infoText, string askText)
        {
            InitializeComponent();
            // infoText, when given, is shown above askText in the text block.
            uxAskText.Text = string.IsNullOrEmpty(infoText) ? askText : infoText + "\n\n" + askText;
            WindowPlacer.PlaceWindow(this);
        }

        private void IDOK_Click(object sender, RoutedEventArgs e)
        {
            // Only OK sets DialogResult to true. Cancel and closing the window leave it unset, so
            // callers see a non-true result.
            DialogResult = true;
            Close();
        }

        private void IDCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
