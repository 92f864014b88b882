/*
 * Flattens a FlowDocument into plain text by walking its blocks and inlines recursively and
 * appending to a StringBuilder that GetPlainText creates anew on each call. Paragraphs, sections
 * and lists are followed by "\n" unless they are the last block of their collection, list items
 * get "1.\t" or "•\t" prefixes, and table cells are joined with tabs. Hyperlinks whose URI
 * contains certain markers are written back as <text|uri>, the form RawTextImporter parses. If the
 * walk throws, the exception is logged and the document's TextRange text is used instead.
 */
using RenmeNia.Util.Public;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Documents;
using System.Web;

namespace RenmeNia.Util.Document
{
    public class RichTextPropertyGetter
    {
        private FlowDocument Document { get; set; }
        private StringBuilder PlainText { get; set; }

        public RichTextPropertyGetter(FlowDocument doc)
        {
            this.Document = doc;
        }

        #region PlainText
        public string GetPlainText(bool trimNewlines = true)
        {
            PlainText = new StringBuilder();
            string txt = string.Empty;

            try
            {
                ParseBlocks(this.Document.Blocks);
                txt = this.PlainText.ToString();
            }
            catch (Exception ex)
            {
                // The fallback loses the list prefixes, table tabs and link tokens built by the
                // walk.
                Logger.ExceptionOut(ex);

                TextRange tr = new TextRange(this.Document.ContentStart, this.Document.ContentEnd);
                txt = tr.Text;
            }
            
            // Only leading and trailing "\r" and "\n" are removed; spaces and tabs stay.
            if (trimNewlines)
            {
                txt = txt.Trim('\r', '\n');
            }
            
            return txt;
            
        }

        private void ParseBlocks(BlockCollection col)
        {
            foreach (Block block in col)
            {
                // UI containers hold no text and are skipped.
                if (block is BlockUIContainer)
                {
                    continue;
                }

                if (block is List)
                {
                    List list = block as List;
                    // Numbering starts at StartIndex, so StartIndex 3 gives "3.\t", "4.\t" and so
                    // on; every marker style other than Decimal prints a bullet.
                    int index = list.StartIndex;
                    foreach (ListItem item in list.ListItems)
                    {
                        PlainText.Append(string.Format("{0}\t", (list.MarkerStyle == System.Windows.TextMarkerStyle.Decimal ? index + "." : "•")));
                        index++;

                        ParseBlocks(item.Blocks);

                        // Items are separated by "\n" with none after the last, so the newline
                        // after the list comes only from the check below.
                        if (!item.Equals(list.ListItems.Last()))
                            AppendNewline();
                    }
                    if (!list.Equals(col.LastBlock))
                        AppendNewline();

                    continue;
                }

                if (block is Paragraph)
                {
                    Paragraph p = block as Paragraph;

                    ParseInlines(p.Inlines);

                    if (!p.Equals(col.LastBlock))
                        AppendNewline();

                    continue;
                }

                if (block is Section)
                {
                    Section p = block as Section;
                    ParseBlocks(p.Blocks);

                    if (!p.Equals(col.LastBlock))
                        AppendNewline();
                }

                // Each row ends with "\n", the last row included. Inside a row a cell with more
                // than one block is followed by a newline rather than a tab; the last cell gets
                // neither.
                if (block is Table)
                {
                    Table table = block as Table;

                    foreach (TableRowGroup rowGroup in table.RowGroups)
                    {
                        
                        foreach (TableRow row in rowGroup.Rows)
                        {
                            foreach (TableCell cell in row.Cells)
                            {
                                ParseBlocks(cell.Blocks);

                                if (!cell.Equals(row.Cells.Last()))
                                    if (cell.Blocks.Count > 1) // append newline if multiline
                                        AppendNewline();
                                    else
                                        PlainText.Append("\t");
                            }
                            AppendNewline();
                        }
                    }
                }
            }
        }

        private void ParseInlines(IEnumerable<Inline> col)
        {
            foreach (Inline inline in col)
            {
                if (inline is InlineUIContainer)
                {
                    continue;
                }

                if (inline is LineBreak)
                {
                    AppendNewline();
                    continue;
                }
                    
                if (inline is Run)
                {
                    Run r = inline as Run;
                    PlainText.Append(r.Text);
                    continue;
                }

                if (inline is Hyperlink)
                {
                    Hyperlink link = inline as Hyperlink;
                    string uri = link.GetHyperlinkUri();

                    // Only links whose URI contains "rfrsh=n" or "iospec=y" keep the URI in the
                    // output; other links contribute just their text. A null URI counts as
                    // neither.
                    bool issue = (uri?.Contains("rfrsh=n") ?? false) || (uri?.Contains("iospec=y") ?? false);
                    if (issue)
                        PlainText.Append(string.Format("<"));

                    ParseInlines(link.Inlines);

                    if (issue)
                        PlainText.Append(string.Format("|{0}>", HttpUtility.UrlPathEncode(uri)));
                    continue;
                }

                if (inline is Span)
                {
                    Span span = inline as Span;
                    ParseInlines(span.Inlines);
                    continue;
                }

                // Figure and Floater content is appended in place, with no separator before or
                // after.
                if (inline is AnchoredBlock)
                {
                    AnchoredBlock aB = inline as AnchoredBlock;
                    ParseBlocks(aB.Blocks);
                }
            }
        }

        private void AppendNewline()
        {
            this.PlainText.Append("\n");
        }
        #endregion
    }
}
