/*
 * Turns marked-up plain text into WPF content. GetFlowDocument builds a FlowDocument of paragraphs
 * and nested bullet or numbered lists, and GetTextBlock fills a TextBlock with inlines only. Text
 * is split into paragraphs at blank lines, and each line passes through HandleLine, which either
 * gathers it as paragraph text or acts on a dot command such as .list, .item, .end list or .U.
 * List state lives in a stack plus a pending flag, so a List is created only once its first item
 * shows whether it is numbered. All paragraph text goes through CreateInlines, which turns
 * <text|uri> tokens into hyperlinks and the rest into runs split at line breaks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Diagnostics;

namespace RenmeNia.Util.Document
{
    public class RawTextImporter
    {
        private readonly FlowDocument _doc = new FlowDocument();
        /// <summary>
        /// Open lists, innermost last; while any list is open, new blocks go into the last item of
        /// the innermost one.
        /// </summary>
        private readonly List<List> _listStack = new List<List>();
        /// <summary>
        /// Set only by GetTextBlock; the FlowDocument path never uses it.
        /// </summary>
        private TextBlock _txtBlock;
        private readonly FontFamily _fontFamily;
        private readonly double _fontSize;
        private readonly FontFamily _fixedFontFamily;
        private readonly double _fixedFontSize;
        /// <summary>
        /// Because _expr1 has a capturing group, Regex.Split keeps each whole &lt;text|uri&gt;
        /// token in its result; _expr2 then matches a single token to pull out the text (group 1)
        /// and the URI (group 2).
        /// </summary>
        private readonly Regex _expr1;
        private readonly Regex _expr2;
        /// <summary>
        /// True only on the GetTextBlock path, so only TextBlock hyperlinks get the click handler.
        /// </summary>
        private bool _createNavigateCallback;
        /// <summary>
        /// Set by .list and cleared when the List is actually created, because the marker style is
        /// only known at the first .item.
        /// </summary>
        private bool _startListPending;

        enum DotCommand
        {
            ListStart,
            ListEnd,
            ListItemStartN,
            ListItemStartB,
            ListItemEnd,
            UnformatedStart,
            UnformatedEnd,
            None
        }

        private RawTextImporter(FontFamily ff, double fontSize, FontFamily fixedFf = null, double fixedFs = 0)
        {
            _fontFamily = ff;
            _fontSize = fontSize;
            _fixedFontFamily = fixedFf;
            _fixedFontSize = fixedFs;
            _expr1 = new Regex("(<[^|]*\\|[^>]*>)");
            _expr2 = new Regex("<([^|]*)\\|([^>]*)>");
        }

        /// <summary>
        /// Skips the paragraph and list logic entirely: the whole string, dot command lines
        /// included, becomes inlines of a new TextBlock, and null is treated as an empty string.
        /// </summary>
        public static TextBlock GetTextBlock(string s)
        {
            RawTextImporter importer = new RawTextImporter(null, 0, null, 0);
            importer._txtBlock = new TextBlock();
            importer._createNavigateCallback = true;
            TextBlock txtBlock = importer._txtBlock;

            if (!string.IsNullOrEmpty(s))
                importer.CreateInlines(txtBlock.Inlines, s);
            else
                importer.CreateInlines(txtBlock.Inlines, "");
            return importer._txtBlock;
        }

        /// <summary>
        /// Returns the list of blocks, which is the last ListItem in the ListStack
        /// </summary>
        private BlockCollection ActiveBlocks
        {
            // If the innermost list has no item yet, as with a list that was created by a nested
            // .list or by .end list before any .item, an empty ListItem is added so the new block
            // still has a container.
            get
            {
                if (_listStack.Count > 0)
                {
                    ListItemCollection listItems = _listStack.Last().ListItems;
                    ListItem listItem;
                    if (listItems.Count == 0)
                    {
                        listItem = new ListItem();
                        listItems.Add(listItem);
                    }
                    else
                        listItem = listItems.Last();
                    return listItem.Blocks;
                }
                else
                    return _doc.Blocks;
            }
        }

        /// <summary>
        /// Checks if a FlowDocument can be created from string
        /// An invalid Xaml String can be also a valid Text
        /// </summary>
        public static bool IsValidText(string s)
        {
            try
            {
                // The text counts as valid only if building the document, saving it as XAML and
                // parsing that XAML back all succeed; any exception on the way yields false.
                FlowDocument flowDocument = GetFlowDocument(s, null, 10, null, 0);
                string xaml = XamlWriter.Save(flowDocument);
                FlowDocument loadedFlowDocument = (FlowDocument)XamlReader.Parse(xaml);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static FlowDocument GetFlowDocument(string s, FontFamily ff, double fontSize, FontFamily fixedFf = null, double fixedFs = 0)
        {
            RawTextImporter fd = new RawTextImporter(ff, fontSize, fixedFf, fixedFs);
            // For null or empty input the document gets a single empty paragraph.
            fd._doc.TextAlignment = System.Windows.TextAlignment.Left;

            // Cleanup
            if (!string.IsNullOrEmpty(s))
            {
                // Line endings are normalized, then each "\n\n" becomes one "\r" as a paragraph
                // break, and the remaining "\n" are line breaks inside a paragraph. Example:
                // "a\nb\n\nc" becomes "a\nb\rc", which gives the paragraphs "a\nb" and "c".
                string s1 = s.Replace("\r\n", "\n").Replace("\r", "").Replace("\n\n", "\r");
                string[] paraTokens = s1.Split('\r');
                foreach (string paraToken in paraTokens)
                {
                    string[] lineTokens = paraToken.Split('\n');
                    string currentText = null;
                    // currentText holds the lines gathered since the last dot command; HandleLine
                    // returns null right after a command and the grown text otherwise.
                    foreach (string lineToken in lineTokens)
                        currentText = fd.HandleLine(lineToken, currentText);
                    // Text after the paragraph's last command still needs its own paragraph.
                    if (currentText != null)
                        fd.CreateParagraph(currentText);
                }
            }
            else
                fd.CreateParagraph("");
            return fd._doc;
        }

        private DotCommand GetDotCommand(string s)
        {
            // These are prefix tests, so ".list" also matches any longer word that begins with it.
            // The numbered-item test must precede the plain ".item" test, or every item would get
            // a bullet. The unformatted markers must match the whole trimmed line.
            if (s.StartsWith(".list"))
                return DotCommand.ListStart;
            else if (s.StartsWith(".end list"))
                return DotCommand.ListEnd;
            else if (s.StartsWith(".item") && s.Contains("$(number)"))
                return DotCommand.ListItemStartN;
            else if (s.StartsWith(".item"))
                return DotCommand.ListItemStartB;
            else if (s.StartsWith(".end item"))
                return DotCommand.ListItemEnd;
            else if (s == ".U" || (s == ".u"))
                return DotCommand.UnformatedStart;
            else if (s == ".S" || (s == ".P") || (s == ".reset"))
                return DotCommand.UnformatedEnd;
            else
                return DotCommand.None;
        }

        /// <summary>
        /// Makes CreateParagraph use the fixed font; true from a .U or .u line until the next dot
        /// command of any kind.
        /// </summary>
        private bool IsUnformattedText { get; set; }

        /// <summary>
        /// Handles one line of the string and builds the FlowDocument following the dot commands.
        /// If the line contains no dot command it is appended to the unfinished text, which is returned.
        /// If the line contains a dot command the unfinished text becomes a paragraph and null is returned.
        /// </summary>
        /// <param name="text">original text</param>
        /// <param name="paraText">unfinished String that has to be included for the next line</param>
        private string HandleLine(string text, string paraText)
        {
            // Trailing whitespace is ignored only for detecting a command; text that is not a
            // command is kept as it came.
            DotCommand cmd = GetDotCommand(text.TrimEnd());

            // String contains no DotCommand --> Add to Paragraph
            if (cmd == DotCommand.None)
            {
                // Lines without a command are joined with "\n", which CreateRun later turns into
                // LineBreaks inside one paragraph.
                if (paraText != null)
                    return paraText + "\n" + text;
                else
                    return text;
            }

            // String contains DotCommand --> If there is any unfinished text create Paragraph and Inlines for this Text
            if (paraText != null)
                CreateParagraph(paraText);

            // Any (new) DotComand resets the unformattedtext state
            IsUnformattedText = false;

            // The flush and the reset above run before this switch, so text written before a
            // command keeps the formatting and list position that were in effect for it. .end
            // item, .S, .P and .reset need nothing beyond that.
            switch (cmd)
            {
                case DotCommand.ListStart:
                    StartList();
                    break;
                case DotCommand.ListEnd:
                    EndList();
                    break;
                case DotCommand.ListItemStartN:
                    StartListItem(true);
                    break;
                case DotCommand.ListItemStartB:
                    StartListItem(false);
                    break;
                case DotCommand.ListItemEnd:
                    break;
                case DotCommand.UnformatedStart:
                    IsUnformattedText = true;
                    break;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Adds a Paragraph
        /// </summary>
        private void CreateParagraph(string s)
        {
            Paragraph paragraph = new Paragraph();
            // Normal text takes the regular font; unformatted text takes the fixed one.
            if (!IsUnformattedText)
            {
                if (_fontFamily != null)
                    paragraph.FontFamily = _fontFamily;
                paragraph.FontSize = _fontSize;
            }
            else
            {
                if (_fixedFontFamily != null)
                    paragraph.FontFamily = _fixedFontFamily;
                // Without a fixed size (0 or less) the regular size is used, e.g. fontSize 12 with
                // fixedFs 0 gives 12.
                paragraph.FontSize = _fixedFontSize > 0 ? _fixedFontSize : _fontSize;
            }
            // ActiveBlocks decides whether the paragraph lands in the document or in the current
            // list item.
            ActiveBlocks.Add(paragraph);
            CreateInlines(paragraph.Inlines, s);
        }

        /// <summary>
        /// Adds a ListItem to the current List or creates a List if there is no
        /// </summary>
        private void StartListItem(bool isNumbered)
        {
            // The first item of a pending list decides its marker: numbered gives Decimal,
            // otherwise Disc.
            if (_startListPending)
                StartList(isNumbered);
            // With no open list, an item line creates nothing, and the following text goes to the
            // enclosing container.
            if (_listStack.Count > 0)
            {
                ListItemCollection listItems = _listStack.Last().ListItems;
                ListItem listItem = new ListItem();
                listItems.Add(listItem);
            }
        }

        /// <summary>
        /// Sets the StartListPending flag to create a List when the first
        /// Item occurs
        /// </summary>
        private void StartList()
        {
            // A second .list while the first is still pending creates the first as a bullet list,
            // so the new one nests inside it.
            if (_startListPending)
                StartList(false);
            _startListPending = true;
        }

        /// <summary>
        /// Creates a List and adds it to the List Stack
        /// </summary>
        private void StartList(bool isNumbered)
        {
            List list = new List();
            if (isNumbered)
                list.MarkerStyle = TextMarkerStyle.Decimal;
            else
                list.MarkerStyle = TextMarkerStyle.Disc;
            if (_fontFamily != null)
                list.FontFamily = _fontFamily;
            list.FontSize = _fontSize;
            // Added to the current container before being pushed, so it nests inside the previous
            // list's last item.
            ActiveBlocks.Add(list);
            _listStack.Add(list);
            _startListPending = false;
        }

        /// <summary>
        /// Removes a list from the List Stack
        /// </summary>
        private void EndList()
        {
            // A list ended before any item is still created as an empty bullet list and then
            // closed.
            if (_startListPending)
                StartList(false);
            // Surplus .end list lines are ignored once the stack is empty.
            if (_listStack.Count > 0)
                _listStack.RemoveAt(_listStack.Count - 1);
        }

        /// <summary>
        /// Creates Hyperlinks or normal Runs/Inlines from a string
        /// The string must have the format <linktext|http://host.example>
        /// </summary>
        private void CreateInlines(InlineCollection inlines, string s)
        {
            string[] strings = _expr1.Split(s);
            foreach (string ss in strings)
            {
                if (_expr1.IsMatch(ss))
                {
                    try
                    {
                        Match m = _expr2.Match(ss);
                        string text = m.Groups[1].ToString();
                        string uri = m.Groups[2].ToString();

                        // Empty text or URI, or a URI failing the absolute-URI check, throws into
                        // the catch below, so the token stays in the output as literal text.
                        if (string.IsNullOrEmpty(text)
                            || string.IsNullOrEmpty(uri))
                            throw new Exception("invalid link");

                        if (!ExtUri.IsWellFormedUriString(uri, UriKind.Absolute))
                            throw new Exception("invalid link");

                        Hyperlink link = new Hyperlink(new Run(text));
                        link.SetHyperlinkUri(uri);
                        // Creates Tooltip and Foreground-Color
                        link.UpdateAttributes(false);
                        inlines.Add(link);

                        if (_createNavigateCallback)
                            link.PreviewMouseLeftButtonDown += HyperlinkClicked;

                    }
                    catch
                    {
                        CreateRun(inlines, ss);
                    }
                }
                else
                    CreateRun(inlines, ss);
            }
        }

        /// <summary>
        /// Extracts the URI of a Hyperlink to open it
        /// </summary>
        private void HyperlinkClicked(object sender, RoutedEventArgs e)
        {
            bool isInLiterature = false;
            Hyperlink link = sender as Hyperlink;
            if (link == null) return;

            // A link whose parent element sits in a HeaderedContentControl opens on a plain click;
            // anywhere else a Ctrl key must be held down.
            if (link.Parent is FrameworkElement element)
                if (element.Parent is HeaderedContentControl)
                    isInLiterature = true;

            if (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl) && !isInLiterature)
                return;

            // The URI is wrapped in quotes and given to the shell to open.
            if (link.NavigateUri != null)
                Process.Start(new ProcessStartInfo
                {
                    FileName = "\"" + link.NavigateUri.OriginalString + "\"",
                    UseShellExecute = true,
                });
        }

        /// <summary>
        /// Creates a Run
        /// </summary>
        private void CreateRun(InlineCollection inlines, string s)
        {
            // Each "\n" becomes a LineBreak between Runs: "a\nb" gives Run "a", LineBreak, Run
            // "b". Empty pieces from the split still add an empty Run.
            if (s != null)
            {
                string[] lines = s.Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    Run run = new Run(lines[i]);
                    inlines.Add(run);
                    if (i < lines.Length - 1)
                        inlines.Add(new LineBreak());
                }
            }
            else
                inlines.Add(new Run(""));
        }
    }
}
