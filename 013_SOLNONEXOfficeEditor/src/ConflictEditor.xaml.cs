/*
 * Shows two versions of one table element side by side, with the local version in the first column
 * and the repository version in the second, as one PropertyEdit row per cell UUID, and lets the
 * user pick which value to keep in each row. DisplayTableCell builds the rows and has to run
 * before the list's Loaded handler, which reads them back from ItemsSource. That handler picks the
 * starting column from SyncAction and shades word differences in rich-text rows. Each pair of rich
 * text boxes keeps a content string in its Tag, which is reloaded into the box before every new
 * diff and is what Save writes back to Value1 and Value2. Save then raises ConflictEdited with the
 * rows and both versions and ends the hosting dialog, while Cancel only closes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SOLNONEX.Office.Editor.DifferenceEngine;
using SOLNONEX.Office.RichTextControl;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
using System.Windows.Markup;
using System.IO;
using System.Text;
using System.Windows.Media;
using SOLNONEX.Office.Shared.Internationalization;
using System.Windows.Controls.Primitives;

namespace SOLNONEX.Office.Editor
{
    /// <summary>
    /// Interaction logic for ConflictEditor.xaml
    /// </summary>
    public partial class ConflictEditor : UserControl
    {
        /// <summary>
        /// When false, rows that are not conflicts are hidden and conflict rows stay visible. It
        /// starts true, so every row is shown.
        /// </summary>
        private bool _allVisible = true;

        /// <summary>
        /// DisplayTableCell reads this flag when it builds rows, so SetReadOnlyMode has to be
        /// called before DisplayTableCell for rows to come out read-only. The flag also makes Save
        /// close the window before doing anything else.
        /// </summary>
        private bool _isReadOnlyMode;
            
        /// <summary>
        /// The property can only be set. Its value is read only in properties_Loaded, so it has to
        /// be set before the list loads for it to decide which column starts selected.
        /// </summary>
        public SyncronizationAction SyncAction { set { _syncAction = value; } }

        /// <summary>
        /// The local version passed to DisplayTableCell. Its cells fill the first column, and it is
        /// handed on in ConflictEditedEventArgs when the user saves.
        /// </summary>
        private ITableElement _localVers;

        /// <summary>
        /// The repository version passed to DisplayTableCell. Its cells fill the second column and
        /// set the order of the first rows.
        /// </summary>
        private ITableElement _repVers;

        private SyncronizationAction _syncAction;

        /// <summary>
        /// HandlePropertiesListScrollChanged stores this the first time a scroll change finds a
        /// ScrollViewer, and after that it is not looked up again.
        /// </summary>
        private ScrollViewer _scrollViewer;

        public ConflictEditor()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Keeps the two radio buttons of one row mutually exclusive and stores the chosen column
        /// in the row's PropertyEdit. The buttons are found through the enclosing ListViewItem, and
        /// a row with any count other than two throws.
        /// </summary>
        private void CheckClicked(object sender, RoutedEventArgs e)
        {
            RadioButton senderBtn = sender as RadioButton;
            ListViewItem itemUpdate = senderBtn.TryFindParent<ListViewItem>();
            List<RadioButton> btns = itemUpdate.GetChilds<RadioButton>();

            if (btns.Count != 2)
            {
                throw new Exception("There are more or less than 2 checkboxes in this listviewitem");
            }
            // The sibling is set to the opposite of the sender, so exactly one of the pair ends up
            // checked. btns[0] and btns[1] are in the order GetChilds returns them.
            if (btns[0].Equals(senderBtn))
            {
                btns[1].IsChecked = !senderBtn.IsChecked;
            }
            else
            {
                btns[0].IsChecked = !senderBtn.IsChecked;
            }
            // A read-only row always resolves to the second column, whichever button was clicked,
            // the same way SetSelected treats it.
            if (((PropertyEdit)itemUpdate.Content).IsReadOnly)
            {
                ((PropertyEdit)itemUpdate.Content).Selected = SelectedValueColumn.Second;
                return;                
            }

            // For a checked sender, its tag picks the column: "Left" gives First and any other tag
            // gives Second.
            if (senderBtn.IsChecked == true)
            {
                if (senderBtn.Tag.Equals("Left"))
                {
                    ((PropertyEdit)itemUpdate.Content).Selected = SelectedValueColumn.First;
                }
                else
                {
                    ((PropertyEdit)itemUpdate.Content).Selected = SelectedValueColumn.Second;
                }
            }
            else
            {
                // For an unchecked sender, the column still follows the sender's own tag: "Right"
                // gives Second and any other tag gives First.
                if (senderBtn.Tag.Equals("Right"))
                {
                    ((PropertyEdit)itemUpdate.Content).Selected = SelectedValueColumn.Second;
                }
                else
                {
                    ((PropertyEdit)itemUpdate.Content).Selected = SelectedValueColumn.First;
                }
            }
        }

        /// <summary>
        /// Builds one PropertyEdit per distinct cell UUID across both versions and makes the list
        /// its ItemsSource. Repository cells come first, in the order of
        /// RepositoryVersion.Cells.Values, followed by local-only cells in local order.
        /// conflictStatus is looked up only for UUIDs present on both sides and must contain every
        /// one of them, or its indexer throws KeyNotFoundException. Rows that are missing on either
        /// side are always flagged as conflicts.
        /// </summary>
        public void DisplayTableCell(ITableElement localVersion, ITableElement RepositoryVersion, Dictionary<string, bool> conflictStatus)
        {
            if (localVersion == null)
            {
                throw new ArgumentNullException("element1");
            }
            if (RepositoryVersion == null)
            {
                throw new ArgumentNullException("element2");
            }

            _localVers = localVersion;
            _repVers = RepositoryVersion;

            List<PropertyEdit> properties = new List<PropertyEdit>();

            // Both value lists are read by position, while local cells are also looked up by UUID
            // through the dictionary.
            List<ITableCell> localValues = localVersion.Cells.Values.ToList();
            List<ITableCell> repsValues = RepositoryVersion.Cells.Values.ToList();
            // For example, repository cells A and B with local cells B and C give row A
            // (DocumentSide) and row B (present on both sides) here. Row C (ServerSide) is added
            // by the second loop.
            for (int i = 0; i < RepositoryVersion.Cells.Count; i++)
            {
                string uuid = repsValues[i].UUID;
                string name = repsValues[i].Name;
                TYPE typ = repsValues[i].Type;
                string RepositoryValue = repsValues[i].Value;

                string Col1Value = null;
                MissingCell missingCell = MissingCell.None;
                // A repository cell with no local counterpart leaves Col1Value null and marks the
                // row as missing on the document side.
                if (!_localVers.Cells.ContainsKey(uuid))
                {
                    missingCell = MissingCell.DocumentSide;

                }
                else
                {
                    Col1Value = _localVers.Cells[uuid].Value;
                }

                // A row is read-only when the whole editor is in read-only mode or when the
                // repository cell itself is read-only.
                PropertyEdit p = new PropertyEdit(uuid, name, typ, Col1Value, RepositoryValue, _isReadOnlyMode || repsValues[i].IsReadOnly);
                p.IsConflict = missingCell == MissingCell.None ? conflictStatus[uuid] : true;
                p.Selected = SelectedValueColumn.First;
                p.MissingCell = missingCell;
                // The local cell's possible values are taken only when the repository cell has
                // some and the local cell exists and has some as well.
                if (repsValues[i].PossibleValues.Count > 0)
                {
                    p.PossibleValues2 = repsValues[i].PossibleValues;
                    if (missingCell == MissingCell.None && _localVers.Cells[uuid].PossibleValues.Count>0)
                    {
                        p.PossibleValues1 = _localVers.Cells[uuid].PossibleValues;
                    }
                }
                properties.Add(p);
            }

            // Adds rows for local cells whose UUID no repository cell had, found by scanning the
            // rows built so far.
            for (int i = 0; i < _localVers.Cells.Count; i++)
            {
                if (properties.Where(p => p.Identifier.Equals(localValues[i].UUID)).Count() == 0)
                {
                    string uuid = localValues[i].UUID;
                    string name = localValues[i].Name;
                    TYPE typ = localValues[i].Type;
                    string RepositoryValue = null;
                    string Col1Value = localValues[i].Value;

                    // These rows have no repository value, so missingCell is always ServerSide
                    // here. That makes IsConflict true, skips the conflictStatus lookup, and puts
                    // the local cell's possible values into PossibleValues2.
                    MissingCell missingCell = MissingCell.ServerSide;
                    PropertyEdit p = new PropertyEdit(uuid, name, typ, Col1Value, RepositoryValue, _isReadOnlyMode || localValues[i].IsReadOnly);
                    p.IsConflict = missingCell == MissingCell.None ? conflictStatus[uuid] : true;
                    p.Selected = SelectedValueColumn.First;
                    p.MissingCell = missingCell;
                    if (localValues[i].PossibleValues.Count > 0)
                    {
                        p.PossibleValues2 = localValues[i].PossibleValues;
                        if (missingCell == MissingCell.None && localValues[i].PossibleValues.Count > 0)
                        {
                            p.PossibleValues1 = localValues[i].PossibleValues;
                        }
                    }
                    properties.Add(p);
                }
            }
            
            // Replaces any earlier rows. The Loaded handler and Save both cast ItemsSource back to
            // List<PropertyEdit>.
            this.properties.ItemsSource = properties;
        }

        /// <summary>
        /// Scrolls by the raw wheel delta. A positive delta (wheel forward) lowers the vertical
        /// offset, so one notch of 120 moves the view up by 120 units.
        /// </summary>
        private void ScrollViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            (sender as ScrollViewer).ScrollToVerticalOffset((sender as ScrollViewer).VerticalOffset - e.Delta);
        }

        /// <summary>
        /// Switches the editor to view-only: it hides the conflict filter and the select-all-left
        /// and select-all-right buttons and relabels Save from the localized resources. The flag
        /// only affects rows built by later DisplayTableCell calls.
        /// </summary>
        public void SetReadOnlyMode()
        {
            _isReadOnlyMode = true;
            btnConflictView.Visibility = Visibility.Collapsed;
            btnLeftValuesChecked.Visibility = Visibility.Collapsed;
            btnRightValuesChecked.Visibility = Visibility.Collapsed;
            btnSave.Content = SOLNONEX.Office.Shared.Internationalization.Resources.ConflictEditorBtnSaveReadOnly;
        }

        /// <summary>
        /// Commits the user's choices. For each rich-text row, it reloads the Tag content into both
        /// boxes and copies the Tags into Value1 and Value2. It then raises ConflictEdited and ends
        /// the dialog. In read-only mode the hosting window is closed first, and the event is still
        /// raised afterwards.
        /// </summary>
        void ConflictSolved_Save(object sender, RoutedEventArgs e)
        {
            // close window if possible
            Window window = (this.Parent as Window);

            if (_isReadOnlyMode && window != null)
            {
                window.Close();
            }

            // Rows are read back from ItemsSource, so DisplayTableCell must have run before this.
            List<PropertyEdit> items = properties.ItemsSource as List<PropertyEdit>;

            // Only rich-text rows are processed here. A row whose container does not hold exactly
            // two non-null BindableRichTextBox children keeps its values as they are.
            foreach (PropertyEdit item in items.Where(o => o.CellType == TYPE.RichText).Select(j => j).ToList())
            {
                List<BindableRichTextBox> fd = properties.ItemContainerGenerator.ContainerFromItem(item).GetChilds<BindableRichTextBox>();
                if (fd.Count == 2 && fd[0] != null && fd[1] != null)
                {
                    try
                    {
                        // The boxes are made writable, with updates disabled, while their content
                        // is replaced. The finally block makes them read-only again even if
                        // loading throws.
                        DisableBindingForRTBs(fd);

                        ReloadOldContent(fd[0], fd[1]);

                        if (fd[0].Document != null)
                        {
                            SaveContent(fd[0].Document);
                        }
                        if (fd[1].Document != null)
                        {
                            SaveContent(fd[1].Document);
                        }
                        // The values written back to the row are the Tag strings of the two boxes,
                        // the first going to Value1 and the second to Value2.
                        item.Value1 = (string)fd[0].Tag;
                        item.Value2 = (string)fd[1].Tag;
                    }
                    finally
                    {
                        EnableBindingForRTBs(fd);
                    }
                }
            }
            if (ConflictEdited != null)
            {
                ConflictEdited(this, new ConflictEditedEventArgs(items, _localVers, _repVers));
            }
            // Setting DialogResult closes a window that was shown with ShowDialog. For a window
            // not shown modally, WPF throws InvalidOperationException, which is caught so the
            // window is closed directly.
            if (window != null)
            {
                try
                {
                    window.DialogResult = true;
                }
                catch
                {
                    // lets close the window on our own
                    window.Close();
                }
            }
        }

        /// <summary>
        /// Selects one column for every row at once. Each radio button under the list whose Tag
        /// matches the chosen side is checked and all others are unchecked. Then each row's
        /// Selected is set directly.
        /// </summary>
        private void SetSelected(SelectedValueColumn column)
        {
            // Maps the column to the radio buttons' Tag text: First becomes "Left" and anything
            // else becomes "Right".
            string msg = column == SelectedValueColumn.First ? "Left" : "Right";

            //change checkboxes
            foreach (RadioButton btn in properties.GetChilds<RadioButton>())
            {
                if ((btn.Tag as string).Equals(msg))
                {
                    btn.IsChecked = true;
                }
                else
                {
                    btn.IsChecked = false;
                }
            }
            //change items values
            foreach (PropertyEdit item in properties.Items)
            {
                // A read-only row always takes the server value, as in the row's own handler.
                if (msg.Equals("Left") && !item.IsReadOnly)
                {
                    item.Selected = SelectedValueColumn.First;
                }
                else
                {
                    item.Selected = SelectedValueColumn.Second;
                }
            }
        }

        /// <summary>
        /// Converts a string (utf8) to a byte array
        /// </summary>
        /// <param name="str">The UTF8 string.</param>
        private byte[] GetBytes(string str)
        {
            if (str == null)
            {
                throw new ArgumentNullException("str");
            }
            // A default UTF8Encoding writes no byte-order mark, so the bytes start directly with
            // the text.
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// Converts byte array (utf8 encoding)) to a string.
        /// </summary>
        /// <param name="arr">The byte array.</param>
        private string GetString(byte[] arr)
        {
            if (arr == null)
            {
                throw new ArgumentNullException("arr");
            }

            // The default constructor does not throw on invalid bytes, so invalid sequences are
            // replaced instead of raising an error.
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetString(arr);
        }

        /// <summary>
        /// Splits a FlowDocument into TextPosition entries. Each run of symbols up to the next
        /// single space becomes one word entry, and each space becomes an entry of its own, with i
        /// counting entries in order. Non-text positions such as element starts and ends are
        /// skipped one symbol at a time. content receives all entries concatenated, or null for a
        /// null document, which yields an empty list. For example, text starting "ab c" begins with
        /// the entries "ab" and " " at indexes 0 and 1.
        /// </summary>
        private List<TextPosition> DocumentContent(FlowDocument doc, out string content)
        {
            content = null;
            if (doc == null)
            {
                return new List<TextPosition>();
            }
            TextPointer p1 = doc.ContentStart;
            List<TextPosition> texts = new List<TextPosition>();

            StringBuilder contentSB = new StringBuilder();

            int i = 0;
            while (p1 != null && p1.CompareTo(doc.ContentEnd) != 0)
            {
                bool isContext = false;

                if (p1.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                {
                    isContext = true;
                    // p2 is one symbol ahead, so txt is the single character at p1.
                    TextPointer p2 = p1.GetPositionAtOffset(1, LogicalDirection.Forward);
                    TextRange txt = new TextRange(p1, p2);
                    if (txt.Text != " ")
                    {
                        TextPosition t = new TextPosition(txt.Text, i, p1, p2);
                        // Advances one symbol at a time until the single-symbol range is a space.
                        // A range over an element edge is not a space, so a word can run across
                        // formatting or paragraph boundaries. At the document end, p1 jumps to
                        // DocumentEnd and the scan stops.
                        while (txt.Text != " ")
                        {
                            if (p2.CompareTo(p2.DocumentEnd) != 0)
                            {
                                p1 = p2;
                                p2 = p1.GetPositionAtOffset(1, LogicalDirection.Forward);
                                txt = new TextRange(p1, p2);
                            }
                            else
                            {
                                p1 = p2.DocumentEnd;
                                break;
                            }
                        }
                        // p1 now sits before the terminating space, or at the document end. The
                        // word ends there, and its text is read back from the whole range.
                        t.PointerEnd = p1;
                        t.Word = new TextRange(t.PointerStart, t.PointerEnd).Text;
                        texts.Add(t);
                        contentSB.Append(t.Word);
                    }
                    else
                    {
                        TextPosition t = new TextPosition(txt.Text, i, p1, p2);
                        texts.Add(t);
                        contentSB.Append(txt.Text);
                        // A space entry spans exactly one symbol, so p1 moves just past it.
                        p1 = p1.GetPositionAtOffset(1, LogicalDirection.Forward);
                    }
                    i = i + 1;
                }
                // In a non-text context, the loop steps past one symbol so the outer loop always
                // makes progress.
                if (!isContext)
                {
                    p1 = p1.GetPositionAtOffset(1, LogicalDirection.Forward);
                }
            }
            content = contentSB.ToString();
            return texts;
        }

        /// <summary>
        /// Sets DisableUpdate on every box in the list. Both the enable and disable helpers use
        /// this.
        /// </summary>
        private void SetDisableBindingForRTBs(List<BindableRichTextBox> items, bool value)
        {
            foreach (BindableRichTextBox item in items)
            {
                item.DisableUpdate = value;
            }
        }

        /// <summary>
        /// Ends a window of programmatic edits: DisableUpdate goes back to false and the boxes
        /// become read-only.
        /// </summary>
        private void EnableBindingForRTBs(List<BindableRichTextBox> items)
        {
            SetDisableBindingForRTBs(items, false);
            foreach (BindableRichTextBox item in items)
            {
                item.IsReadOnly = true;
            }
        }

        /// <summary>
        /// Opens a window for programmatic edits: DisableUpdate is set to true and the boxes become
        /// writable. Each call in this control is paired with EnableBindingForRTBs in a finally
        /// block.
        /// </summary>
        private void DisableBindingForRTBs(List<BindableRichTextBox> items)
        {
            SetDisableBindingForRTBs(items, true);
            foreach (BindableRichTextBox item in items)
            {
                item.IsReadOnly = false;
            }
        }

        /// <summary>
        /// Serializes the document to XAML with XamlWriter. Any exception is swallowed and null is
        /// returned, which is also the result for a null document.
        /// </summary>
        private string SaveContent(FlowDocument flowDocument)
        {
            try
            {
                if (flowDocument != null)
                {
                    return XamlWriter.Save(flowDocument);
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Replaces the whole text of the range with content. Strings starting with "&lt;Flow",
        /// such as the markup XamlWriter produces for a FlowDocument, are loaded as XAML, and
        /// anything else is loaded as plain text. content must not be null, because GetBytes throws
        /// on null.
        /// </summary>
        private void LoadContent(string content, TextRange range)
        {
            MemoryStream xaml = new MemoryStream(GetBytes(content));

            if (content.StartsWith("<Flow"))
            {
                range.Load(xaml, DataFormats.Xaml);
                return;
            }

            range.Load(xaml, DataFormats.Text);
        }

        /// <summary>
        /// Runs when the list loads, after DisplayTableCell has set ItemsSource. ReplaceInModel
        /// starts every row on the left (local) values, and any other action starts them on the
        /// right. Then, for each rich-text row, it stores Value1 and Value2 in the two boxes' Tags
        /// and shades their differences.
        /// </summary>
        private void properties_Loaded(object sender, RoutedEventArgs e)
        {
            if (_syncAction == SyncronizationAction.ReplaceInModel)
            {
                SetSelected(SelectedValueColumn.First);
            }
            else
            {
                SetSelected(SelectedValueColumn.Second);
            }

            // ContainerFromItem returns the generated item container for the row. The two rich
            // text boxes inside it are taken in the order GetChilds finds them, and the first one
            // receives Value1.
            foreach (PropertyEdit item in (this.properties.ItemsSource as List<PropertyEdit>).Where(o => o.CellType == TYPE.RichText).Select(j => j).ToList())
            {
                List<BindableRichTextBox> fd = properties.ItemContainerGenerator.ContainerFromItem(item).GetChilds<BindableRichTextBox>();
                if (fd.Count == 2 && fd[0] != null && fd[1] != null)
                {
                    DisableBindingForRTBs(fd);
                    try
                    {
                        // The Tags are set before diffing, so ShowDifferencesForPair keeps these
                        // strings instead of serializing the documents.
                        fd[0].Tag = item.Value1;
                        fd[1].Tag = item.Value2;

                        ShowDifferencesForPair(fd[0], fd[1]);
                    }
                    finally
                    {
                        EnableBindingForRTBs(fd);
                    }
                }
            }
        }

        /// <summary>
        /// Loads each box's Tag string back over its entire document, replacing the text along with
        /// any background shading from a previous diff. A box whose Tag is not a string is left
        /// unchanged.
        /// </summary>
        private void ReloadOldContent(BindableRichTextBox sourceDoc, BindableRichTextBox destinationDoc)
        {
            if (sourceDoc.Tag != null && sourceDoc.Tag is string)
            {
                LoadContent((string)sourceDoc.Tag, new TextRange(sourceDoc.Document.ContentStart, sourceDoc.Document.ContentEnd));
            }
            if (destinationDoc.Tag != null && destinationDoc.Tag is string)
            {
                LoadContent((string)destinationDoc.Tag, new TextRange(destinationDoc.Document.ContentStart, destinationDoc.Document.ContentEnd));
            }
        }

        /// <summary>
        /// Shades word differences between two boxes, treating the first as the diff source and the
        /// second as the destination. Each document is split into word entries. If a box has no Tag
        /// yet, its current document is serialized as XAML and stored there first, so later reloads
        /// start from this content.
        /// </summary>
        private void ShowDifferencesForPair(BindableRichTextBox sourceDoc, BindableRichTextBox destinationDoc)
        {
            // get differences
            List<TextPosition> sFile = null;
            if (sourceDoc.Document != null)
            {
                string c;
                sFile = DocumentContent(sourceDoc.Document, out c);
                if (sourceDoc.Tag == null)
                {
                    string o = null;
                    if (sourceDoc.Document != null)
                    {
                        o = SaveContent(sourceDoc.Document);
                    }
                    sourceDoc.Tag = o;
                }
            }
            List<TextPosition> dFile = null;
            if (destinationDoc.Document != null)
            {
                string c;
                dFile = DocumentContent(destinationDoc.Document, out c);

                if (destinationDoc.Tag == null && destinationDoc.Document != null)
                {
                    string d = SaveContent(destinationDoc.Document);
                    destinationDoc.Tag = d;
                }
            }

            DiffListTextFile source;
            DiffListTextFile destination;

            // Perform a 3rd party text diff that returns a series of diff spans here
            ArrayList diffs = TextDiff(sFile, dFile, out source, out destination);

            // Loop through the return diff spans applying color shading as we go
            // to denote diffs spans
            foreach (DiffResultSpan diffResultSpan in diffs)
            {
                // Span indexes and lengths count entries in the word lists, so SourceIndex + i and
                // DestIndex + i pick the matching TextPosition, whose pointers give the range to
                // shade. Spans with any other status are left unshaded.
                switch (diffResultSpan.Status)
                {
                    // A replaced span is shaded red on the source side and light gray on the
                    // destination side, entry by entry.
                    case DiffResultSpanStatus.Replace:
                        for (int i = 0; i < diffResultSpan.Length; i++)
                        {
                            TextRange sourceRange = new TextRange(sFile[diffResultSpan.SourceIndex + i].PointerStart, sFile[diffResultSpan.SourceIndex + i].PointerEnd);
                            TextRange destinationRange = new TextRange(dFile[diffResultSpan.DestIndex + i].PointerStart, dFile[diffResultSpan.DestIndex + i].PointerEnd);
                            // The values read here are discarded, and only ApplyPropertyValue
                            // changes the document.
                            sourceRange.GetPropertyValue(FlowDocument.BackgroundProperty);
                            destinationRange.GetPropertyValue(FlowDocument.BackgroundProperty);
                            sourceRange.ApplyPropertyValue(FlowDocument.BackgroundProperty, Brushes.Red);
                            destinationRange.ApplyPropertyValue(FlowDocument.BackgroundProperty, Brushes.LightGray);
                        }

                        break;

                    // This diff span represents only something in the source. It is shaded in red.
                    case DiffResultSpanStatus.DeleteSource:
                        for (int i = 0; i < diffResultSpan.Length; i++)
                        {
                            TextRange range = new TextRange(sFile[diffResultSpan.SourceIndex + i].PointerStart, sFile[diffResultSpan.SourceIndex + i].PointerEnd);
                            range.GetPropertyValue(FlowDocument.BackgroundProperty);
                            range.ApplyPropertyValue(FlowDocument.BackgroundProperty, Brushes.Red);
                        }

                        break;

                    // This diff span represents only something in the destination. Therefore on the
                    // new version, the result of the destination, it is shaded in green.
                    case DiffResultSpanStatus.AddDestination:
                        for (int i = 0; i < diffResultSpan.Length; i++)
                        {
                            TextRange range2 = new TextRange(dFile[diffResultSpan.DestIndex + i].PointerStart, dFile[diffResultSpan.DestIndex + i].PointerEnd);
                            range2.GetPropertyValue(FlowDocument.BackgroundProperty);
                            range2.ApplyPropertyValue(FlowDocument.BackgroundProperty, Brushes.LightGreen);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Perform a word based diff on the document content passed
        /// (a "word" has an array index but no line number information
        /// to be displayed later. This uses a third party open sourced diff
        /// engine
        /// </summary>
        /// <param name="sFile">Words of the left document</param>
        /// <param name="dFile">Words of the right document</param>
        /// <returns>An ArrayList of DiffResultSpan objects. This indicated
        /// where the diffs occur between the 2 files.</returns>
        private ArrayList TextDiff(List<TextPosition> sFile, List<TextPosition> dFile, out DiffListTextFile source, out DiffListTextFile destination)
        {
            source = null;
            destination = null;
            try
            {
                if (sFile != null)
                {
                    source = new DiffListTextFile(sFile.Select(p => p.Word).ToList());
                }
                else
                {
                    source = new DiffListTextFile(new List<string>());
                }

                if (dFile != null)
                {
                    destination = new DiffListTextFile(dFile.Select(p => p.Word).ToList());
                }
                else
                {
                    destination = new DiffListTextFile(new List<string>());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "File Error");
                return null;
            }

            try
            {
                DiffEngine diff = new DiffEngine();
                diff.ProcessDiff(source, destination, DiffEngineLevel.SlowPerfect);
                return diff.DiffReport();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + Environment.NewLine + Environment.NewLine + "***STACK***" + Environment.NewLine + ex.StackTrace, "Compare Error");
            }
            return null;
        }

        /// <summary>
        /// When a rich-text editor in a row loses focus, the row's two boxes are reloaded from
        /// their Tags and their differences are shaded again. Any exception is swallowed, including
        /// the one raised for a row without two boxes. The finally block always makes the boxes
        /// read-only again.
        /// </summary>
        void TextEditor_LostFocus(object sender, RoutedEventArgs e)
        {
            TextEditor editor = sender as TextEditor;
            ListViewItem item = editor.TryFindParent<ListViewItem>();

            List<BindableRichTextBox> fd = item.GetChilds<BindableRichTextBox>();
            try
            {
                DisableBindingForRTBs(fd);
                                
                ReloadOldContent(fd[0], fd[1]);
                ShowDifferencesForPair(fd[0], fd[1]);
                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                EnableBindingForRTBs(fd);
            }
        }

        /// <summary>
        /// Applies the left (local) column to every row, except read-only rows, which SetSelected
        /// keeps on the right.
        /// </summary>
        private void SetLeftValues_Click(object sender, RoutedEventArgs e)
        {
            SetSelected(SelectedValueColumn.First);
        }

        /// <summary>
        /// Applies the right (repository) column to every row, including read-only rows.
        /// </summary>
        private void SetRightValues_Click(object sender, RoutedEventArgs e)
        {
            SetSelected(SelectedValueColumn.Second);
        }

        /// <summary>
        /// A checked button hides rows that are not conflicts, while an unchecked or indeterminate
        /// (null) state shows all rows. Conflict rows are set visible in every case.
        /// </summary>
        private void ShowHideConflicts_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton btn = sender as ToggleButton;
            if(btn == null)
            {
                return;
            }
            this._allVisible = !btn.IsChecked.GetValueOrDefault();
            foreach (PropertyEdit item in this.properties.Items)
            {
                if (item.IsConflict)
                {
                    item.IsVisibleInEditor = true;
                }
                else
                {
                    item.IsVisibleInEditor = this._allVisible;
                }
            }
        }

        /// <summary>
        /// Closes the hosting window without raising ConflictEdited, so no choices are reported.
        /// Nothing happens when the control is not placed directly inside a Window.
        /// </summary>
        private void ConflictSolved_Cancel(object sender, RoutedEventArgs e)
        {
            Window window = (this.Parent as Window);
            if (window != null)
            {
                window.Close();
            }
        }

        
        /// <summary>
        /// Stores the first ScrollViewer found under the list on the first scroll change that finds
        /// one. Later events skip the lookup.
        /// </summary>
        private void HandlePropertiesListScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (this._scrollViewer == null)
            {
                List<ScrollViewer> t = this.properties.GetChilds<ScrollViewer>();
                if (t.Count > 0)
                {
                    this._scrollViewer = t[0];
                }
            }
        }

        /// <summary>
        /// Raised only by the Save handler, with the rows and the two versions last passed to
        /// DisplayTableCell. Cancel does not raise it.
        /// </summary>
        public event ConflictEditedHandler ConflictEdited;
    }
}
