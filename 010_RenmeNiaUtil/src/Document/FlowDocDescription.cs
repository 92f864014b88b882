/*
 * Wraps a FlowDocument, which may be null, and repairs pasted content in place. It moves paragraph
 * indents into margins, completes top-level tables and tags hyperlinks that point into the current
 * model. Blocks and XMLDescription give DocumentParser and FlowDocXML access to the document, and
 * both return null when no document is held. RepairTextIndent relies on DocumentParser calling
 * back once for each paragraph, including paragraphs inside lists, sections and table cells.
 */
using RenmeNia.Util.Extensions;
using RenmeNia.Util.Url;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace RenmeNia.Util.Document
{
    public class FlowDocDescription
    {
        private FlowDocument Document;

        public FlowDocDescription(FlowDocument flowDoc)
        {
            Document = flowDoc;
        }

        public IEnumerable<Block> Blocks
        {
            get
            {
                if (Document == null)
                    return null;
                return Document.Blocks;
            }
        }

        /// <summary>
        /// Each read builds a new FlowDocXML from the document's current state.
        /// </summary>
        public FlowDocXML XMLDescription
        {
            get
            {
                if (Document == null)
                    return null;
                return new FlowDocXML(Document);
            }
        }

        public void RepairTextIndent()
        {
            DocumentParser.ParseParagraphsInFlowDocument(this, RepairTextIndentTravCb, null);
        }

        /// <summary>
        /// Called once for each paragraph. An exception is logged here so that the traversal goes
        /// on with the next paragraph. Example: Margin.Left 10 with TextIndent 20 becomes
        /// Margin.Left 30 with TextIndent 0.
        /// </summary>
        private void RepairTextIndentTravCb(Paragraph para, Object data)
        {
            try {
                // Einleitung eines Absatzes führt im Konverter zu <LIST/> und damit zu einem Bullet
                if (para.TextIndent > 0.0 && para.Inlines.Count == 0)
                    para.TextIndent = 0.0;

                // Einleitung des Absatzes, wird nun indiziert
                if (para.TextIndent > 0.0) {
                    // A NaN left margin cannot take the indent, so in that case the indent stays
                    // on the paragraph.
                    if (!double.IsNaN(para.Margin.Left)) {
                        var tmp = para.Margin;
                        para.Margin = new Thickness(para.Margin.Left + para.TextIndent, tmp.Top, tmp.Right, tmp.Bottom);
                        para.TextIndent = 0.0;
                    }
                }

                // This is reached with a positive indent only when the left margin was NaN.
                // Math.Round uses banker's rounding, so 12.5 becomes 12 and 0.4 becomes 0.
                if (para.TextIndent > 0.0) {
                    var retVal = System.Math.Round(para.TextIndent);
                    para.TextIndent = retVal;
                }
                ClearMargins(para);
            }
            catch (System.Exception e) {
                Public.Logger.ExceptionOut(e);
            }
        }

        private void ClearMargins(Paragraph para)
        {
            // When no side is positive (each is zero, negative or NaN), the local Margin value is
            // removed, and the paragraph falls back to its inherited or styled margin.
            if (!(para.Margin.Left > 0.0 || para.Margin.Top > 0.0 || para.Margin.Right > 0.0 || para.Margin.Bottom > 0.0)) {
                var e = para.GetLocalValueEnumerator();
                while (e.MoveNext()) {
                    DependencyProperty dp = e.Current.Property;
                    if (dp.Name == "Margin")
                        para.ClearValue(dp);
                }
            }
        }

        /// <summary>
        /// Needs a non-null document. Only tables directly in Document.Blocks are completed; tables
        /// nested in sections, lists or cells are not visited.
        /// </summary>
        public void RepairTables()
        {
            var tables = new List<Table>();
            foreach (var b in Document.Blocks) {
                Table t = b as Table;
                if (t != null)
                    tables.Add(t);
            }

            foreach (var t in tables) {
                var tcm = new TableCellMatrix(t);
                tcm.CompleteTable();
            }
        }

        #region MarkInternalHyperlinks

        public void MarkInternalHyperlinks()
        {
            Document.Parse(MarkInternalHyperlinksTravCb, null);
        }

        /// <summary>
        /// Only hyperlinks are handled. A link whose URL already has rfrsh set to n is skipped, so
        /// repeated runs do not add the parameter twice. The parameter is added only when Rep and
        /// ModelName both match the current model's server name and name. Any exception is
        /// swallowed and leaves the link as it was.
        /// </summary>
        private void MarkInternalHyperlinksTravCb(TextElement el, object data)
        {
            var link = el as Hyperlink;
            if (link == null) return;

            try {
                var model = FrameworkWrapper.FrameworkAccess.InoModel;

                var innoUrl = Services.HubService.GetInnoUrl(link, model);
                if (innoUrl == null)
                    return;
                if (innoUrl.GetParameter("rfrsh") == "n")
                    return;

                var rep = innoUrl.Rep;
                var db = innoUrl.ModelName;
                var env_rep = model.Server.Name;
                var env_db = model.Name;

                if (rep == env_rep && db == env_db) {
                    innoUrl.AddParameter("rfrsh", "n");
                    link.NavigateUri = innoUrl.GetUri();
                }
            }
            catch { }
        }

        #endregion MarkInternalHyperlinks
    }
}
