using RenmeNia.Windows.StandardDialog;

namespace RenmeNia.ApplicationFramework.ExceptionMgr
{
    /// <summary>
    /// Standard dialogs for errors that come with a short information and a detailed text.
    /// </summary>
    public static class StdDialogs
    {
        /// <summary>
        /// Shows the information as summary and the details in the dialog's expander.
        /// </summary>
        public static void Error(string header, string info, string details)
        {
            ResultDlg.Show(null, ResultType.Error, header, info, details);
        }
    }
}
