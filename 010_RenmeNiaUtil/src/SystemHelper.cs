using System;
using System.Diagnostics;

using Microsoft.Win32;

namespace RenmeNia.Util
{
  /// <summary>
  /// Describes the arguments for a call to ExecuteExtensionCommand.
  /// </summary>
  public class ExecuteExtensionCommandArgs
  {
    /// <summary>
    /// Instanciates an ExecuteExtensionCommandArgs object initializing 
    /// Extension and Verb.
    /// </summary>
    public ExecuteExtensionCommandArgs (string extension, Verb verb)
    {
      Extension = extension;
      Verb = verb;
    }

    /// <summary>
    /// Gets or sets the file extension.
    /// </summary>
    public string Extension { get; set; }

    /// <summary>
    /// Gets or sets the verb.
    /// </summary>
    public Verb Verb { get; set; }

    /// <summary>
    /// Gets or sets an array of arguments passed to a extension's command.
    /// </summary>
    public string[] Args { get; set; }

    /// <summary>
    /// Gets or sets a boolean value indicating whether execution has ended.
    /// </summary>
    public bool Done { get; set; }

    /// <summary>
    /// Gets or sets an error passed from execution to caller.
    /// </summary>
    public ExecuteExtensionCommandError ResultError { get; set; }
  }

  /// <summary>
  /// Provides system wide helper functions.
  /// </summary>
  public static class SystemHelper
  {
    /// <summary>
    /// Gets a string representation of the passed Verb.
    /// </summary>
    public static string GetVerbString (Verb verb)
    {
      return verb.ToString();
    }

    /// <summary>
    /// Retrieves the command defined in registry for a command verb for an 
    /// extension.
    /// </summary>
    public static string GetExtensionCommand (string extension, string verbAsString)
    {
      // Looks up HKEY_CLASSES_ROOT\<extension> (for example ".txt"). Its default value names the
      // program id whose shell\<verb>\command holds the command line.
      RegistryKey extensionKey = Registry.ClassesRoot.OpenSubKey(extension, false);
      if (extensionKey == null)
      {
        return null;
      }
      // A missing or non-string default value both end up as null here.
      string programKey = extensionKey.GetValue(null, "") as string;
      if (string.IsNullOrEmpty(programKey))
      {
        return null;
      }
      RegistryKey programCommandKey = Registry.ClassesRoot.OpenSubKey(
        programKey + "\\shell\\" + verbAsString + "\\command", 
        false);
      if (programCommandKey == null)
      {
        return null;
      }
      string program = programCommandKey.GetValue(null, "") as string;
      if (string.IsNullOrEmpty(program))
      {
        return null;
      }
      return program;
    }

    /// <summary>
    /// Retrieves the command defined in registry for a command verb for an
    /// extension.
    /// </summary>
    public static string GetExtensionCommand (string extension, Verb verb)
    {
      return GetExtensionCommand(extension,
        GetVerbString(verb));
    }

    /// <summary>
    /// Executes a command defined in registry for an extension.
    /// </summary>
    /// <param name="args">
    /// Describes the extension and verb to execute.
    /// </param>
    /// <param name="start">
    /// A lambda function that is executed to start the process. 
    /// </param>
    public static void ExecuteExtensionCommand (ExecuteExtensionCommandArgs args, 
      Action<string, string> start)
    {
      // Results are reset first so that reusing an args object never carries over an earlier
      // outcome.
      args.Done = false;
      args.ResultError = ExecuteExtensionCommandError.None;

      string cmd = GetExtensionCommand(args.Extension,
        args.Verb);
      if (string.IsNullOrEmpty(cmd))
      {
        args.ResultError = ExecuteExtensionCommandError.NotFound;
        return;
      }
      // Placeholders are expanded before environment variables. A %VAR% value coming from an
      // argument is therefore expanded too.
      cmd = ExpandArgs(args, cmd);
      cmd = ExpandEnvVars(cmd);
      cmd = cmd.Trim();
      if (string.IsNullOrEmpty(cmd))
      {
        args.ResultError = ExecuteExtensionCommandError.EmptyArg;
        return;
      }
      string startArgs = "";
      // A quoted program path may contain spaces, so everything after its closing quote becomes
      // the arguments. For "\"C:\\a b\\x.exe\" /p f" this gives cmd C:\a b\x.exe and startArgs "/p
      // f". An unquoted command is split at its first space into program and arguments.
      if (cmd[0] == '"')
      {
        int end = cmd.IndexOf("\"", 1, 
          StringComparison.Ordinal);
        if (end < 0)
        {
          args.ResultError = ExecuteExtensionCommandError.UnexpectedArgSyntax;
          return;
        }
        if (end + 1 < cmd.Length)
        {
          startArgs = cmd.Substring(end + 1).Trim();
        }
        cmd = cmd.Substring(1, end-1);
      }
      else
      {
        int space = cmd.IndexOf(' ');
        if (space > 0)
        {
          startArgs = cmd.Substring(space + 1).Trim();
          cmd = cmd.Substring(0, space);
        }
      }
      start(cmd, startArgs);
    }

    /// <summary>
    /// Executes a command defined in registry for an extension .
    /// </summary>
    /// <param name="args">
    /// Describes the extension and verb to execute.
    /// </param>
    public static Process ExecuteExtensionCommand (ExecuteExtensionCommandArgs args)
    {
      // Stays null when the command is not found or not usable, or when Process.Start returns no
      // process. Callers should check args.ResultError.
      Process process = null;
      ExecuteExtensionCommand(args, (cmd, startArgs) =>
      {
        process = Process.Start(new ProcessStartInfo
        {
          FileName = cmd,
          Arguments = startArgs,
          UseShellExecute = true
        });
      });
      return process;
    }

    /// <summary>
    /// Expands arguments passed to a call to ExecuteExtensionCommand.
    /// </summary>
    public static string ExpandArgs (ExecuteExtensionCommandArgs args, string cmd, bool quoteExtraArgs = false)
    {
      // Args is enumerated without a null check, so it has to be set before calling. Each argument
      // fills %1, %2 and so on in order. When its placeholder is absent, a non-empty argument is
      // appended to the end instead, quoted only if quoteExtraArgs is set.
      int argi = 1;
      foreach (var arg in args.Args)
      {
        string argExpr = "%" + argi;
        // Replace hits every occurrence, and %1 also matches the start of %10 and above.
        if (cmd.IndexOf(argExpr) >= 0)
          cmd = cmd.Replace(argExpr, arg);
        else if (!string.IsNullOrEmpty(arg))
          if (quoteExtraArgs && arg[0] != '"')
            cmd = cmd + " \"" + arg + "\"";
          else
            cmd = cmd + " " + arg;
        argi++;
      }
      // Any unused placeholders from the next index up to %9 are removed. With two args, %3 to %9
      // are erased.
      if (argi < 10)
        for (var i = argi; i < 10; i++)
        {
          var argExpr = "%" + i;
          cmd = cmd.Replace(argExpr, "");
        }
      return cmd;
    }

    /// <summary>
    /// Expands a potentially included environment variable.
    /// </summary>
    public static string ExpandEnvVars (string cmd)
    {
      string oldCmd = "";
      // Expands at most 9 times and stops early once a pass changes nothing. This resolves
      // variables whose values contain further variables without looping forever on
      // self-references.
      for (int i = 9; !Equals(oldCmd, cmd) && (i > 0); i--)
      {
        oldCmd = cmd;
        cmd = Environment.ExpandEnvironmentVariables(cmd);
      }
      return cmd;
    }
  }
}
