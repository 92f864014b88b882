/*
 * Provides the query editor for the advanced find dialog: a plain-text box that parses its FSQL
 * text with FSQLShell to offer completion entries, to run the search and to colorize. Keystrokes
 * go first to the completion popup. After that, a doubled angle bracket becomes a guillemet, or a
 * delayed colorize is scheduled. Paste, SetText and inserted completions colorize at once. GetList
 * parses only the text up to the caret, while GetSearchResult parses the whole text and either
 * returns found elements or moves the caret to the parser's error offset.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Threading;

using RenmeNia.ApplicationFramework.Find;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Nls;
using RenmeNia.Util.Public;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls.Intellisense;
using RenmeNia.Windows.Controls.RichText;

using RenmeNia.Dialog.Public.FindAdvanced.InoGrammar;
using RenmeNia.Dialog.Public.FindAdvanced.Util;
using RenmeNia.Windows.StandardDialog;
using RenmeNia.Util;
using RenmeNia.Util.Extensions;
using RenmeNia.API.icw2elem;
using RenmeNia.Windows.Controls;
using RenmeNia.Dialog.Public.Find;
using RenmeNia.API;
using RenmeNia.API.icw2meta;
using static RenmeNia.ApplicationFramework.Find.Finder;

namespace RenmeNia.Dialog.Public.FindAdvanced {
    /// <summary>
    /// Implements IIntellisenseInfo, which gives the completion control this box's separators,
    /// whitespace characters and a callback for after an insert; the control asks GetList for the
    /// entries.
    /// </summary>
    public class FindAdvancedTextBox : PlainTextBox, IIntellisenseInfo {
        private const string TOPLEVEL_KEYWORD_ICON = "dcso_key_blue.bmp";
        private const string SECTION_KEYWORD_ICON = "dcso_key_green.bmp";
        private const string EXPRESSION_KEYWORD_ICON = "dcso_key.bmp";
        /// <summary>
        /// Holds the pending delayed colorize. The field is static, so every instance shares it,
        /// and any Colorize call on any instance stops and discards it before starting again.
        /// </summary>
        private static DispatcherTimer _colorizeTimer;

        /// <summary>
        /// '.' is reported as a separator, and the whitespace list below marks word boundaries,
        /// through the interface properties further down.
        /// </summary>
        private static readonly List<char> SEPARATORS = new List<char> { '.' };
        private static readonly List<char> WHITE_SPACES = new List<char> { ' ', '\t', '\n', '\r'};

        /// <summary>
        /// Checkbox auf verwendete Items einschränken
        /// </summary>
        public CheckBox UsedItemsOnlyCheckBox { get; set;}

        /// <summary>
        /// A key that the completion popup consumes ends here. '&lt;' and '&gt;' may fold a doubled
        /// bracket into a guillemet and do not reach the base handler. All other keys reach the
        /// base handler, sometimes after a delayed colorize has been scheduled.
        /// </summary>
        protected override void IntelliPreviewKeyDownCb(object sender, KeyEventArgs e) {
            if (HandleIntelliPopup(sender, e)) return;

            switch (KeyboardHelper.GetCharFromKey(e.Key)) {
                case '<':
                    // If the character before the caret is already '<', the pair becomes '«' and
                    // the key is marked handled so no second '<' is typed. For example, typing '<'
                    // twice leaves a single '«'.
                    if (SwitchQuote('<', "«")) e.Handled = true;
                    Colorize(false);
                    break;
                case '>':
                    if (SwitchQuote('>', "»")) e.Handled = true;
                    Colorize(false);
                    break;
                default:
                    if (e.Key == Key.Space) {
                        // A plain Space schedules a delayed colorize; with Control held, none is
                        // scheduled.
                        if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Control)) Colorize(false);
                    } else if (e.Key == Key.Return || e.Key == Key.Delete || e.Key == Key.Back || e.Key == Key.OemMinus || e.Key == Key.Oem2 ||
                        e.Key >= Key.D0 && e.Key <= Key.Z || e.Key >= Key.NumPad0 && e.Key <= Key.Divide) {
                        // Return, Delete, Backspace, minus, Oem2, digits, letters and numpad keys
                        // restart the 1.5 second colorize delay. A pause in typing therefore
                        // triggers one parse rather than one per key. With Control held, no
                        // colorize is scheduled.
                        if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Control)) Colorize(false);
                    }
                    // Pass others to standard handling
                    base.IntelliPreviewKeyDownCb(sender, e);
                    break;
            }
        }
        /// <summary>
        /// Replaces the character just before the caret with s when it equals c and returns true;
        /// otherwise it leaves the text alone and returns false. Only the text run before the caret
        /// is read.
        /// </summary>
        private bool SwitchQuote(char c, string s) {
            string t = CaretPosition.GetTextInRun(LogicalDirection.Backward);
            if (t.Length > 0 && t[t.Length - 1] == c) {
                // Punkt zurück -> '>'
                TextPointer p = CaretPosition.GetNextInsertionPosition(LogicalDirection.Backward);

                TextRange r = new TextRange(p, CaretPosition);
                r.Text = s;
                // The caret is placed after the inserted replacement character.
                CaretPosition = r.End;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pasted text is colorized at once rather than after the delay.
        /// </summary>
        protected override void OnPaste(object sender, ExecutedRoutedEventArgs e) {
            base.OnPaste(sender, e);
            Colorize();
        }

        /// <summary>
        /// Text set from code is colorized at once.
        /// </summary>
        public override void SetText(string s) {
            base.SetText(s);
            Colorize(true);
        }

        #region IIntellisenseInfo Members

        List<char> IIntellisenseInfo.Separators {
            get { return SEPARATORS; }
        }

        List<char> IIntellisenseInfo.WhiteSpaces {
            get { return WHITE_SPACES; }
        }

        /// <summary>
        /// Each read returns a new delegate that colorizes at once after the control inserts a
        /// completion.
        /// </summary>
        Action IIntellisenseInfo.EntryInsertedCallback {
            get { return new Action(delegate { Colorize(); }); }
        }

        #endregion

        /// <summary>
        /// A null icon name falls back to the expression keyword icon; AND and OR are added this
        /// way.
        /// </summary>
        private static void AddKeywordEntry(IntellisenseList lst, string text, string bmpName) {
            lst.AddEntry2(text, null, bmpName ?? EXPRESSION_KEYWORD_ICON);
        }

        /// <summary>
        /// Builds completion entries for the caret position from the text between the document
        /// start and the caret, so text after the caret has no effect. The scope of the last
        /// top-level token selects the entries. Some scopes replace lst with a list from
        /// IntellisenseServerData instead of adding to it. Returns null for an Invalid scope or
        /// when no entries result. Exceptions are logged, and whatever was collected before them is
        /// still returned.
        /// </summary>
        public IntellisenseList GetList(Hyperlink prevLink) { // called by IntelliSense
            IntellisenseList lst = new IntellisenseList();

            FSQLShell shell;
            string txt;
            PreparserSearchExprToken prevToken;
            FSQLScope scope;

            try {
                TextRange range = new TextRange(Document.ContentStart, CaretPosition);
                txt = range.Text;

                shell = new FSQLShell(Ino.Model, null, txt, null);
                PreparserToplevelToken prevTopToken = shell.LastToplevelToken;

                // prevToken is set only when the last top-level token is an advanced search token;
                // otherwise it stays null.
                prevToken = (prevTopToken as PreparserAdvSearchToken)?.LastExprToken;
                scope = prevTopToken?.GetScope() ?? (FSQLScope)4194304L;

                switch (scope) {
                    case FSQLScope.Invalid: return null;
                    case FSQLScope.KeySelect: AddKeywordEntry(lst, "SELECT" + " " + "FROM", SECTION_KEYWORD_ICON); break;
                    case FSQLScope.KeyFrom: AddKeywordEntry(lst, "FROM", SECTION_KEYWORD_ICON); break;
                    case FSQLScope.FromExpr:
                        // The classifier list is limited to used items only when the checkbox is
                        // checked; an unchecked or null state counts as false.
                        lst = IntellisenseServerData.GetSelectClassifiers(UsedItemsOnlyCheckBox.IsChecked == true);
                        lst.InsertEntry("ELEMENTS", EXPRESSION_KEYWORD_ICON); break;
                    case FSQLScope.KeyElements: AddKeywordEntry(lst, "WHERE", SECTION_KEYWORD_ICON); break;
                    case FSQLScope.KeyCollect:
                    case FSQLScope.KeyNavigate:
                        lst.AddRange(IntellisenseServerData.GetViews(prevToken.ParsingResult.ClassifierInArgs)); break;
                    case FSQLScope.KeyWhere: AddKeywordEntry(lst, "COLLECT", SECTION_KEYWORD_ICON); AddKeywordEntry(lst, "NAVIGATE", SECTION_KEYWORD_ICON); AddKeywordEntry(lst, "WHERE", SECTION_KEYWORD_ICON); break;
                    case FSQLScope.PropName:
                    case FSQLScope.PropNameOrSelect:
                        // Offers the properties of the element classes the current expression
                        // resolves to, followed by a subselect opener and SPECIFICATIONS.
                        FSQLViewMetaClassDictionary dict = new FSQLViewMetaClassDictionary(prevToken.ParsingResult.InoModel, prevToken.ParsingResult.ClassifierInArgs, prevToken.ParsingResult.Tokens);
                        lst = IntellisenseServerData.GetProperties(dict.GetElementCollection(null));
                        AddKeywordEntry(lst, "( SELECT FROM", EXPRESSION_KEYWORD_ICON);
                        lst.AddEntry2("SPECIFICATIONS", null, "cmnu_text");
                        break;
                    case FSQLScope.ColViewName:
                        lst.AddRange(IntellisenseServerData.GetViews(prevToken.ParsingResult.ClassifierInArgs)); break;
                    case FSQLScope.ViewName:
                        FSQLViewMetaClassDictionary viewDict = new FSQLViewMetaClassDictionary(prevToken.ParsingResult.InoModel, prevToken.ParsingResult.ClassifierInArgs, prevToken.ParsingResult.Tokens);
                        lst.AddRange(IntellisenseServerData.GetViews(viewDict.GetElementCollection(null))); break;
                    case FSQLScope.KeyUnion:
                        // UNION and EXCEPT are returned at once, which skips the
                        // completed-expression insertion after the switch.
                        AddKeywordEntry(lst, "UNION", TOPLEVEL_KEYWORD_ICON);
                        AddKeywordEntry(lst, "EXCEPT", TOPLEVEL_KEYWORD_ICON);
                        return (lst.Count > 0) ? lst : null;
                    case FSQLScope.Comment:
                    case FSQLScope.SubSearch:
                        // Lists stored searches: user searches first, then model searches not
                        // already in the user list, so a name found in both appears once, with the
                        // user icon. The list is sorted, SELECT FROM is added, and the result is
                        // returned directly.
                        List<string> mlist = FindService.Instance.GetModelSearchList(null);
                        List<string> ulist = FindService.Instance.GetUserSearchList();
                        foreach (string str in ulist)
                            lst.AddEntry2(str, null, "cadm_user");
                        foreach (string str in mlist) {
                            if (!ulist.Contains(str))
                                lst.AddEntry2(str, null, "bapp_innovator");
                        }
                        lst.Sort();
                        lst.InsertEntry("SELECT" + " " + "FROM", SECTION_KEYWORD_ICON);
                        return (lst.Count > 0) ? lst : null;
                    case FSQLScope.ViewOp:
                        AddKeywordEntry(lst, "AND", null);
                        AddKeywordEntry(lst, "OR", null);
                        lst.AddEntry2("=");
                        lst.AddEntry2("<>");
                        lst.AddEntry2("<");
                        lst.AddEntry2("<=");
                        lst.AddEntry2(">");
                        lst.AddEntry2(">=");
                        break;
                    case FSQLScope.ColViewSep:
                        AddKeywordEntry(lst, "COLLECT", SECTION_KEYWORD_ICON);
                        AddKeywordEntry(lst, "NAVIGATE", SECTION_KEYWORD_ICON);
                        AddKeywordEntry(lst, "WHERE", SECTION_KEYWORD_ICON);
                        lst.AddEntry2(":"); break;
                    case FSQLScope.ViewSep:
                        AddKeywordEntry(lst, "WHERE", SECTION_KEYWORD_ICON);
                        lst.AddEntry2(":"); lst.AddEntry2(")");
                        break;
                    case FSQLScope.ViewCnstr:
                        FSQLViewMetaClassDictionary cnstrDict = new FSQLViewMetaClassDictionary(prevToken.ParsingResult.InoModel, prevToken.ParsingResult.ClassifierInArgs, prevToken.ParsingResult.Tokens);
                        lst = IntellisenseServerData.GetSelectExpressionList(cnstrDict.GetElementCollection(null), UsedItemsOnlyCheckBox.IsChecked == true);
                        break;
                    case FSQLScope.ColViewCnstr:
                        FSQLClassifierArgs classifiersSub = (prevToken.ParsingResult as FSQLCollectParsingResult).GetPostViewClassifierArgs();
                        lst = IntellisenseServerData.GetSelectExpressionList(classifiersSub, UsedItemsOnlyCheckBox.IsChecked == true);
                        break;
                    case FSQLScope.PropOp:
                        // Without property data, a new PropertyArgList supplies the operators.
                        var pdataOp = (prevToken.ParsingResult as FSQLWhereParsingResult).GetPropertyData() ?? new PropertyArgList(); // Fallback: all
                        lst.AddList(pdataOp.GetOperators(), " ");
                        break;
                    case FSQLScope.PropVal:
                        // A known property offers its values, and a null value list makes the
                        // whole method return null. With no property data, only CURRENT_USER is
                        // offered.
                        var pdataQuot = (prevToken.ParsingResult as FSQLWhereParsingResult).GetPropertyData();
                        if (pdataQuot != null) {
                            lst = IntellisenseServerData.GetPropertyValues(pdataQuot);
                            if (lst == null) return null;
                        } else lst.AddEntry2("CURRENT_USER");
                        break;
                    case FSQLScope.LogOp: AddKeywordEntry(lst, "AND", null); AddKeywordEntry(lst, "OR", null); break;
                    default: break;
                }
                // Once the last expression parses as complete (with or without a pattern), UNION
                // and EXCEPT are inserted. COLLECT and NAVIGATE are also inserted after a WHERE
                // expression.
                if (prevToken != null && (prevToken.ParsingResult.IsCompleted || prevToken.ParsingResult.IsCompletedWithPattern)) {
                    if (prevToken.ParsingResult is FSQLWhereParsingResult) {
                        lst.InsertEntry("NAVIGATE", SECTION_KEYWORD_ICON);
                        lst.InsertEntry("COLLECT", SECTION_KEYWORD_ICON);
                    }
                    lst.InsertEntry("EXCEPT", TOPLEVEL_KEYWORD_ICON);
                    lst.InsertEntry("UNION", TOPLEVEL_KEYWORD_ICON);
                }
            } catch (Exception e) {
                Logger.ExceptionOut(e);
            }
            // An empty list is returned as null.
            return lst != null && lst.Count > 0 ? lst : null;
        }

        /// <summary>
        /// Parses the whole plain text and runs the query in the given scope. Returns true only
        /// when parsing succeeds, placeholders exist and the search is not cancelled. On a parser
        /// error or exception it shows a message, defers moving the caret and returns false with
        /// ret null.
        /// </summary>
        public bool GetSearchResult(SearchScope scope, out List<ADClientAble> ret) {
            FSQLShell shell;
            int errorCharPos;

            ret = null;

            try {
                shell = new FSQLShell(Ino.Model, null, GetPlainText(false), null);
                string error = shell.Parse(out errorCharPos);
                if (error != null) { // Parser-Error
                    Msg.Error(NlsErr.FindAdvancedErrorExecutingQuery, string.Format(NlsErr.FindAdvancedParserError, error));

                    // Maps the parser's character offset to a TextPointer. Caret placement and
                    // keyboard focus are posted at ApplicationIdle priority, so they run after the
                    // current dispatcher work.
                    TextPointer ptr = Document.GetPointerFromCharOffset(errorCharPos, null);
                    if (ptr != null) {
                        Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (SendOrPostCallback)(delegate {
                            CaretPosition = ptr;
                            FocusHelper.SetKeyboard(this);
                        }), null);
                    }
                    return false;
                }

                FSQLPlaceHolders ph = shell.PlaceHolders;
                // Without placeholders, the search is not run and ret stays null.
                if (ph == null) return false;

                bool cancel;
                ret = shell.GetSearchResult(scope, null, false, ph, out cancel, null);
                // On cancel, ret may still hold what the search returned, but false is reported.
                return !cancel; // Ergebnis oder Exception
            } catch (Exception e) {
                Msg.Error(NlsErr.FindAdvancedErrorExecutingQuery, e.Message);

                // An exception carries no position, so the caret goes to the document start.
                Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (SendOrPostCallback)(delegate {
                    CaretPosition = Document.ContentStart;
                    FocusHelper.SetKeyboard(this);
                }), null);
                return false;
            }
        }
        private void Colorize() {
            this.Colorize(true);
        }
        /// <summary>
        /// With force, the whole document, with carriage returns removed, is parsed and colorized
        /// now. Without it, a new timer calls ColorizeTimerCb after 1500 ms. Either way a pending
        /// timer is stopped first, so repeated calls within 1.5 seconds collapse into one run.
        /// </summary>
        private void Colorize(bool force) { // nach Open, SetText, Paste, Space, Key-Input
            try {
                if (_colorizeTimer != null) {
                    _colorizeTimer.Stop();
                    _colorizeTimer = null;
                }

                if (force) {
                    TextRange range = new TextRange(Document.ContentStart, Document.ContentEnd);
                    string s = range.Text.Replace("\r", "");

                    FSQLShell shell = new FSQLShell(Ino.Model, null, s, null);
                    shell.Colorize(this);

                } else {
                    _colorizeTimer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(1500) };
                    _colorizeTimer.Tick += ColorizeTimerCb;
                    _colorizeTimer.Start();
                }
            } catch (Exception e) {
                Logger.ExceptionOut(e);
            }
        }
        /// <summary>
        /// Runs once: the timer is stopped and cleared before colorizing. A failure here is
        /// swallowed without logging, unlike in Colorize, which logs it.
        /// </summary>
        private void ColorizeTimerCb(object sender, EventArgs e) {
            if (_colorizeTimer != null) {
                _colorizeTimer.Stop();
                _colorizeTimer = null;
            }

            try {
                TextRange range = new TextRange(Document.ContentStart, Document.ContentEnd);
                string s = range.Text.Replace("\r", "");

                FSQLShell shell = new FSQLShell(Ino.Model, null, s, null);
                shell.Colorize(this);
            } catch {
                return;
            }
        }
    }


}
