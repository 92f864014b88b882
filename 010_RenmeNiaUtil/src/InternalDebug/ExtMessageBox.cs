using RenmeNia.Nls;
using RenmeNia.Util.Public;
using RenmeNia.Util.Sys;
using System;
using System.IO;
using System.Text;
using System.Windows;



namespace RenmeNia.Util.InternalDebug
{
	public static class ExtMessageBox
	{
		private static string _logFilePath;
		private static string NL = Environment.NewLine;

		public static bool SilentMode {get; set;} 
		public static string LogFilePath {get; set; } 
		public static string ModelInfo { get; set; }

		/// <summary>
		/// Returns true when silent mode took over the message, even if logging it failed, so
		/// callers must not show a box.
		/// </summary>
		public static bool HandleSilentMode(string header, string title ,string content, bool isFatal) {
			if (SilentMode) {

				try {
					string combinedMessage = null;

					if (ModelInfo != null) {
						combinedMessage = $"{NlsName.MdlModel} '{ModelInfo}'\n\n{(isFatal ? NlsErr.BatchMessageBoxInSilentMode + "\n\n" : "")}{(header != null ? header + NL : "")}{(title != null ? title + NL : "")}{content}";
					}
					else {
						combinedMessage = $"{(isFatal ? NlsErr.BatchMessageBoxInSilentMode + "\n\n" : "")}{(header != null ? header + NL : "")}{(title != null ? title + NL : "")}{content}";
					}

					Logger.Error(combinedMessage, false);

					// Without a configured path, the tool's temp directory is used if it exists;
					// otherwise nothing is written to a file.
					if ((LogFilePath == null) && Directory.Exists(FileHelper.GetInoTmpPath())) {
						LogFilePath = FileHelper.GetInoTmpPath();
					}

					if (LogFilePath != null) {
						// The file name is fixed on first use, so later changes to LogFilePath are
						// ignored for the rest of the process.
						if (_logFilePath == null) {
							// LogFilePath may be a directory, which gets a timestamped file, or a
							// file path, used as given.
							if (Directory.Exists(LogFilePath)) {
								DateTime now = DateTime.Now;
								// Day 45 at 09:05:03.007 gives "045_09_05_03_007". There is no
								// year, so runs on the same day and time in different years share
								// a name.
								string timeSuffix = $"{now.DayOfYear:d3}_{now.Hour:d2}_{now.Minute:d2}_{now.Second:d2}_{now.Millisecond:d3}";
								_logFilePath = Path.Combine(LogFilePath, "CtrlFile_" + timeSuffix + ".log");
							} else {
								_logFilePath = LogFilePath;
							}
						}

						// Opens in append mode, so every message in the run goes to the same file.
						using (TextWriter writer = new StreamWriter(_logFilePath,true,Encoding.UTF8)) {
							string timeString = InoDateTime.GetDateTimeDisplayString(DateTime.Now);
							writer.Write(timeString + NL + NL + combinedMessage + NL + NL + NL);
						}
					}

				} catch (Exception ex) {
                    Logger.Error("Msg.Output: " + ex.Message, false);
                }

				return true;
			} 
			return false;
		}


        /// <summary>
        /// Shows a simple error message box with the <see cref="MessageBoxImage.Hand"/> icon.
        /// </summary>
        /// <param name="header">Contains a short string that denotes the error source.</param>
        public static void Error(string text, string header = null, Window parent = null)
        {
            Show(parent, text, header ?? NlsDlg.TitleError, MessageBoxButton.OK, MessageBoxImage.Hand, true);
        }


        /// <summary>
        /// Shows a simple warning message box with the <see cref="MessageBoxImage.Exclamation"/> icon.
        /// </summary>
        public static void Warning(string text)
        {
            Show(null, text, NlsDlg.TitleWarning, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
        }


        /// <summary>
        /// Shows a question message box with the <see cref="MessageBoxImage.Question"/> icon.
        /// </summary>
        public static MessageBoxResult Ask(string text, string header, MessageBoxButton btn)
        {
            // This does not go through HandleSilentMode, so it shows a box even in silent mode.
            return MessageBox.Show(text, header, btn, MessageBoxImage.Question);
        }


        /// <summary>
        /// Most general method: <see cref="Error"/> and <see cref="Warning"/> call this.
        /// </summary>
        /// <param name="w">Optional parent window of the message box.</param>
        /// <param name="text">Main text; may be quite long; e.g. for error messages. Newlines are preserved.</param>
        /// <param name="btn">Specify option buttons.</param>
        /// <param name="icon">Specify icon to show next to text.</param>
        public static MessageBoxResult Show(Window w, string text, string header, MessageBoxButton btn, MessageBoxImage icon, bool isFatal)
        {
            if (HandleSilentMode(header, null, text, isFatal)) {
				if (isFatal) {
					// A fatal message in silent mode ends the process with a failure exit code.
					Environment.Exit(1);
				} else {
					// None tells callers that no button was pressed.
					return MessageBoxResult.None;
				}
            }
			
			if (w == null)
				return MessageBox.Show(text, header, btn, icon);
			else
                return MessageBox.Show(w, text, header, btn, icon);
				
        }

	}
}
