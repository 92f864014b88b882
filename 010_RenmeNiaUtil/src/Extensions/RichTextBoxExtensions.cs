/*
 * Editing helpers for RichTextBox: a hyperlink test on the selection ends, and text insertion.
 * Insertion either creates a font-matched Run at the caret or overwrites the range from a start
 * pointer to the caret, then puts the caret after the new text.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using RenmeNia.Util;
using RenmeNia.Util.Document;

namespace RenmeNia.Util.Extensions {
  public static class RichTextBoxExtensions {
    /// <summary>
    /// Looks only at the two selection ends, so a selection that encloses a whole link without
    /// either end inside it yields false.
    /// </summary>
    public static bool SelectionOverlapsHyperlink(this RichTextBox edit) {
      TextSelection selection = edit.Selection;
      Hyperlink firstHyperlink = HyperlinkUtils.GetParentHyperlink(selection.Start);
      Hyperlink lastHyperlink = HyperlinkUtils.GetParentHyperlink(selection.End);
      if (firstHyperlink != null || lastHyperlink != null) {
        return true;
      }
      return false;
    }

    public static void InsertRun(
        this RichTextBox edit, TextPointer startPos, string text, Brush b = null) {
      var end = edit.CaretPosition.GetPositionAtOffset(0, LogicalDirection.Backward);
      if (end == null) {
        return;
      }
      var r = new TextRange(startPos, end);
      if (r.IsEmpty) {
        Run run = end.CreateRun(text);
        if (b != null) {
          run.Foreground = b;
        }
        edit.CaretPosition = run.ContentEnd;
      } else {
        edit.Selection.Select(startPos, end);
        edit.Selection.Text = text;
        if (b != null) {
          edit.Selection.SetForeground(b);
        }
        edit.CaretPosition = edit.Selection.End;
      }
    }

    public static Run CreateRun(this TextPointer ptr, string text) {
      Run r = new Run(text, ptr);
      Inline inl = ptr.Parent as Inline;
      if (inl == null) {
        Paragraph par = ptr.Parent as Paragraph;
        if (par != null) {
          // When the pointer sits directly in a paragraph, fonts come from its first inline if
          // that is a Run.
          inl = par.Inlines.FirstInline as Run;
        }
      }
      if (inl != null) {
        r.FontSize = inl.FontSize;
        r.FontFamily = inl.FontFamily;
        r.FontWeight = inl.FontWeight;
        r.FontStyle = inl.FontStyle;
      }
      return r;
    }

  }
}
