namespace RenmeNia.Util.Server;

using Microsoft.Win32;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv.excellence;
using RenmeNia.API.util;
using RenmeNia.Nls;
using RenmeNia.Util.Public;
using RenmeNia.Util.RegistryManager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;

public class EngineeringActionUtil
{
    private const int MAX_CHARS = 5000000;
    private const int MINIMAL_JAVA_VERSION = 21;
    private const string OS_ARCH32 = "OS_ARCH=\"i586\"";
    private const string JAVA_VERSION = "JAVA_VERSION=\"";
    public string PipeName { get; set; }
    public string ErrorMessage { get; private set; }
    public string StandardError { get; private set; }
    public string Name { get; private set; }
    public string Exec { get; private set; }
    public string WorkDir { get; private set; }
    public string Arguments { get; private set; }
    public List<string> ListArgumentVM { get; private set; } = new List<string>();
    public List<string> ListClassPath { get; private set; } = new List<string>();
    public List<ELObject> ListObject { get; private set; } = new List<ELObject>();
    public ExcellenceModel Model { get; private set; }
    private string Out { get; set; } = string.Empty;
    private string Err { get; set; } = string.Empty;
    private readonly ManualResetEventSlim _pipeReadDone = new(false);
    private readonly ManualResetEventSlim _pipeReaderDone = new(false);

    #region Constructors

    public EngineeringActionUtil(ARG_MMEvalAction action, ExcellenceModel model, IEnumerable<ELObject> selection)
    {
        if (action == null) throw new ArgumentNullException(nameof(action));
        if (model == null) throw new ArgumentNullException(nameof(model));

        _State = EngineeringActionState.None;

        Model = model;

        if (selection != null) ListObject.AddRange(selection);

        Name = action.StrName;
        Exec = action.StrExec;
        WorkDir = action.StrWorkDir;
        Arguments = action.StrArgs;
        if (action.SeqVirtMach != null) ListArgumentVM.AddRange(action.SeqVirtMach);
        if (action.SeqClassPath != null) ListClassPath.AddRange(action.SeqClassPath);
    }

    public EngineeringActionUtil(ARG_MMEvalAction action, ExcellenceModel model, IEnumerable<ELObject> selection, string arguments) : this(new ARG_MMEvalAction(action.StrName, action.StrExec, action.StrWorkDir, arguments, action.WaitForSignal, action.WithDialog, action.SeqVirtMach, action.SeqClassPath), model, selection)
    {
    }

    public EngineeringActionUtil(ExcellenceModel model, IEnumerable<ELObject> selection, string eaName, string location, string args, string workDir, IEnumerable<string>? classpath, IEnumerable<string>? virtualMachineArgs) : this(new ARG_MMEvalAction(eaName, location, workDir, args, false, true, virtualMachineArgs?.ToList(), classpath?.ToList()), model, selection)
    {
    }

    #endregion

    public string GetReport(string action)
    {
        string report = "";

        if (!string.IsNullOrEmpty(Out))
        {
            report += $"{NlsText.Get(NlsName.StandardOutput, action)}:{Environment.NewLine}{Out}{Environment.NewLine}";
        }

        if (!string.IsNullOrEmpty(Err))
        {
            report += $"{NlsText.Get(NlsName.StandardError, action)}:{Environment.NewLine}{Err}{Environment.NewLine}";
        }

        return report;
    }

    #region Process Control

    public static string ExecutablePath => getExecutablePath();
    public static bool ExecutablePathExists => getExecutablePathExists();

    [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
    [System.Diagnostics.DebuggerNonUserCode]
    public virtual void Cancel()
    {
        oCancel();
    }

    public EngineeringActionState State
    {
        get
        {
            return _State;
        }
    }

    private Process? _process;
    private EngineeringActionState _State;

    [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
    [System.Diagnostics.DebuggerNonUserCode]
    public virtual void Run()
    {
        oRun();
    }

    private void oRun()
    {
        if (State != EngineeringActionState.None) throw new InvalidOperationException(nameof(State));

        _State = EngineeringActionState.Run;

        string inputFile = EngineeringAction.SerializeActionToFile(Model, ListObject, new ARG_MMEvalAction(Name, Exec, GetProgramWorkingDirectory(WorkDir), Arguments, false, true, ListArgumentVM, ListClassPath));
        string outputFile = FileHelper.GetInoTmpFileName(InoTmpSubDir.EngineeringAction);

        if (!ExecutablePathExists) throw new FileNotFoundException("inojava.exe not found", ExecutablePath);

        string error = string.Empty;
        if (!IsAnyJavaVersionActive(ref error)) throw new InvalidOperationException(error);

        string arguments = GetProgramArguments(inputFile, outputFile);
        _process = NewConsoleProcess(ExecutablePath, arguments, GetProgramWorkingDirectory(WorkDir));

        using (_process)
        {
            try
            {
                BackgroundWorker _backgroundWorkerPipeReader = new BackgroundWorker();
                _backgroundWorkerPipeReader.DoWork += (s, e) => { try { ReaderPipe_DoWork(s, e); } finally { _pipeReaderDone.Set(); } };
                _backgroundWorkerPipeReader.RunWorkerAsync(null);

                _process.Start();
                _ = _process.WaitForExit(int.MaxValue);
                _pipeReaderDone.Wait();

                if (_State == EngineeringActionState.Cancel) return;

                string message;
                int exitCode;

                FileStream fs = new(outputFile, FileMode.Open);
                long length = fs.Length;
                fs.Close();
                if (length > 0)
                {
                    EngineeringAction.DeserializeActionFromFile(Model, outputFile, out exitCode, out _, out _, out message);
                    if (!string.IsNullOrEmpty(message))
                    {
                        Err += message + Environment.NewLine;
                    }
                }
                else
                {
                    message = "No result";
                    exitCode = 4;
                }
                ErrorMessage = message;
                StandardError = Err;

                _State = exitCode == 0 ? EngineeringActionState.ErrorLess : EngineeringActionState.Error;
            }
            catch
            {
                _State = EngineeringActionState.Error;
                throw;
            }
            finally
            {
                File.Delete(inputFile);
                File.Delete(outputFile);
            }
        }
    }

    private static string getExecutablePath()
    {
        return InoProgramDir.GetAbsName("inojava.exe");
    }

    private static bool getExecutablePathExists()
    {
        return File.Exists(ExecutablePath);
    }

    private void oCancel()
    {
        if (_process != null)
        {
            try
            {
                _State = EngineeringActionState.Cancel;
                _process.Kill();
            }
            catch (InvalidOperationException)
            {
            }
        }
        else
        {
            _State = EngineeringActionState.Cancel;
        }
    }

    private string GetProgramArguments(string inputFile, string outputFile)
    {
        string arguments
            = $"-Xi \"{inputFile}\"" 
            + $" -Xo \"{outputFile}\"" 
            + " -Xhidden";


        PipeName = Guid.NewGuid().ToString();
        return $"{arguments}" + " -Xp \"" + PipeName + "\"";
    }

    private static Process NewConsoleProcess(string executable, string arguments, string workingDir)
    {
        Process ProcessObject = new();
        ProcessObject.StartInfo.FileName = executable;
        ProcessObject.StartInfo.Arguments = arguments;
        ProcessObject.StartInfo.WorkingDirectory = workingDir;
        ProcessObject.StartInfo.CreateNoWindow = false;
        ProcessObject.StartInfo.ErrorDialog = false;
        ProcessObject.StartInfo.UseShellExecute = false;
        ProcessObject.StartInfo.RedirectStandardError = true;
        ProcessObject.StartInfo.RedirectStandardOutput = true;

        return ProcessObject;
    }

    private void ReaderPipe_DoWork(object? sender, DoWorkEventArgs e)
    {
        using (NamedPipeServerStream pipeServer = new(PipeName, PipeDirection.In, maxNumberOfServerInstances: 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
        {
            AsyncCallback callBack = AsyncPipeCallback;
            try
            {
                int count = 0;
                while (count < 300)
                {
                    try
                    {
                        count++;
                        if (_process.HasExited) { }
                        break;
                    }
                    catch (InvalidOperationException)
                    {
                        Thread.Sleep(100);
                    }
                }

                pipeServer.BeginWaitForConnection(callBack, pipeServer);

                while (!_process.HasExited)
                {
                    Thread.Sleep(100);
                }
                if (pipeServer.IsConnected) _pipeReadDone.Wait();
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (InvalidOperationException)
            {
                return;
            }
            catch (Exception)
            {
                return;
            }
        }
    }

    private void AsyncPipeCallback(IAsyncResult result)
    {
        NamedPipeServerStream pipeServer = result.AsyncState as NamedPipeServerStream;
        try
        {
            if (pipeServer != null)
            {
                pipeServer.EndWaitForConnection(result);
                var response = ReadPipe(pipeServer, _process);
                Out = response.Item1;
                Err = response.Item2;
            }
        }
        catch (ObjectDisposedException)
        {
        }
        catch (IOException)
        {

        }
        catch (Exception erAsyncPipeCallback)
        {
            Logger.ExceptionOut(erAsyncPipeCallback);
        }
        finally
        {
            _pipeReadDone.Set();
        }
    }

    public static Tuple<string, string> ReadPipe(PipeStream pipeServer, Process process)
    {
        string logFile = FileHelper.GetInoTmpFileName(InoTmpSubDir.EngineeringAction);
        File.AppendAllText(logFile, "Method ReadPipe " + DateTime.Now.ToLongTimeString());

        string report = String.Empty;
        string reportError = String.Empty;
        string stdOutput = string.Empty;
        string stdError = string.Empty;
        long stdOutputCount = 0;
        long stdErrorCount = 0;
        int numberOfLinesStdOut = 0;
        int numberOfLinesStdErr = 0;
        using (StreamReader sr = new(pipeServer, Encoding.UTF8, true))
        {
            while (true)
            {
                string line = string.Empty;
                try
                {
                    if (process.HasExited && sr.EndOfStream) break;
                    line = sr.ReadLine();
                }
                catch (IOException e)
                {
                    File.AppendAllText(logFile, "Method ReadPipe " + DateTime.Now.ToLongTimeString() + " IOException " + e.Message);
                    break;
                }
                catch (ObjectDisposedException)
                {
                }
                catch (InvalidOperationException)
                {
                }

                if (line == null) break;
                File.AppendAllText(logFile, "Method ReadPipe " + DateTime.Now.ToLongTimeString() + " Line " + line);
                if (line.Equals("\0"))
                {
                    File.AppendAllText(logFile, "Method ReadPipe " + DateTime.Now.ToLongTimeString() + " pipe has been closed by client");

                    continue;
                }

                if (line.Length == 0)
                {
                    if (!pipeServer.IsConnected)
                    {
                        File.AppendAllText(logFile, "Method ReadPipe " + DateTime.Now.ToLongTimeString() + " pipe no longer connected");
                        break;
                    }
                    continue;
                }

                if (line[0] == '\0')
                    line = line[1..];

                int searchPos = line.IndexOf('\"');
                if (searchPos < 0) continue;
                string identifier = line[..searchPos];
                string message = line[(searchPos + 1)..];

                const string identifierStdOut = "Java Standard Output";
                const string identifierStdErr = "Java Standard Error";

                if (identifier.Equals(identifierStdOut))
                {
                    stdOutputCount += message.Length + 2;
                    numberOfLinesStdOut++;

                    if (report.Length > MAX_CHARS)
                    {
                        stdOutput += message + Environment.NewLine;
                        if (stdOutput.Length > MAX_CHARS)
                        {
                            stdOutput = stdOutput[^MAX_CHARS..];
                            int pos = stdOutput.IndexOf(Environment.NewLine, StringComparison.Ordinal);
                            stdOutput = stdOutput[(pos + Environment.NewLine.Length)..];
                        }
                    }
                    else
                    {
                        report += message + Environment.NewLine;
                    }
                }
                else if (identifier.Equals(identifierStdErr))
                {
                    stdErrorCount += message.Length + 2;
                    numberOfLinesStdErr++;

                    if (reportError.Length > MAX_CHARS)
                    {
                        stdError += message + Environment.NewLine;
                        if (stdError.Length > MAX_CHARS)
                        {
                            stdError = stdError[^MAX_CHARS..];
                            int pos = stdError.IndexOf(Environment.NewLine, StringComparison.Ordinal);
                            stdError = stdError[(pos + Environment.NewLine.Length)..];
                        }
                    }
                    else
                    {
                        reportError += message + Environment.NewLine;
                    }
                }
            }
        }

        string stdOut = report;

        long missingCharacters = stdOutputCount - report.Length - stdOutput.Length;
        int missingLines = numberOfLinesStdOut - report.Count(x => x == Environment.NewLine[0]) - stdOutput.Count(x => x == Environment.NewLine[0]);
        if (missingCharacters > 0)
        {
            // Reading Lines too late from pipe. 

            stdOut += "... " + Environment.NewLine + string.Format(NlsErr.MissingCharacters, missingCharacters, missingLines) + Environment.NewLine + "..." + Environment.NewLine;
        }
        stdOut += stdOutput;

        string stdErr = reportError;

        missingCharacters = stdErrorCount - reportError.Length - stdError.Length;
        missingLines = numberOfLinesStdErr - reportError.Count(x => x == Environment.NewLine[0]) - stdError.Count(x => x == Environment.NewLine[0]);
        if (missingCharacters > 0)
        {
            // Reading Lines too late from pipe. 

            stdErr += "..." + Environment.NewLine + string.Format(NlsErr.MissingCharacters, missingCharacters, missingLines) + Environment.NewLine + "..." + Environment.NewLine;
        }
        stdErr += stdError;

        File.AppendAllText(logFile, "End Method ReadPipe " + DateTime.Now.ToLongTimeString());

        Tuple<string, string> result = new(stdOut, stdErr);
        return result;
    }

    #endregion

    #region Java Identification

    public static bool IsAnyJavaVersionActive(ref string pathJvmDll, ref string errorActive)
    {
        string sActiveVersion = string.Empty;
        string sActiveHome = string.Empty;
        string sActiveSource = string.Empty;
        string sUsableVersions = string.Empty;
        string sInstalledVersions = string.Empty;
        return IsAnyJavaVersionActive(ref errorActive, ref sInstalledVersions, ref sActiveVersion, ref sActiveSource, ref sUsableVersions, ref pathJvmDll);
    }

    public static bool IsAnyJavaVersionActive(ref string errorActive)
    {
        string sActiveVersion = string.Empty;
        string sActiveHome = string.Empty;
        string sActiveSource = string.Empty;
        string sUsableVersions = string.Empty;
        string sInstalledVersions = string.Empty;
        string pathJvmDll = string.Empty;
        return IsAnyJavaVersionActive(ref errorActive, ref sInstalledVersions, ref sActiveVersion, ref sActiveSource, ref sUsableVersions, ref pathJvmDll);
    }

    public static bool IsAnyJavaVersionActive(ref string activeVersion, ref string activeHome, ref string activeSource, ref string usableVersions, ref string installedVersions)
    {
        string pathJvmDll = string.Empty;
        return IsAnyJavaVersionActive(ref activeVersion, ref activeHome, ref activeSource, ref usableVersions, ref installedVersions, ref pathJvmDll);
    }

    public static bool IsAnyJavaVersionActive(ref string activeVersion, ref string activeHome, ref string activeSource, ref string usableVersions, ref string installedVersions, ref string pathJvmDll)
                                                // pathJvmDll path to jvm.dll (if it exists in jre\bin\server or jre\bin\client)
    {
        bool result = false;
        string sInoJvmFile = Path.Combine(RegistryManager.INOHOME, "inojvm.ini");
        bool invalidDefined = false;
        if (!File.Exists(sInoJvmFile)) sInoJvmFile = Path.Combine(RegistryManager.INODIR, "inojvm.ini");
        if (File.Exists(sInoJvmFile))
        {
            try
            {
                string[] lines = File.ReadAllLines(sInoJvmFile);
                bool isJre = false;
                foreach (string line in lines)
                {
                    if (string.Equals(line.Trim(), "[JRE]"))
                    {
                        isJre = true;
                    }
                    else if (line.Trim().StartsWith("["))
                    {
                        isJre = false;
                    }
                    else if (line.Trim().StartsWith("JRE Home"))
                    {
                        string error = string.Empty;
                        string jreHomeValue = line.Substring(line.IndexOf('=') + 1).Trim();
                        jreHomeValue = jreHomeValue.Trim('"');
                        jreHomeValue = RegistryManager.ExpandVariables(jreHomeValue);
                        jreHomeValue = ExpandVariables(jreHomeValue);
                        jreHomeValue = Environment.ExpandEnvironmentVariables(jreHomeValue);

                        try
                        {
                            bool? readReleaseFile = ReadReleaseFile(jreHomeValue, ref activeVersion, ref activeHome, ref installedVersions, ref usableVersions);
                            if (readReleaseFile.HasValue)
                            {
                                if (readReleaseFile.Value)
                                {
                                    result = true;
                                }
                                else
                                {
                                    invalidDefined = true;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            invalidDefined = true;
                            error = ex.Message;
                        }
                        if (!isJre)
                        {
                            if (!string.IsNullOrEmpty(activeVersion))
                            {
                                break;
                            }
                            else
                            {
                                activeSource = NlsDlg.OptInfoJavaSourceIni + sInoJvmFile;
                                activeVersion = NlsErr.JavaInoJvm;
                                break;
                            }
                        }

                        if (invalidDefined)
                        {
                            if (!string.IsNullOrEmpty(activeVersion))
                            {
                                break;
                            }
                            else
                            {
                                activeVersion = NlsErr.JavaActiveInvalid + NlsErr.JavaTip2;
                                if (string.IsNullOrEmpty(error))
                                {
                                    activeHome = activeVersion;
                                }
                                else
                                {
                                    activeHome = jreHomeValue + Environment.NewLine + error;
                                    activeSource = NlsDlg.OptInfoJavaSourceIni + sInoJvmFile;
                                }

                                usableVersions = "";
                                result = false;
                                break;
                            }
                        }
                        else
                        {
                            activeSource = NlsDlg.OptInfoJavaSourceIni + sInoJvmFile;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        if (!result)
        {
            string javaHome = Path.Combine(InoProgramDir.ProgramDirectory, "java");
            bool? readReleaseFile = ReadReleaseFile(javaHome, ref activeVersion, ref activeHome, ref installedVersions, ref usableVersions);
            if (readReleaseFile.HasValue)
            {
                result = readReleaseFile.Value;
                activeSource = javaHome;
            }
        }

        try
        {
            result |= ReadJavaFromRegistry(ref activeVersion, ref activeHome, ref activeSource, ref usableVersions, ref installedVersions);
        }
        catch (Exception)
        {
        }

        if (string.IsNullOrEmpty(activeVersion))
        {
            activeVersion = NlsErr.JavaActiveNone + NlsErr.JavaTip1;
        }

        if (string.IsNullOrEmpty(activeHome))
        {
            activeHome = NlsErr.JavaActiveNone + NlsErr.JavaTip1;
        }
        else if (DirectoryHelper.Exists(activeHome))
        {
            if (!activeHome.EndsWith("\\"))
                activeHome += "\\";

            if (File.Exists(activeHome + @"bin\server\jvm.dll"))
                pathJvmDll = activeHome + @"bin\server\jvm.dll";
            else if (File.Exists(activeHome + @"bin\client\jvm.dll"))
                pathJvmDll = activeHome + @"bin\client\jvm.dll";
        }

        if (string.IsNullOrEmpty(activeSource))
        {
            activeSource = string.Format(NlsErr.JavaSourceNone, sInoJvmFile);
        }

        if (string.IsNullOrEmpty(usableVersions))
        {
            usableVersions = NlsErr.JavaUsableNone + NlsErr.JavaTip1;
        }

        if (string.IsNullOrEmpty(installedVersions))
        {
            installedVersions = NlsErr.JavaVersionsNone + NlsErr.JavaTip1;
        }

        return result;
    }

    #endregion

    #region Methods external

    private static string GetProgramWorkingDirectory(string? iWorkDir)
    {
        string? output = iWorkDir?.Replace('/', '\\');
        if (string.IsNullOrEmpty(output))
        {
            return Path.Combine(RegistryManager.INODIR, "java");
        }

        output = RegistryManager.ExpandVariables(output);
        output = output.Replace("inooaw4", "Innovator.oaw.adapter");
        return output;
    }

    private static bool? ReadReleaseFile(string jreHomeValue, ref string activeVersion, ref string activeHome, ref string installedVersions, ref string usableVersions)
    {
        bool? result = null;
        string sReleaseFile = Path.Combine(jreHomeValue, @"release");
        if (!File.Exists(sReleaseFile))
            sReleaseFile = Path.Combine(jreHomeValue, @"..\release");
        if (!File.Exists(sReleaseFile))
            return null;
        string[] lines = File.ReadAllLines(sReleaseFile);

        foreach (string line in lines)
        {
            if (line.StartsWith(JAVA_VERSION))
            {
                string jreVersion = line[JAVA_VERSION.Length..].Trim();
                jreVersion = jreVersion[..^1] + NlsDlg.OptInfoJava64;
                if (!string.IsNullOrEmpty(installedVersions))
                {
                    installedVersions += ", ";
                }
                installedVersions += jreVersion;

                if (IsAtLeastMinimalVersion(jreVersion))
                {
                    if (string.IsNullOrEmpty(activeVersion))
                    {
                        activeVersion = jreVersion;
                        activeHome = jreHomeValue;
                        result = true;
                    }
                    usableVersions += jreVersion;
                }
                else
                {
                    result = false;
                }
            }
            else if (line.StartsWith(OS_ARCH32))
            {
                result = false;
            }
        }

        return result;
    }

    private static bool ReadJavaFromRegistry(ref string activeVersion, ref string activeHome, ref string activeSource, ref string usableVersions, ref string installedVersions)
    {
        bool result = false;

        if (activeVersion == null) activeVersion = string.Empty;
        if (activeHome == null) activeHome = string.Empty;
        if (activeSource == null) activeSource = string.Empty;
        if (usableVersions == null) usableVersions = string.Empty;
        if (installedVersions == null) installedVersions = string.Empty;

        Dictionary<string, string> keepAllValues = new();

        RegistryKey? localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
        if (localMachineKey == null) return false;

        RegistryKey? softwareKey = localMachineKey.OpenSubKey(@"SOFTWARE");
        if (softwareKey == null) return false;

        RegistryKey? javaSoftKey = softwareKey.OpenSubKey(@"JavaSoft");
        if (javaSoftKey != null)
        {
            RegistryKey? jdkKey = javaSoftKey.OpenSubKey(@"JDK");
            if (jdkKey != null)
            {
                string? version = jdkKey.GetValue("CurrentVersion")?.ToString();
                if (string.IsNullOrEmpty(version))
                {
                    if (string.IsNullOrEmpty(activeVersion))
                    {
                        activeVersion = string.Format(NlsErr.JavaNoCurrentVersion, jdkKey + @"\CurrentVersion");
                    }
                }
                else
                {
                    version += NlsDlg.OptInfoJava64;
                    if (IsAtLeastMinimalVersion(version) && string.IsNullOrEmpty(activeVersion))
                    {
                        activeVersion = version;
                        activeSource = string.Format(NlsDlg.OptInfoJavaSourceReg, jdkKey.Name);
                        result = true;
                    }
                }

                foreach (string? subKeyName in jdkKey.GetSubKeyNames())
                {
                    if (!string.IsNullOrEmpty(activeVersion) && activeVersion.Equals(subKeyName + NlsDlg.OptInfoJava64))
                    {
                        RegistryKey? ock = jdkKey.OpenSubKey(subKeyName);
                        if (ock != null && IsAtLeastMinimalVersion(activeVersion)) activeHome = ock.GetValue("JavaHome")?.ToString();
                    }
                    if (!installedVersions.Contains(subKeyName + NlsDlg.OptInfoJava64))
                    {
                        if (!string.IsNullOrEmpty(installedVersions)) installedVersions += ", ";
                        installedVersions = installedVersions + subKeyName + NlsDlg.OptInfoJava64;
                    }
                    if (IsAtLeastMinimalVersion(subKeyName) && !usableVersions.Contains(subKeyName + NlsDlg.OptInfoJava64))
                    {
                        if (!string.IsNullOrEmpty(usableVersions)) usableVersions += ", ";
                        usableVersions = usableVersions + subKeyName + NlsDlg.OptInfoJava64;
                    }
                }
            }

            RegistryKey? jreKey = javaSoftKey.OpenSubKey(@"JRE");
            if (jreKey != null)
            {
                string? version = jreKey.GetValue("CurrentVersion")?.ToString();
                if (string.IsNullOrEmpty(version))
                {
                    if (string.IsNullOrEmpty(activeVersion))
                    {
                        activeVersion = string.Format(NlsErr.JavaNoCurrentVersion, jreKey + @"\CurrentVersion");
                    }
                }
                else
                {
                    version += NlsDlg.OptInfoJava64;
                    if (IsAtLeastMinimalVersion(version) && string.IsNullOrEmpty(activeVersion))
                    {
                        activeVersion = version;
                        activeSource = string.Format(NlsDlg.OptInfoJavaSourceReg, jreKey.Name);
                        result = true;
                    }
                }

                foreach (string subKeyName in jreKey.GetSubKeyNames())
                {
                    if (!string.IsNullOrEmpty(activeVersion) && activeVersion.Equals(subKeyName + NlsDlg.OptInfoJava64))
                    {
                        RegistryKey? ock = jreKey.OpenSubKey(subKeyName);
                        if (ock != null && IsAtLeastMinimalVersion(activeVersion)) activeHome = ock.GetValue("JavaHome")?.ToString();
                    }
                    if (!installedVersions.Contains(subKeyName + NlsDlg.OptInfoJava64))
                    {
                        if (!string.IsNullOrEmpty(installedVersions)) installedVersions += ", ";
                        installedVersions = installedVersions + subKeyName + NlsDlg.OptInfoJava64;
                    }
                    if (IsAtLeastMinimalVersion(subKeyName) && !usableVersions.Contains(subKeyName + NlsDlg.OptInfoJava64))
                    {
                        if (!string.IsNullOrEmpty(usableVersions)) usableVersions += ", ";
                        usableVersions = usableVersions + subKeyName + NlsDlg.OptInfoJava64;
                    }
                }
            }

            RegistryKey? jdkKey2 = javaSoftKey.OpenSubKey(@"Java Development Kit");
            if (jdkKey2 != null)
            {
                foreach (string subKeyName in jdkKey2.GetSubKeyNames())
                {
                    RegistryKey? ockVal = jdkKey2.OpenSubKey(subKeyName);
                    if (ockVal != null)
                    {
                        string? path = ockVal.GetValue("JavaHome")?.ToString();
                        if (path != null)
                        {
                            if (keepAllValues.ContainsKey(path))
                            {
                                if (keepAllValues[path].Length < subKeyName.Length) keepAllValues[path] = subKeyName;
                            }
                            else
                            {
                                keepAllValues[path] = subKeyName;
                            }
                        }
                    }
                }
                foreach (string value in keepAllValues.Values)
                {
                    if (!installedVersions.Contains(value + NlsDlg.OptInfoJava64))
                    {
                        if (!string.IsNullOrEmpty(installedVersions)) installedVersions += ", ";
                        installedVersions += value + NlsDlg.OptInfoJava64;
                    }
                }
            }

            RegistryKey? jreKey2 = javaSoftKey.OpenSubKey(@"Java Runtime Environment");
            if (jreKey2 != null)
            {
                foreach (string subKeyName in jreKey2.GetSubKeyNames())
                {
                    RegistryKey? ockVal = jreKey2.OpenSubKey(subKeyName);
                    if (ockVal != null)
                    {
                        string? path = ockVal.GetValue("JavaHome")?.ToString();
                        if (path != null)
                        {
                            if (keepAllValues.ContainsKey(path))
                            {
                                if (keepAllValues[path].Length < subKeyName.Length) keepAllValues[path] = subKeyName;
                            }
                            else
                            {
                                keepAllValues[path] = subKeyName;
                            }
                        }
                    }
                }
                foreach (string value in keepAllValues.Values)
                {
                    if (!installedVersions.Contains(value + NlsDlg.OptInfoJava64))
                    {
                        if (!string.IsNullOrEmpty(installedVersions)) installedVersions += ", ";
                        installedVersions += value + NlsDlg.OptInfoJava64;
                    }
                }
            }
        }

        RegistryKey? wow64NodeKey = softwareKey.OpenSubKey(@"WOW6432Node");
        if (wow64NodeKey == null) return result;

        RegistryKey? javaSoftKeyVal = wow64NodeKey.OpenSubKey(@"JavaSoft");
        if (javaSoftKeyVal == null) return result;

        RegistryKey? jre32Key = javaSoftKeyVal.OpenSubKey(@"Java Runtime Environment");
        if (jre32Key == null) return result;

        string[] subKeyNames32 = jre32Key.GetSubKeyNames();
        keepAllValues.Clear();
        foreach (string subKeyName in subKeyNames32)
        {
            RegistryKey? ockVal = jre32Key.OpenSubKey(subKeyName);
            if (ockVal != null)
            {
                string? path = ockVal.GetValue("JavaHome")?.ToString();
                if (path != null)
                {
                    if (keepAllValues.ContainsKey(path))
                    {
                        if (keepAllValues[path].Length < subKeyName.Length) keepAllValues[path] = subKeyName;
                    }
                    else
                    {
                        keepAllValues[path] = subKeyName;
                    }
                }
            }
        }
        foreach (string value in keepAllValues.Values)
        {
            if (!installedVersions.Contains(value + NlsDlg.OptInfoJava32))
            {
                if (!string.IsNullOrEmpty(installedVersions)) installedVersions += ", ";
                installedVersions += value + NlsDlg.OptInfoJava32;
            }
        }

        return result;
    }
    #endregion

    #region Internal

    private static string ExpandVariables(string path)
    {
        string output = path;
        int pos = output.IndexOf("$(", StringComparison.Ordinal);
        while (pos > -1)
        {
            int end = output.IndexOf(")", pos + 2, StringComparison.Ordinal);
            if (end > -1)
            {
                output = output[..pos] + "%" + output.Substring(pos + 2, end - pos - 2) + "%" + output[(end + 1)..];
            }
            pos = output.IndexOf("$(", pos + 2, StringComparison.Ordinal);
        }
        return output;
    }

    private static bool IsAtLeastMinimalVersion(string versionName)
    {
        bool ok = false;

        int pos = versionName.IndexOf('(');
        if (pos > -1) versionName = versionName[..pos];

        pos = versionName.IndexOf('.');
        if (pos > -1) versionName = versionName[..pos];

        try
        {
            ok = int.Parse(versionName) >= MINIMAL_JAVA_VERSION;
        }
        catch (FormatException)
        {
            Logger.Error("IsAtLeastMinimalVersion '" + versionName + "'");
        }
        catch (ArgumentNullException)
        {
            Logger.Error("IsAtLeastMinimalVersion '" + versionName + "'");
        }
        catch (OverflowException)
        {
            Logger.Error("IsAtLeastMinimalVersion '" + versionName + "'");
        }
        return ok;
    }



    #endregion
}
