/*
 * Shows a message box or an ask box from a header, content and title, and returns a nullable bool.
 */
namespace RenmeNia.Windows.StandardDialog {
    public interface ITaskDialogService {
        bool? ShowMessageBox(string header, string content, string title);
        bool? ShowAskBox(string header, string content, string title);
    }
}
