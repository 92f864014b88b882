/*
 * Shared static helpers for the framework. It turns tool window types into file-name-friendly
 * strings, finds the enclosing work area of a control, and derives assembly identifiers. It also
 * runs central exception handling, which can mark the model site invalid, close the main window
 * and remember login data for Reopen. Dispatcher and message handler failures are logged with
 * localized texts, with repeated dispatcher messages logged only once. State shared across calls
 * is the list of logged dispatcher messages and _reopenData, which HandleException writes and
 * Reopen reads.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using ADLockAble = RenmeNia.API.icw2meta.ADLockAble;
using eLLogStatus = RenmeNia.API.icw2elem.K_LOGSTATUS;
using InternalModelDockSite = RenmeNia.ApplicationFramework.ContentManager.Intern.InternalModelDockSite;
using IPC = RenmeNia.ApplicationFramework.InterProcessCommunication.IPC;
using InnoSvgService = RenmeNia.ApplicationFramework.InterProcessCommunication.InnoSvgService;
using InoNetDataTooLargeException = RenmeNia.API.net.InoNetDataTooLargeException;
using InoNetException = RenmeNia.API.net.InoNetException;
using InoNlsException = RenmeNia.API.util.InoNlsException;
using InoProgram = RenmeNia.API.client.InoProgram;
using InternalTracer = RenmeNia.Util.InternalDebug.InternalTracer;
using Logger = RenmeNia.Util.Public.Logger;
using Local = RenmeNia.ApplicationFramework.Local;
using mmStereotype = RenmeNia.API.icw2meta.MMStereotype;
using NlsDlg = RenmeNia.Nls.NlsDlg;
using NlsErr = RenmeNia.Nls.NlsErr;
using NlsName = RenmeNia.Nls.NlsName;
using NlsWin = RenmeNia.Nls.NlsWin;
using prDiaEdge = RenmeNia.API.icw2pres.PRDiaEdge;
using prDiaNode = RenmeNia.API.icw2pres.PRDiaNode;
using RoutedCommand = System.Windows.Input.RoutedCommand;
using srvContext = RenmeNia.API.srv.SrvContext;
using SrvErrorException = RenmeNia.API.srv.SrvErrorException;
using SrvExceptionNotRunning = RenmeNia.API.srv.SrvExceptionNotRunning;
using SrvExceptionRelogin = RenmeNia.API.srv.SrvExceptionRelogin;


namespace RenmeNia.ApplicationFramework.Public
{
    /// <summary>
    /// This class provides global data.
    /// This may not really hold, but at least provides a place for outsourcing tools available for all components.
    /// CAUTION: Off limits to Framework programmer! Stay in RenmeNia.ApplicationFramework namespace!
    /// </summary>
    public static class FrameworkManager
    {
        public static bool ChangeLockRefreshLock { get; set; }

        /// <summary>
        /// Every message already logged by HandleCommandDispatcherException; entries are never
        /// removed, so each distinct text is logged at most once while the process runs.
        /// </summary>
        private static readonly List<string> CommandDispatcherExceptionMessages = new List<string>();

        /// <summary>
        /// Used to enable a reopen with the same login data as the last model that was forced to be closed.
        /// </summary>
        private static Tuple<string, string, string, string, eLLogStatus> _reopenData = null;

        /// <summary>
        /// Create a file path friendly string out of a tool window type string that may contain arbitrary characters.
        /// </summary>
        /// <param name="winType"><see cref="IToolWindows.WinType"/></param>
        /// <returns>A file path friendly string corresponding to <param name="winType"/>.</returns>
        public static string GetToolWindowType(string pluginId, string winType)
        {
            // Only '.' is replaced by an underscore; every other non-letter, non-digit character
            // is dropped. Example: pluginId "my-plugin" and winType "Tree View.1" give
            // "my-plugin.Tree View.1", then "myplugin_TreeView_1".
            const string HEX_CHAR = "_";
			string input = pluginId + "." + winType;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in input)
			{
				// Char.IsLetterOrDigit accepts Unicode letters and digits, so non-ASCII letters
				// are kept.
				if (Char.IsLetterOrDigit(c))
				{
					sb.Append(c);
				}
				else if (c == '.')
				{
					sb.Append(HEX_CHAR);
				}
			}

			return sb.ToString();
        }

        /// <summary>
        /// Returns the next "higher" WorkArea of a given Control.
        /// If the Control is not part of a WorkArea null is returned.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static FrameworkElement GetWorkArea(FrameworkElement control)
        {
            // Returns null both when no visual ancestor implements IWorkArea and when the one
            // found is not a FrameworkElement.
            return RenmeNia.Util.ElementNavigator.TryFindVisualInheritedParent<IWorkArea>(control, true) as FrameworkElement;
        }

        #region GetIdentifier
        public static String GetIdentifier(System.Reflection.Assembly asm)
        {
            // Uses the simple assembly name, without version or culture.
            return asm.GetName().Name;
        }

        public static String GetIdentifier(System.Type t)
        {
            return GetIdentifier(t.Assembly);
        }

        public static String GetIdentifier(IApplicationComponent c)
        {
            // A component is identified by the assembly that defines its runtime type, not by the
            // declared type.
            return GetIdentifier(c.GetType());
        }
        #endregion GetIdentifier

        #region HandleException
        /// <summary>
        /// True means the exception was consumed at site level (ignored, or the model was
        /// invalidated and the window closed); false means it was not, including after an error box
        /// has been shown.
        /// </summary>
        public static bool HandleException(Exception exc)
        {
            return HandleException(exc, null, null);
        }

        public static bool HandleException(Exception exc, string msg)
        {
            return HandleException(exc, msg, null);
        }

        public static bool HandleException(Exception exc, string msg, string header)
        {
            // A non-null Site must be an InternalModelDockSite, or this cast throws.
            InternalModelDockSite site = (InternalModelDockSite)Ino.Site;
            if (site != null)
            {
                if (site.IsInvalid)
                {
                    // Once the site is invalid, every later exception is swallowed without a
                    // dialog.
                    return true;
                }
                string closeMsg = null;

                // Ends the command sequence and re-enables the application before the exception is
                // classified, so even silently ignored exceptions leave the UI usable.
                Ino.Model.EndCommandSequence();
                Ino.EnableApplication();

                if (exc is SrvExceptionRelogin)
                {
                    return true;
                }

                // An invalid parameter block while the model has no login is ignored.
                if (exc is SrvErrorException && exc.Message.StartsWith(NlsErr.InvalidParameterBlock) && !site.Model.HasLogin)
                {
                    return true;
                }

                // A server that is not running, or a login the server no longer knows, invalidates
                // the site and sets the text shown before closing.
                if (exc is SrvExceptionNotRunning)
                {
                    site.IsInvalid = true;
                    closeMsg = exc.Message;
                }
                else if (exc is SrvErrorException && exc.Message.StartsWith(NlsErr.SRV2_ERR_MSG_INVALID_ARG_PB_LOGIN_NOT_FOUND))
                {
                    site.IsInvalid = true;
                    closeMsg = NlsErr.InvalidLogin;
                }

                // In SVG-only printing mode, a server error publishes the error text, logs out if
                // logged in, always disconnects, closes all bus connections and ends the process
                // with code 0; any other exception returns true without a dialog.
                if(Ino.PrintDiagramSvgOnly)
                {
                    if(exc is SrvErrorException)
                    {
                        IPC.UninstallWaitHandle();
                        string toSend = "SVG Innovator terminated -> " + exc.Message;
                        InnoSvgService.PublishMessage("innosvg.info", Ino.Model.Server.Name, Ino.Model.Name, null, toSend);

                        try
                        {
                            if(Ino.HasModelLogin)
                            {
                                Ino.Model.Logout(true);
                            }
                        }
                        catch
                        {}
                        finally
                        {
                            Ino.Model.Server.Disconnect();
                        }

                        RenmeNia.Util.Bus.BusConnection.CloseAll();
                        Environment.Exit(0);
                    }
                    return true;
                }

                // Network errors invalidate the site unless they report a port other than -1 that
                // differs from the current server's port, in which case they are ignored. If
                // either cast fails, the catch falls through to invalidation.
                InoNetException niex = exc as InoNetException;
                if (niex != null)
                {
                    try
                    {
                        var port = ((InoNlsException)niex).Port;
                        var currentPort = ((InoProgram)Ino.Site.Model.Server).Port;
                        if (port != -1 && port != currentPort)
                        {
                            return true;
                        }
                    }
                    catch
                    {
                        // do nothing, just don't catch if port does not match
                    }
                    site.IsInvalid = true;
                    closeMsg = exc.Message;
                }

                // Closing path: a local server is saved and closed. A not-running server gets its
                // login reset and a closing note appended. Otherwise the user is asked Yes/No, and
                // Yes stores the login data for Reopen. All three paths close the main window.
                if (site.IsInvalid)
                {
                    RenmeNia.Util.Windows.MouseCursor.ClearAllBusyObjects(false);
                    if (site.IsLocalServer)
                    {
                        Local.Server server = site.LocalServer;
                        server.Save();
                        server.Close();
                    }
                    else if (exc is SrvExceptionNotRunning)
                    {
                        site.Model.AsExcellenceModel.ResetHasLogin();
                        site.Login = null;

                        closeMsg = string.Concat(closeMsg, Environment.NewLine, Environment.NewLine,
                            NlsWin.MainClosingModel);
                    }
                    else
                    {
                        closeMsg = string.Concat(closeMsg, Environment.NewLine, Environment.NewLine,
                            NlsErr.ModelClosed);

                        if (Windows.StandardDialog.AskBox.Show(Ino.Window, NlsDlg.TitleError, closeMsg, 
                                Windows.StandardDialog.AskBoxType.Question, Windows.StandardDialog.AskBoxButtons.YesNo)
                                == Windows.StandardDialog.AskBoxResult.Yes)
                        {
                            string serverName = site.Model.Server.Name;
                            string modelName = site.Model.Name;
                            string userName = site.Login.UserName;
                            string roleName = site.Login.RoleName;
                            eLLogStatus info = site.Login.LoginStatus;
                            // Tuple order is server, model, user, role and login status, the order
                            // Reopen passes to StartXShell.
                            _reopenData = new Tuple<string, string, string, string, eLLogStatus>(serverName, modelName, userName, roleName, info);
                        }
                    }

                    Ino.Window.Close();
                    return true;
                }
            }

            // Reached only when there is no site or it was not invalidated; a too-large-data error
            // with no caller text shows its own message.
            if (msg == null && exc is InoNetDataTooLargeException)
            {
                msg = exc.Message;
            }

            if (msg == null)
            {
                // Without a message nothing is shown.
                return false;
            }

			// Busy cursors are cleared before the modal error box so it is not shown under a busy
			// cursor.
			RenmeNia.Util.Windows.MouseCursor.ClearAllBusyObjects(false);
            if (header == null)
            {
                Windows.StandardDialog.Msg.Error(msg);
            }
            else
            {
                Windows.StandardDialog.Msg.Error(header, msg);
            }

			return false;

        }
        #endregion HandleException

        /// <summary>
        /// Does nothing unless a user answered Yes in HandleException; the data is not cleared, so
        /// each call starts another instance with the same login.
        /// </summary>
        public static void Reopen()
        {
            if (_reopenData != null)
            {
                IPC.StartXShell(_reopenData.Item1, 
                    _reopenData.Item2, 
                    _reopenData.Item3, 
                    _reopenData.Item4, 
                    _reopenData.Item5);
            }
        }

        #region HandleDispatcherException

        #region Mod1
        /// <summary>
        /// Called from Mod1 if any component threw an exception while handling a command.
        /// </summary>
        /// <param name="ex">The exception our dispatcher caught - NOT necessarily the exception inside the dispatcher.</param>
        /// <param name="t">The type of the class called the dispatcher.</param>
        /// <param name="method">The name of the handler being called.</param>
        /// <param name="cmd">The command that got raised.</param>
        public static void HandleCommandDispatcherException(Exception ex, Type t, string method, RenmeNia.Util.Public.ExtCommand cmd = null)
        {
			// Every failure while reporting is swallowed, so reporting never throws back into the
			// dispatcher.
			try
            {
                // With a command, the method data becomes the localized command word followed by
                // the quoted command identifier; without one it is omitted.
                string cmdMsg = cmd != null ? NlsName.Command + " '" + cmd.Identifier + "'" : null;
                string msg = GetAssemblyMethodErrorMessage(t, method, cmdMsg, ex.Message);
                if (!CommandDispatcherExceptionMessages.Contains(msg))
                {
                    RenmeNia.Util.Public.Logger.Error(msg, false);
                    CommandDispatcherExceptionMessages.Add(msg);
                }
            }
			catch
			{}
        }

        #endregion Mod1

		public static void TraceCommandExecutedMessage(RoutedCommand cmd, Type t)
        {
            // Builds the trace text only when framework tracing is enabled; a command that is not
            // an ExtCommand is named by its type, giving text like "<id>-Command - <type>".
            if (InternalTracer.Framework.IsEnabled)
			{
                string cmdId;
				{
					RenmeNia.Util.Public.ExtCommand c = cmd as RenmeNia.Util.Public.ExtCommand;
					cmdId = c != null ? c.Identifier : cmd.GetType().ToString();
				}
				
				string msg = string.Format("{0}-Command - {1}", cmdId, t);
				InternalTracer.Framework.PrintTime(msg);
			}
        }
        #endregion HandleDispatcherException

        #region HandleMessageHandlerException
        /// <summary>
        /// Called to report an exception from message handler.
        /// </summary>
        /// <param name="ex">The caught exception.</param>
        /// <param name="t">The type of the class called the message handler.</param>
        /// <param name="msg">The occured message that caused the exception.</param>
        public static void HandleMessageHandlerException(Exception ex, Type t, WindowMessage msg, string cls = null)
        {
            try
            {
                // Refresh messages include their mode, e.g. "Refresh - Delete"; the method becomes
                // "MessageHandler in <cls>" when cls is given.
                string msgType = msg.Type.ToString();
                if (msg.Type == WindowMessageType.Refresh)
                {
                    RefreshWindowMessage rmsg = (RefreshWindowMessage)msg;
                    msgType += " - " + rmsg.Mode.ToString();
                }
                string method = "MessageHandler" + ((cls != null) ? (" in " + cls) : "");
                RenmeNia.Util.Public.Logger.Error(GetAssemblyMethodErrorMessage(t, method, msgType, ex.Message), false);
            }
            catch
            {}
        }
        #endregion HandleMessageHandlerException

        #region GetErrorMessage

        #region GetAssemblyErrorMessage
        /// <summary>
        /// Fills the localized template with the assembly name, the method, the method data in
        /// parentheses (or an empty string) and the message; any failure, such as a null type,
        /// returns a fixed fallback text.
        /// </summary>
        public static string GetAssemblyMethodErrorMessage(Type t, string method, string methodData, string msg)
        {
            try
            {
                string asmId = GetIdentifier(t);
                string data = methodData != null ? "(" + methodData + ")" : "";
                return string.Format(NlsErr.LogAssemblyErrorInMethod, asmId, method, data, msg);
            }
            catch
            {
                return "Error in FrameworkManager.GetAssemblyMethodErrorMessage";
            }
        }

        public static string GetAssemblyGetterErrorMessage(string asmId, string prop, string msg)
        {
            try
            {
                return string.Format(NlsErr.LogAssemblyErrorInPropertyGetter, asmId, prop, msg);
            }
            catch
            {
                return "Error in FrameworkManager.GetAssemblyGetterErrorMessage";
            }
        }

        /// <summary>
        /// Resolves the type to its assembly name and uses the same template path.
        /// </summary>
        public static string GetAssemblyGetterErrorMessage(Type t, string prop, string msg)
        {
            return GetAssemblyGetterErrorMessage(GetIdentifier(t), prop, msg);
        }
        #endregion GetAssemblyErrorMessage
        #endregion GetErrorMessage
    }
}
