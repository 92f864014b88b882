/*
 * Hands out named Tracer objects and builds compact call-stack text. Init, which Get calls on
 * first use, creates the log and then fills the enabled-tracer table from the standard and Ranorex
 * switches and from a semicolon-separated registry value. A name with no entry of its own copies
 * the stack depth of the wildcard "*" entry if there is one, and otherwise gets a tracer from a
 * separate table built from the name alone. GetStack and GetDllCalledAPI walk the current stack,
 * skipping tracing plumbing frames, and IsTraced uses GetStack to filter by an assembly name read
 * from the registry.
 */
using RenmeNia.Core.Logging;
using RenmeNia.Core.Registry;
using RenmeNia.Core.Services.Dependency;
using RenmeNia.Core.Services.EnvironmentServices;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace RenmeNia.Core.Services.Logging {
  public class TracerService : ITracerService, IAbstractService {
    public static TracerService Register(IDependencyService dependencyService)
      => new (dependencyService);
    #region EnabledTracers
    /// <summary>
    /// Tracers keyed by name. The "*" key is a wildcard whose stack depth is copied to any name
    /// looked up later.
    /// </summary>
    private Dictionary<string, Tracer> _enabledTracers { get; set; } = [];
    #endregion
    #region _performanceTracers
    private Dictionary<string, Tracer> _performanceTracers { get; set; } = [];
    #endregion
    #region Constructor
    public TracerService(IDependencyService dependencyService) {
      DependencyService = dependencyService;
      DependencyService.RegisterSingleton<ITracerService>(this);
    }
    #endregion
    #region Properties
    protected IDependencyService DependencyService { get; }
    #region RegMan
    protected EnvironmentService RegMan => DependencyService.GetDependency<EnvironmentService>();
    #endregion
    #region Log
    protected ILogService Log => DependencyService.GetDependency<ILogService>();
    #endregion
    #region TracerMinTime
    public int TracerMinTime { get; private set; }
    #endregion
    #region LogDir
    public string LogDir => Log.DirectoryPath;
    #endregion
    #region IsTraced
    public bool IsTraced {
      get {
        if (_traceAssemblyName is null)
          return true;

        // Substring match against up to 100 formatted frames, whose text includes each frame's
        // module name.
        var stack = GetStack(100);

        return stack.Contains(_traceAssemblyName);
      }
    }
    #endregion
    #region TraceAssemblyName
    private string _traceAssemblyName { get; set; }
    #endregion
    #region IsTracingEnabled
    /// <summary>
    /// Null until Init runs, so HasValue serves as the already-initialised flag. It is true only
    /// when the registry listed at least one tracer.
    /// </summary>
    bool? _isTracingEnabled { get; set; }
    #endregion
    #endregion

    #region Methods
    #region Disable
    public void Disable() {
      lock (_performanceTracers) {
        _performanceTracers = [];
      }
      _enabledTracers = [];
      // Storing false rather than null also stops a later non-forced Init from filling the tables
      // again.
      _isTracingEnabled = false;
    }
    #endregion

    #region GetEnabledTracer
    /// <summary>
    ///     Returns a tracer if enabled.
    /// </summary>
    /// <param name="name"> Name of the tracer. </param>
    /// <param name="stackDepth"> Stack depth of the tracer. </param>
    /// <returns> Tracer object. </returns>
    private Tracer GetEnabledTracer(string name, int stackDepth) {
      lock (_enabledTracers) {
        if (!_enabledTracers.ContainsKey(name)) {
          _enabledTracers[name] = new Tracer(DependencyService, name, stackDepth);
        }
        return _enabledTracers[name];
      }
    }
    #endregion
    #region GetPerformanceTracer
    /// <summary> Returns a performance tracer. </summary>
    /// <param name="name"> Name of the tracer. </param>
    /// <returns> Tracer object. </returns>
    private Tracer GetPerformanceTracer(string name) {
      lock (_performanceTracers) {
        if (!_performanceTracers.ContainsKey(name)) {
          _performanceTracers[name] = new Tracer(name);
        }
        return _performanceTracers[name];
      }
    }
    #endregion
    #region Init
    public void Init(bool isStandardEnabled = false, bool isRanorex = false, bool forceInit = false) {
      if (!forceInit && _isTracingEnabled.HasValue)
        return;
      _isTracingEnabled = false;
      Log.Create(isStandardEnabled || isRanorex);
      // Tracers are only enabled when the log has a directory, but the settings read after this
      // block are read either way.
      if (LogDir is not null) {
        if (isStandardEnabled) {
          GetEnabledTracer("*", 10);
        }
        if (isRanorex) {
          GetEnabledTracer("Ranorex", 0);
        }
        // Entries look like "name,depth" separated by semicolons. Example: "Db,5; Net" adds Db
        // with depth 5 and Net with depth 0. A depth that is not an integer also falls back to 0,
        // and entries with an empty name are skipped.
        var tracers = RegMan.CurrentVersion.GetValue(RegistryEntry.Tracers);
        if (tracers is not null) {
          var parts = tracers.Split(';');
          foreach (var tr in parts) {
            var trArray = tr.Trim().Split(',');
            if (trArray.Length >= 1 && !string.IsNullOrEmpty(trArray[0])) {
              int sd = 0;
              try {
                if (trArray.Length >= 2)
                  sd = Convert.ToInt32(trArray[1]);
              } catch { }
              GetEnabledTracer(trArray[0], sd);
              _isTracingEnabled = true;
            }
          }
        }
      }
      TracerMinTime = RegMan.CurrentVersion.GetIntValue(RegistryEntry.TracerMinTime, 1);
      _traceAssemblyName = RegMan.CurrentVersion.GetValue(RegistryEntry.TraceAssembly);

    }
    #endregion
    #region Get(string)
    /// <summary>
    /// Get a tracer
    /// </summary>
    public Tracer Get(string name) {
      // After its first run Init returns at once.
      Init();
      lock (_enabledTracers) {
        if (_enabledTracers.TryGetValue(name, out var tracer))
          return tracer;
        else if (_enabledTracers.TryGetValue("*", out tracer))
          return GetEnabledTracer(name, tracer.StackDepth);
      }
      // With no exact or wildcard entry, the name gets a tracer from the performance table,
      // created without a stack depth.
      return GetPerformanceTracer(name);

    }
    #endregion

    #region GetStack
    public string GetStack(int stackDepth) {
      var buf = new StringBuilder();
      // Skips this method's own frame and captures file and line information.
      StackTrace stackTrace = new StackTrace(1, true);
      int stCount = 0;
      bool innoLine = true;
      bool virtLine = true;
      // stackDepth limits the lines emitted, not the frames examined, so skipped frames do not
      // count toward it.
      for (var i = 0; i < stackTrace.FrameCount && stCount < stackDepth; i++) {
        StackFrame stackFrame = stackTrace.GetFrame(i);
        if (stackFrame != null) {
          try {
            System.Reflection.MethodBase methodBase = stackFrame.GetMethod();

            var fileName = FileName(methodBase);
            var compName = ComponentName(methodBase);
            var methodName = MethodName(methodBase);
            // Frames with no declaring type are left out, and so is the tracing plumbing: the
            // Tracer and SrvConnection types and any method named Trace().
            if (fileName == null)
              continue;
            if (string.Equals(compName, "Tracer"))
              continue;
            if (string.Equals(compName, "SrvConnection"))
              continue;
            if (string.Equals(methodName, "Trace()"))
              continue;
            // Marks, once, the first kept frame whose type lies outside the RenmeNia.API
            // namespace.
            if (innoLine && !fileName.StartsWith("RenmeNia.API")) {
              buf.Append("--> ");
              innoLine = false;
            }
            var line = stackFrame.GetFileLineNumber();
            var assemblyName = AssemblyName(methodBase);
            // Example output: "RenmeNia.Core.dll - Foo::Bar():42". Frames without a line number
            // are kept only from RenmeNia or Inno modules. Runs of other frames collapse into one
            // [External Code] line, and because virtLine starts true, such frames before any kept
            // frame produce nothing.
            if (line != 0) {
              buf.AppendLine(string.Format("{0} - {1}::{2}:{3}", assemblyName, compName, methodName, line));
              virtLine = false;
              stCount++;
            }else if (assemblyName.StartsWith("RenmeNia") || assemblyName.StartsWith("Inno")) {
              buf.AppendLine(assemblyName + " - " + compName + "::" + methodName);
              virtLine = false;
              stCount++;
            }
            else if (!virtLine) {
              buf.AppendLine("[External Code]");
              virtLine = true;
              stCount++;
            }
          } catch (Exception ex) {
            buf.AppendLine(ex.Message);
          }
        }
      }
      return buf.ToString();
    }
    #endregion
    #region GetDllCalledAPI
    public string GetDllCalledAPI(int stackDepth) {
      // new() on a nullable bool yields null, meaning no API frame has been seen yet.
      bool? apiCall = new();
      StackTrace stackTrace = new StackTrace(1, true);
      try {
        for (var i = 0; i < stackTrace.FrameCount; i++) {
          StackFrame stackFrame = stackTrace.GetFrame(i);
          if (stackFrame != null) {
            var methodBase = stackFrame.GetMethod();
            var fileName = FileName(methodBase);
            var compName = ComponentName(methodBase);
            var methodName = MethodName(methodBase);
            if (fileName == null)
              continue;
            if (string.Equals(compName, "Tracer"))
              continue;
            if (string.Equals(compName, "SrvConnection"))
              continue;
            if (string.Equals(methodName, "Trace()"))
              continue;
            // Frames run from innermost outward, so the first kept frame outside RenmeNia.API
            // after an API frame is the code that called into the API. It is returned as
            // "module!Namespace.Type.Method():line", and the line part is left off when the line
            // is unknown.
            if (fileName.StartsWith("RenmeNia.API")) {
              apiCall = true;
            } else if(apiCall == true) {
              var assemblyName = AssemblyName(methodBase);
              var line = stackFrame.GetFileLineNumber();
              var linetxt = line == 0 ? string.Empty : string.Format(":{0}", line);
              return assemblyName + "!" + fileName + "." + methodName + linetxt;
            }
          }
        }
        // Null when no API frame was found or nothing outside the API called it. An exception
        // during the walk returns its message instead.
        return null;
      } catch (Exception ex) {
        return ex.Message;
      }
    }
    #endregion
    #region Utilitys
    #region AssemblyName
    /// <summary>
    /// Returns the assembly name of the passed methodBase
    /// </summary>
    private static string AssemblyName(MethodBase methodBase) {
      if (methodBase is null)
        return null;
      return methodBase.Module.Name;
    }
    #endregion
    #region FileName
    /// <summary>
    /// Returns the file name of the passed methodBase
    /// </summary>
    private static string FileName(MethodBase methodBase) {
      if (methodBase is null)
        return null;
      // The namespace-qualified type name, which the callers test for the RenmeNia.API prefix.
      return methodBase.DeclaringType?.FullName;
    }
    #endregion
    #region ComponentName
    private static string ComponentName(MethodBase methodBase) {
      if (methodBase is null)
        return null;
      return methodBase.DeclaringType?.Name;
    }
    #endregion
    #region MethodName
    /// <summary>
    /// Returns a method as string representation cleaned from type info
    /// </summary>
    private static string MethodName(MethodBase methodBase) {
      // Example: "Void Bar(Int32, System.String)" loses the text up to the first space and its
      // parameter list, giving "Bar()", the form compared against "Trace()". With no space,
      // IndexOf gives -1 and the whole string is kept.
      Regex regexPattern = new Regex(@"\(.*?\)");
      var result = methodBase.ToString();
      if (result == null)
        return string.Empty;
      result = result.Substring(result.IndexOf(" ", StringComparison.Ordinal) + 1);
      result = regexPattern.Replace(result, "()");
      return result;
    }
    #endregion
    #endregion
    #endregion
  }
}
