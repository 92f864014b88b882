/*
 * Sends add-in diagnostics to one shared tracer and decides when an exception is also shown to the
 * user in an error box. The tracer is fetched on first use and cached in a static field, so every
 * method writes to the same channel. The AddInError methods pick a message, using the inner
 * exception when there is one, optionally show it, then trace it with a stack. ProcessError
 * instead splits exceptions into the licensing or NLS kind, which is traced and shown, and all
 * others, which are at most shown.
 */
using System;
using System.Windows.Forms;

using RenmeNia.API.srv.protocol;
using RenmeNia.API.util;
using RenmeNia.Core.Logging;

namespace SOLNONEX.Office.Shared.ApplicationLog
{
    public static class ApplicationLogManager
    {
        /// <summary>
        /// Null until the first Trace call fills it through the Tracer property.
        /// </summary>
        private static Tracer _tracer;
        private static Tracer Tracer
        {
            get { var temp = _tracer ?? Tracer.Get("OfficeIntegration"); _tracer = temp; return temp; }
        }

        static void Trace(string msg, bool withStack = false)
        {
            Tracer.Print(msg, withStack);
        }

        /// <summary>
        /// Name of the method four frames above this getter; on a shallower stack GetFrame returns
        /// null and the GetMethod call throws.
        /// </summary>
        static String WindowMethodName
        {
            get
            {
                return new System.Diagnostics.StackTrace().GetFrame(4).GetMethod().Name;
            }
        }

        public static void LogMessage(string message)
        {
            // Any failure of the stack lookup is absorbed here, so this call does not throw into
            // its caller.
            try
            {
                Trace("In method {0}, with message : {1} " + WindowMethodName + " " + message);
            }
            catch { }
        }
        public static void LogWindowMessage(string message)
        {
            Trace(message);
        }        
        public static void AddDebug(object sender, string message)
        {
            Trace(sender?.GetType().Name + ": " + message);
        }

        public static void AddInError_Ribbon(Exception ex, bool showing = true)
        {
            try
            {
                // NLS exceptions show the inner message when present; other exceptions are shown
                // unless their Source is "ApplicationController". The trace below runs either way,
                // so showing false only suppresses the box.
                if (ex is InoNlsException && showing)
				{
					if (ex.InnerException != null)
					{
						MessageBox.Show(ex.InnerException.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else if (!ex.Source.Equals("ApplicationController") && showing)
				{
					MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
                if (ex.InnerException != null)
                {
                    Trace("Add-In Error - Ribbon :" + ex.InnerException.Message, true);
                }
                else
                {
                    Trace("Add-In Error - Ribbon :" + ex.Message, true);
                }
            }
            catch { }
        }

		/// <summary>
		/// No try/catch wraps this variant, so an exception raised while showing or tracing reaches
		/// the caller.
		/// </summary>
		public static void AddInError_TaskPane(string userControl, Exception ex, bool showing = true)
        {
			if (ex is InoNlsException && showing)
			{
				if (ex.InnerException != null)
				{
		            MessageBox.Show(ex.InnerException.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else if (!ex.Source.Equals("ApplicationController") && showing)
			{
				MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

	        if (ex.InnerException != null)
			{
				// Inner text is passed as a format argument, so braces in it are kept as text.
				Trace(String.Format("Add-In Error - TaskPane: in UserControl {0}: {1}", userControl, ex.InnerException.Message), true);
			}
			else
			{
				Trace(String.Format("Add-In Error - TaskPane: in UserControl {0}: {1}", userControl, ex.Message), true);
			}
        }

		public static void AddInError_Document(Exception ex, bool showing = true)
		{
			try
			{
				if (ex is InoNlsException)
				{
					if (ex.InnerException != null)
					{
						if (showing)
						{
							MessageBox.Show(ex.InnerException.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else
					{
						if (showing)
						{
							MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
				else if (ex.Source != null && !ex.Source.Equals("ApplicationController") && showing)
				{
					MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				if (ex.InnerException != null)
				{
					Trace("Add-In Error - ThisAddin" + ex.InnerException.Message, true);
				}
				else
				{
					Trace("Add-In Error - ThisAddin" + ex.Message, true);
				}
			}
			catch { }
		}

        /// <summary>
        /// True when the exception or its direct inner exception is a LicSrvErrorException or
        /// InoNlsException. Example: Exception(inner: InoNlsException) gives true, while
        /// Exception(inner: Exception(inner: InoNlsException)) gives false, because only one level
        /// is checked.
        /// </summary>
        private static bool IsInoNlsException(Exception ex)
        {
            if (ex == null)
            {
                return false;
            }

            if ((ex is LicSrvErrorException) || (ex is InoNlsException))
            {
                return true;
            }

            if (ex.InnerException == null)
            {
                return false;
            }

            if ((ex.InnerException is LicSrvErrorException) || (ex.InnerException is InoNlsException))
            {
                return true;
            }
            return false;
        }

        private static void InoNlsExceptionProcess(Exception ex, string title)
        {
            try
            {
                string msg = ex.Message;
                if (ex.InnerException != null)
                {
                    msg = ex.InnerException.Message;
                }

                // Tracing comes before the box, so the message is recorded even if showing the box
                // fails.
                Trace("InoNlsException: " + msg, true);
                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch { }
        }

        /// <summary>
        /// Extension form, so ex.ProcessError() shows the error with an empty title.
        /// </summary>
        public static void ProcessError(this Exception ex)
        {
            ProcessError(ex, "", true);
        }

        public static void ProcessError(Exception ex, string title)
        {
            ProcessError(ex, title, true);
        }

        public static void ProcessError(Exception ex, string title, bool show)
        {
            if (ex == null)
            {
                return;
            }

            // Matching exceptions are traced and shown whatever show says.
            if (IsInoNlsException(ex))
            {
                InoNlsExceptionProcess(ex, title);
                return;
            }

            // Other exceptions are not traced here. They are shown only when show is true and
            // Source is set and is not "ApplicationController"; otherwise nothing happens.
            if (ex.Source != null && !ex.Source.Equals("ApplicationController") && show)
            {
                MessageBox.Show(ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }
    }
}
