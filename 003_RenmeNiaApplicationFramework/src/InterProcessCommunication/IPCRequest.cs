/*
 * Builds request strings, sends them through IPC.SendRequest to every window IPC finds, and parses
 * and runs requests on the receiving side. Get joins six newline-separated fields: display, model
 * file, repository, model, command and payload. Execute splits them with Split and drops requests
 * for another display or model. Accepted commands are queued to the UI dispatcher, and
 * ExecuteRequestCommand switches on the command name. Payloads with several values are
 * tab-separated, and both ends must agree on the field order.
 */
using RenmeNia.API;
using RenmeNia.API.icw2elem;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Util;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.Public;
using RenmeNia.Util.Windows;
using RenmeNia.Windows;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace RenmeNia.ApplicationFramework.InterProcessCommunication
{
	public static class IPCRequest
	{
		/// <summary>
		/// Separates the six request fields; only the last field, data, may itself contain this
		/// character, because Split takes everything after the fifth separator as data.
		/// </summary>
		private const char SEP_CHAR = '\n';
		private const string ActivateWindow = "ActivateWindow";
		private const string CloseWindow = "CloseWindow";
		private const string JumpToUrl = "JumpToUrl";
        private const string DiagramSVG = "DiagramSVG";
        private const string ReadConfigFile = "ReadConfigFile";
        private const string Refresh = "Refresh";
        private const string CreateChangeSet = "CreateChangeSet";

        /// <summary>
        /// Tabs and newlines in a change-set note are swapped for these markers before sending, so
        /// the tab-split payload keeps exactly four fields; ExecuteRequestCommand swaps them back.
        /// </summary>
        private const string NL_PLACEHOLDER = "___NL___";
        private const string TAB_PLACEHOLDER = "___TAB___";

        private const uint SW_SHOW = 5;

        public const string CfgTypePerspective = "CfgTypePerspective";
        public const string CfgTypeQAT = "CfgTypeQAT";
        public const string CfgTypeOptions = "CfgTypeOptions";
        public const string CfgTypeQueries = "CfgTypeQueries";
        public const string CfgTypeAnalysisContent = "CfgTypeAnalysisContent";
        public const string CfgTypeAnalysisDisplay = "CfgTypeAnalysisDisplay";
        public const string CfgTypeSkippedDialogs = "CfgTypeSkippedDialogs";

        /// <summary>
        /// Set by IPC.SendRequest before broadcasting; Execute compares each incoming request with
        /// it to recognise the last request sent from this process.
        /// </summary>
        internal static string LastRequest;

		private static string Get (string cmd, string data)
		{
			return Get (null, null, null, cmd, data);
		}

		private static string Get (string fileName, string cmd, string data)
		{
			return Get (fileName, null, null, cmd, data);
		}

		private static string Get (string rep, string mdl, string cmd, string data)
		{
			return Get (null, rep, mdl, cmd, data);
		}

		/// <summary>
		/// Null parts concatenate as empty strings, e.g. Get(null, "R", "M", "Refresh", null)
		/// yields display + "\n\nR\nM\nRefresh\n", with empty file and data fields.
		/// </summary>
		private static string Get (string fileName, string rep, string mdl, string cmd, string data)
		{
			return Ino.DisplayIdentifier + SEP_CHAR + fileName + SEP_CHAR + rep + SEP_CHAR + mdl + SEP_CHAR + cmd + SEP_CHAR + data;
		}

		/// <summary>
		/// Advances p past each separator found by IndexOf. If a separator is missing, IndexOf
		/// returns -1 and the negative Substring length throws. The catch then nulls every output
		/// and returns false, so a malformed request is ignored rather than half-parsed.
		/// </summary>
		private static bool Split (string req, out string display, out string fileName, out string rep, out string mdl, out string cmd, out string data)
		{
			try
			{
				var p = 0;
				var i = req.IndexOf (SEP_CHAR);
				display = req.Substring (p, i);
				p = i+1;
				i = req.IndexOf (SEP_CHAR, p);
				fileName = req.Substring (p, i - p);
				p = i+1;
				i = req.IndexOf (SEP_CHAR, p);
				rep = req.Substring (p, i - p);
				p = i+1;
				i = req.IndexOf (SEP_CHAR, p);
				mdl = req.Substring (p, i - p);
				p = i+1;
				i = req.IndexOf (SEP_CHAR, p);
				cmd = req.Substring (p, i-p);
				p = i+1;
				i = req.IndexOf (SEP_CHAR, p);
				// Data is the remainder of the string, so any newlines after the fifth separator
				// stay part of the payload.
				data = req.Substring (p);
				return true;
			}
			catch
			{
				string d = null;
				data = d;
				display = fileName = rep = mdl = cmd = d;
				return false;
			}
		}

		/// <summary>
		/// Send a request to activate the remote window.
		/// </summary>
		public static void SendActivateWindow (string fileName)
		{
			IPC.SendRequest(Get (fileName, ActivateWindow, null));
		}

        public static void SendActivateWindow(string rep, string mdl)
        {
            IPC.SendRequest(Get(rep, mdl, ActivateWindow, null));
        }

		/// <summary>
		/// Send a request to close all remote windows.
		/// </summary>
		public static void SendCloseWindow ()
		{
			IPC.SendRequest(Get (CloseWindow, null));
		}

        public static void SendCloseWindow(string rep, string mdl)
        {
            IPC.SendRequest(Get(rep, mdl, CloseWindow, null));
        }

        public static void SendRefresh(string rep, string mdl)
        {
            IPC.SendRequest(Get(rep, mdl, Refresh, null));
        }

		public static void SendJumpToUrl(string rep, string mdl, string url)
		{
			IPC.SendRequest(Get(rep, mdl, JumpToUrl, url));
		}

        public static void SendJumpToUrl(string fileName, string url)
        {
            IPC.SendRequest(Get(fileName, JumpToUrl, url));
        }

		public static void SendPrintDiagramSvg(string repName, string mdlName, string diaUrl, int locale = 0, string outputFile = null)
		{
			// Three tab-separated fields; a locale of 0 is read back as no locale, and a null
			// outputFile is sent as an empty string.
			string data = string.Format("{0}\t{1}\t{2}",diaUrl,locale,outputFile);
			IPC.SendRequest(Get(repName, mdlName, DiagramSVG, data));
		}

        public static void SendReadConfigFile(string cfgType)
        {
            IPC.SendRequest(Get(ReadConfigFile, cfgType));
        }

        public static void SendCreateChangeSet(string rep, string mdl, string name, string note, string id, string link)
        {
            // Only the note is escaped; the name, id and link must not contain tabs, or the
            // receiver finds more than four fields and drops the request.
            if (note != null)
                note = note.Replace("\t", TAB_PLACEHOLDER).Replace("\n", NL_PLACEHOLDER);

            string data = name + "\t" + note + "\t" + id + "\t" + link;
            IPC.SendRequest(Get(rep, mdl, CreateChangeSet, data));
        }

        public static void Execute(string req)
		{
			string display;
			string fileName;
			string cmd;
			string rep;
			string mdl;
            string data;

			if (Split(req, out display, out fileName, out rep, out mdl, out cmd, out data))
			{
                // Matching LastRequest clears it, so only the first identical echo is caught; a
                // ReadConfigFile request for queries is then skipped, while any other echoed
                // command still runs.
                if (req == LastRequest)
                {
                    LastRequest = null;

                    if (cmd == ReadConfigFile && data == CfgTypeQueries)
                        return;
                }

				// Empty file, repository and model fields match any model of the same display; the
				// command is posted at ApplicationIdle so it runs on the UI thread after pending
				// work.
				if (IPC.MatchesCurrentModel(display, fileName, rep, mdl))
					Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new System.Threading.SendOrPostCallback
					(
						o => ExecuteRequestCommand(cmd, data)		
					), null);
			}
		}

		private static void ActivateMainWindow ()
		{
			Ino.Ribbon.IsApplicationMenuOpen = false;
			if (Ino.Window.WindowState == WindowState.Minimized)
				Ino.Window.WindowState = WindowState.Normal;

			try
			{
				// Compares the foreground window's thread with the current thread to decide
				// whether input must be attached first.
				uint foregroundThreadId = Win32.GetWindowThreadProcessId(Win32.GetForegroundWindow(), IntPtr.Zero);
				uint currentThreadId = Win32.GetCurrentThreadId();
				var source = (HwndSource) PresentationSource.FromVisual(Ino.Window);
				if (foregroundThreadId != currentThreadId)
				{
					// Attaching input to the foreground thread lets BringWindowToTop and
					// ShowWindow take effect from this thread; the input is detached right after,
					// and any exception in the block is swallowed.
					Win32.AttachThreadInput(foregroundThreadId, currentThreadId, true);
					Win32.BringWindowToTop(source.Handle);
					Win32.ShowWindow(source.Handle, SW_SHOW);
					Win32.AttachThreadInput(foregroundThreadId, currentThreadId, false);
				}
				else
				{
					Win32.BringWindowToTop(source.Handle);
					Win32.ShowWindow(source.Handle, SW_SHOW);
				}
			}
			catch {}
		}

		private static void ExecuteRequestCommand(string cmd, string data)
		{
			switch(cmd)
			{
				case ActivateWindow:
					ActivateMainWindow();
					break;
				case CloseWindow:
                    Ino.Window.Close();
					break;
                case Refresh:
			        WindowMessage.RefreshModel(RefreshMode.Command);
					break;
				case JumpToUrl:
                    // For URLs that IsInsertUrl accepts, the window is not activated before the
                    // jump.
                    if (!(new BuildReverseProxyByURICmd(UrlManager.GetInoXUrl(data)).IsInsertUrl()))
					    ActivateMainWindow();
                    UrlManager.JumpToUrl(data, null);
					break;
				case DiagramSVG:
					PrintDiagramSvg(data);
					break;
                case ReadConfigFile:
                    FrameworkAccess.ReloadConfigFile(data);
			        CommandManager.InvalidateRequerySuggested();
                    break;
                case CreateChangeSet:
                    try
                    {
                        ActivateMainWindow();
                        // Requests whose payload does not split into exactly four fields are
                        // silently ignored; exceptions from creating the change set are only
                        // logged.
                        var arr = data.Split('\t');
                        if (arr.Length == 4)
                        {
                            var note = arr[1].Replace(TAB_PLACEHOLDER, "\t").Replace(NL_PLACEHOLDER, "\n");
                            FrameworkAccess.CreateChangeSet(arr[0], note, arr[2], arr[3]); 
                        }
                    }
                    catch (Exception e)
                    {
                        RenmeNia.Util.Public.Logger.ExceptionOut(e);
                    }
			        break;
			}         
		}

        private static void PrintDiagramSvg(string data)
		{
			// Nothing is printed unless a print callback has been registered with FrameworkAccess.
			if (FrameworkAccess.PrintDiaSvgCb != null)
			{
			    var arr = data.Split('\t');
			    if (arr.Length == 3)
			    {
					var locale = int.Parse(arr[1]);
				    var url = arr[0];
				    // Locale 0 maps to null; any other integer is cast directly to K_LOCALE, e.g.
				    // "url\t0\tout.svg" prints with no locale.
				    var loc = (locale == 0 ? (K_LOCALE?) null : (K_LOCALE) locale);
				    FrameworkAccess.PrintDiaSvg(url, loc, arr[2]);
			    }
			}
		}
	}
}
