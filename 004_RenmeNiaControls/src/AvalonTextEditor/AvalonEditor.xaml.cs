/*
 * A WPF user control that wraps an AvalonEdit editor (MyConfigTextBox) for viewing and editing
 * configuration text as JSON, XML or plain text. Text set through Init or SetText passes through
 * the private Text setter into NotifyPropertyChanged, which writes it into the editor document.
 * User edits flow back into _text through MyConfigTextBox_TextChanged, and Document_TextChanged
 * reports them through ConfigTextChanged. Changing SelectedSyntax or IsFolding runs SetFolding,
 * which picks folding and indentation strategies from the editor's highlighting name and installs
 * or removes the FoldingManager. PrintPretty reformats the text through the active strategy's
 * Beautify and then refreshes the folds.
 */
using ICSharpCode.AvalonEdit.Folding;
using RenmeNia.Controls.AvalonTextEditor.Helper;
using RenmeNia.Controls.AvalonTextEditor.Helper.Folding;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Purpose;
using RenmeNia.Windows.StandardDialog;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using XmlFoldingStrategy = RenmeNia.Controls.AvalonTextEditor.Helper.Folding.XmlFoldingStrategy;

namespace RenmeNia.Controls.AvalonTextEditor
{
    public partial class AvalonEditor : UserControl, INotifyPropertyChanged
    {
        #region Klassenattribute/-eigenschaften

        /// <summary>
        /// Only a change to ReadOnly is acted on in NotifyPropertyChanged, which then makes the
        /// editor read-only; setting Edit again does not clear that flag.
        /// </summary>
        private EditContentMode _editMode = EditContentMode.Edit;
        /// <summary>
        /// Backing store for Text; MyConfigTextBox_TextChanged also writes it directly, so it
        /// follows user edits without pushing them back into the document.
        /// </summary>
        private string _text;
        private bool _textWrap = true;
        private bool _isFolding = true;
        private FoldingManager _foldingManager;
        /// <summary>
        /// Typed as object because it holds a BraceFoldingStrategy, an XmlFoldingStrategy or null;
        /// UpdateFoldings and PrintPretty pick their call by type test, and null means no folding.
        /// </summary>
        private object _foldingStrategy;
        /// <summary>
        /// Syntax.Equals compares only Format, so a new Syntax(format) assigned to SelectedSyntax
        /// matches the entry in this list that has the same format.
        /// </summary>
        public List<Syntax> SyntaxList { get; set; } = new List<Syntax> { new Syntax(PurposeFormat.Json), new Syntax(PurposeFormat.XML), new Syntax(PurposeFormat.None) };
        /// <summary>
        /// Guard shared by the click handlers: it is set while an action runs so a nested call
        /// skips the action, and each handler resets it before returning.
        /// </summary>
        private bool _clickExecuted;


        private EditContentMode EditMode
        {
            get { return _editMode; }
            set
            {
                _editMode = value;
                NotifyPropertyChanged();
            }
        }

        public string Text
        {
            get { return _text; }
            private set
            {
                // Null is stored as an empty string, so after any set the document receives a
                // non-null value.
                _text = value == null ? "" : value;
                NotifyPropertyChanged();
            }
        }

        public bool TextWrap
        {
            get { return _textWrap; }
            set
            {
                _textWrap = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsFolding
        {
            get { return _isFolding; }
            set
            {
                _isFolding = value;
                NotifyPropertyChanged();
                // Setting false makes SetFoldingStrategy return null, so SetFolding uninstalls the
                // folding manager.
                SetFolding();
            }
        }

        #endregion

        public delegate void CfgTextChanged(object sender, CfgTextChangedEventArgs e);

        public event CfgTextChanged ConfigTextChanged;

        public void SetSelection(int start, int length)
        {
            MyConfigTextBox.SelectionStart = start;
            MyConfigTextBox.SelectionLength = length;
        }

        public void ScrollToLine(int line)
        {
            MyConfigTextBox.ScrollToLine(line);
        }
        public void RepairStructure()
        {
            PrintPretty();
        }

        /// <summary>
        /// With doFormat true the text is beautified at once; when no folding strategy is active,
        /// PrintPretty only re-runs SetFolding.
        /// </summary>
        public void SetText(string text, bool doFormat = true)
        {
            Text = text;
            if (doFormat)
                PrintPretty();
        }

        #region Konstruktoren

        public AvalonEditor()
        {
            InitializeComponent();
            DataContext = this;
        }

        public AvalonEditor(string text, EditContentMode editMode, PurposeFormat format, bool showControls = false)
        {
            InitializeComponent();
            DataContext = this;
            UxBoxSyntax.DataContext = this;
            Init(text, editMode, format, showControls);
        }

        #endregion

        #region Hilfsmethoden

        /// <summary>
        /// Each call adds another Document_TextChanged subscription, so the number of
        /// ConfigTextChanged raises per edit equals the number of Init calls.
        /// </summary>
        public void Init(string text, EditContentMode editMode, PurposeFormat format, bool showControls = false)
        {
            // Text that looks like XML is re-indented before display.
            Text = GetPlainTextOrXml(text);
            SelectedSyntax = new Syntax(format);
            // Folding is switched on through a DispatcherHelper.Render callback instead of being
            // set directly.
            DispatcherHelper.Render(new CallbackAction(() => { IsFolding = true; }));
            TextWrap = true;
            EditMode = editMode;

            // UI-Elemente
            if (!showControls)
                UxControlsRow.Height = new GridLength(0);

            //  https://stackoverflow.com/questions/40789431/monitor-avalonedit-text-content-changing-via-icommand-similar-to-avalonedit-cut
            MyConfigTextBox.Document.TextChanged += Document_TextChanged;
        }

        /// <summary>
        /// Only the highlighting names "XML" and "Json" get a folding strategy; a missing
        /// highlighting, disabled folding or any other name leaves it null. JSON uses the C#
        /// indentation strategy, which indents by braces.
        /// </summary>
        private void SetFoldingStrategy()
        {
            if (MyConfigTextBox.SyntaxHighlighting == null || !_isFolding)
                _foldingStrategy = null;
            else
            {
                // hier kann / muss für jede Sprache eine neue FoldingStrategy erzeugt werden
                switch (MyConfigTextBox.SyntaxHighlighting.Name)
                {
                    case "XML":
                        _foldingStrategy = new XmlFoldingStrategy();
                        MyConfigTextBox.TextArea.IndentationStrategy = new ICSharpCode.AvalonEdit.Indentation.DefaultIndentationStrategy();
                        break;

                    case "Json":
                        MyConfigTextBox.TextArea.IndentationStrategy = new ICSharpCode.AvalonEdit.Indentation.CSharp.CSharpIndentationStrategy(MyConfigTextBox.Options);
                        _foldingStrategy = new BraceFoldingStrategy();
                        break;

                    default:
                        MyConfigTextBox.TextArea.IndentationStrategy = new ICSharpCode.AvalonEdit.Indentation.DefaultIndentationStrategy();
                        _foldingStrategy = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Sends the Text property rather than reading the document, so the payload is whatever
        /// _text holds when this handler runs.
        /// </summary>
        private void Document_TextChanged(object sender, EventArgs e)
        {
            ConfigTextChanged?.Invoke(this, new CfgTextChangedEventArgs(Text));
        }

        /// <summary>
        /// The FoldingManager is installed once and then reused; without a strategy it is removed
        /// and the pretty-print button is hidden.
        /// </summary>
        private void SetFolding()
        {
            SetFoldingStrategy();
            if (_foldingStrategy != null)
            {
                if (_foldingManager == null)
                    _foldingManager = FoldingManager.Install(MyConfigTextBox.TextArea);
                UpdateFoldings();
            }
            else
            {
                if (_foldingManager != null)
                {
                    FoldingManager.Uninstall(_foldingManager);
                    _foldingManager = null;
                }
                UxPrettyPrintButton.Visibility = Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Recomputes all fold regions from the whole document with the active strategy.
        /// </summary>
        private void UpdateFoldings()
        {
            if (_foldingStrategy is BraceFoldingStrategy strategy)
                strategy.UpdateFoldings(_foldingManager, MyConfigTextBox.Document);
            else if (_foldingStrategy is XmlFoldingStrategy foldingStrategy)
                foldingStrategy.UpdateFoldings(_foldingManager, MyConfigTextBox.Document);
            else if (_foldingStrategy is TabFoldingStrategy folding)
                folding.UpdateFoldings(_foldingManager, MyConfigTextBox.Document);

            // This point is reached only when a strategy exists, and SetFoldingStrategy creates
            // one only when SyntaxHighlighting is non-null, so Name is read safely here.
            switch (MyConfigTextBox.SyntaxHighlighting.Name)
            {
                case "Json":
                case "XML":
                    UxPrettyPrintButton.Visibility = Visibility.Visible;
                    break;
                default:
                    UxPrettyPrintButton.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        public Syntax SelectedSyntax
        {
            get { return _selectedSyntax; }
            set { _selectedSyntax = value; NotifyPropertyChanged(); }
        }
        Syntax _selectedSyntax;



        #endregion

        #region Event-Handler

        public class CfgTextChangedEventArgs
        {
            public string Text;
            public CfgTextChangedEventArgs(string text)
            {
                Text = text;
            }
        }


        /// <summary>
        /// Cut is marked handled so the editor does not also run its own cut. Copy and paste go on
        /// to the editor's built-in handling. ClickPaste receives a null e here and does nothing,
        /// so pasting is left to the editor.
        /// </summary>
        private void TextBox_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Copy)
                ClickCopy(null, null);
            else if (e.Command == ApplicationCommands.Cut)
            {
                ClickCut(null, null);
                e.Handled = true;
            }
            else if (e.Command == ApplicationCommands.Paste)
                ClickPaste(null, null);
        }

        private void ClickFormat(object sender, RoutedEventArgs e)
        {
            // Read-only content is never reformatted.
            if (MyConfigTextBox.IsReadOnly) return;

            if (!_clickExecuted)
            {
                _clickExecuted = true;
                PrintPretty();
            }

            _clickExecuted = false;
        }

        /// <summary>
        /// Checks syntax by parsing: XML through XmlDocument and JSON through RestSharp's
        /// SimpleJson. A successful parse shows the success message, and any exception's message is
        /// shown instead. With no format selected nothing is parsed and the success message still
        /// appears.
        /// </summary>
        private void ClickSyntax(object sender, RoutedEventArgs e)
        {
            try
            {
                switch (SelectedSyntax.Format)
                {
                    case PurposeFormat.XML:
                        var xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(Text);
                        break;

                    case PurposeFormat.Json:
                        var dyn = SimpleJson.DeserializeObject(Text);
                        break;
                }
                Msg.Info(NlsDlg.AvalonFindNoMessages);
            }
            catch (Exception ex)
            {
                Msg.Info(ex.Message);
            }
        }

        private void ClickFind(object sender, RoutedEventArgs e)
        {
            ApplicationCommands.Find.Execute(null, null);
        }

        private void ClickCut(object sender, RoutedEventArgs e)
        {
            if (MyConfigTextBox.IsReadOnly) return;

            if (!_clickExecuted)
            {
                _clickExecuted = true;
                MyConfigTextBox.Copy();
                var idx = MyConfigTextBox.SelectionStart;
                // The whole document text is rebuilt without the selection, and the caret is
                // placed where the selection began. For example, "abcdef" with start 2 and length
                // 3 becomes "abf" with the caret at 2.
                MyConfigTextBox.Document.Text = MyConfigTextBox.Document.Text.Remove(idx, MyConfigTextBox.SelectionLength);
                MyConfigTextBox.CaretOffset = idx;
            }

            _clickExecuted = false;
        }

        private void ClickCopy(object sender, RoutedEventArgs e)
        {
            if (!_clickExecuted)
            {
                _clickExecuted = true;
                MyConfigTextBox.Copy();
            }
            _clickExecuted = false;
        }

        private void ClickPaste(object sender, RoutedEventArgs e)
        {
            // Only a real click, which carries a non-null e, pastes here.
            if (!MyConfigTextBox.IsReadOnly && e != null)
                MyConfigTextBox.Paste();
        }

        private void ContextMenuShow(object sender, RoutedEventArgs e)
        {
            // Items are matched by Name, and each is shown only while enabled; items with other
            // names keep their current IsEnabled, but their visibility still follows it.
            foreach (var ch in MyConfigTextBox.ContextMenu.Items)
            {
                if (!(ch is MenuItem menuItem)) continue;

                switch (menuItem.Name)
                {
                    case "cMenuItemFind": menuItem.IsEnabled = true; break;
                    case "cMenuItemCopy": menuItem.IsEnabled = MyConfigTextBox.SelectionLength > 0; break;
                    case "cMenuItemPaste": menuItem.IsEnabled = !MyConfigTextBox.IsReadOnly; break;

                    case "cMenuItemCut":
                        menuItem.IsEnabled = !MyConfigTextBox.IsReadOnly && MyConfigTextBox.SelectionLength > 0;
                        break;

                    case "cMenuItemFormat":
                        menuItem.IsEnabled = SelectedSyntax.Format != PurposeFormat.None;
                        break;
                    case "cMenuItemCheckSyntax":
                        menuItem.IsEnabled = !MyConfigTextBox.IsReadOnly && SelectedSyntax.Format != PurposeFormat.None;
                        break;
                }
                menuItem.Visibility = menuItem.IsEnabled ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void MyConfigTextBox_TextChanged(object sender, EventArgs e)
        {
            // Writes the field instead of the setter, which would push the text back into the
            // document and raise another change.
            _text = MyConfigTextBox.Document.Text;
        }

        private void ButtonPrettyPrint_Click(object sender, RoutedEventArgs e)
        {
            PrintPretty();
        }

        private void PrintPretty()
        {
            // Beautifies with two-space indentation. Assigning MyConfigTextBox.Text replaces the
            // document, and SetFolding then recomputes the folds for the new layout.
            if (_foldingStrategy is BraceFoldingStrategy foldingStrategy)
                MyConfigTextBox.Text = foldingStrategy.Beautify(MyConfigTextBox.Text, "  ");
            else if (_foldingStrategy is XmlFoldingStrategy xmlFoldingStrategy)
            {
                MyConfigTextBox.Text = xmlFoldingStrategy.Beautify(MyConfigTextBox.Text, "  ");
            }
            SetFolding();
        }
        #endregion


        #region Interface erfüllen, das Binding zwischen XAML und C# ermöglicht ODER wofür das ganze UserControl eigentlich da ist
        public event PropertyChangedEventHandler PropertyChanged;

        public bool CanExecute => true;

        public bool TrueExecute => true;

        public int ViewModelItem
        {
            get { return _viewModelItem; }
            set { _viewModelItem = value; NotifyPropertyChanged(); }
        }

        private int _viewModelItem;


        // The calling member's name will be used as the parameter.
        internal void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // Raises PropertyChanged first, then applies side effects for a few property names
            // chosen by the caller's member name.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            switch (propertyName)
            {
                case "EditMode" when EditMode == EditContentMode.ReadOnly:
                    MyConfigTextBox.IsReadOnly = true;
                    break;

                case "Text" when Text != null:
                {
                    if (Text == null)
                        Text = "";

                    // Replaces the editor contents, which fires the document's TextChanged and,
                    // once Init has subscribed, ConfigTextChanged.
                    MyConfigTextBox.Document.Text = this.Text;
                    break;
                }
                case "SelectedSyntax":
                {
                    // Re-evaluates folding for the new syntax. The button visibility set next by
                    // Format overrides what SetFolding chose.
                    SetFolding();

                    switch (SelectedSyntax.Format)
                    {
                        case PurposeFormat.Json:
                        case PurposeFormat.XML:
                            UxPrettyPrintButton.Visibility = Visibility.Visible;
                            break;

                        default:
                            UxPrettyPrintButton.Visibility = Visibility.Collapsed;
                            break;
                    }

                    break;
                }
            }
        }

        #endregion
        /// <summary>
        /// Input whose first non-whitespace character is '&lt;' is parsed and re-serialized by
        /// XDocument, which indents it; for example "&lt;a&gt;&lt;b/&gt;&lt;/a&gt;" comes back with
        /// "&lt;b /&gt;" indented on its own line. The declaration is prepended on its own line
        /// because XDocument.ToString omits it. Null, empty or unparseable input is returned
        /// unchanged.
        /// </summary>
        private string GetPlainTextOrXml(string configValue)
        {
            if (!string.IsNullOrEmpty(configValue) &&
                configValue.TrimStart().StartsWith("<"))
            {
                try
                {
                    var doc = XDocument.Parse(configValue);
                    var result = string.Empty;
                    if (doc.Declaration != null)
                        result += doc.Declaration?.ToString() + "\n";
                    result += doc.ToString();
                    return result;
                }
                catch (Exception)
                {
                    return configValue;
                }
            }
            return configValue;
        }
    }

    /// <summary>
    /// Wraps a PurposeFormat for the syntax selector.
    /// </summary>
    public class Syntax
    {
        public PurposeFormat Format { get; set; }

        public string DisplayName
        {
            get
            {
                // PurposeFormat.None shows the localized no-format text, and any other value shows
                // its upper-cased enum name, so Json shows as "JSON".
                return Format == PurposeFormat.None ? NlsDlg.NoFormat : Format.ToString().ToUpper();
            }
        }
        public Syntax(PurposeFormat format)
        {
            Format = format;
        }
        public override bool Equals(object obj)
        {
            // Two Syntax objects are equal when their formats match; any other object type is
            // unequal.
            return !(obj is Syntax other) ? false : this.Format.Equals(other.Format);
        }
    }
}
