/*
 * Shows a TaskDialog whose content is a wrapping TextBlock, built from the raw text by
 * RawTextImporter, with the given standard buttons and icon and no custom buttons.
 */
using RenmeNia.Nls;
using RenmeNia.Util.Document;
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.Windows.StandardDialog
{
  public static class HyperlinkDialog
  {
    public static TaskDialogResult Show(
      DependencyObject owner,
      string header,
      string content,
      string title,
      TaskDialogButtons standardButtons,
      TaskDialogIcon icon)
    {
      TaskDialog taskDialog = new TaskDialog();
      TextBlock textBlock = RawTextImporter.GetTextBlock(content);
      textBlock.TextWrapping = TextWrapping.Wrap;
      return TaskDialog.ShowCore(owner, header, (object) textBlock, title, standardButtons, icon, false, new TaskDialogButtonData[0]);
    }
  }
}
