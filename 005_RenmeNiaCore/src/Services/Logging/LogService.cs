/*
 * Writes timestamped log entries to writers that a Log object supplies per id. That Log object
 * sits in a static field, so every LogService instance shares it. Create replaces it, and until
 * then the first access builds one with standard logging off. Both writers return silently when
 * the Log has no directory or gives no writer for the id.
 */
using RenmeNia.Core.Logging;
using RenmeNia.Core.Services.Dependency;
using System;
using System.Text;

namespace RenmeNia.Core.Services.Logging {
  public class LogService : ILogService, IAbstractService {
    public static LogService Register(IDependencyService dependencyService)
      => new (dependencyService);
    public LogService(IDependencyService dependencyService) {
      DependencyService = dependencyService;
      DependencyService.RegisterSingleton<ILogService>(this);
    }
    protected IDependencyService DependencyService { get; }

    #region Instance
    private static Log _instance;
    private Log Instance {
      get {
        // Lazily builds a Log with standard logging disabled on first access and caches it. Create
        // overwrites it afterwards.
        var instance = _instance ?? new Log(DependencyService, false);
        _instance = instance;
        return instance;
      }
      set {
        _instance = value;
      }
    }
    #endregion
    #region DirectoryPath
    public string DirectoryPath => Instance.DirPath;
    #endregion
    #region Create
    public void Create(bool isStandardEnabled) {
      Instance = new Log(DependencyService, isStandardEnabled);
    }
    #endregion
    #region Write
    public void Out(string id) {
      Out(id, null, null);
    }
    public void Out(string id, string msg) {
      Out(id, null, msg);
    }
    /// <summary>
    /// With a null message only a blank separator line is written, which is exactly what Out(id)
    /// produces.
    /// </summary>
    public void Out(string id, string type, string msg) {
      if (Instance.DirPath is null)
        return;
      var text = new StringBuilder();
      if (msg is not null) {
        var dt = DateTime.Now.ToString() + "." + DateTime.Now.Millisecond.ToString();
        text.AppendLine(dt + (type is not null ? "   " + type : ""));
        // Avoids a doubled line break when the message already ends with a newline.
        if (msg.EndsWith("\n")) {
          text.Append(msg);
        } else {
          text.AppendLine(msg);
        }
      }
      text.AppendLine();
      var writer = Instance.GetWriter(id);
      if (writer is null)
        return;
      writer.Write(text.ToString());
      writer.Flush();
    }
    #endregion
    #region SectionOut
    public void SectionOut(string id, string msg, int level, string timeStamp) {
      if (Instance.DirPath is null)
        return;
      var buf = new StringBuilder();
      if (timeStamp is not null) {
        buf.AppendLine(" ");
        buf.AppendLine(string.Format("{0}.{1,3} ({2})", DateTime.Now, DateTime.Now.Millisecond, timeStamp));
      }
      buf.AppendLine(msg);
      // Trimming the final newline keeps Split from producing an empty trailing line, and the
      // leftover \r of Windows line ends is removed below. Example: level 2 and msg "a\r\nb" give
      // the lines "  a" and "  b". A negative level makes PadLeft throw.
      var lines = buf.ToString().TrimEnd('\n').Split('\n');
      var indent = string.Empty.PadLeft(level);
      buf.Clear();
      foreach (var line in lines) {
        buf.AppendLine(indent + line.Replace("\r", ""));
      }
      var writer = Instance.GetWriter(id);
      if (writer is null)
        return;
      writer.Write(buf.ToString());
      writer.Flush();
    }
    #endregion
  }
}
