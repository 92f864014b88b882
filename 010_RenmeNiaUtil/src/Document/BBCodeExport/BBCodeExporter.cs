/*
 * Converts a WPF FlowDocument into BBCode text. BBCodeExporter gets or builds the document through
 * its MarkupExporter base, and GetBBCode hands its blocks and a fresh BBCoder to ParseBlocks,
 * which drives the coder's Handle methods. BBCoder appends bracket tags named by BBKey to one
 * shared StringBuilder. Its state carries from call to call: a hyperlink's begin call sets two
 * decoration flags that runs inside the link inherit, and the paragraph call stores an alignment
 * tag that line breaks reuse.
 */
using RenmeNia.Util.Document.BBCodeImport;
using RenmeNia.Util.FrameworkWrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Documents;

namespace RenmeNia.Util.Document.BBCodeExport
{
    public class BBCodeExporter : MarkupExporter
    {
        /// <summary>
        /// Stores mdl in the static FrameworkAccess.InoModel before the exporter is built, so the
        /// model is process-wide and stays set after this call returns.
        /// </summary>
        public static string Convert(RenmeNia.API.srv.Model mdl, string s, string ffName, string fsize72)
        {
            RenmeNia.Util.FrameworkWrapper.FrameworkAccess.InoModel = mdl;
            BBCodeExporter e = new BBCodeExporter(s, ffName, fsize72);
            return e.GetBBCode();
        }

        /// <summary>
        /// Each call uses a new StringBuilder and BBCoder, so output never carries over between
        /// calls.
        /// </summary>
        public string GetBBCode()
        {
            StringBuilder sb = new StringBuilder();
            BBCoder c = new BBCoder(sb);
            ParseBlocks(c, _doc.Blocks);
            return sb.ToString();
        }

        public BBCodeExporter(FlowDocument doc)
            : base(doc)
        {
        }

        public BBCodeExporter(string s, string ffName, string fsize72)
            : base(s, ffName, fsize72)
        {
        }

    }

    class BBCoder : MarkupCoder
    {
        /// <summary>
        /// Alignment tag of the current paragraph, or null for left alignment; HandleLineBreak
        /// reuses it.
        /// </summary>
        string _textAlignTag;
        /// <summary>
        /// Set by a hyperlink whose own decorations include an underline; HandleRun starts from it,
        /// so runs in the link get [u] without their own underline.
        /// </summary>
        private bool IsHyperlinkUnderline;
        /// <summary>
        /// Same for strikethrough, giving [s].
        /// </summary>
        private bool IsHyperlinkStrikeThrough;

        internal BBCoder(StringBuilder sb)
            : base(sb)
        {
        }

        private string GetTag(string tagText, bool isBegin)
        {
            return string.Format("[{0}{1}]", isBegin ? "" : "/", tagText);
        }

        internal override void HandleParagraph(Paragraph p, bool isBegin)
        {
            // Recomputed on both the begin and the end call, so the closing tag matches the
            // opening one; Left and any other alignment give null and write no tag.
            _textAlignTag = p.TextAlignment == System.Windows.TextAlignment.Center ? BBKey.OpenCenter
                        : p.TextAlignment == System.Windows.TextAlignment.Right ? BBKey.OpenRight
                        : p.TextAlignment == System.Windows.TextAlignment.Justify ? BBKey.OpenJustify
                        : null;

            if (isBegin)
            {
                if (_textAlignTag != null)
                {
                    _sb.Append("[" + _textAlignTag + "]");
                }
            }
            else
            {
                if (_textAlignTag != null)
                {
                    _sb.Append("[/" + _textAlignTag + "]");
                }
                _sb.Append(GetTrailingNewlines(p));
            }
        }

        /// <summary>
        /// BBCode has no standard way of implementing an empty paragraph.
        /// </summary>
        internal override void HandleEmptyParagraph()
        {
        }

        internal override void HandleList(List l, bool isBegin)
        {
            // Only Decimal markers give [ol]; every other marker style gives [ul].
            bool isNumbered = l.MarkerStyle == System.Windows.TextMarkerStyle.Decimal;
            _sb.Append(GetTag(isNumbered ? BBKey.OpenNumberedList : BBKey.OpenBulletList, isBegin));
        }

        internal override void HandleListItem(ListItem li, bool isBegin)
        {
            _sb.Append(GetTag(BBKey.OpenListItem, isBegin));
        }

        internal override void HandleTable(bool isBegin)
        {
            _sb.Append(GetTag(BBKey.OpenTable, isBegin));
        }

        internal override void HandleTableRow(bool isHeader, bool isBegin)
        {
            _sb.Append(GetTag(BBKey.OpenRow, isBegin));
        }

        internal override void HandleTableCell(TableCell tc, string width, bool isBegin)
        {
            _sb.Append(GetTag(BBKey.OpenCell, isBegin));
        }

        /// <summary>
        /// On begin, merges the link's decorations into the flags and writes [url=...] and returns
        /// null. For an absolute inno: URI it instead returns the Uuid from InnoUrl and writes no
        /// opening tag. The end call writes [/url] only for a null uuid.
        /// </summary>
        internal override string HandleHyperlink(Hyperlink hl, bool isBegin, string uuid)
        {
            if (isBegin)
            {
                var hotdecors = hl.TextDecorations;
                if (hotdecors != null)
                {
                    foreach (System.Windows.TextDecoration td in hotdecors)
                    {
                        if (td.Location == System.Windows.TextDecorationLocation.Underline)
                        {
                            IsHyperlinkUnderline = true;
                        }
                        if (td.Location == System.Windows.TextDecorationLocation.Strikethrough)
                        {
                            IsHyperlinkStrikeThrough = true;
                        }
                    }
                }

                string navigateUri = HyperlinkExtensions.GetHyperlinkUri(hl);

                if (hl.NavigateUri != null && hl.NavigateUri.IsAbsoluteUri)
                {
                    if (hl.NavigateUri.Scheme.Equals("inno"))
                    {
                        try
                        {
                            IsHyperlinkUnderline = false;
                            // If InnoUrl throws, the empty catch falls through and the link is
                            // written as [url=...], with its underline flag already cleared.
                            return new RenmeNia.Util.Url.InnoUrl(hl.NavigateUri, false).Uuid;
                        }
                        catch
                        {
                        }
                    }

                    //prefix file paths with file:///
                    if (hl.NavigateUri.Scheme.Equals("file"))
                    {
                        try
                        {
                            navigateUri = hl.NavigateUri.ToString();
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            navigateUri = hl.NavigateUri.AbsoluteUri;
                        }
                        if (!navigateUri.StartsWith("file:///"))
                        {
                            navigateUri = navigateUri.Replace("file://", "file://///");
                        }
                        navigateUri = navigateUri.Replace(" ", "%20");
                    }
                }

                _sb.Append(string.Format("[{0}={1}]", BBKey.OpenUrl, navigateUri));
            }
            else
            {
                // The flags are cleared even when no closing tag is written, so runs after the
                // link lose the inherited decorations.
                IsHyperlinkUnderline = false;
                IsHyperlinkStrikeThrough = false;
                if (uuid == null)
                {
                    _sb.Append("[" + BBKey.CloseUrl + "]");
                }
            }
            return null;
        }

        /// <summary>
        /// Closing and reopening the alignment around the newline gives each line its own tag pair:
        /// a centered paragraph a, break, b yields [center]a[/center]\n[center]b[/center].
        /// </summary>
        internal override void HandleLineBreak(bool isLastInline)
        {
            if (_textAlignTag != null)
            {
                _sb.Append("[/" + _textAlignTag + "]");
            }
            _sb.Append("\n");
            if (_textAlignTag != null)
            {
                _sb.Append("[" + _textAlignTag + "]");
            }
        }

        internal override void HandleImage(System.Windows.Controls.Image img)
        {
            // An image adds only the string in its Tag, appended as is; an image with no string
            // Tag adds nothing.
            string s = img.Tag as string;
            if (s != null)
            {
                _sb.Append(s);
            }
        }

        internal override void HandleText(string text)
        {
            _sb.Append(text);
        }

        internal override void HandleRun(Run r, string text)
        {
            // Any weight at or above Bold, such as ExtraBold, counts as bold; Oblique is written
            // as italic.
            bool isB = r.FontWeight >= System.Windows.FontWeights.Bold;
            bool isI = r.FontStyle == System.Windows.FontStyles.Italic || r.FontStyle == System.Windows.FontStyles.Oblique;
            bool isS = IsHyperlinkStrikeThrough;
            bool isU = IsHyperlinkUnderline;

            var hotdecors = r.TextDecorations;
            if (hotdecors != null)
            {
                foreach (System.Windows.TextDecoration td in hotdecors)
                {
                    if (td.Location == System.Windows.TextDecorationLocation.Underline)
                    {
                        isU = true;
                    }
                    if (td.Location == System.Windows.TextDecorationLocation.Strikethrough)
                    {
                        isS = true;
                    }
                }
            }

            System.Windows.Media.Brush foreground = r.Foreground;
            string color = null;
            var solidColorb = foreground as System.Windows.Media.SolidColorBrush;
            if (solidColorb != null)
            {
                var c = solidColorb.Color;
                // Pure black counts as the default and gets no tag, and alpha is ignored;
                // non-solid brushes give no color. Red 255, green 0, blue 128 gives #ff0080.
                if (c.R != 0 || c.G != 0 || c.B != 0)
                {
                    color = string.Format("#{0:x2}{1:x2}{2:x2}", c.R, c.G, c.B);
                }
            }

            // Each wrap encloses the previous one, so bold is innermost and color outermost:
            // [color=#ff0000][u][s][i][b]x[/b][/i][/s][/u][/color].
            if (isB)
            {
                text = string.Format("[{0}]{1}[/{0}]", BBKey.OpenBold, text);
            }
            if (isI)
            {
                text = string.Format("[{0}]{1}[/{0}]", BBKey.OpenItalics, text);
            }
            if (isS)
            {
                text = string.Format("[{0}]{1}[/{0}]", BBKey.OpenStrikeThrough, text);
            }
            if (isU)
            {
                text = string.Format("[{0}]{1}[/{0}]", BBKey.OpenUnderline, text);
            }
            if (color != null)
            {
                text = string.Format("[{1}={2}]{0}[/{1}]", text, BBKey.OpenFgColor, color);
            }
            _sb.Append(text);
        }

        internal override bool IgnoreTrailingNewlines()
        {
            return true;
        }

        /// <summary>
        /// Chosen by the parent: a top-level paragraph gets \n\n. In a list item, a paragraph
        /// followed by any block, nested List included, gets \n and the last gets nothing. In a
        /// table cell, non-last paragraphs get \n\n and the last gets nothing. Any other parent
        /// gets nothing.
        /// </summary>
        private string GetTrailingNewlines(Paragraph p)
        {
            if (p.Parent is FlowDocument)
            {
                return "\n\n";
            }
            ListItem parentListItem = p.Parent as ListItem;
            if (parentListItem != null)
            {
                var blocks = parentListItem.Blocks.ToList<Block>();
                int myIndex = blocks.IndexOf(p);
                if ((myIndex < (blocks.Count - 1)) && (blocks[myIndex + 1] is List))
                {
                    return "\n";
                }
            }
            ListItem liParent = p.Parent as ListItem;
            if (liParent != null)
            {
                if (!p.Equals(liParent.Blocks.Last<Block>()))
                {
                    return "\n";
                }
                else
                {
                    return "";
                }
            }
            TableCell tcParent = p.Parent as TableCell;
            if (tcParent != null)
            {
                if (!p.Equals(tcParent.Blocks.Last<Block>()))
                {
                    return "\n\n";
                }
                else
                {
                    return "";
                }
            }
            return "";
        }


    }
}
