/*
 * Runs find and replace on a rich text control, handing the matching to TextFindEngine over the
 * flow document instead of a flat string. FindText searches forward from the selection end or
 * backward from its start, then selects the hit. ReplaceText swaps the selected text and reapplies
 * the character format the selection had. ReplaceAll lets the engine do the whole pass inside one
 * change block, then reports the pattern and replacement counts.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using RenmeNia.Nls;
using RenmeNia.Util.Public;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls.RichText;
using static System.StringComparison;

namespace RenmeNia.ApplicationFramework.Controls.RibbonGroup;

public class RichEditInfo : EditInfoBase
{
    internal ExtRichText EditCtrl => (ExtRichText)Edit;

    public RichEditInfo(ExtRichText edit)
        : base(edit)
    {
    }

    internal override bool FindText(string pattern, bool fwd, bool matchCase, bool word)
    {
        // The engine takes a backward flag, so fwd is negated; the start point follows the
        // engine's SearchBackward so the current selection is passed over.
        var finder = new TextFindEngine(pattern, !fwd, matchCase, word);
        TextRange range =
            finder.FindNext(EditCtrl.Document,
                finder.SearchBackward ? EditCtrl.Selection.Start : EditCtrl.Selection.End);

        if (range == null)
        {
            return false;
        }

        EditCtrl.Selection.Select(range.Start, range.End); // select found text

        FocusHelper.SetDelayedIfActive(EditCtrl);

        return true;
    }

    internal override void SelectWrapAroundStart(bool fwd)
    {
        if (fwd)
        {
            EditCtrl.Selection.Select(EditCtrl.Document.ContentStart,
                EditCtrl.Document.ContentStart);
        }
        else
        {
            EditCtrl.Selection.Select(EditCtrl.Document.ContentEnd,
                EditCtrl.Document.ContentEnd);
        }
    }

    internal override void ReplaceText(string pattern, string replText, bool fwd, bool matchCase, bool word)
    {
        StringComparison comp = matchCase ? CurrentCulture : CurrentCultureIgnoreCase;

        if (EditCtrl.Selection.Text.Equals(pattern, comp))
        {
            // The format is captured before the text is replaced and applied after it, so the new
            // text takes the selection's former character format.
            var state = FormatState.GetExtended(EditCtrl, null); // save selection's format state

            EditCtrl.BeginChange();

            try
            {
                EditCtrl.Selection.Text = replText;
                state.ApplyCharacterFormat(EditCtrl, null);
            }
            catch (Exception ex)
            {
                Logger.ExceptionOut(ex);
            }

            EditCtrl.EndChange();
        }
    }

    internal override void ReplaceAll(string pattern, string replText, bool matchCase, bool word)
    {
        var finder = new TextFindEngine(pattern, false, matchCase, word);

        EditCtrl.BeginChange();

        Tuple<int, int> result;

        try
        {
            result = finder.ReplaceAll(EditCtrl, replText);
        }
        catch (Exception ex)
        {
            // On failure the change block is closed before logging and returning, and no message
            // is shown.
            EditCtrl.EndChange();
            Logger.ExceptionOut(ex);
            return;
        }

        EditCtrl.EndChange();

        var patCount = result.Item1;
        var replCount = result.Item2;
        // No pattern and no replacement gives the not-found text; hits with zero replacements give
        // the first notification; otherwise the second. Both counts are passed to Format, so 3 and
        // 0 select ReplaceTextNotification.
        var msgText = patCount == 0 && replCount == 0
                ? NlsDlg.ReplaceTextPatternNotFound
                : replCount == 0
                    ? NlsDlg.ReplaceTextNotification
                    : NlsDlg.ReplaceTextNotification2;

        var nts = string.Format(msgText, patCount, replCount);

        RenmeNia.Windows.StandardDialog.Msg.Info(nts);
    }
} // RichEditInfo
