using RenmeNia.API;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.InternalDebug;
using RenmeNia.Util.Public;
using RenmeNia.Util.RegistryManager;
using RenmeNia.Util.Windows;
using RenmeNia.Windows;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;

namespace RenmeNia.ApplicationFramework.InterProcessCommunication
{
	/// <summary>
	/// Finds model windows of other running copies through a window property, sends them requests
	/// by WM_COPYDATA, watches a named event per open model, and starts new copies with command
	/// line options.
	/// </summary>
	public class IPC
	{
		/// <summary>
		/// A window counts as a model window only when this property exists with VERSION_IDENTIFIER
		/// as its value, so copies using another value ignore each other.
		/// </summary>
		private const string WINDOW_PROPERTY_NAME = "InnovatorModelWindow";
		private const int VERSION_IDENTIFIER  = 1611;
		private const int DEFAULT_WAITIME  = 4000;

        #region "Command Line Option Name"

        public const string OptionInohost = "RenmeNia.inohost";
        public const string OptionServer = "RenmeNia.server";
        public const string OptionModel = "RenmeNia.model";
        public const string OptionUser = "RenmeNia.user";
        public const string OptionRole = "RenmeNia.role";
        public const string OptionLogStatus = "RenmeNia.logStatus";
        public const string OptionControlFile = "RenmeNia.controlFile";
        
        public const string OptionNewLocalServer = "RenmeNia.newLocalServer";
		public const string OptionOpenLocalServer = "RenmeNia.openLocalServer";

        public const string OptionSourceServer = "RenmeNia.sourceServer";
        public const string OptionSourceModel = "RenmeNia.sourceModel";

        public const string OptionPlugin = "RenmeNia.plugin";
        public const string OptionPrintDiagramUrl = "RenmeNia.printDiagramUrl";
        public const string OptionOutputFile = "RenmeNia.outputFile";
        public const string OptionPerformanceTestLevel = "RenmeNia.performanceTestLevel";
        public const string OptionTestSVGDirectory = "RenmeNia.TestSVGDirectory";
        public const string OptionTestSVGDiagram = "RenmeNia.TestSVGDiagram";

        #endregion

        #region "Members"

        private static readonly List<IntPtr> ModelWindowHandles = new List<IntPtr>();

		private static string			_eventName;
		private static RegisteredWaitHandle	_modelWaitHandle;

		#endregion

		#region "internal methods"

		/// <summary>
		/// An empty file, repository and model name matches any model on the same display;
		/// otherwise the event name built from them must equal the one this process registered.
		/// </summary>
		internal static bool MatchesCurrentModel (string display, string fileName, string repName, string mdlName)
		{
			if (display != Ino.DisplayIdentifier)
				return false;

			// A non-empty fileName wins over repName and mdlName, just as in the EventName
			// overload used when the wait handle was installed.
			return string.IsNullOrEmpty(fileName) && string.IsNullOrEmpty(repName) && string.IsNullOrEmpty(mdlName)
					|| (((!string.IsNullOrEmpty(fileName))
					? EventName(fileName)
					: EventName(repName, mdlName)).Equals(_eventName));
		}

		#endregion

		#region "methods"
		
		/// <summary>
		/// Marks a window so that RefreshModelWindowHandles in other copies can find it; any
		/// failure is logged and never thrown.
		/// </summary>
		public static void SetProp (IntPtr h)
		{
			try
			{
				IntPtr val = new IntPtr(VERSION_IDENTIFIER);
				Win32.SetProp(h, WINDOW_PROPERTY_NAME, val);
			}
			catch (Exception e) {Logger.ExceptionOut(e);}
		}

		/// <summary>
		/// Rebuilds the shared handle list from scratch by walking every thread window of every
		/// process named "Innovator", including this one.
		/// </summary>
		internal static void RefreshModelWindowHandles ()
		{
			ModelWindowHandles.Clear();
			// The delegate is kept in a local so it stays reachable for the whole native
			// enumeration.
			Win32.EnumThreadDelegate callback = EnumThreadWindowsCallback;
			foreach(var process in Process.GetProcessesByName("Innovator")){
				foreach(ProcessThread thread in process.Threads)
					Win32.EnumThreadWindows(thread.Id, callback, IntPtr.Zero);
			}
		}

		private static bool EnumThreadWindowsCallback (IntPtr hWnd, IntPtr unused)
		{
			Win32.EnumProps(hWnd, EnumPropsCallback);
			return true;	// continue enumeration
		}

		private static bool EnumPropsCallback (IntPtr hWnd, IntPtr propName, IntPtr data)
		{
			// A property stored under an atom passes the atom value instead of a string pointer.
			if (((ulong)propName.ToInt64() >> 16) == 0)
				return true;

			if (!((Marshal.PtrToStringAnsi(propName) == WINDOW_PROPERTY_NAME) 
					&& (data.ToInt32() == VERSION_IDENTIFIER)))
				return true;

			// One window can be reached more than once, so duplicates are skipped to avoid sending
			// a request twice.
			if (!ModelWindowHandles.Contains(hWnd))
				ModelWindowHandles.Add(hWnd);

			return true;		// continue enumeration
		}

		/// <summary>
		/// LastRequest is set before sending because this process is in the list too and gets its
		/// own request back; Execute compares against it.
		/// </summary>
		internal static void SendRequest (string req)
		{
			RefreshModelWindowHandles();
			IPCRequest.LastRequest = req;
			foreach(IntPtr h in ModelWindowHandles)
				SendArgs(h, req);
		}

		public static bool SendArgs (IntPtr targetHWnd, string args)
		{
			Win32.CopyDataStruct cds = new Win32.CopyDataStruct();
			try
			{
				// The buffer holds UTF-16 text plus a terminating char: "ab" gives (2 + 1) * 2 = 6
				// bytes.
				cds.cbData = (args.Length + 1) * 2;
				// 0x0040 asks for zeroed memory, so the last char, which Marshal.Copy leaves
				// alone, is the terminating zero.
				cds.lpData = Win32.LocalAlloc(0x0040, cds.cbData);
				Marshal.Copy(args.ToCharArray(), 0, cds.lpData, args.Length);
				cds.dwData = (IntPtr) 1;
				// SendMessage blocks until the target has handled the message, so the buffer can
				// be released right after in finally.
				Win32.SendMessage(targetHWnd, Win32.WM_COPYDATA, IntPtr.Zero, ref cds);
			}
			finally
			{
				cds.Dispose();
			}

			// Always returns true; the send result is not checked.
			return true;
		}

		/// <summary>
		/// Gets the number of Model Windows.
		/// </summary>
		/// <returns>An Integer containing the number of Model Windows.</returns>
		public static int GetWindowCount ()
		{
			RefreshModelWindowHandles();
			return ModelWindowHandles.Count;
		}

        public static void InstallWaitHandle (string fileName)
        { 
            InstallWaitHandleEx (EventName(fileName));
        }

        public static void InstallWaitHandle (string modelName, string repName)
        {
            InstallWaitHandleEx (EventName(repName, modelName));
        }

        /// <summary>
        /// Creates or opens a named auto-reset event whose existence tells other copies that this
        /// model is open; any earlier registration is removed first.
        /// </summary>
        private static void InstallWaitHandleEx (string eventName)
        {
            UninstallWaitHandle();

            string dbg = eventName.Replace ('\n', '-');
            try 
            {
	            // The event lives on while the registered wait refers to it, so the local handle
	            // can be closed after registering.
	            EventWaitHandle wh = new EventWaitHandle (false, EventResetMode.AutoReset, eventName);
	            _modelWaitHandle = ThreadPool.RegisterWaitForSingleObject (wh, WaitOrTimerCallback, Application.Current, Timeout.Infinite, false);
	            // Stored only after registration succeeds, so MatchesCurrentModel and
	            // UninstallWaitHandle see a name only when a wait is active.
	            _eventName = eventName;
                InternalTracer.Startup.CurrentEntry.Print ("Registrierung WaitHandle '" + dbg + "' -> ok", true);
                wh.Close();
                return;
            }
            catch {}

            InternalTracer.Startup.CurrentEntry.Print ("Registrierung WaitHandle '" + dbg + "' -> fehlgeschlagen", true);
        }		
		
        public static void UninstallWaitHandle ()
        {
            // Nothing is registered, so there is nothing to remove.
            if (_eventName == null)
                return;

            string dbg = _eventName.Replace ('\n', '-');

            try 
            {
		        // The named event is opened again so that Unregister has a handle to signal when
		        // the wait is done.
		        EventWaitHandle wh = EventWaitHandle.OpenExisting (_eventName);
		        _modelWaitHandle.Unregister (wh);
                InternalTracer.Startup.CurrentEntry.Print ("Deregistrierung WaitHandle '" + dbg + "' -> ok", true);
		        // Cleared only on success; after a failure the name stays set and the next install
		        // tries again.
		        _eventName = null;
		        _modelWaitHandle = null;
                wh.Close();
                return;
            }
            catch {}

            InternalTracer.Startup.CurrentEntry.Print ("Deregistrierung WaitHandle  '" + dbg + "' -> fehlgeschlagen", true);
        }

        /// <summary>
        /// The wait only keeps the named event alive; a signal has no effect.
        /// </summary>
        private static void WaitOrTimerCallback (object state, bool timedOut)
		{
            // does nothing
        }

		#endregion

		#region "XShell Methods"

		/// <summary>
		/// Start Innovator.
		/// </summary>
		public static void StartXShell (string uriString, InoHost inoHost = null)
		{
			// The URI is passed after /U in quotes; the inohost option is added only when an
			// InoHost is given.
			var arg = (inoHost != null ? GetOption(OptionInohost, inoHost.InoHostStr) + " " : String.Empty) + "/U \"" + uriString + "\"";

			/*
				Starte Innovator.exe mit entsprechenden Argumenten.
			 */
			StartInnovator (arg, DEFAULT_WAITIME);
		}
		
		public static void StartXShell (string repName, string modelName, string user, string role, K_LOGSTATUS? logStatus)
		{
			StartXShell (null, repName, modelName, user, role, logStatus);
		}
		
		public static void StartXShell (string inohost, string repName, string modelName, string userName, string roleName, K_LOGSTATUS? logStatus)
		{
			string inoArg	= GetOption (OptionInohost, inohost ?? RegistryManager.INOHOST);
			string repArg	= GetOption (OptionServer, repName);
			string mdlArg	= GetOption (OptionModel, modelName);
			string userArg	= GetOption (OptionUser, userName);
			string roleArg	= GetOption (OptionRole, roleName);
			// An empty option value is still passed when logStatus is null.
			string lgsArg	= GetOption (OptionLogStatus, logStatus.HasValue ? logStatus.ToString() : ""); 
			string arg = inoArg + " " + repArg + " " + mdlArg + " " + userArg + " " + roleArg + " " + lgsArg;
			
			/*
				Starte Innovator.exe mit entsprechenden Argumenten.
			 */
			StartInnovator (arg, DEFAULT_WAITIME);
		}

        public static void StartXShell (string srcRep, string srcMdl)
        {
            string eArg = GetOption (OptionInohost, RegistryManager.INOHOST);
            string rArg = GetOption (OptionSourceServer, srcRep);
            string fArg = GetOption (OptionSourceModel, srcMdl);
            string arg = eArg + " " + rArg + " " + fArg;

		    /*
			    Starte Innovator.exe mit entsprechenden Argumenten.
		     */
		    StartInnovator (arg, DEFAULT_WAITIME);
	    }

		/// <summary>
		/// Start Innovator and create a new local server.
		/// </summary>
		/// <param name="tmplName">The template file name.</param>
		public static void NewLocalServer (string tmplName)
		{
			// Unlike the other starts, this one does not wait for the new process.
			string inoArg		= GetOption (OptionInohost, RegistryManager.INOHOST);
			string tmplArg		= GetOption (OptionNewLocalServer, tmplName);
			string arg			= inoArg + " " + tmplArg;
			
			/*
				Starte Innovator.exe mit entsprechenden Argumenten.
			 */
			StartInnovator (arg);
		}
		
		/// <summary>
		/// Start Innovator and opens an existing local model.
		/// </summary>
		/// <param name="fileName">the model project file name.</param>
		/// <param name="roleName">the userrole name.</param>
		public static void OpenLocalServer (string fileName, string roleName = null)
		{
			string inoArg		= GetOption (OptionInohost, RegistryManager.INOHOST);
			string mdlArg		= GetOption (OptionOpenLocalServer, fileName);
            string arg			= inoArg + " " + mdlArg;

            // The role option is left out completely when roleName is null.
            if (roleName != null)
            {
                string userArg		= GetOption (OptionRole, roleName);
                arg			        = arg + " " + userArg;
            }

			/*
				Starte Innovator.exe mit entsprechenden Argumenten.
			 */
			StartInnovator (arg, DEFAULT_WAITIME);
		}

        /// <summary>
        /// Determines whether the model is open and loaded in an other application window.
        /// </summary>
        /// <param name="fileName">The model project file name.</param>
        /// <returns>
        ///     <c>True</c> if the model is open and loaded in an other application window; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsRunning(string fileName)
        {
            // TryOpenExisting returns false when the event does not exist; the catch covers the
            // exception it can still throw.
            try
            {
                EventWaitHandle eventWaitHandle;
                if (!EventWaitHandle.TryOpenExisting(EventName(fileName), out eventWaitHandle))
                    return false;

                eventWaitHandle.Close();
                return true;
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether the model is open and loaded in an other application window.
        /// </summary>
        /// <param name="repName">The repName.</param>
        /// <param name="modelName">The modelName.</param>
        /// <returns>
        ///     <c>True</c> if the model is open and loaded in an other application window; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsRunning(string repName, string modelName)
        {
            try
            {
                EventWaitHandle eventWaitHandle;
                if (!EventWaitHandle.TryOpenExisting(EventName(repName, modelName), out eventWaitHandle))
                    return false;

                eventWaitHandle.Close();
                return true;
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether the model is open and loaded in an other application window. <br />
        /// If the current application instance is logged in into the specified model, the model
        /// will be opened in an other application window.
        /// </summary>
        /// <param name="repName">The repName.</param>
        /// <param name="modelName">The modelName.</param>
        /// <param name="user">The userName.</param>
        /// <param name="role">The roleName.</param>
        /// <param name="logStatus">The logon status.</param>
        /// <returns>
        ///     <c>True</c> if the model is open and loaded in an other application window  or 
        ///     if the current application instance is in the logged in model; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsHandledByOtherXShell(string inohost, string repName, string modelName, string user, string role, K_LOGSTATUS? logStatus = null)
        {
            // An open model is brought to the front in the other window; otherwise, when this copy
            // already has a model login, a new copy is started for the model.
            if (IsRunning(repName, modelName))
            {
                IPCRequest.SendActivateWindow(repName, modelName);
                return true;
            }

            if (Ino.HasModelLogin)
            {
                StartXShell(inohost, repName, modelName, user, role, logStatus);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the model is open and loaded in an other application window. <br />
        /// If the current application instance is logged in into the specified model, the model
        /// will be opened in an other application window.
        /// </summary>
        /// <param name="repName">The repName.</param>
        /// <param name="modelName">The modelName.</param>
        /// <param name="user">The userName.</param>
        /// <param name="role">The roleName.</param>
        /// <param name="logStatus">The logon status.</param>
        /// <returns>
        ///     <c>True</c> if the model is open and loaded in an other application window  or 
        ///     if the current application instance is in the logged in model; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsHandledByOtherXShell(string repName, string modelName, string user = null, string role = null, K_LOGSTATUS? logStatus = null)
        {
            return IsHandledByOtherXShell(null, repName, modelName, user, role, logStatus);
        }

        /// <summary>
        /// Determines whether the model is open and loaded in an other application window. <br />
        /// If the current application instance is logged in into the specified model, the model
        /// will be opened in an other application window.
        /// </summary>
        /// <param name="fileName">The model project file name.</param>
        /// <param name="roleName">the userrole name.</param>
        /// <returns>
        ///     <c>True</c> if the model is open and loaded in an other application window  or 
        ///     if the current application instance is in the logged in model; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsLocalModelHandledByOtherXShell (string fileName, string roleName = null)
        {
            if (IsRunning(fileName))
            {
                IPCRequest.SendActivateWindow(fileName);
                return true;
            }

            if (Ino.HasModelLogin)
            {
                OpenLocalServer(fileName, roleName);
                return true;
            }

            return false;
        }

        #endregion

        #region "Start Innovator.exe"

        /// <summary>
        /// The executable path is the resource assembly path with its module name replaced by
        /// "Innovator".
        /// </summary>
        public static void StartInnovator (string arguments, int waitTime = 0)
		{
            var ino = Application.ResourceAssembly.ManifestModule.Name;
            var p = Process.Start (Application.ResourceAssembly.Location.Replace (ino, "Innovator"), arguments);

            // With waitTime 0 there is no waiting; otherwise the busy cursor shows until the
            // process exits or waitTime ms go by.
            if (p != null && waitTime > 0)
            {
                MouseCursor.AddBusyObject(p, 5);
                p.WaitForExit (waitTime);
                MouseCursor.RemoveBusyObject(p);
            }
        }

        #endregion

        #region "Commandline Options"

        private static string GetOption (string name, string value)
		{
			// The whole name=value pair is quoted so values with spaces stay one argument, e.g.
			// "RenmeNia.model=My Model".
			return "\"" + name + "=" + value + "\"";
		}

		
		private static string EventName (string repName, string modelName)
		{
			return Ino.GetModelIdentifier (repName, modelName);
		}
		
		private static string EventName (string fileName)
		{
            // Only the bare file name is used, so "C:\m\Proj.xml" and "D:\Proj.xml" give the same
            // event name.
            return Ino.GetModelIdentifier(Path.GetFileNameWithoutExtension (fileName));
		}
		
		#endregion
	}
}
