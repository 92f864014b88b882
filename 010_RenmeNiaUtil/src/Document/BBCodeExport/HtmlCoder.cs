/*
 * Renders the same MarkupCoder callbacks as HTML. A paragraph opens a <p> whose inline style holds
 * font size, a font-family stack, alignment, margin and indent. It also records the paragraph's
 * size and family, so HandleRun adds a <span> style only where a run differs. Hyperlink begin and
 * end calls set and clear two flags that runs inside the link turn into <s> and <u>. Text, href,
 * width and style values pass through WebUtility.HtmlEncode; image Tag strings are appended as is.
 */
using RenmeNia.Util.Document.BBCodeImport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenmeNia.Util.Document.BBCodeExport
{
    class HtmlCoder : MarkupCoder
    {
        /// <summary>
        /// When true, paragraphs get a light blue background and empty paragraphs a yellow one.
        /// </summary>
        internal bool IsDebug { get; set; }
        /// <summary>
        /// Size and family of the paragraph most recently opened; HandleRun compares each run with
        /// them to leave out values the &lt;p&gt; style already sets.
        /// </summary>
        private int _paragraphFontSize;
        private string _paragraphFontFamily;
        private bool IsHyperlinkUnderline;
        private bool IsHyperlinkStrikeThrough;

        private const string SansSerifFallback = "Arial, Helvetica, Sans-Serif";
        private const string SerifFallback = "Times New Roman, Times, Serif";
        private const string MonospaceFallback = "Courier New, Courier, Monospace";

        /// <summary>
        /// Maps a family name, matched exactly and case-sensitively, to the generic stack written
        /// after it; unlisted names get the sans-serif stack.
        /// </summary>
        private static readonly Dictionary<string, string> FontFamilyMapping = new Dictionary<string, string>
        {
            { "Consolas", MonospaceFallback },
            { "Courier New", MonospaceFallback },
            { "Lucida Console", MonospaceFallback },

            { "Arial", SansSerifFallback },
            { "Trebuchet MS", SansSerifFallback },
            { "Calibri", SansSerifFallback },
            { "Verdana", SansSerifFallback },
            { "Tahoma", SansSerifFallback },
            { "Segoe UI", SansSerifFallback },

            { "Times New Roman", SerifFallback },
            { "Georgia", SerifFallback },
            { "Cambria", SerifFallback },
            { "Garamond", SerifFallback },
        };

        internal HtmlCoder(StringBuilder sb)
            : base(sb)
        {
        }

        private string GetTag(string tagText, bool isBegin)
        {
            // GetTag("li", false) gives "</li>".
            return string.Format("<{0}{1}>", isBegin ? "" : "/", tagText);
        }

        private int ToInt(double d)
        {
            // Math.Round rounds halves to even here: 12.5 gives 12, 13.5 gives 14.
            return Convert.ToInt32(Math.Round(d));
        }

        internal override void HandleParagraph(Paragraph p, bool isBegin)
        {
            if (isBegin)
            {
                // center, right and justify are also CSS text-align values, so the BBKey names are
                // reused; left adds no text-align.
                string textAlignTag = p.TextAlignment == System.Windows.TextAlignment.Center ? BBKey.OpenCenter
                            : p.TextAlignment == System.Windows.TextAlignment.Right ? BBKey.OpenRight
                            : p.TextAlignment == System.Windows.TextAlignment.Justify ? BBKey.OpenJustify
                            : null;

                this._paragraphFontSize = ToInt(p.FontSize);
                this._paragraphFontFamily = p.FontFamily.Source;

                // font-size and font-family are always added, so the style attribute is always
                // written. A 16-unit Segoe UI centered paragraph gives font-size:
                // 16px;font-family: Segoe UI, Arial, Helvetica, Sans-Serif;text-align: center;.
                // Appending null adds nothing.
                string style = string.Format("font-size: {0}px;", this._paragraphFontSize);
                style += GetFontFamilyStyle(this._paragraphFontFamily);
                style += (IsDebug) ? "background-color: lightblue; " : null;
                style += (textAlignTag != null) ? "text-align: " + textAlignTag + ";" : null;
                // Margin and indent are written as rounded numbers with no unit, such as
                // margin-left: 20;.
                style += IsPositive(p.Margin.Left) ? string.Format("margin-left: {0};", ToInt(p.Margin.Left)) : null;
                style += IsPositive(p.TextIndent) ? string.Format("text-indent: {0};", ToInt(p.TextIndent)) : null;

                string textAlignTagWithAttr = null;
                if (!string.IsNullOrEmpty(style))
                {
                    textAlignTagWithAttr = "style=\"" + WebUtility.HtmlEncode(style) + "\"; ";
                }
                _sb.Append("<p " + textAlignTagWithAttr + ">");
            }
            else
            {
                _sb.Append(GetTag("p", false));
            }
        }

        /// <summary>
        /// True for any value that is neither NaN nor zero, negative values included.
        /// </summary>
        private bool IsPositive(double d)
        {
            return !double.IsNaN(d) && d != 0;
        }

        /// <summary>
        /// Html has no standard way of implementing an empty paragraph.
        /// </summary>
        internal override void HandleEmptyParagraph()
        {
            // Writes a paragraph holding only a non-breaking space, so the empty line still takes
            // up height.
            if (IsDebug)
                _sb.Append("<p style=\"background-color: yellow;\">&nbsp</p>");
            else
                _sb.Append("<p>&nbsp</p>");
        }

        internal override void HandleList(List l, bool isBegin)
        {
            bool isNumbered = l.MarkerStyle == System.Windows.TextMarkerStyle.Decimal;
            _sb.Append(GetTag(isNumbered ? "ol" : "ul", isBegin));
        }

        internal override void HandleListItem(ListItem li, bool isBegin)
        {
            _sb.Append(GetTag("li", isBegin));
        }

        internal override void HandleTable(bool isBegin)
        {
            // Border and padding are fixed here, not read from the document's table.
            _sb.Append(isBegin ? "<table border=\"1 solid black\" cellpadding=\"8\">" : "</table>");
        }

        internal override void HandleTableRow(bool isHeader, bool isBegin)
        {
            // Header rows get a light gray background; every row aligns its cells to the top.
            _sb.Append(!isBegin ? "</tr>" : (isHeader ? "<tr valign=\"top\" bgcolor=\"#d3d3d3\">" : "<tr valign=\"top\">"));
        }

        internal override void HandleTableCell(TableCell tc, string width, bool isBegin)
        {
            _sb.Append(!isBegin ? "</td>" : (width != null ? "<td width=\"" + WebUtility.HtmlEncode(width) + "\">" : "<td>"));
        }

        /// <summary>
        /// Like the BBCode version, but the begin call returns the href it wrote into &lt;a&gt;,
        /// and for an absolute inno: URI it returns null without writing &lt;a&gt;. The end call
        /// writes &lt;/a&gt; only for a non-null uuid.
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
                            // We do not have the context for whether this Uri refers to a file or non-file item
                            // To utilize the cache, we would need to retrieve the XmlNode for this Uri, which is too expensive.
                            // Consequently, we will use the generic convert, which will convert inno: links to hyperlinks to the
                            // Download.aspx page.
                            return null;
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

                _sb.Append("<a href=\"" + WebUtility.HtmlEncode(navigateUri) + "\">");
                return navigateUri;
            }
            else
            {
                IsHyperlinkUnderline = false;
                IsHyperlinkStrikeThrough = false;
                if (uuid != null)
                {
                    _sb.Append("</a>");
                }
                return null;
            }
        }

        internal override void HandleLineBreak(bool isLastInline)
        {
            // A <br> at the end of a block shows no new line in browsers, so the last break gets a
            // non-breaking space after it.
            _sb.Append(isLastInline ? "<br>&nbsp;" : "<br>");
        }

        internal override void HandleImage(System.Windows.Controls.Image img)
        {
            string s = img.Tag as string;
            if (s != null)
            {
                _sb.Append(s);
            }
        }

        internal override void HandleText(string text)
        {
            // Plain text is encoded, so < and & appear literally.
            _sb.Append(WebUtility.HtmlEncode(text));
        }

        internal override void HandleRun(Run r, string text)
        {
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

            // Encoding happens before wrapping, so only the text is escaped and the tags added
            // below stay markup.
            text = WebUtility.HtmlEncode(text);

            int fontSize = ToInt(r.FontSize);
            string fontFamily = r.FontFamily.Source;

            string style = string.Empty;
            // Compared after rounding: a 16.4 run in a 16 paragraph gets no font-size.
            style += (fontSize != this._paragraphFontSize) ? string.Format("font-size: {0}px;", ToInt(r.FontSize)) : null;
            style += (fontFamily != this._paragraphFontFamily) ? GetFontFamilyStyle(fontFamily) : null;
            // Black and non-solid brushes add nothing; red gives color: rgb(255, 0, 0); .
            style += GetColorStyle(r.Foreground as System.Windows.Media.SolidColorBrush, "color");
            style += GetColorStyle(r.Background as System.Windows.Media.SolidColorBrush, "background-color");
            if (!string.IsNullOrEmpty(style))
            {
                text = "<span style=\"" + WebUtility.HtmlEncode(style) + "\">" + text + "</span>";
            }

            // Each wrap encloses the previous one, so the span is innermost and <u> outermost:
            // <u><s><i><b><span ...>x</span></b></i></s></u>.
            if (isB)
            {
                text = "<b>" + text + "</b>";
            }
            if (isI)
            {
                text = "<i>" + text + "</i>";
            }
            if (isS)
            {
                text = "<s>" + text + "</s>";
            }
            if (isU)
            {
                text = "<u>" + text + "</u>";
            }
            _sb.Append(text);
        }

        /// <summary>
        /// The requested name comes first, then its generic stack: Georgia gives font-family:
        /// Georgia, Times New Roman, Times, Serif;.
        /// </summary>
        private string GetFontFamilyStyle(string fontFamily)
        {
            string fallback = SansSerifFallback;
            string mapping;
            if ((fontFamily != null) && FontFamilyMapping.TryGetValue(fontFamily, out mapping))
            {
                fallback = mapping;
            }
            string fontFamilyStack = string.Format("{0}, {1}", fontFamily, fallback);
            return "font-family: " + fontFamilyStack + ";";
        }

        /// <summary>
        /// Returns null for a null brush or pure black, ignoring alpha; callers append null as
        /// nothing.
        /// </summary>
        private string GetColorStyle(System.Windows.Media.SolidColorBrush brush, string attrName)
        {
            if (brush == null)
            {
                return null;
            }
            System.Windows.Media.Color c = brush.Color;
            if (c.R == 0 && c.G == 0 && c.B == 0)
            {
                return null;
            }
            return string.Format("{0}: rgb({1}, {2}, {3}); ", attrName, c.R, c.G, c.B);
        }

        internal override bool IgnoreTrailingNewlines()
        {
            return false;
        }
    }
}
