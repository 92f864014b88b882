/*
 * Implements find, replace and replace-all for a plain-text box by working on its Text string and
 * selection offsets. FindText searches outward from the current selection with culture-aware
 * comparison. When whole-word matching is on, it skips hits not bounded by whitespace or the ends
 * of the text. SelectWrapAroundStart collapses the selection to one end, so the next FindText
 * scans the whole text from there. ReplaceText acts only when the selection already equals the
 * pattern, as after a successful FindText. ReplaceAll rebuilds the entire text in one pass and
 * reports the count in an info message.
 */
using System;
using System.Windows.Controls.Primitives;
using RenmeNia.Nls;
using RenmeNia.Util.Public;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls.RichText;
using static System.StringComparison;

namespace RenmeNia.ApplicationFramework.Controls.RibbonGroup;

public class AsciiEditInfo : EditInfoBase
{
    AsciiTextBox EditCtrl => (AsciiTextBox)Edit;

    public AsciiEditInfo(TextBoxBase edit)
        : base(edit)
    {
    }

    internal override bool FindText(string pattern, bool fwd, bool matchCase, bool word)
    {
        int pos;
        var insPos = EditCtrl.SelectionStart;
        var selLen = EditCtrl.SelectionLength;
        var text = EditCtrl.Text;
        StringComparison comp = matchCase ? CurrentCulture : CurrentCultureIgnoreCase;

        if (fwd)
        {
            // Forward search begins after the selection, so a hit that is already selected is not
            // found again; with selection start 4 and length 3 the search starts at 7.
            pos = insPos + selLen;
            var pos2 = text.IndexOf(pattern, pos, comp);

            while (pos2 != -1)
            {
                if (!word || CheckWordMatchForward(text, pos2, pattern))
                {
                    EditCtrl.Select(pos2, pattern.Length);
                    return true;
                }

                // A rejected hit is skipped as a whole, so the next search starts at its end and
                // occurrences overlapping it are never tried.
                pos = pos2 + pattern.Length;
                pos2 = text.IndexOf(pattern, pos, comp);
            } // while
        }
        else
        {
            // Starting one before the caret keeps the backward search in the text before the
            // selection, so a selected hit is not found again; a caret at 0 has nothing before it.
            pos = insPos - 1;

            if (pos < 0)
            {
                return false;
            }

            var pos2 = text.LastIndexOf(pattern, pos, comp);

            while (pos2 != -1)
            {
                if (!word || CheckWordMatchForward(text, pos2, pattern))
                {
                    EditCtrl.Select(pos2, pattern.Length);
                    return true;
                }

                pos = pos2 - 1;
                // When a rejected hit sits at offset 0, pos becomes -1 and the loop ends here
                // rather than passing a negative start index to LastIndexOf.
                pos2 = pos < 0 ? -1 : text.LastIndexOf(pattern, pos, comp);
            } // while
        }

        return false;
    }

    internal override void SelectWrapAroundStart(bool fwd)
    {
        if (fwd)
        {
            EditCtrl.Select(0, 0);
        }
        else
        {
            EditCtrl.Select(EditCtrl.Text.Length, 0);
        }
    }

    internal override void ReplaceText(string pattern, string replText, bool fwd, bool matchCase, bool word)
    {
        StringComparison comp = matchCase ? CurrentCulture : CurrentCultureIgnoreCase;

        // Without a matching selection this does nothing, so a replace issued before any find
        // leaves the text unchanged.
        if (EditCtrl.SelectedText.Equals(pattern, comp))
        {
            // The assignment sits inside BeginChange/EndChange so it forms one change; an
            // exception is logged and swallowed, so EndChange is still reached.
            EditCtrl.BeginChange();

            try
            {
                EditCtrl.SelectedText = replText;
            }
            catch (Exception ex)
            {
                Logger.ExceptionOut(ex);
            }

            EditCtrl.EndChange();
        }
    }

    /// <summary>
    /// A hit counts as a word only if whitespace or the text start precedes it and whitespace or
    /// the text end follows it; in "a cat." the hit "cat" at 2 fails because '.' follows, so
    /// punctuation counts as part of the word.
    /// </summary>
    private bool CheckWordMatchForward(string text, int pos, string pattern)
    {
        if (pos != 0 && !char.IsWhiteSpace(text[pos - 1]))
        {
            return false;
        }

        pos += pattern.Length;
        return pos == text.Length || char.IsWhiteSpace(text[pos]);
    }

    internal override void ReplaceAll(string pattern, string replText, bool matchCase, bool word)
    {
        StringComparison comp = matchCase ? CurrentCulture : CurrentCultureIgnoreCase;
        var sourceText = EditCtrl.Text;
        var targetText = string.Empty;
        var startPos = 0;
        var replCount = 0;
        // Text between accepted hits is copied and each hit becomes replText, while rejected hits
        // are copied unchanged; "ab ab" with "ab"→"x" yields "x", then " x" at 3, giving "x x" and
        // a count of 2.
        var pos = sourceText.IndexOf(pattern, startPos, comp);

        while (pos != -1)
        {
            if (!word || CheckWordMatchForward(sourceText, pos, pattern))
            {
                if (pos > startPos)
                {
                    targetText += sourceText.Substring(startPos, pos - startPos);
                }

                targetText += replText;
                replCount++;
            }
            else
            {
                targetText += sourceText.Substring(startPos, pos + pattern.Length - startPos);
            }

            startPos = pos + pattern.Length;
            pos = sourceText.IndexOf(pattern, startPos, comp);
        }

        if (startPos < sourceText.Length)
        {
            targetText += sourceText.Substring(startPos, sourceText.Length - startPos);
        }

        // Text is written only when the result differs, so a run that changes nothing does not
        // create an edit.
        if (targetText != EditCtrl.Text)
        {
            EditCtrl.BeginChange();

            try
            {
                EditCtrl.Text = targetText;
            }
            catch (Exception ex)
            {
                Logger.ExceptionOut(ex);
            }

            EditCtrl.EndChange();
        }

        // A count of zero picks the not-found text; otherwise the notification is formatted with
        // the count.
        var nts = string.Format(replCount == 0
                ? NlsDlg.ReplaceTextPatternNotFound
                : NlsDlg.ReplaceTextNotification,
            replCount);
        RenmeNia.Windows.StandardDialog.Msg.Info(nts);
    }
} // AsciiEditInfo
