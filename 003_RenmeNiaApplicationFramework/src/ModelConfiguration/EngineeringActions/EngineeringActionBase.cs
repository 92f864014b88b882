/*
 * Runs a menu item's engineering actions as external processes. Executed loads the action
 * sequence, may ask once for arguments, writes an input file for each action and starts its
 * process on a BackgroundWorker. A single action that does not wait for a signal is started and
 * left to run. In every other case, a modal abort dialog blocks until the completed handler closes
 * it, and each action's output file becomes the element set for the next action. Program actions
 * in a sequence have their stdout and stderr captured with head-and-tail truncation, while Java
 * actions send theirs through a named pipe read on further workers. The UI thread and these
 * workers share _currentActionData as the action now running.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Windows;
using System.Windows.Input;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Public;
using RenmeNia.Util.RegistryManager;
using RenmeNia.Util.Server;
using RenmeNia.Windows.Controls;
using RenmeNia.Windows.StandardDialog;

namespace RenmeNia.ApplicationFramework.ModelConfiguration.EngineeringActions
{
	/// <summary>
	/// 	Abstract base class for <see cref="EngineeringJava"/> and <see cref="EngineeringProgram"/>
	/// </summary>
	internal abstract class EngineeringActionBase
	{
		protected internal virtual ModelDockSite Site
		{
			get { return _Site; }
		}

		/// <summary>
		/// Loaded lazily through getData; null when the menu item's sequence could not be loaded.
		/// </summary>
		protected internal virtual ARG_MMEvalSequence Data
		{
			get { return getData(); }
		}

		protected internal virtual SrvContext Context
		{
			get { return _Context; }
		}

		protected internal virtual MMMenuItem MenuItem
		{
			get { return _MenuItem; }
		}

		/// <summary>
		/// Per-action state handed to the workers: what to run (name, files, pipe name, arguments)
		/// plus what they fill in (process, error text, captured output), and the flags and events
		/// used to hand control back.
		/// </summary>
		protected class ActionInfo
		{
			internal ARG_MMEvalAction Action;
			internal string ActionName;
			internal string InputFilePath;
			internal string OutputFilePath;
			internal string Pipe;
			internal string ActionArguments;

			internal Process Process;
			internal string ProcessError;
			internal string StdError;
			internal string StdOut;
			internal AbortDialog AbortDialog;
			/// <summary>
			/// Set by the completed handler when the process ended by itself; after the abort
			/// dialog returns, Executed uses it to tell a normal finish from a user abort.
			/// </summary>
			internal bool IsTerminated;
			/// <summary>
			/// True for sequences; makes Program actions capture stdout and stderr.
			/// </summary>
			internal bool IsWait;
			/// <summary>
			/// Set by AsyncPipeCallback on every outcome, releasing ReadPipeDoWork's wait for a
			/// connected pipe to be read.
			/// </summary>
			internal System.Threading.ManualResetEventSlim PipeRead = new System.Threading.ManualResetEventSlim();
			/// <summary>
			/// Set when ReadPipeDoWork returns, whatever its outcome; Executed waits on it before
			/// showing Java output.
			/// </summary>
			internal System.Threading.ManualResetEventSlim PipeDone = new System.Threading.ManualResetEventSlim();

			internal ActionInfo(ARG_MMEvalAction action)
			{
				Action = action;
				ActionName = action.StrName;
			}
		}

		/// <summary>
		/// Character limit for both the kept head and the kept tail of redirected output.
		/// </summary>
		private const int MAX_CHARS = 32768;
		private ARG_MMEvalSequence _data;
		/// <summary>
		/// Static, so every instance shares the parameter dialog's window settings.
		/// </summary>
		private static WindowConfig _engActParDlgConfig;
		private ActionInfo _currentActionData;
		/// <summary>
		/// Arguments last confirmed in the dialog; kept across calls on this instance so the dialog
		/// reopens with them.
		/// </summary>
		private string _firstActionArgs;
		/// <summary>
		/// Set on user abort; the completed handler then leaves the dialog alone and Executed skips
		/// the final model refresh.
		/// </summary>
		private bool _isKilled;
		private ModelDockSite _Site;
		private SrvContext _Context;
		private MMMenuItem _MenuItem;

		internal EngineeringActionBase(ModelDockSite site, MMMenuItem menuItem, SrvContext context)
		{
			_Site = site;
			_MenuItem = menuItem;
			_Context = context;
		}

		/// <summary>
		/// Caches the sequence after the first successful load. A failure is reported and null is
		/// returned; _data stays null, so the next access tries again.
		/// </summary>
		private ARG_MMEvalSequence getData()
		{
			if (_data == null)
			{
				try
				{ _data = MenuItem.GetEvaluateAction(); }
				catch (Exception e)
				{ FrameworkManager.HandleException(e, e.Message); }
			}

			return _data;
		}

		/// <summary>
		/// Shows the parameter table prefilled with args and titled after the first action. Returns
		/// false, leaving args unchanged, when there is no data or the dialog is not confirmed.
		/// </summary>
		private bool GetActionArgsUsingDialog(ref string args)
		{
			if (Data == null)
				return false;

			var dlg = new ParamTableDialog(args)
			{
				Owner = Window.GetWindow(Ino.Ribbon),
				Title = Data.Seq[0].StrName
			};

			if (dlg.ShowDialog(ref _engActParDlgConfig, true) != true)
				return false;

			args = dlg.ResultText;

			return true;
		}

		/// <summary>
		/// Message is a header naming the current action (when it has a name), then msg, then
		/// optMsg on its own line if given; requires _currentActionData to be set.
		/// </summary>
		protected Exception GetException(string msg, string optMsg)
		{
			var newMsg = string.Empty;

			if (!string.IsNullOrEmpty(_currentActionData.ActionName))
				newMsg += NlsText.Get(NlsWin.EngActionHeader, _currentActionData.ActionName) + Environment.NewLine;

			newMsg += msg;

			if (!string.IsNullOrEmpty(optMsg))
				newMsg += Environment.NewLine + optMsg;

			return new Exception(newMsg);
		}

		internal void Executed(object sender, ExecutedRoutedEventArgs e)
		{
			var filePath = FileHelper.GetInoTmpFileName(InoTmpSubDir.EngActDebug);
			File.AppendAllText(filePath, "Method Executed " + DateTime.Now.ToLongTimeString());
			_isKilled = false;

			var acErrorMessage = "";
			// No action starts unless some Java version is active, Program actions included; the
			// reason text is shown instead.
			if (!EngineeringActionUtil.IsAnyJavaVersionActive(ref acErrorMessage))
			{
				Msg.Error(acErrorMessage);
				return;
			}

			try
			{
				var dat = Data;

				if (dat == null)
					return;

				// Sequence mode means more than one action, or a first action that waits for a
				// signal. Only in this mode are processes awaited and output files chained.
				var isSequence = dat.Seq[0].WaitForSignal || dat.Seq.Count > 1;
				// The argument dialog is offered only for Java sequences whose first item asks for
				// it, and only once per run.
				var showArgDialog = dat.Seq[0].WithDialog && dat.KEngineering == K_ENGINEERING.Java;
				// The selection is the first action's input; in a sequence, each action's output
				// replaces it.
				var el = Site.Selection;
				var firstRun = true;

				foreach (ARG_MMEvalAction action in dat.Seq)
				{
					_currentActionData = new ActionInfo(action)
					{
						IsWait = isSequence
					};
					var actArg = action.StrArgs;
					// Only sequences get an output file, since only they read one back.
					_currentActionData.OutputFilePath = isSequence ? FileHelper.GetInoTmpFileName(InoTmpSubDir.EngActDebug) : null;

					if (showArgDialog)
					{
						if (_firstActionArgs != null)
							actArg = _firstActionArgs;

						if (!GetActionArgsUsingDialog(ref actArg))
							return;

						_firstActionArgs = actArg;
						showArgDialog = false;
					}

					// A fresh pipe name for each Java action in a sequence; a non-empty Pipe is
					// what makes the worker open a pipe server.
					if (this is EngineeringJava && isSequence)
						_currentActionData.Pipe = Guid.NewGuid().ToString();

					_currentActionData.ActionArguments = actArg;
					// Written back to the action so the subclass hooks see the chosen arguments.
					_currentActionData.Action.StrArgs = actArg;
					WriteInputFile(_currentActionData, el);

					var backgroundWorker = new BackgroundWorker();
					backgroundWorker.DoWork += RunProcessWorkerDoWork;
					backgroundWorker.RunWorkerCompleted += RunProcessWorkerRunWorkerCompleted;
					// Passing the ActionInfo as argument lets the worker and completed handler
					// keep this action's data even after the field moves on.
					backgroundWorker.RunWorkerAsync(_currentActionData);

					// Single action: started and left running; the completed handler reports any
					// error.
					if (!isSequence)
						return;

					_currentActionData.AbortDialog = new AbortDialog
					{
						Text = NlsText.Get(NlsWin.EngActionHeader, _currentActionData.ActionName) + Environment.NewLine + NlsWin.EngAbortText
					};

					// Modal; returns when the completed handler closes it after the process ends,
					// or when the user closes it to abort.
					_currentActionData.AbortDialog.ShowDialog();

					// User abort: kill the process, drop its output and skip the remaining
					// actions.
					if (!_currentActionData.IsTerminated)
					{
						_currentActionData.AbortDialog = null;
						_isKilled = true;
						_currentActionData.Process.Kill();
						DeleteFile(_currentActionData.OutputFilePath);

						return;
					}

					// The process could not be run; the completed handler shows the message.
					if (_currentActionData.ProcessError != null)
						return;

					// This output set is the next action's input and, after the last action, what
					// is sent to the element table.
					el = ReadOutputFile(_currentActionData.OutputFilePath);

					// For Java actions StdOut is filled by AsyncPipeCallback on another thread, so
					// this waits until the pipe has been read to its end.
					if (!string.IsNullOrEmpty(_currentActionData.Pipe))
						_currentActionData.PipeDone.Wait();

					// The first action replaces the text info contents; later ones append.
					DisplayStdOutStdErr(_currentActionData.StdOut, _currentActionData.StdError, !firstRun);
					DeleteFile(_currentActionData.OutputFilePath);
					firstRun = false;
				}

				if (!_isKilled && isSequence)
				{
					if (el != null)
						WorkArea.SendAddCommandMessage(Site.GetToolWorkArea("InoElementTableWindow"), el);

					//reset the item cache
					Site.Model.Server.Connection.CacheClear();

					WindowMessage.RefreshModel(RefreshMode.Command);
				}
			}
			catch (Exception exc)
			{ Msg.Error(exc.Message); }

			_currentActionData.ActionName = null;
			File.AppendAllText(filePath, "End Method Executed " + DateTime.Now.ToLongTimeString());
		}

		/// <summary>
		/// Uses the ActionInfo from e.Result, or the field if the worker threw. Unless aborted,
		/// IsTerminated is set before the dialog closes, so Executed sees it when ShowDialog
		/// returns.
		/// </summary>
		private void RunProcessWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			var _currentActionData = e.Error == null && e.Result is ActionInfo info ? info : this._currentActionData;
			if (!_isKilled)
			{
				_currentActionData.IsTerminated = true;
				_currentActionData.AbortDialog?.Close();
			}

			if (_currentActionData.ProcessError != null)
				Msg.Error(_currentActionData.ProcessError);
		}

		/// <summary>
		/// Starts the process and blocks this worker until it ends, then deletes the input file.
		/// Any failure becomes ProcessError (program path, blank line, message) for the completed
		/// handler and Executed.
		/// </summary>
		private void RunProcessWorkerDoWork(object sender, DoWorkEventArgs e)
		{
			var filePath = FileHelper.GetInoTmpFileName(InoTmpSubDir.EngActDebug);
			File.AppendAllText(filePath, "Method RunProcessWorkerDoWork " + DateTime.Now.ToLongTimeString());
			var _currentActionData = e.Argument as ActionInfo ?? this._currentActionData;
			e.Result = _currentActionData;

			try
			{
				var action = _currentActionData.Action;
				_currentActionData.Process = new Process();

				var programDir = GetProgramDirectory(action);

				if (string.IsNullOrEmpty(programDir))
					_currentActionData.Process.StartInfo.FileName = GetProgramFile(action);
				else
				{
					var path = Path.Combine(programDir, GetProgramFile(action));
					_currentActionData.Process.StartInfo.FileName = path;
				}

				_currentActionData.Process.StartInfo.Arguments = GetProgramArguments(_currentActionData);
				_currentActionData.Process.StartInfo.WorkingDirectory = GetWorkingDirectory(action);
				_currentActionData.Process.StartInfo.CreateNoWindow = false;
				_currentActionData.Process.StartInfo.ErrorDialog = false;
				// Only Program actions in a sequence redirect output; Java actions use the pipe.
				// Redirection requires UseShellExecute false.
				_currentActionData.Process.StartInfo.RedirectStandardOutput = this is EngineeringProgram && _currentActionData.IsWait;
				_currentActionData.Process.StartInfo.RedirectStandardError = this is EngineeringProgram && _currentActionData.IsWait;
				_currentActionData.Process.StartInfo.UseShellExecute = false;

				// The pipe reader starts before the process so the server can listen; it waits for
				// the process to start itself. PipeDone is set in finally so Executed's wait ends
				// even if reading fails.
				if (!string.IsNullOrEmpty(_currentActionData.Pipe))
				{
					var backgroundWorker = new BackgroundWorker();
					backgroundWorker.DoWork += (o, a) => { try { ReadPipeDoWork(o, a); } finally { _currentActionData.PipeDone.Set(); } };
					backgroundWorker.RunWorkerAsync();
				}

				_currentActionData.Process.Start();

				if (this is EngineeringProgram && _currentActionData.IsWait)
				{
					// Each stream is drained on its own worker so neither fills up and stalls the
					// child.
					var stdOutputBW = new BackgroundWorker();
					stdOutputBW.DoWork += RedirectedWorkerOnDoWork;
					var stdErrorBW = new BackgroundWorker();
					stdErrorBW.DoWork += RedirectedWorkerOnDoWork;

					stdOutputBW.RunWorkerAsync(_currentActionData.Process.StandardOutput);
					stdErrorBW.RunWorkerAsync(_currentActionData.Process.StandardError);

					// Polls in one-second steps until both readers reach end of stream.
					while (stdOutputBW.IsBusy || stdErrorBW.IsBusy)
						_currentActionData.Process.WaitForExit(1000);
					DeleteFile(_currentActionData.InputFilePath);
				}
				else
				{
					_currentActionData.Process.WaitForExit();
					DeleteFile(_currentActionData.InputFilePath);
				}
			}
			catch (Exception ex)
			{
				_currentActionData.ProcessError = string.Format(_currentActionData.Process.StartInfo.FileName +
					"\n\n" + ex.Message);
			}

			File.AppendAllText(filePath, "EndMethod RunProcessWorkerDoWork " + DateTime.Now.ToLongTimeString());
		}

		/// <summary>
		/// Keeps the start and end of a stream without holding all of it. Head: whole lines until
		/// the builder reaches MAX_CHARS. Tail: the latest lines whose lengths (newlines not
		/// counted) total at most MAX_CHARS, with "..." marking dropped lines. Example: 1,000 lines
		/// of 100 characters give 322 head lines (322 × 102 = 32,844 with CRLF), then "...", then
		/// the last 327 lines (327 × 100 = 32,700).
		/// </summary>
		private void RedirectedWorkerOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
		{
			if (!(doWorkEventArgs.Argument is StreamReader reader))
				return;

			var textBuilder = new StringBuilder(MAX_CHARS);
			var queue = new Queue<string>();
			var isTruncated = false;
			int queueLines = 0;
			string line;

			do
			{
				line = reader.ReadLine();

				if (line == null)
					break;

				textBuilder.AppendLine(line);
			}
			while (textBuilder.Length < MAX_CHARS);

			try
			{
				int queueChars = 0;

				while ((line = reader.ReadLine()) != null)
				{
					queue.Enqueue(line);
					queueChars += line.Length;
					queueLines++;

					// Drops the oldest lines until the tail fits again.
					while (queueChars > MAX_CHARS)
					{
						isTruncated = true;
						var lostLine = queue.Dequeue();
						queueChars -= lostLine.Length;
						queueLines--;
					}
				}
			}
			catch (IOException)
			{ }
			finally
			{
				if (isTruncated)
					textBuilder.AppendLine("...");

				for (int i = 0; i < queueLines; i++)
					textBuilder.AppendLine(queue.Dequeue());

				// Picks the target field by which of the process's streams this reader is.
				if (reader.Equals(_currentActionData.Process.StandardOutput))
					_currentActionData.StdOut = textBuilder.ToString();
				else
					_currentActionData.StdError = textBuilder.ToString();
			}
		}

		/// <summary>
		/// Serves the named pipe for a Java action. Polls up to 300 times at 100 ms (about 30
		/// seconds) until HasExited stops throwing, meaning the process has started. Then it
		/// accepts one connection asynchronously and polls until the process exits, logging about
		/// every 10 seconds.
		/// </summary>
		private void ReadPipeDoWork(object sender, DoWorkEventArgs e)
		{
			var filePath = FileHelper.GetInoTmpFileName(InoTmpSubDir.EngActDebug);
			File.AppendAllText(filePath, "Method ReadPipeDoWork " + DateTime.Now.ToLongTimeString());

			using (var pipeServerStream = new NamedPipeServerStream(_currentActionData.Pipe,
				PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
			{
				try
				{
					File.AppendAllText(filePath, "Method ReadPipeDoWork " + DateTime.Now.ToLongTimeString()
						+ " thirty seconds.");
					var count = 0;
					while (count < 300)
						try
						{
							count++;
							_currentActionData.Process.HasExited.ToString();
							break;
						}
						catch (InvalidOperationException)
						{
							System.Threading.Thread.Sleep(100);
						}
					File.AppendAllText(filePath, "Method ReadPipeDoWork " + DateTime.Now.ToLongTimeString()
						+ " BeginWaitForConnection.");
					pipeServerStream.BeginWaitForConnection(AsyncPipeCallback, pipeServerStream);
					int i = 0;

					// The pipe stays open until the process exits and a connected pipe has been
					// read to its end; leaving the using block then disposes it, which ends any
					// pending wait in AsyncPipeCallback with an exception that is swallowed there.
					while (!_currentActionData.Process.HasExited)
					{
						System.Threading.Thread.Sleep(100);
						i++;

						if (i % 100 == 0)
							File.AppendAllText(filePath, "Method ReadPipeDoWork " + DateTime.Now.ToLongTimeString()
								+ " !currentActionData.Process.HasExited.");
					}
					// If the child connected, waits for AsyncPipeCallback to finish reading before
					// the pipe is disposed.
					if (pipeServerStream.IsConnected)
						_currentActionData.PipeRead.Wait();
				}
				catch (ObjectDisposedException)
				{}
				catch (InvalidOperationException)
				{}
			}

			File.AppendAllText(filePath, "EndMethod ReadPipeDoWork " + DateTime.Now.ToLongTimeString());
		}

		/// <summary>
		/// Completes the connection and stores the stdout and stderr text read from the pipe.
		/// Disposal and I/O errors are ignored and other errors logged; PipeRead is set in every
		/// case.
		/// </summary>
		private void AsyncPipeCallback(IAsyncResult result)
		{
			var pipeServerStream = result.AsyncState as NamedPipeServerStream;

			try
			{
				if (pipeServerStream == null)
					return;

				pipeServerStream.EndWaitForConnection(result);
				var stdOutError = EngineeringActionUtil.ReadPipe(pipeServerStream, _currentActionData.Process);
				_currentActionData.StdOut = stdOutError.Item1;
				_currentActionData.StdError = stdOutError.Item2;
			}
			catch (ObjectDisposedException)
			{
			}
			catch (IOException)
			{
			}
			catch (Exception e)
			{
				Logger.ExceptionOut(e);
			}
			finally
			{
				_currentActionData.PipeRead.Set();
			}
		}

		/// <summary>
		/// Shows captured output under headers naming the action; nothing is sent when both texts
		/// are empty. append adds to the text info instead of replacing it.
		/// </summary>
		private void DisplayStdOutStdErr(string stdOutText, string stdErrText, bool append)
		{
			var strToDisplay = string.Empty;

			if (!string.IsNullOrEmpty(stdOutText))
				strToDisplay += NlsText.Get(NlsName.StandardOutput, _currentActionData.ActionName) + ":" + Environment.NewLine
					+ stdOutText + Environment.NewLine;

			if (!string.IsNullOrEmpty(stdErrText))
				strToDisplay += NlsText.Get(NlsName.StandardError, _currentActionData.ActionName) + ":" + Environment.NewLine
					+ stdErrText + Environment.NewLine;

			if (!string.IsNullOrEmpty(strToDisplay))
				Request.SendShowTextInfoRequest(NlsMenu.HdrEngineeringActions, strToDisplay, append, true);
		}

		/// <summary>
		/// Accepts null, since non-sequence actions have no output file.
		/// </summary>
		private static void DeleteFile(string path)
		{
			if (path != null && File.Exists(path))
				File.Delete(path);
		}

		/// <summary>
		/// Subclass hooks; these defaults write nothing, read no element set, and give no program
		/// file or arguments.
		/// </summary>
		protected virtual void WriteInputFile(ActionInfo info, ElementSet elSet)
		{}

		protected virtual ElementSet ReadOutputFile(string filePath)
		{ return null; }

		protected virtual string GetProgramFile(ARG_MMEvalAction action)
		{ return null; }

		protected virtual string GetProgramArguments(ActionInfo info)
		{ return null; }

		/// <summary>
		/// Makes the work directory a backslash path with variables expanded. If that directory is
		/// missing, one name fragment is substituted; if that is missing too, the java folder under
		/// INODIR is returned without checking it.
		/// </summary>
		protected string GetWorkingDirectory(ARG_MMEvalAction action)
		{
			var programsPath = action.StrWorkDir.Replace('/', '\\');
			programsPath = RegistryManager.ExpandVariables(programsPath);

			if (!Directory.Exists(programsPath))
			{
				programsPath = programsPath.Replace("inooaw4", "Innovator.oaw.adapter");

				if (!Directory.Exists(programsPath))
					programsPath = Path.Combine(RegistryManager.INODIR, "java");
			}

			return programsPath;
		}

		/// <summary>
		/// Falls back to the alternative directory when the first is missing; that one is returned
		/// unchecked, and if empty the worker uses the program file alone.
		/// </summary>
		protected string GetProgramDirectory(ARG_MMEvalAction action)
		{
			var programDir = InoProgramDir.ProgramDirectory;

			if (!Directory.Exists(programDir))
				programDir = InoProgramDir.ActProgramDirectory;

			return programDir;
		}
	}
}
