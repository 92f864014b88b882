/*
 * Builds a FlowDocument from BBcTag objects passed one at a time to AddTag. Text, url and email
 * tags are handled here. Each other tag is offered in turn to the character format, inline owner,
 * table and list handlers; the first that returns true ends the search, and a tag none accepts is
 * ignored. AddBlock places blocks in the current ParaOwner, and the list and table handlers steer
 * this by setting ParaOwner. After all tags are added, RemoveNewlines trims the end of each
 * paragraph's last run.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenmeNia.Util.Document.BBCodeImport
{
    internal class BBcDataHandler
    {
        internal FlowDocument Document { get; }

        internal DependencyObject ParaOwner { get; set; }  // ListItem, TableCell or FlowDocument

        internal BBcInlineOwner InlineOwner { get; }

        internal BBcCharFormatHandler CharFormatHandler { get; }

        internal BBcTableHandler TableHandler { get; }

        internal BBcListHandler ListHandler { get; }

        /// <summary>
        /// The document's font family and size are the defaults that runs and lists inherit when
        /// CharFormatHandler sets no font. The table and list handlers receive this instance so
        /// they can call AddBlock and change ParaOwner.
        /// </summary>
        internal BBcDataHandler(FontFamily ff, double fs)
        {
            Document = new FlowDocument();
            Document.TextAlignment = TextAlignment.Left;
            Document.FontFamily = ff;
            Document.FontSize = fs;

            CharFormatHandler = new BBcCharFormatHandler();
            InlineOwner = new BBcInlineOwner();
            TableHandler = new BBcTableHandler(this);
            ListHandler = new BBcListHandler(this);
        }

        internal void AddTag(BBcTag tag)
        {
            // data storage
            switch (tag.Keyword)
            {
                case "text":
                    CreateRun(tag.Value);
                    return;
                case "url":
                    CreateUrl(tag.Value);
                    return;
                case "email":
                    // Email addresses become ordinary links by adding the mailto: prefix, and they
                    // are closed by EndUrl just as url links are.
                    CreateUrl("mailto:" + tag.Value);
                    return;
                case "/url":
                case "/email":
                    EndUrl();
                    return;
            }
            if (CharFormatHandler.ApplyTag(tag)) return;
            if (InlineOwner.ApplyTag(tag)) return;
            if (TableHandler.ApplyTag(tag)) return;
            if (ListHandler.ApplyTag(tag, CharFormatHandler.CurrentFontFamily, CharFormatHandler.CurrentFontSize)) return;
        }

        internal void AddBlock(Block blk)
        {
            // Any other ParaOwner, including null, sends the block to the top level of the
            // document.
            if (ParaOwner is ListItem ownerAsItem)
                ownerAsItem.Blocks.Add(blk);
            else if (ParaOwner is TableCell ownerAsCell)
                ownerAsCell.Blocks.Add(blk);
            else
                Document.Blocks.Add(blk);
        }

        private void CreateParagraph()
        {
            Paragraph par = InlineOwner.CreateParagraph();
            AddBlock(par);
        }

        private void CreateRun(string s)
        {
            // Between list tags but outside an item, text made only of newlines, such as the line
            // breaks between "[li]" tags, is dropped.
            if (ListHandler.IsInList && !ListHandler.IsInListItem && s.ContainsOnlyNewlines())
                return;

            // When no paragraph exists yet or it is still empty, up to 100 leading newlines are
            // removed so the paragraph does not open with blank lines.
            if (InlineOwner.IsNullOrEmpty)
                s = s.RemoveLeadingNewlines(100);

            if (string.IsNullOrEmpty(s)) 
                return;

            bool wasNull = false;
            // When a closing alignment tag has left the alignment null, real text forces a fresh
            // left-aligned paragraph. For example, after "[center]a[/center]", the text "b" starts
            // a new paragraph instead of joining the centred one.
            if (s != "\n" && !InlineOwner._paraAlignment.HasValue)
            {
                InlineOwner._paraAlignment = TextAlignment.Left;
                wasNull = true;
            }
            if (InlineOwner.IsNull | wasNull)
                CreateParagraph();

            // Text at the start of a paragraph or link loses its leading newlines. Once inlines
            // exist, the text is kept as it is.
            Run r = new Run(InlineOwner.IsInline ? s : s.TrimStart('\n'));
            CharFormatHandler.SetRunProperties(r);
            InlineOwner.AddInline(r);
        }

        private void CreateUrl(string adr)
        {
            // The Hyperlink goes into the current target. A new Span inside it then becomes the
            // target, so the runs that follow land in the link until EndUrl clears the span.
            if (InlineOwner.IsNull)
                CreateParagraph();
            Hyperlink hl = new Hyperlink();
            hl.SetHyperlinkUri(adr);
            hl.UpdateAttributes(false);
            InlineOwner.AddInline(hl);

            Span sp = InlineOwner.CreateSpan();
            hl.Inlines.Add(sp);
        }

        private void EndUrl()
        {
            InlineOwner.ResetSpan();
        }

        internal void RemoveNewlines()
        {
            List<Run> lastRuns = new List<Run>();
            // The callback records each paragraph whose last inline is a Run. Those runs are
            // trimmed after the walk, and TrimEnd removes all trailing whitespace, not only
            // newlines.
            DocumentParser.Parse(Document, RemoveNewlinesParsingCb, lastRuns);
            foreach (Run r in lastRuns)
                r.Text = r.Text.TrimEnd();
        }

        private void RemoveNewlinesParsingCb(TextElement el, object data)
        {
            List<Run> lastRuns = (List<Run>)data;
            if (el is Paragraph p && p.Inlines.LastInline is Run r)
                lastRuns.Add(r);
        }
    }

    internal static class BBcExtensions
    {
        /// <summary>
        /// Counts leading '\n' characters up to maxCnt and cuts them off: "\n\n\nab" with maxCnt 2
        /// gives "\nab". A '\r' stops the count, and maxCnt 0 returns the string unchanged.
        /// </summary>
        internal static string RemoveLeadingNewlines(this string s, int maxCnt)
        {
            if (maxCnt == 0)
                return s;

            int cnt = 0;
            foreach (char ch in s)
            {
                if (ch != '\n') 
                    break;
                cnt++;
                if (cnt == maxCnt)
                    break;
            }
            return cnt > 0 ? s.Substring(cnt) : s;
        }

        /// <summary>
        /// An empty string counts as newline-only and returns true.
        /// </summary>
        internal static bool ContainsOnlyNewlines(this string s)
        {
            foreach (char ch in s)
            {
                if (ch != '\n') return false;
            }
            return true;
        }
    }
}
