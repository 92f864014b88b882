using System.Windows;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.IR4W.Windows;
using SOLNONEX.Office.Shared.Internationalization;

namespace SOLNONEX.Office.IR4W.Utils
{
    public static class WindowManager
    {
        /// <summary>
        /// This method is used to show windows warnings.
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="title">The title of the warning window</param>
        /// <param name="buttons">The buttons that is going to be shown</param>
        /// <param name="silent">if value is true and if messagebox is anabled then the dialog windows will not be shown</param>
        /// <returns>the result</returns>
        public static MessageBoxResult ShowWarning(string message, string title, MessageBoxButton buttons, bool silent)
        {
            return ShowWindow(message, title, buttons, MessageBoxImage.Warning, silent);
        }
        /// <summary>
        /// This method is used to show windows errors.
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="title">The title of the error window</param>
        /// <param name="buttons">The buttons that is going to be shown</param>
        /// <returns>the result</returns>
        public static MessageBoxResult ShowError(string message, string title, MessageBoxButton buttons)
        {
            return ShowWindow(message, title, buttons, MessageBoxImage.Error);
        }
        
        /// <summary>
        /// This method is used to show windows informations.
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <param name="title">The title of the informations window</param>
        /// <param name="buttons">The buttons that is going to be shown</param>
        /// <returns>the result</returns>
        public static MessageBoxResult ShowInformation(string message, string title, MessageBoxButton buttons)
        {
            return ShowWindow(message, title, buttons, MessageBoxImage.Information);
        }

        /// <summary>
        /// This method is used to show windows questions.
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <param name="title">The title of the question window</param>
        /// <param name="buttons">The buttons that is going to be shown</param>
        /// <returns>the result</returns>
        public static MessageBoxResult ShowQuestion(string message, string title, MessageBoxButton buttons)
        {
            return ShowWindow(message, title, buttons, MessageBoxImage.Question);
        }



        /// <summary>
        /// This method is used to show windows Exclamation.
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <param name="title">The title of the Exclamation window</param>
        /// <param name="buttons">The buttons that is going to be shown</param>
        /// <returns>the result</returns>
        public static MessageBoxResult ShowExclamation(string message, string title, MessageBoxButton buttons)
        {
            return ShowWindow(message, title, buttons, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// This method is used to show save dialog.
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <param name="title">Title of the window</param>
        /// <returns></returns>
        public static MessageBoxResult ShowSaveDialog(string message, string title)
        {
            return ShowWindow(message, title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
        }

        /// <summary>
        /// This method is used to show a save dialog with an unlimited amount of button texts and logic
        /// for what a specific button press should do.
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <param name="btnYes">Button text</param>
        /// <param name="btnNo">Button text</param>
        /// <param name="btnCancel">Button text</param>
        /// <returns></returns>
        public static MessageBoxResult ShowCustomSaveDialog(string message, string btnYes, string btnNo, string btnCancel)
        {
            // Closing the window without choosing maps to Cancel.
            var window = new CustomWindow(new MessageBoxUC(message, btnYes, btnNo, btnCancel), Resources.InfoViewerBtnSave) { SizeToContent = System.Windows.SizeToContent.WidthAndHeight };
            window.ShowDialog();
            if (window.DialogResult == null)
                return MessageBoxResult.Cancel;
            else if ((bool)window.DialogResult)
                return MessageBoxResult.Yes;
            else
                return MessageBoxResult.No;
        }

        /// <summary>
        /// This method is used to show a save dialog with custom text.
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <param name="btnYes">Button yes text</param>
        /// <param name="btnNo">Button no text</param>
        /// <returns></returns>
        public static MessageBoxResult ShowCustomQuestionDialog(string message, string title, string btnYes, string btnNo)
        {
            var window = new CustomWindow(new MessageBoxUC(message, btnYes, btnNo), title) { SizeToContent = System.Windows.SizeToContent.WidthAndHeight };
            window.ShowDialog();
            // Closing the window without choosing maps to None here, unlike ShowCustomSaveDialog,
            // which returns Cancel.
            if (window.DialogResult == null)
                return MessageBoxResult.None;
            else if ((bool)window.DialogResult)
                return MessageBoxResult.Yes;
            else
                return MessageBoxResult.No;
        }

        /// <summary>
        /// This method is used to show windows warnings, errors, questions, and informations.
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <param name="caption">The title of the messagebox window</param>
        /// <param name="buttons">The buttons that is going to be shown</param>
        /// <param name="icon">The icon of the messagebox window</param>
        /// <returns>the result</returns>

        private static MessageBoxResult ShowWindow(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon)
        {
            // Every message is logged before it is shown, whatever the user then chooses.
            ApplicationLogManager.LogWindowMessage(message);
            return MessageBox.Show(message, caption, buttons, icon);
        }

        /// <summary>
        /// This method is used to show windows warnings, errors, questions, and informations.
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <param name="caption">The title of the messagebox window</param>
        /// <param name="buttons">The buttons that is going to be shown</param>
        /// <param name="icon">The icon of the messagebox window</param>
        /// <param name="silent">if value is true and if messagebox is anabled then the dialog windows will not be shown</param> 
        /// <returns>the result</returns>

        private static MessageBoxResult ShowWindow(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon, bool silent)
        {
            ApplicationLogManager.LogWindowMessage(message);
            if (!silent)
            {
                return MessageBox.Show(message, caption, buttons, icon);
            }
            // Silent calls return None, which callers cannot tell apart from a dialog that was
            // dismissed.
            return MessageBoxResult.None;
        }
    }
}
