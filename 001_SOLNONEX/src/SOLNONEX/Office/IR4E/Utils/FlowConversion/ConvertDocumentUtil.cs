/*
 * Moves cell text between Excel ranges and WPF FlowDocuments. Writing is plain text only:
 * paragraph breaks become a marker character, which is then replaced in the cell by line feeds.
 * Reading goes through the shared WordDocument, which puts the formatted cell content on the
 * clipboard for a RichTextBox to paste. The user's clipboard is saved before and restored after.
 * FontFormat holds font settings as untyped objects.
 */
using System;
using SOLNONEX.Office.Shared.ApplicationLog;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using System.Windows.Controls;
using System.Windows.Documents;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using SOLNONEX.Office.Shared.ClipboardUtils;
using SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers;

namespace SOLNONEX.Office.IR4E.Utils.FlowConversion
{
    public class FontFormat
    {
        public Object Bold { get; set; }

        public Object Color { get; set; }

        public Object ColorIndex { get; set; }

        public Object FontStyle { get; set; }

        public Object Italic { get; set; }

        public Object Name { get; set; }

        public Object Size { get; set; }

        public Object Strikethrough { get; set; }

        public Object Subscript { get; set; }

        public Object Superscript { get; set; }

        public Object Underline { get; set; }

        public Object ThemeColor { get; set; }

        public Object TintAndShade { get; set; }

        public Object ThemeFont { get; set; }
    }

    internal class ConvertDocumentUtil : IConvertDocument
    {
        readonly ClipboardHelper _mClipboardHelper = new ClipboardHelper();

        /// <summary>
        /// Only the flow document's plain text reaches the cell; its formatting is not carried
        /// over.
        /// </summary>
        public void FlowDocumentToWordConversion(Range range, FlowDocument flowDocument, bool wrapText)
        {
            using (new DisableUpdate())
            {
                // The current selection is saved here and reselected in finally, whatever happens
                // during the write.
                Range cur = ExcelSelection.Instance.SelectedRange;
                try
                {
                    TextRange textRange = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
                    // Example: "A\r\nB\r\n" becomes A, marker, B, marker. TrimEnd drops the
                    // trailing marker, and after Replace the cell holds "A\nB".
                    string textInRange = textRange.Text.Replace(Environment.NewLine, WordDocument.SpecialCharacter);
                    textInRange = textInRange.TrimEnd(WordDocument.SpecialCharacter[0]);
                    try
                    {
                        using (new DisableEvents())
                        {
                            ExcelMethods.Instance.SetValue(range, textInRange);
                            ExcelMethods.Instance.Replace(range, WordDocument.SpecialCharacter, "\n");
                            range.WrapText = wrapText;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures of the write itself are logged with a different flag from
                        // failures while reading the flow document.
                        ApplicationLogManager.ProcessError(ex, null, true);
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.ProcessError(ex, null, false);
                }
                finally
                {
                    cur?.Select();
                }
            }
        }

        /// <summary>
        /// Returns true with the pasted document on success. Returns false when no WordDocument
        /// instance exists or any step throws, and in that case the out value may still hold a
        /// partly filled document.
        /// </summary>
        public bool WordToFlowDocumentConversion(Range range, out FlowDocument resultOfConversion)
        {
            resultOfConversion = null;
            using (new DisableUpdate())
            {
                try
                {
                    // A failed clipboard save is only logged; the conversion still goes on.
                    _mClipboardHelper.SaveClipboardContents();
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.ProcessError(ex, null, false);
                }

                RichTextBox txtBox = null;

                try
                {
                    WordDocument ins = WordDocument.Instance;
                    if (ins == null)
                    {
                        return false;
                    }
                    txtBox = new RichTextBox();
                    // AddFromRange puts content on the clipboard only when it returns true. For an
                    // empty cell nothing is pasted, and an empty document is returned with true.
                    if (ins.AddFromRange(range))
                    {
                        txtBox.Paste();
                    }

                    try
                    {
                        // The saved clipboard is restored right after pasting, so the temporary
                        // copy does not replace the user's clipboard contents.
                        _mClipboardHelper.RestoreClipboardContents();
                    }
                    catch (Exception ex)
                    {
                        ApplicationLogManager.ProcessError(ex, null, false);
                    }
                    resultOfConversion = txtBox.Document;
                    return true;
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.ProcessError(ex, null, true);
                    try
                    {
                        _mClipboardHelper.RestoreClipboardContents();
                    }
                    catch (Exception x)
                    {
                        ApplicationLogManager.ProcessError(x, null, false);
                    }
                    resultOfConversion = txtBox?.Document ?? null;
                    // Any exception during the conversion counts as a failed conversion.
                    return false;
                } 
            }
        }
    }
}
