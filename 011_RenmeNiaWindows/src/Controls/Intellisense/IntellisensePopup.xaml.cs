/*
 * Shows a popup list of completion entries for an IntelliRichTextBox. The text typed between
 * StartPos and the caret filters the list. Keys the editor routes through KeyHandler move the
 * selection, and the chosen entry is inserted into the editor as a hyperlink starting at StartPos.
 * The constructor sorts and binds the entries and opens the popup at an absolute rectangle, while
 * Update rebinds a new list into an existing popup. FilterItems reapplies the filter from the
 * current caret, and Close notifies the editor and then drops the reference to it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using RenmeNia.Util;
using RenmeNia.Util.Public;
using RenmeNia.Windows.Controls.GlassWindow2;
using RenmeNia.Windows.Controls.RichText;


namespace RenmeNia.Windows.Controls.Intellisense {
    /// <summary>
    /// Interaction logic for IntellisensePopup.xaml
    /// </summary>
    public partial class IntellisensePopup {
        public List<Tuple<string, string>> List;
        private IntelliRichTextBox Edit { get; set; }
        public int FilterLength;
        private TextPointer StartPos { get; set; }
        /// <summary>
        /// Holds the lower-cased text typed since StartPos, or null so that every entry shows;
        /// ItemFilter reads it.
        /// </summary>
        private string FilterText { get; set; }

        /// <summary>
        /// The filter is removed and ItemsSource cleared before sorting, the first entry is
        /// selected, and the filter is reattached with FilterText null, so nothing is hidden until
        /// the next FilterItems call.
        /// </summary>
        public void Update(Point apt, List<IntellisenseItem> l, TextPointer startPos) {
            /* set empty list... sorting fails otherwise */
            uxList.Items.Filter = null;
            uxList.ItemsSource = null;
            // List.Sort reorders the caller's list in place, using IntellisenseItem's default
            // comparison.
            l.Sort();
            uxList.ItemsSource = l;
            /* select first item... does not work without manual call... weird */
            if(uxList.Items.Count > 0) {
                uxList.SelectedItem = uxList.Items[0];
            }
            FilterText = null;
            uxList.Items.Filter = ItemFilter;
            StartPos = startPos;
            PlacementRectangle = new Rect(apt, new Size(100, 200));
        }

        public IntellisensePopup(IntelliRichTextBox edit, Point apt, IntellisenseList l, TextPointer startPos) {
            InitializeComponent();
            Edit = edit;
            // The sorted result replaces l, and the first entry is selected before the filter is
            // attached; FilterItems then applies whatever text is already typed.
            l = l.SortEntries();
            uxList.ItemsSource = l;
            /* select first item... does not work without manual call... weird */
            if(uxList.Items.Count > 0) {
                uxList.SelectedItem = uxList.Items[0];
            }
            uxList.Items.Filter = ItemFilter;
            StartPos = startPos;
            FilterItems();
            PlacementRectangle = new Rect(apt, new Size(100, 200));
            Placement = PlacementMode.Absolute;
            IsOpen = true;
        }

        /// <summary>
        /// Example: with StartPos just before the typed "Fo" and the caret after it, the offset is
        /// positive and FilterText becomes "fo". Whitespace-only text, or a caret at or before
        /// StartPos, clears the filter.
        /// </summary>
        internal void FilterItems(){
            TextPointer curEnd = Edit.CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward);
            // Without a StartPos, the start is the caret itself, which gives offset 0 and no
            // filter.
            TextPointer start = StartPos ?? curEnd;
            if((start != null && curEnd != null ? start.GetOffsetToPosition(curEnd) : 0) > 0){
                TextRange range = new TextRange(start, curEnd);
                FilterText = range.Text.ToLower();
                if(String.IsNullOrWhiteSpace(FilterText)) {
                    FilterText = null;
                }
            }else{
                FilterText = null;
            }
            // Reassigning Filter makes the view test every entry again against the new FilterText.
            uxList.Items.Filter = ItemFilter;
            /* handle empty selection because of deleted items */
            if(uxList.SelectedItem == null && uxList.Items.Count > 0) {
                uxList.SelectedItem = uxList.Items[0];
            }

            /* scroll selected item into view if available... this boosts performance when using arrow keys */
            if( uxList.SelectedItem != null) {
                uxList.ScrollIntoView(uxList.SelectedItem);
            }
        }

        /// <summary>
        /// Performs a case-insensitive substring test: with FilterText "fo", an entry shown as
        /// "Info" passes, and an entry with null DisplayText never does.
        /// </summary>
        public bool ItemFilter(Object obj) {
            if(FilterText == null) {
                return true;
            }
            return (((IntellisenseItem) obj).DisplayText != null &&
                        ((IntellisenseItem) obj).DisplayText.ToLower().Contains(FilterText));
        }

        /// <summary>
        /// The editor is notified and its callback invoked while Edit is still set; after Edit is
        /// nulled, the null-conditional calls skip both on any later Close.
        /// </summary>
        public void Close() {
            ReleaseMouseCapture();
            IsOpen = false;
            uxList.ItemsSource = null;
            Edit?.OnIntellisensePopupClosed();
            Edit?.IntelliInfo.EntryInsertedCallback?.Invoke();
            Edit = null;
        }


        /// <summary>
        /// Inserts only when the caret is at or after StartPos, and logs any exception from the
        /// offset or the insert; the popup still closes unless closePopup is false.
        /// </summary>
        private void InsertSelectedItem(bool closePopup = true) {
            IntellisenseItem item = uxList.SelectedItem as IntellisenseItem;

            if(item != null) {
                try {
                    if(CaretOffset >= 0) {
                        Edit.InsertHyperlink(StartPos, item.DisplayText, item.Url, null);
                    }
                }
                catch(Exception ex) {
                    Logger.ExceptionOut(ex);
                }
            }

            if(closePopup) {
                Close();
            }
        }
        /// <summary>
        /// Returns true when the popup consumes the key and false when the editor should handle it
        /// as well; the navigation keys Home, End, PageUp, PageDown, Left and Right are swallowed.
        /// </summary>
        internal bool KeyHandler(IntelliRichTextBox edit, KeyEventArgs e) {
            switch(e.Key) {
            case Key.Return:
                InsertSelectedItem();
                return true;
            case Key.PageUp:
            case Key.PageDown:
            case Key.End:
            case Key.Home:
            case Key.Left:
            case Key.Right:
                return true;
                
            case Key.Back:
                bool closePopup;
                 try{
                    // The popup closes when the caret is less than one position past StartPos (for
                    // example, the typed text "F" at offset 1 has not yet been deleted, so it
                    // stays open) or when the offset cannot be computed.
                    closePopup = CaretOffset < 1;
                }catch{
                    closePopup = true;
                }
                if(closePopup) {
                    Close();
                }
                return false;
            
            case Key.Escape:
                Close();
                return true;
            case Key.Up:
                if(uxList.SelectedIndex > 0) {
                    uxList.SelectedIndex--;
                    uxList.ScrollIntoView(uxList.SelectedItem);
                }
                return true;

            case Key.Down:
                if(uxList.SelectedIndex < (uxList.Items.Count - 1)) {
                    uxList.SelectedIndex++;
                    uxList.ScrollIntoView(uxList.SelectedItem);
                }
                return true;
            case Key.Y:
            case Key.Z:
                if(Keyboard.Modifiers == ModifierKeys.Control) {
                    e.Handled = true;
                }
                return false;
            default:
                // A key that maps to one of the editor's separator characters inserts the
                // selection without closing the popup, and the key still reaches the editor.
                char c = RenmeNia.Util.KeyboardHelper.GetCharFromKey(e.Key);
                if(edit.IntelliInfo.Separators.Contains(c)) {
                    InsertSelectedItem(false);
                }
                return false;
            }
        }

        private void ScrollViewerScrollChangedCb(object sender, ScrollChangedEventArgs e) {
            // MinWidth only grows, so the popup does not narrow when scrolling shows shorter
            // entries.
            MinWidth = Math.Max(MinWidth, uxBorder.DesiredSize.Width);
        }


        private void ListItemMouseLeftButtonDownCb(object sender, MouseButtonEventArgs e) {
            try {
                // Hit-tests the click point and walks up to its ListBoxItem; a click outside any
                // item inserts nothing, but the popup still closes.
                ListBoxItem lbi = ElementNavigator.TryFindVisualToParent<ListBoxItem>(uxList.InputHitTest(e.GetPosition(uxList)) as UIElement);
                IntellisenseItem i = lbi != null ? (IntellisenseItem)lbi.Content : null;
                if(i != null) {
                    Edit.InsertHyperlink(StartPos, i.DisplayText, i.Url, null);
                }
            }
            catch(Exception ex) {
                Logger.ExceptionOut(ex);
            }
            Close();
        }
        int CaretOffset {
            get {
                // Gives the offset from StartPos to the caret, which is negative when the caret
                // lies before StartPos.
                TextPointer curEnd = Edit.CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward);
                return StartPos.GetOffsetToPosition(curEnd);
            }
        }

        /// <summary>
        /// Capture is requested at ApplicationIdle priority, after pending layout and input work;
        /// Close releases it.
        /// </summary>
        private void UxBorder_OnLoaded(object sender, RoutedEventArgs e) {
            // more forceful 
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(delegate () { uxList.CaptureMouse(); }));
        }
    }
}
