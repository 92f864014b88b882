/*
 * Extension helpers for FlowDocument editing, built on DocumentParser's callback traversal. Each
 * public operation passes a private callback plus a state object, such as a list to fill or a
 * flag, and the callback inspects one element at a time. The operations cover hyperlink click
 * setup, paragraph indent and margin cleanup, and vertical-tab conversion. They also cover
 * character-offset to TextPointer mapping, hyperlink collection, selection overlap, and
 * translation around hyperlink placeholders.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using RenmeNia.Util.Document;
using RenmeNia.Util.Public;

namespace RenmeNia.Util.Extensions {
  public static class FlowDocumentExtensions {
    public static void Parse(this FlowDocument doc, ParsingCallback cb, object cbData) {
      DocumentParser.ParseFlowDocument(doc, cb, cbData);
    }

    #region Update hyperlinks

    public static void UpdateHyperlinks(
        this FlowDocument fdoc, bool updateAttributes = true) {
      fdoc.Parse(UpdateHyperlinksTravCb, updateAttributes);
    }

    private static void UpdateHyperlinksTravCb(TextElement el, object data) {
      Hyperlink hlink = el as Hyperlink;
      if (hlink == null) {
        return;
      }
      // The flag arrives boxed as object; anything that is not a bool reads as false, so only
      // click actions are installed.
      bool? updateAttributes = data as bool?;
      hlink.InstallClickAction();
      if (updateAttributes.GetValueOrDefault()) {
        hlink.UpdateAttributes(false);
      }
    }

    #endregion

    #region Correct paragraphs

    public static void CorrectText(this FlowDocument fdoc) {
      DocumentParser.ParseParagraphsInFlowDocument(fdoc, CorrectTextTravCb, null);
    }

    private static void CorrectTextTravCb(Paragraph para, object data) {
      try {
        // Empty paragraphs lose their indent, and other indents are rounded to whole units, e.g.
        // 12.6 becomes 13.
        if (para.TextIndent > 0.0 && para.Inlines.Count == 0) {
          para.TextIndent = 0;
        }
        if (para.TextIndent > 0) {
          double val = Math.Round(para.TextIndent);
          para.TextIndent = val;
        }
        ClearMargins(para);
      } catch (Exception ex) {
        Logger.ExceptionOut(ex);
      }
    }

    /// <summary>
    /// Leaves paragraphs with any positive margin side untouched; otherwise it removes the locally
    /// set Margin so the style or default applies.
    /// </summary>
    private static void ClearMargins(this Paragraph para) {
      if (para.Margin.Left > 0 || para.Margin.Top > 0 || para.Margin.Right > 0 || para.Margin.Bottom > 0) {
        return;
      }
      LocalValueEnumerator lve = para.GetLocalValueEnumerator();
      while (lve.MoveNext()) {
        DependencyProperty dp = lve.Current.Property;
        if (dp.Name == "Margin") {
          para.ClearValue(dp);
        }
      }
    }

    #endregion

    #region RemoveLinebreak

    public static void RemoveLinebreak(this FlowDocument fdoc) {
      List<Run> vertTabList = new List<Run>();
      // Runs are collected during the walk and changed only afterwards, so the tree is not edited
      // while DocumentParser is traversing it.
      DocumentParser.Parse(fdoc, RemoveLinebreakTravCb, vertTabList);
      foreach (Run vt in vertTabList) {
        vt.Text = vt.Text.Replace("\v", "\n");
      }
    }

    private static void RemoveLinebreakTravCb(TextElement el, object data) {
      List<Run> vertTabList = (List<Run>)data;
      try {
        Run r = el as Run;
        if (r != null && r.Text.Contains("\v")) {
          vertTabList.Add(r);
        }
      } catch {
        // ignore errors in this function
      }
    }

    #endregion

    #region TESTMETHODS Textpointer

    public static string TESTGetParagraphTextBeforePointer(
        this FlowDocument document, TextPointer pointer) {
      var range = new TextRange(pointer.Paragraph.ContentStart, pointer);
      string text = range.Text;
      return text;
    }

    public static int TESTGetCharOffsetFromPointer(this FlowDocument document, TextPointer pointer) {
      var range = new TextRange(document.ContentStart, pointer);
      // CRLF counts as one character, matching a plain-text offset.
      string text = range.Text.Replace("\r\n", "\n");
      return text.Length;
    }

    /// <summary>
    /// Steps one insertion position at a time, forward for positive and backward for negative
    /// offsets; zero returns p1 unchanged.
    /// </summary>
    public static TextPointer GetPointerAtOffset(this TextPointer p1, int offset) {
      int offsetSize = Math.Abs(offset);
      for (int inc = 0; inc < offsetSize; inc++) {
        p1 = p1.GetNextInsertionPosition(offset > 0 ? LogicalDirection.Forward : LogicalDirection.Backward);
      }
      return p1;
    }

    /// <summary>
    /// Runs both lookup variants and moves each result forward to an insertion position; new1, from
    /// GetPointerFromCharOffsetNew, is what callers receive.
    /// </summary>
    public static TextPointer GetPointerFromCharOffset(
        this FlowDocument document, int charOffset, TextPointer startPtr = null) {
      var old = GetPointerFromCharOffsetOld(document, charOffset);
      var new1 = GetPointerFromCharOffsetNew(document, charOffset, startPtr);
      if (!old.IsAtInsertionPosition) {
        old = old.GetInsertionPosition(LogicalDirection.Forward);
      }
      if (!new1.IsAtInsertionPosition) {
        new1 = new1.GetInsertionPosition(LogicalDirection.Forward);
      }
      int oldo = old.GetSymbolOffset();
      int newo = new1.GetSymbolOffset();
      return new1;
    }

    public static TextPointer GetPointerFromCharOffsetNew(this FlowDocument document, int charOffset, TextPointer startPtr) {
      // Without startPtr the scan begins at symbol offset charOffset. Element edges add symbols
      // but no characters, so that point never lies past the target and the loop only moves
      // forward. An offset beyond the content gives null there, and the method returns ContentEnd.
      for (TextPointer ptr = startPtr ?? document.ContentStart.GetPositionAtOffset(charOffset);
           ptr != null;
           ptr = ptr.GetNextInsertionPosition(LogicalDirection.Forward)) {
        if (ptr.GetCharOffset() >= charOffset) {
          return ptr;
        }
      }
      return document.ContentEnd;
    }

    public static TextPointer GetPointerFromCharOffsetOld(
        this FlowDocument document, int charOffset) {
      var paragraphs = DocumentParser.GetParagraphs(document);
      int curOffs = 0;
      foreach (Paragraph paragraph in paragraphs) {
        foreach (Inline inline in DocumentParser.GetInlines(paragraph)) {
          if (inline is Run) {
            Run run = (Run)inline;
            // Counts characters per Run, one per LineBreak and one per paragraph end. With
            // paragraphs "ab" and "cd" and offset 4, the first run brings the count to 2 and its
            // paragraph end to 3. Since 3 + 2 is not below 4, the pointer lands one step into
            // "cd", between c and d.
            if (curOffs + run.Text.Length < charOffset) {
              curOffs += run.Text.Length;
              continue;
            }
            return run.ContentStart.GetPointerAtOffset(charOffset - curOffs);
          }
          if (inline is LineBreak) {
            LineBreak br = (LineBreak)inline;
            if (curOffs + 1 < charOffset) {
              curOffs += 1;
              continue;
            }
            return br.ContentStart.GetPointerAtOffset(charOffset - curOffs);
          }
        }
        curOffs += 1;
      }
      return document.ContentEnd;
    }

    #endregion

    public static FlowDocument Translate(
        this FlowDocument doc, string srcLang, string trgLang) {
      // Hyperlinks of the kinds HyperlinkReplacer keeps become numbered placeholders before
      // translation and are rebuilt from them afterwards; the document is changed in place and
      // returned.
      var replacer = new HyperlinkReplacer(doc);
      replacer.Replace(doc);
      var fdt = new FlowDocTranslator();
      fdt.Execute(doc, srcLang, trgLang);
      replacer.Restore(doc);
      return doc;
    }

    #region HyperlinkUtils

    public static List<Hyperlink> GetHyperlinks(this FlowDocument doc) {
      List<Hyperlink> li = new List<Hyperlink>();
      doc.Parse(GetHyperlinksTravCb, li);
      return li;
    }

    private static void GetHyperlinksTravCb(TextElement el, object data) {
      Hyperlink hlink = el as Hyperlink;
      if (hlink == null) {
        return;
      }
      ((List<Hyperlink>)data).Add(hlink);
    }

    public static List<Hyperlink> GetImageLinks(this FlowDocument doc) {
      List<Hyperlink> li = new List<Hyperlink>();
      doc.Parse(GetImageLinksTravCb, li);
      return li;
    }

    private static void GetImageLinksTravCb(TextElement el, object data) {
      Hyperlink hlink = el as Hyperlink;
      // Links for which GetImageWidthFromURL returns -1 are left out.
      if (hlink == null || hlink.GetImageWidthFromURL() == -1) {
        return;
      }
      ((List<Hyperlink>)data).Add(hlink);
    }

    public static Hyperlink GetHyperlink(this RichTextBox edit, TextRange range = null) {
      // With no range and an empty selection, the caret's enclosing hyperlink is used; otherwise a
      // result comes back only when exactly one link overlaps.
      if (range == null && edit.Selection.IsEmpty) {
        return HyperlinkUtils.GetParentHyperlink(edit.CaretPosition);
      }
      List<Hyperlink> links = edit.GetSelectedHyperlinks(range);
      if (links.Count != 1) {
        return null;
      }
      return links[0];
    }

    private enum RelativePosition {
      Left,
      In,
      Right
    }

    public static List<Hyperlink> GetSelectedHyperlinks(this RichTextBox edit, TextRange textSel = null) {
      if (textSel == null) {
        textSel = edit.Selection;
      }
      List<Hyperlink> links = new List<Hyperlink>();
      if (textSel.IsEmpty) {
        return links;
      }
      // Checks every hyperlink in the document, so the cost grows with the link count rather than
      // the selection size.
      foreach (var link in edit.Document.GetHyperlinks()) {
        var startPosition = link.ElementStart.GetRelativePosition(textSel);
        var endPosition = link.ElementEnd.GetRelativePosition(textSel);
        // Selection overlaps hyperlink from any position
        if (startPosition == RelativePosition.In || endPosition == RelativePosition.In || (startPosition == RelativePosition.Left && endPosition == RelativePosition.Right)) {
          links.Add(link);
        }
      }
      return links;
    }

    /// <summary>
    /// Offsets of exactly zero count as In, so a link ending right at the selection start still
    /// counts as overlapping.
    /// </summary>
    private static RelativePosition GetRelativePosition(
        this TextPointer p, TextRange r) {
      int startOffset = r.Start.GetOffsetToPosition(p);
      int endOffset = r.End.GetOffsetToPosition(p);
      if (startOffset < 0 && endOffset < 0) {
        // Both offsets are negative. Pointer is left from selection.
        return RelativePosition.Left;
      }
      if (startOffset > 0 && endOffset > 0) {
        // Both offsets are positive. Pointer is right from selection.
        return RelativePosition.Right;
      }
      // The pointer is within the selection.
      return RelativePosition.In;
    }

    #endregion

  }
}
