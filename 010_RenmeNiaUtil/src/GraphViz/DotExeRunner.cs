using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using RenmeNia.Util.InternalDebug;

namespace RenmeNia.Util.GraphViz
{
    /// <summary>
    /// Represents a custom DOT.exe-Wrapper
    /// </summary>
    public sealed class DotExeRunner
    {
        /// <summary>
        /// A thread-safe singleton-instance
        /// </summary>
        private static readonly Lazy<DotExeRunner> INSTANCE =
            new Lazy<DotExeRunner>(() => new DotExeRunner());

        /// <summary>
        /// Getter for the singleton-instance
        /// </summary>
        public static DotExeRunner Instance { get { return INSTANCE.Value; } }

        /// <summary>
        /// Gets or sets dot-process path
        /// </summary>
        public string DotExecutablePath { get; set; }

        /// <summary>
        /// Gets or sets IsInUse-Parameter
        /// </summary>
        private bool IsInUse { get; set; }

        /// <summary>
        /// Private constructor from singleton
        /// </summary>
        private DotExeRunner()
        {
            // The binaries are expected in a GraphvizBinaries folder beside the entry assembly;
            // with no entry assembly this throws.
            DotExecutablePath = Assembly.GetEntryAssembly()?.Location.Replace(Assembly.GetEntryAssembly()?.ManifestModule.Name ?? throw new InvalidOperationException(), "") + GRAPHVIZ_DIR;
            _process = null;
        }

        /// <summary>
        /// Is called, when the process dies !!! 
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="evtArgs">Event arguments</param>
        private void OnProcessExit(object sender, EventArgs evtArgs)
        {
            Unregister();
            Clear(sender);
        }



        /// <summary>
        /// Runs the Dot-Process
        /// </summary>
        /// <param name="filename">The name of the file that should be layouted</param>                                
        /// <param name="cancel">A delegate that e.g. checks if the dotprocess should be aborted, returns true when abort should be done</param>
        /// <param name="progress">A delegate that gets a message to show during dxx process</param>
        /// <param name="progressMessage">The progress message gets show during dot process</param>
        /// <returns>Temporary generated filename</returns>
        public String RunDot(string filename, Func<bool> cancel, Action<String> progress, String progressMessage)
        {
            // Calls are serialised by polling IsInUse; the check and set happen under a lock.
            InternalTracer.Diagram.Print("RunDot 1");
            //wait while other process is running
            while (true)
            {
                lock (_syncRoot)
                {
                    if (!IsInUse)
                    {
                        IsInUse = true;
                        break;
                    }
                }
                Thread.Sleep(100);
            }
            InternalTracer.Diagram.Print("RunDot 2");
            Clear();

            String program = DOT_EXE;
            _process = new Process();
            String outputFilename = FileHelper.GetInoTmpFileName(InoTmpSubDir.DiagramDownload);

            try
            {
                _process.StartInfo = new ProcessStartInfo
                {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    Arguments = "-o\"" + outputFilename + "\" \"" + filename + "\"",
                    FileName = Path.Combine(DotExecutablePath, program),
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    RedirectStandardInput = true,
                    StandardOutputEncoding = Encoding.Default
                };

                // Hooks application exit so the child process is killed if the application ends
                // during layout.
                Register();


                InternalTracer.Diagram.Print("RunDot 3");
                _process.Exited += ProcessOnExited;
                _process.Start();
                _process.StandardOutput.ReadToEndAsync();
                _stdError = _process.StandardError.ReadToEndAsync();

                InternalTracer.Diagram.Print("RunDot 4");
                int tries = 0;
                TimeSpan last = TimeSpan.Zero;
                // The loop ends when the process has exited, or on cancel.
                while (_process != null)
                {
                    try
                    {
                        if (_process.HasExited)
                        {
                            //Sometimes the process is "lost" but has just exited -> handled in OnExited
                            break;
                        }

                        // The sleep grows by 1 ms per round, e.g. round 10 sleeps 110 ms.
                        Thread.Sleep(100 + tries);
                        tries++;

                        //check if controlled exit is important
                        if (tries % 10 == 0)
                        {
                            TimeSpan timeSpan = _process.UserProcessorTime - last;
                            last = _process.UserProcessorTime;
                            if (timeSpan == TimeSpan.Zero)
                            {
                                _process.Kill();
                                throw new DotException("No progress in DOT.exe. Please use another layout.");
                            }
                        }

                        //cancel button pressed ?
                        if (cancel != null && cancel())
                        {
                            Clear();
                            break;
                        }

                        if (progress != null)
                        {
                            progress(progressMessage);
                        }
                    }
                    catch (InvalidOperationException ex)
                    {
                        InternalTracer.Diagram.Print("RunDot " + ex.Message);
                        break; //process is lost
                    }
                }



                // Reports what dot wrote to standard error once it has exited.
                ProcessOnExited(_process, EventArgs.Empty);

                //if DOT.exe is to fast..
                if (tries < 50)
                {
                    File.Delete(filename);
                }


                IsInUse = false;
                InternalTracer.Diagram.Print("RunDot 5a");
            }
            catch (Win32Exception ex)
            {
                // This message names the missing Graphviz folder and the path used, in German for
                // the user.
                string msg = String.Format(
                      "Das Verzeichnis " + GRAPHVIZ_DIR.Trim('\\') + " konnte nicht gefunden werden.\n" +
                      "DotExecutablePath: \"" + DotExecutablePath + "\"\n\n" +
                      "Ursprünglicher Ausnahme-Typ {0} und Text: {1}", ex.GetType().Name, ex.Message);
                IsInUse = false;
                InternalTracer.Diagram.Print("RunDot 5b");
                InternalTracer.Diagram.Print("RunDot " + ex.Message);
                throw new Exception(msg, ex);

            }
            catch (Exception ex)
            {
                IsInUse = false;
                InternalTracer.Diagram.Print("RunDot 5c");
                InternalTracer.Diagram.Print("RunDot " + ex.Message);
                throw;
            }

            InternalTracer.Diagram.Print("RunDot 6");
            return outputFilename;
        }

        /// <summary>
        /// Is called, when Process is done
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="eventArgs">Event arguments</param>
        private void ProcessOnExited(object sender, EventArgs eventArgs)
        {
            if (_process != null)
            {
                _process.Exited -= ProcessOnExited;
                // Standard error is collected while dot runs and taken here; any text in it is raised
                // as a DotException.
                string stdError = _stdError?.Result;

                _process = null;

                if (!string.IsNullOrEmpty(stdError))
                {
                    throw new DotException(stdError);
                }
            }
        }


        #region Auxilliary methods and variables

        /// <summary>
        /// Directory of the graphviz binaries
        /// </summary>
        private const string GRAPHVIZ_DIR = "\\GraphvizBinaries\\";

        /// <summary>
        /// Name of the dot executable
        /// </summary>
        private const string DOT_EXE = "dot.exe";

        /// <summary>
        /// The running dot process
        /// </summary>
        private Process _process;

        /// <summary>
        /// Guards IsInUse
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Standard error of the running dot process, read while it runs
        /// </summary>
        private Task<string> _stdError;

        /// <summary>
        /// Clean up the process, if necessary.
        /// </summary>
        public void Clear(object sender = null)
        {
            InternalTracer.Diagram.Print("Clear");
            // Kill is tried first; a process that already exited throws InvalidOperationException,
            // which is only traced.
            if (_process is { })
            {
                try
                {
                    _process.Kill();
                }
                catch (InvalidOperationException ex)
                {
                    InternalTracer.Diagram.Print("Clear " + ex.Message);
                }
            }

            // When called from the exit handler with the current process as sender, it is closed
            // and released.
            if (_process == sender)
            {
                _process?.Close();
                _process = null;
            }

            if (_process == null)
            {
                return;
            }

            try
            { 
                _process.Kill();
                InternalTracer.Diagram.Print($"Clear Process exited {_process.Id} {_process.StartInfo.FileName}");
            }
            catch (Exception ex)
            {
                InternalTracer.Diagram.Print("Clear " + ex.Message);
            }
            finally
            {
                _process = null;
            }
        }

        /// <summary>
        /// Register to Process-Exit-Events
        /// </summary>
        private void Register()
        {
            // Registered on every run; Unregister runs only from the exit handler.
            AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
            Process.GetCurrentProcess().Exited += OnProcessExit;
        }

        /// <summary>
        /// Unregister from Process-Exit-Events
        /// </summary>
        private void Unregister()
        {
            AppDomain.CurrentDomain.ProcessExit -= OnProcessExit;
            Process.GetCurrentProcess().Exited -= OnProcessExit;
        }
        
        #endregion

    }
}
