/*
 * Shows yes/no style questions in a TaskDialog and reduces the pressed button to an AskBoxResult.
 * Overloads without an owner use the application's main window when it is visible, and fill in a
 * Question icon and Yes/No buttons where the caller gives none. Every path ends in the private
 * five-argument sShow. The overload taking a SkippedDialogType checks SkippedDialogs first and may
 * return a remembered answer without showing anything.
 */
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Util.Document;
using RenmeNia.Windows.Controls;
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.Windows.StandardDialog
{
  public static class AskBox
  {
    /// <summary>
    /// Maps the button set and box type onto TaskDialog values. YesNo and OkCancel map directly and
    /// any other button set gets YesNoCancel. Error, Info and Question get matching icons and any
    /// other type gets Warning.
    /// </summary>
    private static AskBoxResult sShow(
      Window owner,
      string header,
      string text,
      AskBoxType type,
      AskBoxButtons btns)
    {
      TaskDialogButtons buttons = btns == AskBoxButtons.YesNo ? TaskDialogButtons.YesNo : (btns == AskBoxButtons.OkCancel ? TaskDialogButtons.OKCancel : TaskDialogButtons.YesNoCancel);
      TaskDialogIcon icon = type == AskBoxType.Error ? TaskDialogIcon.Error : (type == AskBoxType.Info ? TaskDialogIcon.Information : (type == AskBoxType.Question ? TaskDialogIcon.Question : TaskDialogIcon.Warning));
      // With no owner the dialog is shown through the ownerless TaskDialog.Show overload.
      TaskDialogResult taskDialogResult = owner != null ? TaskDialog.Show(owner, (string) null, (object) text, header, buttons, icon) : TaskDialog.Show((string) null, text, header, buttons, icon);
      // Missing button data counts as Cancel.
      if (taskDialogResult.ButtonData == null)
        return AskBoxResult.Cancel;
      // OK is folded into Yes, so callers of an OkCancel box test for Yes. No stays No and every
      // other button gives Cancel.
      return taskDialogResult.ButtonData.Button != TaskDialogButtons.OK ? (taskDialogResult.ButtonData.Button != TaskDialogButtons.Yes ? (taskDialogResult.ButtonData.Button != TaskDialogButtons.No ? AskBoxResult.Cancel : AskBoxResult.No) : AskBoxResult.Yes) : AskBoxResult.Yes;
    }

    public static AskBoxResult Show(
      Window owner,
      string header,
      string text,
      AskBoxType type,
      AskBoxButtons btns,
      SkippedDialogType dlgType,
      string checkBoxLabel)
    {
      // Null means no answer is stored for this dialog type; a stored true or false is a
      // remembered Yes or No.
      bool? skip = SkippedDialogs.Instance.GetValue(dlgType);
      if (!skip.HasValue)
      {
        TaskDialog taskDialog = TaskDialog.CreateAskbox(owner, header, text, type, btns);
        System.Windows.Controls.CheckBox checkBox = taskDialog.AddCheckbox(checkBoxLabel);
        AskBoxResult askBoxResult = taskDialog.ShowAskBox();
        // The answer is stored only when the box is ticked and the user did not cancel. Yes, which
        // includes an OK press, is saved as true, and No is saved as false.
        if (checkBox.IsChecked.GetValueOrDefault() && askBoxResult != AskBoxResult.Cancel)
          SkippedDialogs.Instance.Register(dlgType, askBoxResult == AskBoxResult.Yes);
        return askBoxResult;
      }
      // A stored true returns Yes and a stored false returns No; this path never returns Cancel.
      return skip.GetValueOrDefault() ? AskBoxResult.Yes : AskBoxResult.No;
    }

    private static AskBoxResult sShow(string header, string text, AskBoxType type, AskBoxButtons btns)
    {
      // The main window becomes the owner only when it exists and is visible. Any exception while
      // reading it is swallowed, which leaves the dialog without an owner.
      Window window = null;
      try
      {
        window = Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible ? Application.Current.MainWindow : (Window) null;
      }
      catch
      {
      }
      return AskBox.Show(window, header, text, type, btns);
    }

    private static AskBoxResult sShow(string header, string text, AskBoxButtons btns)
    {
      Window window = null;
      try
      {
        window = Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible ? Application.Current.MainWindow : (Window) null;
      }
      catch
      {
      }
      // Defaults the icon to Question.
      return AskBox.Show(window, header, text, AskBoxType.Question, btns);
    }

    private static AskBoxResult sShow(string header, string text)
    {
      Window window = null;
      try
      {
        window = Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible ? Application.Current.MainWindow : (Window) null;
      }
      catch
      {
      }
      // Defaults to a Question icon with Yes and No buttons.
      return AskBox.Show(window, header, text, AskBoxType.Question, AskBoxButtons.YesNo);
    }

    private static AskBoxResult sShow(Window owner, string header, string text) => AskBox.Show(owner, header, text, AskBoxType.Question, AskBoxButtons.YesNo);

    public static AskBoxResult Show(
      Window owner,
      string header,
      string text,
      AskBoxType type,
      AskBoxButtons btns)
    {
      return AskBox.sShow(owner, header, text, type, btns);
    }

    public static AskBoxResult Show(string header, string text, AskBoxType type, AskBoxButtons btns) => AskBox.sShow(header, text, type, btns);

    public static AskBoxResult Show(string header, string text, AskBoxButtons btns) => AskBox.sShow(header, text, btns);

    public static AskBoxResult Show(string header, string text) => AskBox.sShow(header, text);

    public static AskBoxResult Show(Window owner, string header, string text) => AskBox.sShow(owner, header, text);
  }
}
