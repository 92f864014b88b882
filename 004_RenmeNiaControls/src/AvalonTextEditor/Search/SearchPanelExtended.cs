/*
 * Find-and-replace panel for an AvalonEdit text area, shown through an adorner and driven by
 * commands, keys and bound dependency properties. Install builds a closed panel, hooks document
 * events and adds a nested input handler. Open adds the adorner and a background renderer and
 * searches; Close removes them and clears the results. Any change to the pattern or options
 * rebuilds the search strategy in UpdateSearch. DoSearch then refills the renderer's result
 * collection from the whole document, and FindNext, FindPrevious, Replace and ReplaceAll walk that
 * collection by caret offset.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;

using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;
using System.Windows.Controls.Primitives;
using System.Linq;
using RenmeNia.Nls;
using RenmeNia.Util.InternalDebug;
using RenmeNia.Windows.StandardDialog;


namespace RenmeNia.Controls.AvalonTextEditor.Search
{
    /// <summary>
    /// A search panel for AvalonEdit.
    /// </summary>
    public class SearchPanelExtended : Control
    {
        #region Public

        /// <summary>
        /// Installs a new, closed panel on the editor's text area. The editor is stored in a static
        /// field that all panels share.
        /// </summary>
        public static SearchPanelExtended Install(TextEditor txtEditor)
        {
            // A null editor throws before anything is installed; otherwise each call overwrites
            // the shared field with the latest editor.
            editor = txtEditor ?? throw new ArgumentNullException("txtEditor");
            return Install(txtEditor.TextArea);
        }

        private static SearchPanelExtended Install(TextArea textArea)
        {
            if (textArea == null)
                throw new ArgumentNullException("textArea");

            var panel = new SearchPanelExtended();

            panel.AttachInternal(textArea);

            // The handler is created after AttachInternal and nested in the text area's default
            // input handler; Uninstall removes this same instance.
            panel.handler = new SearchInputHandler(textArea, panel);
            textArea.DefaultInputHandler.NestedInputHandlers.Add(panel.handler);

            return panel;
        }

        private TextArea textArea;
        private SearchInputHandler handler;
        /// <summary>
        /// Document whose TextChanged is currently hooked, kept so the handler can be unhooked from
        /// it when the text area switches documents.
        /// </summary>
        private TextDocument currentDocument;
        /// <summary>
        /// Holds the current matches: while the panel is open it draws them in the text view, and
        /// it is also the result list used for navigation and replacement.
        /// </summary>
        private SearchResultBackgroundRenderer renderer;



        /// <summary>
        /// Registers all commands used by the search panel extended
        /// </summary>
        public void RegisterCommands(CommandBindingCollection commandBindings)
        {
            // handler is set in Install, the only way a panel is created, so it is present here.
            handler.RegisterGlobalCommands(commandBindings);
        }

        /// <summary>
        /// Removes the search panel extended from the text area and updates it so
        /// that the search panel extended can no longer function.
        /// </summary>
        /// <remarks>This method is implicitly called when the text area is disposed.</remarks>
        public void Uninstall()
        {
            // Close runs first so the adorner, renderer and results are gone before the event
            // hooks are removed.
            Close();

            this.textArea.DocumentChanged -= TextArea_DocumentChanged;

            if (this.currentDocument != null)
                currentDocument.TextChanged -= TextArea_Document_TextChanged;

            // Removing the instance added in Install ends the panel's input from the text area.
            this.textArea.DefaultInputHandler.NestedInputHandlers.Remove(this.handler);
        }

        #endregion

        // ********************* ***************** **********************
        #region private Methods

        private SearchPanelExtended()
        {
        }

        /// <summary>
        /// Ties the panel to one text area. It creates the adorner and renderer, tracks text
        /// changes and document swaps, and binds its own commands to the find, replace and
        /// option-toggle methods.
        /// </summary>
        private void AttachInternal(TextArea textArea)
        {
            this.textArea = textArea;
            this.adorner = new SearchPanelExtendedAdorner(textArea, this);

            // The panel is its own data context, so bindings without an explicit source resolve
            // against its dependency properties.
            this.DataContext = this;
            renderer = new SearchResultBackgroundRenderer();

            // The document may be null here; TextArea_DocumentChanged hooks a document set later.
            currentDocument = textArea.Document;
            if (currentDocument != null)
                currentDocument.TextChanged += TextArea_Document_TextChanged;
            textArea.DocumentChanged += TextArea_DocumentChanged;

            this.KeyDown += SearchLayerKeyDown;

            // These bindings sit on the panel itself; RegisterCommands adds the input handler's
            // bindings to a collection supplied by the caller.
            this.CommandBindings.Add(new CommandBinding(SearchCommands.FindNext, (sender, e) => { FindNext(); }));
            this.CommandBindings.Add(new CommandBinding(SearchCommands.FindPrevious, (sender, e) => { FindPrevious(); }));
            this.CommandBindings.Add(new CommandBinding(SearchCommands.CloseSearchPanelExtended, (sender, e) => { Close(); }));
            this.CommandBindings.Add(new CommandBinding(SearchCommands.Replace, (sender, e) => { Replace(); }));
            this.CommandBindings.Add(new CommandBinding(SearchCommands.ReplaceAll, (sender, e) => { ReplaceAll(); }));

            this.CommandBindings.Add(new CommandBinding(SearchCommands.MatchCase, (sender, e) => { UpdateMatchCase(); }));
            this.CommandBindings.Add(new CommandBinding(SearchCommands.MatchWholeWords, (sender, e) => { UpdateMatchWholeWords(); }));
            this.CommandBindings.Add(new CommandBinding(SearchCommands.UseRegex, (sender, e) => { UpdateUseRegex(); }));

            // Starts closed, so DoSearch does nothing until Open is called.
            IsClosed = true;
        }

        /// <summary>
        /// Each toggle flips one option and calls UpdateSearch. Setting the property also fires
        /// SearchPatternChangedCallback, so the search is rebuilt more than once per toggle.
        /// </summary>
        private void UpdateUseRegex()
        {
            this.UseRegex = !this.UseRegex;
            UpdateSearch();
        }

        private void UpdateMatchWholeWords()
        {
            this.WholeWords = !this.WholeWords;
            UpdateSearch();
        }

        private void UpdateMatchCase()
        {
            this.MatchCase = !this.MatchCase;
            UpdateSearch();
        }

        /// <summary>
        /// Moves the TextChanged hook from the old document to the new one and searches again
        /// without moving the selection. With no new document, nothing is searched and the previous
        /// results stay.
        /// </summary>
        private void TextArea_DocumentChanged(object sender, EventArgs e)
        {
            if (currentDocument != null)
                currentDocument.TextChanged -= TextArea_Document_TextChanged;
            currentDocument = textArea.Document;
            if (currentDocument != null)
            {
                currentDocument.TextChanged += TextArea_Document_TextChanged;
                DoSearch(false);
            }
        }

        /// <summary>
        /// Every edit recomputes all matches over the whole document but leaves the caret and
        /// selection alone.
        /// </summary>
        private void TextArea_Document_TextChanged(object sender, EventArgs e)
        {
            DoSearch(false);
        }

        /// <summary>
        /// Template parts set in OnApplyTemplate; they stay null if the template lacks them, and
        /// the code that reads them checks for that.
        /// </summary>
        private TextBox searchTextBox;
        private Popup dropdownPopup;
        private SearchPanelExtendedAdorner adorner;

        // ********************* ***************** **********************
        #region Dependency Properties : public Properties


        public bool UseRegex
        {
            get { return (bool)GetValue(UseRegexProperty); }
            set { SetValue(UseRegexProperty, value); }
        }
        /// <summary>
        /// UseRegex, MatchCase, WholeWords and SearchPattern share SearchPatternChangedCallback, so
        /// a change to any of them revalidates and rebuilds the search.
        /// </summary>
        public static readonly DependencyProperty UseRegexProperty =
            DependencyProperty.Register("UseRegex", typeof(bool), typeof(SearchPanelExtended),
                                        new FrameworkPropertyMetadata(false, SearchPatternChangedCallback));

        public bool MatchCase
        {
            get { return (bool)GetValue(MatchCaseProperty); }
            set { SetValue(MatchCaseProperty, value); }
        }
        public static readonly DependencyProperty MatchCaseProperty =
            DependencyProperty.Register("MatchCase", typeof(bool), typeof(SearchPanelExtended),
                                        new FrameworkPropertyMetadata(false, SearchPatternChangedCallback));


        public bool WholeWords
        {
            get { return (bool)GetValue(WholeWordsProperty); }
            set { SetValue(WholeWordsProperty, value); }
        }
        public static readonly DependencyProperty WholeWordsProperty =
            DependencyProperty.Register("WholeWords", typeof(bool), typeof(SearchPanelExtended),
                                        new FrameworkPropertyMetadata(false, SearchPatternChangedCallback));

        public string SearchPattern
        {
            get { return (string)GetValue(SearchPatternProperty); }
            set { SetValue(SearchPatternProperty, value); }
        }
        /// <summary>
        /// Defaults to the empty string; for that value DoSearch finds nothing and collapses the
        /// selection.
        /// </summary>
        public static readonly DependencyProperty SearchPatternProperty =
            DependencyProperty.Register("SearchPattern", typeof(string), typeof(SearchPanelExtended),
                                        new FrameworkPropertyMetadata("", SearchPatternChangedCallback));

        public string ReplacePattern
        {
            get { return (string)GetValue(ReplacePatternProperty); }
            set { SetValue(ReplacePatternProperty, value); }
        }

        /// <summary>
        /// A change to the replacement text also revalidates and reruns the search through its own
        /// callback.
        /// </summary>
        public static readonly DependencyProperty ReplacePatternProperty =
            DependencyProperty.Register("ReplacePattern", typeof(string), typeof(SearchPanelExtended),
                                        new FrameworkPropertyMetadata("", ReplacePatternChangedCallback));

        public Brush MarkerBrush
        {
            get { return (Brush)GetValue(MarkerBrushProperty); }
            set { SetValue(MarkerBrushProperty, value); }
        }
        /// <summary>
        /// The callback runs only on a change, so the renderer keeps its own initial brush until
        /// MarkerBrush is set to something other than the default.
        /// </summary>
        public static readonly DependencyProperty MarkerBrushProperty =
            DependencyProperty.Register("MarkerBrush", typeof(Brush), typeof(SearchPanelExtended),
                                        new FrameworkPropertyMetadata(Brushes.LightGreen, MarkerBrushChangedCallback));


        private static void MarkerBrushChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panel = d as SearchPanelExtended;
            if (panel != null)
                panel.renderer.MarkerBrush = (Brush)e.NewValue;
        }
        #endregion

        // ********************* ***************** **********************
        #region Dependency Properties : Default Values

        static SearchPanelExtended()
        {
            // Makes WPF look up the default style, and with it the template holding the PART_
            // elements, by this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchPanelExtended),
                                                new FrameworkPropertyMetadata(typeof(SearchPanelExtended)));
        }


        /// <summary>
        /// When the text box and its binding exist, ValidateSearchText already runs UpdateSearch
        /// and turns a SearchPatternException into a validation error. The second call covers the
        /// case without them, and its exception is dropped so a bad pattern never escapes the
        /// property setter.
        /// </summary>
        private static void SearchPatternChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SearchPanelExtended panel = d as SearchPanelExtended;
            if (panel != null)
            {
                panel.ValidateSearchText();
                try
                {
                    panel.UpdateSearch();
                }
                catch (SearchPatternException)
                {
                }
            }
        }
        /// <summary>
        /// Same sequence as SearchPatternChangedCallback, started by the replacement text.
        /// </summary>
        private static void ReplacePatternChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SearchPanelExtended panel = d as SearchPanelExtended;
            if (panel != null)
            {
                panel.ValidateSearchText();
                try
                {
                    panel.UpdateSearch();
                }
                catch (SearchPatternException)
                {
                }
            }
        }
        /// <summary>
        /// Builds a new strategy from the pattern and options, raises SearchOptionsChanged and
        /// searches again, selecting the first match at or after the caret. A
        /// SearchPatternException while building the strategy leaves the previous strategy in place
        /// and raises no event; callers catch it.
        /// </summary>
        public void UpdateSearch()
        {
            if (renderer.CurrentResults.Any())
            {
                messageView.IsOpen = false;
            }

            // The factory takes an ignore-case flag, hence the negated MatchCase; a null pattern
            // becomes empty.
            strategy = SearchStrategyFactory.Create(SearchPattern ?? "", !MatchCase, WholeWords, this.UseRegex ? SearchMode.RegEx : SearchMode.Normal);

            this.OnSearchOptionsChanged(new SearchOptionsChangedEventArgs(SearchPattern, MatchCase, UseRegex, WholeWords));
            DoSearch(true);
        }

        /// <summary>
        /// Raised after when the search options change, 
        /// informing interested parties that these settings 
        /// should be persisted (eg. saved in application settings)
        /// </summary>
        public event EventHandler<SearchOptionsChangedEventArgs> SearchOptionsChanged;

        /// <summary>
        /// Raises the SearchOptionsChanged event.
        /// </summary>
        protected virtual void OnSearchOptionsChanged(SearchOptionsChangedEventArgs e)
        {
            if (SearchOptionsChanged != null)
                SearchOptionsChanged(this, e);
        }

        private ISearchStrategy strategy;
        private static TextEditor editor;
        /// <summary>
        /// Tip under the search box that shows the no-matches text and pattern errors; it is not
        /// focusable, so showing it does not pull focus away.
        /// </summary>
        private ToolTip messageView = new ToolTip()
        {
            Placement = PlacementMode.Bottom,
            StaysOpen = true,
            Focusable = false
        };

        #endregion


        /// <summary>
        /// Activates/focusses the search panel extended and selects the search text
        /// </summary>
        public void Reactivate()
        {
            // Does nothing until the template has supplied the search box.
            if (searchTextBox == null)
                return;

            searchTextBox.Focus();
            searchTextBox.SelectAll();
        }

        #region Find/Replace Operations

        public void FindNext()
        {
            // The +1 skips a match starting exactly at the caret, which is where SelectResult
            // leaves it. Example: with matches at 5 and 20 and the caret at 5, the search starts
            // from 6 and finds 20; with the caret at 25 nothing is found, so it wraps to 5.
            SearchResult result = renderer.CurrentResults.FindFirstSegmentWithStartAfter(textArea.Caret.Offset + 1);
            if (result == null)
                result = renderer.CurrentResults.FirstSegment;
            if (result != null)
                SelectResult(result);
        }

        public void FindPrevious()
        {
            // Finds the first match at or after the caret, then steps one back, so a match at the
            // caret is skipped. Example: with matches at 5 and 20, caret 20 gives 5; caret 5 has
            // no previous match and wraps to 20; caret 25 finds nothing and takes the last match,
            // 20.
            SearchResult result = renderer.CurrentResults.FindFirstSegmentWithStartAfter(textArea.Caret.Offset);
            if (result != null)
                result = renderer.CurrentResults.GetPreviousSegment(result);
            if (result == null)
                result = renderer.CurrentResults.LastSegment;
            if (result != null)
                SelectResult(result);
        }

        public void Replace()
        {
            // Targets the first match at or after the caret, or the last match when the caret lies
            // past all of them.
            SearchResult result = renderer.CurrentResults.FindFirstSegmentWithStartAfter(textArea.Caret.Offset);
            if (result == null)
                result = renderer.CurrentResults.LastSegment;
            if (result != null)
            {
                if (textArea.Selection != null)
                {
                    // If the selection already holds that match's text, for example after FindNext
                    // selected it, the selection itself is replaced and the caret moves on to the
                    // next match.
                    if (textArea.Selection.GetText().Equals(result.Data.Value))
                    { // Replace the selected search string with the replace pattern if existing match is selected
                        textArea.Selection.ReplaceSelectionWithText(this.ReplacePattern);
                        FindNext();
                        
                        textArea.Caret.BringCaretToView();
                        textArea.Caret.Show();

                        return;
                    }
                }

                // Otherwise ReplaceResult selects the target match first and then replaces it.
                ReplaceResult(result);
            }
        }

        /// <summary>
        /// Cancelling the question leaves the document untouched. BeginUpdate/EndUpdate on this
        /// panel's document group all replacements into one undo step.
        /// </summary>
        public void ReplaceAll()
        {
            if (ExtMessageBox.Ask(
                String.Format(RenmeNia.Nls.NlsDlg.ReplaceAllQuestion, this.SearchPattern,this.ReplacePattern), RenmeNia.Nls.NlsDlg.ReplaceAll, MessageBoxButton.OKCancel) 
                != MessageBoxResult.OK)
                return;

            textArea.Document.BeginUpdate();
            {
                // Caret state is saved before any replacement moves it; startOffset stays fixed
                // while offset accumulates the shifts.
                TextViewPosition beginPos = textArea.Caret.Position;
                int offset = textArea.Caret.Offset;
                int startOffset = offset;
                int column = textArea.Caret.Column;

                // Counted before replacing; it is used for the final message and to decide whether
                // the caret is restored.
                int replaceCount = renderer.CurrentResults.Count;

                // Just leave, if replace and search pattern are identical. No need to replace
                if (this.ReplacePattern.Equals(this.SearchPattern))
                {
                    // Closes the update group opened above before the early return.
                    textArea.Document.EndUpdate();
                    return;
                }

                // Backwards to avoid position change while search, replace and dirty search
                for (int i = renderer.CurrentResults.Count - 1; i >= 0; i--) 
                {
                    var result = renderer.CurrentResults.ElementAt(i);
                    // Shifts by the length difference of each replacement before the caret. For example, replacing
                    // four 3-character matches with 1 character moves offset by -8.
                    if (result.EndOffset <= startOffset)
                        offset += (this.ReplacePattern.Length - result.Length);
                    // ReplaceResult also calls FindNext and moves the caret on each pass; the
                    // caret is put back after the loop.
                    SelectResult(result);
                    ReplaceResult(result);
                }

                // After replacing all dirty result, do a complete search to update rendering
                DoSearch(true);

                // With no matches, the caret stays where the search left it and no message is
                // shown.
                if (replaceCount > 0)
                {
                    // Position, Offset and Column are assigned one after another, so the column
                    // from before the replacements is applied last.
                    textArea.Caret.Position = beginPos;
                    textArea.Caret.Offset = offset;
                    textArea.Caret.Column = column;

                    textArea.Caret.BringCaretToView();
                    textArea.Caret.Show();

                    // info message
                    Msg.Info(replaceCount + " " + RenmeNia.Nls.NlsDlg.ResultsReplaced);
                }
            }
            textArea.Document.EndUpdate();
        }

        /// <summary>
        /// Perform the search.
        /// </summary>
        private void DoSearch(bool changeSelection)
        {
            // A closed panel searches nothing; Open runs a search when it is shown again.
            if (this.IsClosed)
                return;

            // Results are rebuilt from scratch on each search, never updated in place.
            renderer.CurrentResults.Clear();

            if (!String.IsNullOrEmpty(this.SearchPattern))
            {
                int offset;
                // The caret offset is read before the selection is cleared; with changeSelection,
                // the first match starting at or after it gets selected.
                offset = textArea.Caret.Offset;

                if (changeSelection)
                {
                    textArea.ClearSelection(); // Clear last selection
                }

                // Always scans the whole document, from 0 to its length.
                foreach (SearchResult result in strategy.FindAll(textArea.Document,0,textArea.Document.TextLength))
                {
                    if (changeSelection && result.StartOffset >= offset)
                    {
                        SelectResult(result);
                        changeSelection = false; // Do select result only at first occurance after caret
                    }
                    renderer.CurrentResults.Add(result);
                }

                // With no match, the tip shows the no-matches text under the search box.
                if (!renderer.CurrentResults.Any() && !String.IsNullOrEmpty(this.SearchPattern))
                {
                    // Nothing found
                    messageView.IsOpen = true;
                    messageView.Content = NlsDlg.NoMatchesFoundText;
                    messageView.PlacementTarget = this.searchTextBox;
                } else 
                    messageView.IsOpen = false;
            }
            else
            {
                messageView.IsOpen = false;
                // highlighting disabled because searchString is empty => just clear the selection
                textArea.Selection = Selection.Create(textArea, 0, 0);
            }
            // Forces a redraw of the selection layer, including when the results changed but the
            // selection did not.
            textArea.TextView.InvalidateLayer(KnownLayer.Selection);
        }

        /// <summary>
        /// Leaves the caret at the start of the match, not its end; FindNext and FindPrevious rely
        /// on that to step past the current match.
        /// </summary>
        private void SelectResult(SearchResult result)
        {
            textArea.Caret.Offset = result.StartOffset;
            textArea.Selection = Selection.Create(textArea, result.StartOffset, result.EndOffset);
            textArea.Caret.BringCaretToView();
            textArea.Caret.Show();            
        }

        /// <summary>
        /// Selects the match, overwrites it with ReplacePattern and moves on with FindNext, so the
        /// caret ends on another match if one remains.
        /// </summary>
        private void ReplaceResult(SearchResult result)
        {
            textArea.Caret.Offset = result.StartOffset;
            textArea.Selection = Selection.Create(textArea, result.StartOffset, result.EndOffset);
            textArea.Selection.ReplaceSelectionWithText(ReplacePattern);
            FindNext();
        }
        #endregion


        /// <summary>
        /// Set from AttachInternal until Open and again after Close; while it is set, DoSearch does
        /// nothing.
        /// </summary>
        public bool IsClosed { get; private set; }

        #region Open/Close Operations

        public void Close()
        {
            // Focus is read before the panel leaves the adorner layer, while it can still hold
            // focus.
            bool hasKeyboardFocus = this.IsKeyboardFocusWithin;
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(textArea);
            if (layer != null)
                layer.Remove(this.adorner);

            if (dropdownPopup != null)
                dropdownPopup.IsOpen = false;

            messageView.IsOpen = false;
            // Removing the renderer hides the highlights; clearing the results means navigation
            // finds nothing until the next Open.
            textArea.TextView.BackgroundRenderers.Remove(renderer);
            // Only move focus if this control had the focus before (e.g. user might have clicked in the document and we don't want to move the focus back there)
            if (hasKeyboardFocus)
            {
                textArea.Focus();
            }
            this.IsClosed = true;
            renderer.CurrentResults.Clear();
        }

        public void Open()
        {
            // Without this check, a second Open would add a second adorner and renderer.
            if (!this.IsClosed)
                return;

            AdornerLayer layer = AdornerLayer.GetAdornerLayer(textArea);
            if (layer != null)
                layer.Add(this.adorner);

            textArea.TextView.BackgroundRenderers.Add(renderer);
            this.IsClosed = false;
            // Picks up text edited while the panel was closed, without moving the selection.
            DoSearch(false);
        }
        #endregion


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The names must match the parts in the control template; a missing part leaves its
            // field null.
            searchTextBox = Template.FindName("PART_searchTextBox", this) as TextBox;
            dropdownPopup = Template.FindName("PART_dropdownPopup", this) as Popup;
        }



        /// <summary>
        /// Validate SearchTextBox text.
        /// </summary>
        private void ValidateSearchText()
        {
            // Needs the template's text box and its Text binding; without them nothing is marked
            // invalid.
            if (this.searchTextBox == null)
                return;

            var binding = searchTextBox.GetBindingExpression(TextBox.TextProperty);
            if (binding == null)
                return;

            try
            {
                Validation.ClearInvalid(binding);
                UpdateSearch();
            }
            catch (SearchPatternException ex)
            {
                // Reuses the binding's first validation rule for the error, so the binding must
                // declare at least one rule.
                ValidationError validationError = new ValidationError(binding.ParentBinding.ValidationRules[0], binding, ex.Message, ex);
                Validation.MarkInvalid(binding, validationError);
            }
        }


        #region Key handling

        /// <summary>
        /// Enter moves to the next match and Shift+Enter to the previous one; either then shows any
        /// validation error from the search box in the tip. Escape closes the panel.
        /// </summary>
        private void SearchLayerKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                    e.Handled = true;
                    if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                        this.FindPrevious();
                    else
                        this.FindNext();
                    ValidationError error = searchTextBox == null ? null : Validation.GetErrors(searchTextBox).FirstOrDefault();
                    if (error != null)
                    {
                        messageView.Content = NlsDlg.ErrorText + ": " + error.ErrorContent?.ToString();
                        messageView.PlacementTarget = searchTextBox;
                        messageView.IsOpen = true;
                    }
                    break;
                case Key.Escape:
                    e.Handled = true;
                    this.Close();
                    break;
            }
        }
        #endregion

        #endregion
    }
}
