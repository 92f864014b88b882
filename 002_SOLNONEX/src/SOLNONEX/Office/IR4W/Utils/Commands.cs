using System.Windows.Input;

namespace SOLNONEX.Office.IR4W.Utils
{
    /// <summary>
    /// The commands of the offline converter's buttons.
    /// </summary>
    public static class Commands
    {
        public static readonly RoutedUICommand StartUploadingCommand = new RoutedUICommand("Start", "StartUploading", typeof(Commands));

        public static readonly RoutedUICommand CancelUploadingCommand = new RoutedUICommand("Cancel", "CancelUploading", typeof(Commands));
    }
}
