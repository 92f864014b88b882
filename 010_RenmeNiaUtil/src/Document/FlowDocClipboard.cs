/*
 * Normalizes rich text on the clipboard by pasting it into a RichTextBox that is never shown,
 * repairing the pasted FlowDocument and copying the result back. RepairRichText runs the steps in
 * order: paste, table and indent and hyperlink repairs through a FlowDocDescription wrapper, then
 * either a plain-text rebuild or a chain of FlowDocXML repairs, and finally a copy. ExecutePaste
 * and ExecuteCopy can also be called on their own.
 */
using RenmeNia.Core.Logging;
using RenmeNia.Util.Extensions;
using System;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenmeNia.Util.Document
{
    public static class FlowDocClipboard
    {
        #region RepairRichText - Aufruf mit FlowDocDescription

        /// <summary>
        /// Returns false if the paste fails, if a table would be pasted while the caret is in a
        /// table, or if any step throws, which is logged. In each of these cases the clipboard
        /// keeps what was pasted.
        /// </summary>
        public static bool RepairRichText(FontFamily ff, double fs, bool isCaretInTable, bool isPlainText = false)
        {
            try {

                var tracer = Tracer.Get("RichText");

                var clipboardRTB = new RichTextBox();

                // safeguard: clipboard fontFamily und fontsize may be default values / prevent crash (missing glyphs)
                if (ff != null)
                    clipboardRTB.Document.FontFamily = ff;
                // A size of 0 counts as unset, so the document keeps its default size.
                if (fs != 0)
                    clipboardRTB.Document.FontSize = fs;

                // den eingefügten Text im RTB (but not yet on the clipboard) auf FlowDocumentDescription abbilden
                clipboardRTB.SelectAll();

                var pasted = ExecutePaste(clipboardRTB);
                tracer.PrintTime("RepairRichText.ExecutePaste");

                if (!pasted) {
                    return false;
                }

                var fda = new FlowDocDescription(clipboardRTB.Document);

                // Only top-level blocks are checked, so a table nested in a section or list does
                // not cause this refusal.
                if (isCaretInTable) {
                    foreach (var b in clipboardRTB.Document.Blocks) {
                        if (b is Table)
                            return false;
                    }
                }

                // The repairs change clipboardRTB.Document in place, because fda wraps that same
                // document.
                fda.RepairTables();

                tracer.PrintTime("RepairRichText.RepairTables");

                fda.RepairTextIndent();
                tracer.PrintTime("RepairRichText.RepairTextIndent");

                fda.MarkInternalHyperlinks();
                tracer.PrintTime("RepairRichText.MarkInternalHyperlinks");

                // The plain-text path returns here and skips every XML repair below.
                if (isPlainText) {
                    var documentWrapper = new PlainTextBuilder(fda);
                    var plainDocument = documentWrapper.PlainDocument;

                    var execute = ExecuteCopy(plainDocument);
                    tracer.PrintTime("RepairRichText.ExecuteCopy (PlainText)");
                    return execute;
                }

                // Each read of this property builds a new FlowDocXML, so it is read once and the
                // repairs and Parse below all work on that one instance.
                var xmlDescription = fda.XMLDescription;

                // Anpassung Parse Methoden (am Ende des Parse Baums)
                xmlDescription.RepairInoUri();
                tracer.PrintTime("RepairRichText.RepairInoUri");

                // Anpassung Parse Methoden (am Ende des Parse Baums)
                xmlDescription.RepairTextDecorations();
                tracer.PrintTime("RepairRichText.RepairTextDecorations");

                // remove images because they will be included in a huge amount of blank space in the clipboard
                xmlDescription.RemoveImages();
                tracer.PrintTime("RepairRichText.RemoveImages");

                xmlDescription.RepairBracket();
                tracer.PrintTime("RepairRichText.RepairBracket");

                // Parse turns the repaired description back into a FlowDocument for the clipboard.
                // A null result makes ExecuteCopy return false.
                var exec = ExecuteCopy(xmlDescription.Parse());
                tracer.PrintTime("RepairRichText.ExecuteCopy");

                return exec;
            }
            catch (Exception e) {
                Public.Logger.ExceptionOut(e);
            }
            return false;
        }

        #endregion RepairRichText - Aufruf mit FlowDocDescription

        #region ExecutePaste

        /// <summary>
        /// Retries a failing Paste up to 10 times, with 100 ms pauses, for at most about 0.9 s of
        /// waiting. Only the last failure is logged, and it gives false.
        /// </summary>
        public static bool ExecutePaste(RichTextBox edit)
        {
            int retries = 10;
            for (int i = 0; i < retries; i++) {
                try {
                    edit.Paste();
                    break;
                }
                catch (Exception e) {
                    if (i == retries - 1) {
                        Public.Logger.ExceptionOut(e);
                        return false;
                    }

                    System.Threading.Thread.Sleep(100);
                }
            }

            return true;
        }

        #endregion ExecutePaste

        #region ExecuteCopy

        /// <summary>
        /// A null document gives false without touching the clipboard. Otherwise the document is
        /// hosted in a new RichTextBox so that it can be selected and copied.
        /// </summary>
        public static bool ExecuteCopy(FlowDocument doc)
        {
            if (doc == null) return false;
            var edit = new RichTextBox() { Document = doc };
            return ExecuteCopy(edit);
        }

        public static bool ExecuteCopy(RichTextBox edit)
        {
            var doc = edit.Document;
            TextPointer docStart = doc.ContentStart;
            // The selection ends at the last block's ContentEnd, so the closing of that block lies
            // outside it. A document with no blocks falls back to ContentEnd.
            TextPointer docEnd = doc.Blocks.LastBlock != null ? doc.Blocks.LastBlock.ContentEnd : doc.ContentEnd;

            edit.Selection.Select(docStart, docEnd);
            edit.Copy();

            // Success is assumed once Copy returns. An exception from Copy reaches the caller.
            return true;
        }

        #endregion ExecuteCopy
    }
}
