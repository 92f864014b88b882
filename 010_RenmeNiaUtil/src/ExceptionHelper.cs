/*
 * Formats an exception and its InnerException chain into one text, after an optional leading
 * message, and shows it through ExtMessageBox.Error under the given caption.
 */
using System;
using System.Text;
using RenmeNia.Util.InternalDebug;

namespace RenmeNia.Util
{
    public abstract class ExceptionHelper
    {
        private static void sShowExceptionMessage(string caption, Exception e, string message)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(message))
            {
                sb.AppendLine(message);
                sb.AppendLine();
            }
            Exception _e = e;
            string start = "";
            while (_e != null)
            {
                sb.Append(start);
                sb.AppendLine("Exception:");
                // Every exception after the first is labelled "Inner Exception:", so an outer
                // exception with one inner gives "Exception:" followed by "Inner Exception:".
                start = "Inner ";
                sb.AppendLine(_e.Message);
                sb.AppendLine();
                _e = _e.InnerException;
            }
            sb.AppendLine("Stack:");
            // Only the outermost stack trace is shown; e must not be null, since its StackTrace is
            // read here.
            sb.AppendLine(e.StackTrace);
            ExtMessageBox.Error(sb.ToString(), caption, null);
        }

        public static void ShowExceptionMessage(string caption, Exception e, string message)
        {
            sShowExceptionMessage(caption, e, message);
        }
    }
}
