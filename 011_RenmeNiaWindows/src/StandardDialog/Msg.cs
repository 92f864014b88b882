/*
 * Shows error, warning and information messages in a TaskDialog with an OK button and a matching
 * icon. Each call resolves the owner (the main window when none is given) and a default localized
 * title, splits "title: header" strings and normalizes the text. It then passes everything to
 * Output, which honours silent mode and the DontShowMessages switch. The IfAppIdle variants post
 * the same work to the main window's dispatcher at idle priority instead of running it at once.
 */
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.InternalDebug;
using RenmeNia.Util.Windows;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace RenmeNia.Windows.StandardDialog
{
  public static class Msg
  {
    private static string NL = Environment.NewLine;
    /// <summary>
    /// When true, Output returns null without showing anything. Silent-mode handling is checked
    /// before this switch.
    /// </summary>
    public static bool DontShowMessages;
    private delegate void MsgCallback(Window owner, string header, string text);

    public static void Error(Window owner, string header, string text) => Msg.sError(owner, header, text);

    public static void Error(string header, string text) => Msg.sError(header, text);

    public static void Error(string text) => Msg.sError(text);

    /// <summary>
    /// Only the exception's Message is shown.
    /// </summary>
    public static void Error(Exception ex) => Msg.sError(ex.Message);

    public static void Warning(Window owner, string header, string text) => Msg.sWarning(owner, header, text);

    public static void Warning(string header, string text) => Msg.sWarning(header, text);

    public static void Warning(string text) => Msg.sWarning(text);

    public static void Info(Window owner, string header, string text) => Msg.sInfo(owner, header, text);

    public static void Info(string header, string text) => Msg.sInfo(header, text);

    public static void Info(string text) => Msg.sInfo(text);

    private static void CopyTextToClipboard(string msgText)
    {
    }

    private static TaskDialogResult Output(
      DependencyObject owner,
      string header,
      string content,
      string title,
      TaskDialogButtons standardButtons,
      TaskDialogIcon icon,
      bool isFatal)
    {
      // In silent mode no dialog is shown; a fatal message ends the process with exit code 1.
      if (ExtMessageBox.HandleSilentMode(header, title, content, isFatal))
      {
        if (isFatal)
          Environment.Exit(1);
        return (TaskDialogResult) null;
      }
      if (Msg.DontShowMessages)
        return (TaskDialogResult) null;
      // A borderless read-only TextBox lets the user select and copy the message. Texts taller
      // than 480 units scroll.
      object contentBox = (object) new TextBox()
      {
        Text = content,
        Background = (Brush) Brushes.Transparent,
        BorderThickness = new Thickness(0.0),
        TextWrapping = TextWrapping.Wrap,
        IsReadOnly = true,
        IsReadOnlyCaretVisible = false,
        MaxHeight = 480.0,
        VerticalScrollBarVisibility = ScrollBarVisibility.Auto
      };
      // The lock is taken and released only when it was not already held, so a lock set by an
      // outer caller survives the dialog.
      bool cursorLocked = MouseCursor.IsCursorLock();
      if (!cursorLocked)
        MouseCursor.SetCursorLock(true);
      TaskDialogResult taskDialogResult = TaskDialog.Show(owner, header, contentBox, title, standardButtons, icon);
      if (!cursorLocked)
        MouseCursor.SetCursorLock(false);
      return taskDialogResult;
    }

    private static string FormatMessageText(string text)
    {
      char[] lineBreaks = new char[2]{ '\r', '\n' };
      // Strips a leading "1||", "2||" or "3||" marker and any trailing line breaks, and turns CRLF
      // into LF. For example, "2||Disk full\r\n" becomes "Disk full".
      if (text.StartsWith("1||") || text.StartsWith("2||") || text.StartsWith("3||"))
        text = text.Substring(3);
      text = text.TrimEnd(lineBreaks);
      text = text.Replace("\r\n", "\n");
      return text;
    }

    private static void FormatMessageHeader(string t, ref string title, ref string header)
    {
      // Splits at the first colon only, so "Save: Could not write: x" gives title "Save" and
      // header "Could not write: x". Without a colon the whole string becomes the title and header
      // keeps its value, which is null at every caller here.
      string[] parts = t.Split(new char[1] { ':' }, 2);
      if (parts.Length == 1)
      {
        title = t;
      }
      else
      {
        title = parts[0].Trim();
        header = parts[1].Trim();
      }
    }

    private static void MsgIfAppIdle(Msg.MsgCallback cb, Window owner, string header, string text)
    {
      // With a main window, the callback runs later on its dispatcher at ApplicationIdle and this
      // call returns at once. Without one it runs synchronously.
      Window mainWindow = Application.Current?.MainWindow;
      if (mainWindow != null)
        mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Delegate) new SendOrPostCallback(state => cb(owner, header, text)), (object) null);
      else
        cb(owner, header, text);
    }

    public static void ErrorIfAppIdle(Window owner, string header, string text) => Msg.MsgIfAppIdle(new Msg.MsgCallback(Msg.sError), owner, header, text);

    private static void sError(Window owner, string title, string text)
    {
      string header = (string) null;
      string msgTitle = (string) null;
      // The title parameter may carry "title: header"; null falls back to the localized error
      // title.
      Msg.FormatMessageHeader(title ?? NlsDlg.TitleError, ref msgTitle, ref header);
      text = Msg.FormatMessageText(text);
      // Errors are passed as fatal, so in silent mode an error ends the process, while warnings
      // and information messages do not.
      Msg.Output((DependencyObject) owner, header, text, msgTitle, TaskDialogButtons.OK, TaskDialogIcon.Error, true);
      Msg.CopyTextToClipboard(text);
    }

    /// <summary>
    /// The main window, possibly null, becomes the owner.
    /// </summary>
    private static void sError(string header, string text) => Msg.Error(Application.Current?.MainWindow, header, text);

    private static void sError(string text) => Msg.Error(NlsDlg.TitleError, text);

    public static void WarningIfAppIdle(Window owner, string header, string text) => Msg.MsgIfAppIdle(new Msg.MsgCallback(Msg.sWarning), owner, header, text);

    private static void sWarning(Window owner, string title, string text)
    {
      string header = (string) null;
      string msgTitle = (string) null;
      Msg.FormatMessageHeader(title ?? NlsDlg.TitleWarning, ref msgTitle, ref header);
      text = Msg.FormatMessageText(text);
      Msg.Output((DependencyObject) owner, header, text, msgTitle, TaskDialogButtons.OK, TaskDialogIcon.Warning, false);
      Msg.CopyTextToClipboard(text);
    }

    private static void sWarning(string header, string text) => Msg.Warning(Application.Current?.MainWindow, header, text);

    private static void sWarning(string text) => Msg.Warning(NlsDlg.TitleWarning, text);

    public static void InfoIfAppIdle(Window owner, string header, string text) => Msg.MsgIfAppIdle(new Msg.MsgCallback(Msg.sInfo), owner, header, text);

    private static void sInfo(Window owner, string title, string text)
    {
      string header = (string) null;
      string msgTitle = (string) null;
      Msg.FormatMessageHeader(title ?? NlsDlg.TitleInformation, ref msgTitle, ref header);
      text = Msg.FormatMessageText(text);
      Msg.Output((DependencyObject) owner, header, text, msgTitle, TaskDialogButtons.OK, TaskDialogIcon.Information, false);
      Msg.CopyTextToClipboard(text);
    }

    private static void sInfo(string header, string text) => Msg.Info(Application.Current?.MainWindow, header, text);

    private static void sInfo(string text) => Msg.Info(NlsDlg.TitleInformation, text);
  }
}
