/*
 * A ListBox that lets the user reorder its bound items by dragging, or by calling the move-up and
 * move-down methods, writing the new order straight into the underlying IList. The list owns one
 * drag helper at a time: a single-item one or a multi-item one, picked from SelectionMode. When
 * that property changes it swaps the helper and unhooks the old one through Free. A helper records
 * what was pressed on mouse down and starts a WPF DoDragDrop once DragDropUtils.DragDropCanStart
 * accepts the distance moved. On Drop it removes and reinserts items in SourceCollection, then
 * raises Resorted through the list. While dragging, item hit testing is off, a move adorner
 * follows the mouse, and a timer scrolls near the top or bottom edge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using RenmeNia.Util;
using RenmeNia.Util.ICC;
using System.Windows;
using System.Windows.Media;

namespace RenmeNia.Windows.Controls.ExtListBox
{
    public class SortableListBox : ListBox
    {
        private bool _IsSortable = true;

        public SortableListBox()
            : base()
        {
            this.AllowDrop = true;
            // Starts with the single-item helper, matching ListBox's default Single selection
            // mode; OnPropertyChanged replaces it when SelectionMode changes.
            this._dragDropHandler = new ListBoxDragAndDrop1(this);
            // Forwards the helper's DragStarting to this list's own DragStarting event, so
            // subscribers keep working when the helper is replaced.
            this._dragDropHandler.DragStarting += DragStartingCb;
        }


        public virtual bool IsSortable
        {
			get { return this._IsSortable; }
			set { this._IsSortable = value; }
        }

        private ListBoxDragAndDropBase _dragDropHandler;
        private ScrollViewer _scrollViewer;
        private DispatcherTimer _scrollTimer;

        private ScrollViewer _ScrollViewer
        {
            get
            {
                // Finds the first ScrollViewer in the visual tree on first use and caches it; a
                // null result is not cached, so the lookup is retried until the template has been
                // built.
                return _scrollViewer ?? (_scrollViewer = ElementNavigator.TryFindVisualChild<ScrollViewer>(this));
            }
        }

        internal FrameworkElement ScrollViewerContent
        {
            // Used by DragOverCb to compare the mouse against the scrolled content's width; it
            // assumes the template contains a ScrollViewer.
            get { return this._ScrollViewer.Content as FrameworkElement; }
        }

        public bool HideHorizontalScrollbar { get; set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Done at render time because the ScrollViewer only exists once the template is
            // applied; after it is Disabled the check skips the write on later renders.
            if (HideHorizontalScrollbar)
                if (_ScrollViewer != null && _ScrollViewer.HorizontalScrollBarVisibility != ScrollBarVisibility.Disabled)
                    _ScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
        }
        
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property.Equals(SelectionModeProperty))
            {
                // The old helper must be freed so its mouse and drag handlers leave the list;
                // otherwise two helpers would react to the same events.
                if (this._dragDropHandler != null)
                    this._dragDropHandler.Free();

                // Single selection drags one item; Multiple and Extended get the helper that drags
                // every selected item together.
                this._dragDropHandler = ((SelectionMode)e.NewValue == SelectionMode.Single)
                                    ? (ListBoxDragAndDropBase)new ListBoxDragAndDrop1(this)
                                    : (ListBoxDragAndDropBase)new ListBoxDragAndDropN(this);
                this._dragDropHandler.DragStarting += DragStartingCb;
            }
        }

        internal void ScrollTimerStart()
        {
            // Called from InitDragDrop when a drag begins; with no ScrollViewer there is nothing
            // to scroll and no timer is created.
            if (_ScrollViewer != null)
            {
                _scrollTimer = new DispatcherTimer();
                _scrollTimer.Interval = TimeSpan.FromMilliseconds(100);
                _scrollTimer.Tick += ScrollTimerCb;
                _scrollTimer.IsEnabled = true;
            }
        }

        internal void ScrollTimerStop()
        {
            // Called from EndDragDrop, which also runs on a plain mouse up, so it must tolerate no
            // timer running.
            if (_scrollTimer != null)
            {
                _scrollTimer.IsEnabled = false;
                _scrollTimer = null;
            }
        }

        private void ScrollTimerCb(object sender, EventArgs e)
        {
            var scrollViewer = this._ScrollViewer;
            var mousePos = Utilities.MouseUtilities.GetPosition(scrollViewer);
            var sbw = scrollViewer.ActualWidth;
            var sbh = scrollViewer.ActualHeight;
            // Each 100 ms tick scrolls one line when the mouse is within the viewer's width and
            // inside a 10-pixel band at the top or bottom; with height 300, Y 5 scrolls up, Y 295
            // scrolls down and Y 150 does nothing.
            if (mousePos.X >= 0 && mousePos.X <= sbw)
                if (mousePos.Y >= 0 && mousePos.Y <= 10)
                    scrollViewer.LineUp();
                else if (mousePos.Y >= (sbh - 10) && mousePos.Y <= sbh)
                    scrollViewer.LineDown();
        }

        public event EventHandler Resorted;
        /// <summary>
        /// Handlers get a ResortedEventArgs holding the moved items, but the EventHandler signature
        /// types it as EventArgs, so they must cast.
        /// </summary>
        internal void InvokeResortedEvent(List<object> l)
        {
            if (Resorted != null)
            {
                var args = new ResortedEventArgs(l);
                Resorted(this, args);
            }
        }

        public event EventHandler DragStarting;
        internal void InvokeDragStartingEvent()
        {
            if (DragStarting != null)
            {
                var args = new EventArgs();
                DragStarting(this, args);
            }
        }
        private void DragStartingCb(object sender, EventArgs e)
        {
            InvokeDragStartingEvent();
        }

        internal IList SourceCollection
        {
            get
            {
                // Resolves the collection that reordering writes to: ItemsSource itself when it is
                // an IList, or the source of a ListCollectionView; otherwise, including when
                // ItemsSource is null, the result is null and the move and drop code changes
                // nothing.
                if (ItemsSource is IList)
                    return ItemsSource as IList;
                if (ItemsSource is System.Windows.Data.ListCollectionView)
                    return (ItemsSource as System.Windows.Data.ListCollectionView).SourceCollection as IList;
                return null;
            }
        }

        public void MoveSelectedItemUp()
        {
            // Moves only when exactly one item is selected and it is not first. SelectedIndex is a
            // view position reused as an index into SourceCollection, so both must be in the same
            // order.
            if (SelectedItems.Count != 1 || SelectedItem == null || SelectedIndex == 0)
                return;

            var selected = SelectedItem;
            var idx = SelectedIndex;
            var l = SourceCollection;
            if (l == null)
                return;

            // Removing first makes idx - 1 refer to the list without the item: with A,B,C and C
            // selected at 2, removal gives A,B and inserting at 1 gives A,C,B.
            l.Remove(selected);
            l.Insert(idx - 1, selected);

            if (Resorted != null)
            {
                var args = new ResortedEventArgs(new List<object>() { selected });
                Resorted(this, args);
            }
        }

        public void MoveSelectedItemDown()
        {
            // The last-item guard uses Items.Count, the view's count, on the same assumption that
            // view and source line up.
            if (SelectedItems.Count != 1 || SelectedItem == null || SelectedIndex == (Items.Count - 1))
                return;

            var selected = SelectedItem;
            var idx = SelectedIndex;
            var l = SourceCollection;
            if (l == null)
                return;

            l.Remove(selected);
            // With A,B,C and A selected at 0, removal gives B,C and inserting at 1 gives B,A,C.
            l.Insert(idx + 1, selected);

            if (Resorted != null)
            {
                var args = new ResortedEventArgs(new List<object>() { selected });
                Resorted(this, args);
            }
        }
    }

    /// <summary>
    /// Drag helper for single selection: drags the one item under the press point and drops it
    /// before or after the item under the drop point.
    /// </summary>
    internal class ListBoxDragAndDrop1 : ListBoxDragAndDropBase
    {
        internal ListBoxDragAndDrop1(SortableListBox lst)
            : base(lst)
        {
            // Free removes exactly these handlers, so the two lists must be kept in step.
            lst.PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDownCb;
            lst.PreviewMouseMove += PreviewMouseMoveCb;
            lst.PreviewMouseLeftButtonUp += PreviewMouseLeftButtonUpCb;
            lst.DragOver += DragOverCb;
            lst.Drop += DropCb;
        }

        internal override void Free()
        {
            List.PreviewMouseLeftButtonDown -= PreviewMouseLeftButtonDownCb;
            List.PreviewMouseMove -= PreviewMouseMoveCb;
            List.PreviewMouseLeftButtonUp -= PreviewMouseLeftButtonUpCb;
            List.DragOver -= DragOverCb;
            List.Drop -= DropCb;
            base.Free();
        }

        private void PreviewMouseLeftButtonDownCb(object sender, MouseButtonEventArgs e)
        {
            // Presses inside a text box's inner view are left alone so mouse text selection keeps
            // working.
            if (e.OriginalSource?.GetType().ToString().Contains("TextBoxView") == true)
                return;

            //#31188 - handle click - do not drag & drop when click on label like in M10
            Boolean dragSelectionPresent = false;
            // If any visual child of the clicked element is tagged "DragSelection", a drag may
            // only start from inside that tagged element; without such a tag any press can start
            // one.
            foreach (FrameworkElement el in ElementNavigator.TryFindVisualChildren<FrameworkElement>(e.Source as DependencyObject, ElementNavigatorMode.ClosedPopups))
            {
                if ("DragSelection".Equals(el.Tag as string))
                {
                    dragSelectionPresent = true;
                    break;
                }
            }
            Boolean isDraggable = !dragSelectionPresent;

            if (dragSelectionPresent)
            {
                // Walks up the visual parents of the element actually hit, looking for the tagged
                // element.
                for (FrameworkElement el = (FrameworkElement)e.OriginalSource; el != null && !el.Equals(this); el = ElementNavigator.TryFindVisualParent<FrameworkElement>(el))
                {
                    var s = el.Tag as string;
                    if("DragSelection".Equals(s))
                    {
                        isDraggable = true;
                        break;
                    }
                }
            }
            if (isDraggable)
            {
                // Only records the press point, the bound item and its container;
                // PreviewMouseMoveCb starts the drag later. A press on empty space stores null,
                // which keeps a drag from starting.
                var start = e.GetPosition(List);
                this._dragDropStartPosition = start;
                this._dragElements = new List<object>() { GetBoundItemDataFromPoint(start) };                   
                this._dragListBoxItem = GetListBoxItemFromPoint(start);
            }            
        }

        private void DropCb(object sender, DragEventArgs e)
        {
            if (!this._inLocalDragDrop)
                return;
            // Hit testing was turned off for the drag and must be restored before
            // GetBoundItemDataFromPoint can find the item under the drop point.
            SetHitTestOfListBoxItems(true);
            var l = List.SourceCollection;
            if (l != null)
            {
                var dropPos = e.GetPosition(List);
                var rawDropTarget = GetBoundItemDataFromPoint(dropPos);
                // Reads back the one-element list placed in the drag data under SortFormat.
                var draggedItem = ((List<object>)e.Data.GetData(SortFormat))[0];

                // Dropping the item on itself leaves the order unchanged, but Resorted is still
                // raised.
                if (!draggedItem.Equals(rawDropTarget))
                {
                    l.Remove(draggedItem);
                    if (rawDropTarget != null)
                    {
                        var dropTarget = rawDropTarget;
                        // The index is taken after the dragged item was removed, so it is already
                        // correct for inserting before the target.
                        var dropTargetIndex = l.IndexOf(dropTarget);
                        var lvi = List.ItemContainerGenerator.ContainerFromItem(dropTarget) as ListBoxItem;
                        var itemHeight = lvi != null ? lvi.ActualHeight : 0;
                        // Probes half an item height lower. With a target spanning Y 40–60, a drop
                        // at Y 45 probes 55: the same item, so insert before it. A drop at Y 55
                        // probes 65: a different item, so the index is incremented and the item
                        // goes after.
                        dropPos.Y += (itemHeight / 2.0);
                        var tt = GetBoundItemDataFromPoint(dropPos);
                        if (!dropTarget.Equals(tt))//Also use this to get the type of drop
                            dropTargetIndex++;
                        l.Insert(dropTargetIndex, draggedItem);
                    }
                    else
                        l.Add(draggedItem);
                }
                List.InvokeResortedEvent(new List<object>() { draggedItem });
            }

            e.Handled = true;
        }
    }

    /// <summary>
    /// Shared drag state and handlers for both helpers; each instance serves one SortableListBox
    /// until Free detaches it.
    /// </summary>
    internal class ListBoxDragAndDropBase
    {
        /// <summary>
        /// Items captured on mouse down; null means no drag can start from the next mouse move.
        /// </summary>
        protected List<object> _dragElements;
        protected ListBoxItem _dragListBoxItem;
        /// <summary>
        /// True between InitDragDrop and EndDragDrop, so DragOver and Drop ignore drags that did
        /// not start here.
        /// </summary>
        protected bool _inLocalDragDrop;
        protected Point? _dragDropStartPosition;
        protected Windows.Adorners.ListTableMoveAdorner _moveAdorner;

        protected const string SortFormat = "SortableListBoxSortFormat";

        protected SortableListBox List { get; private set; }

        internal ListBoxDragAndDropBase(SortableListBox lst)
        {
            this.List = lst;
        }

        internal virtual void Free()
        {
            // Derived Free methods unhook their events before calling this, because they still
            // need List.
            this.List = null;
        }

        public event EventHandler DragStarting;
        internal void InvokeDragStartingEvent()
        {
            if (DragStarting != null)
            {
                var args = new EventArgs();
                DragStarting(this, args);
            }
        }

        protected void PreviewMouseMoveCb(object sender, MouseEventArgs e)
        {
            // Starts only when no drag is running, an item was captured on press, and
            // DragDropUtils.DragDropCanStart accepts the move from the press point.
            var pos = e.GetPosition(List);
            if (!this._inLocalDragDrop && 
                this._dragElements != null && 
                this._dragElements[0] != null && 
                DragDropUtils.DragDropCanStart(_dragDropStartPosition, pos))
            {
                InitDragDrop(pos);
                InvokeDragStartingEvent();
                System.Windows.DataObject data = DragDropUtils.GetDataObject(SortFormat, this._dragElements);
                // DoDragDrop blocks until the drop or cancel completes, so EndDragDrop then cleans
                // up in either case.
                System.Windows.DragDrop.DoDragDrop(List, data, System.Windows.DragDropEffects.Move);
                EndDragDrop();
            }
        }

        protected void DragOverCb(object sender, DragEventArgs e)
        {
            if (this._inLocalDragDrop)
            {
                var mousePos = Windows.Utilities.MouseUtilities.GetPosition(this.List.ScrollViewerContent);
                // Move is offered only while the mouse is horizontally within the scrolled
                // content; outside it the cursor shows no drop.
                if (mousePos.X >= 0 && mousePos.X <= this.List.ScrollViewerContent.ActualWidth)
                    e.Effects = System.Windows.DragDropEffects.Move;
                else
                    e.Effects = System.Windows.DragDropEffects.None;
                MoveAdornerSetPosition(mousePos);
                e.Handled = true;
            }
        }

        protected void PreviewMouseLeftButtonUpCb(object sender, MouseButtonEventArgs e)
        {
            // A plain click with no drag also clears the press state, so a later mouse move cannot
            // start a stale drag.
            EndDragDrop();
        }

        protected void InitDragDrop(Point mousePos)
        {
            List.ScrollTimerStart();
            SetHitTestOfListBoxItems(false);//Trick the ListBox into thinking nothing is under the mouse.
            // The adorner is built from _dragListBoxItem captured on press, so the press handler
            // must set it first.
            MoveAdornerOn(mousePos);
            _inLocalDragDrop = true;
        }

        protected void EndDragDrop()
        {
            // Works when no drag is in progress, as happens on a plain mouse up.
            List.ScrollTimerStop();
            SetHitTestOfListBoxItems(true);
            MoveAdornerOff();
            _inLocalDragDrop = false;
            _dragElements = null;
            _dragListBoxItem = null;
            _dragDropStartPosition = null;
        }

        protected void SetHitTestOfListBoxItems(bool value)
        {
            // Only items from loaded templates are reached; the drop handlers restore the value
            // before hit testing for the target.
            foreach (var lbox in ElementNavigator.TryFindVisualChildren<ListBoxItem>(List, ElementNavigatorMode.LoadedTemplates))
                lbox.IsHitTestVisible = value;
        }
        
        protected void MoveAdornerOn(Point mousePos)
        {
            // Removes any earlier adorner first, so only one is shown.
            MoveAdornerOff();
            _moveAdorner = new Adorners.ListTableMoveAdorner(List, _dragListBoxItem, mousePos);
        }

        protected void MoveAdornerOff()
        {
            if (_moveAdorner != null)
                _moveAdorner = _moveAdorner.Off();
        }

        protected void MoveAdornerSetPosition(Point mousePos)
        {
            if (_moveAdorner != null)
                _moveAdorner.Position = mousePos;
        }

        protected object GetBoundItemDataFromPoint(Point pos)
        {
            // Walks up from the hit element until one is a generated item container, whose data
            // item is returned. It stops at the list itself, returning null for empty space.
            // ItemFromContainer yields UnsetValue for non-containers.
            var el = List.InputHitTest(pos) as UIElement;
            while (el != null)
            {
                if (el == List) break;
                var bound = this.List.ItemContainerGenerator.ItemFromContainer(el);
                if (bound != DependencyProperty.UnsetValue) return bound;
                el = ElementNavigator.TryFindVisualParent<UIElement>(el);
            }

            return null;
        }

        protected ListBoxItem GetListBoxItemFromPoint(Point pos)
        {
            // Same walk as GetBoundItemDataFromPoint, but it returns the container instead of its
            // data.
            var el = List.InputHitTest(pos) as UIElement;
            while (el != null)
            {
                if (el == List) break;
                if (el is ListBoxItem)
                    return el as ListBoxItem;
                el = ElementNavigator.TryFindVisualParent<UIElement>(el);
            }
            return null;
        }
    }

    /// <summary>
    /// Drag helper for multiple selection: it drags every selected item when the press lands on one
    /// of them, and otherwise only the pressed item.
    /// </summary>
    internal class ListBoxDragAndDropN : ListBoxDragAndDropBase
    {
        internal ListBoxDragAndDropN(SortableListBox lst)
            : base(lst)
        {
            List.PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDownCb;
            List.PreviewMouseMove += PreviewMouseMoveCb;
            List.PreviewMouseLeftButtonUp += PreviewMouseLeftButtonUpCb;
            List.DragOver += DragOverCb;
            List.Drop += DropCb;
        }

        internal override void Free()
        {
            List.PreviewMouseLeftButtonDown -= PreviewMouseLeftButtonDownCb;
            List.PreviewMouseMove -= PreviewMouseMoveCb;
            List.PreviewMouseLeftButtonUp -= PreviewMouseLeftButtonUpCb;
            List.DragOver -= DragOverCb;
            List.Drop -= DropCb;
            base.Free();
        }

        protected internal virtual void PreviewMouseLeftButtonDownCb(object sender, MouseButtonEventArgs e)
        {
            // Presses with a modifier key are left to the ListBox's range and toggle selection and
            // never start a drag.
            if (Keyboard.Modifiers != ModifierKeys.None)
                return;
            var rawDropTarget = GetBoundItemDataFromPoint(e.GetPosition(List));
            if (rawDropTarget != null)
            {
                var col = new List<object>();
                var one = false;
                // Copies the selection in SelectedItems order, noting whether the pressed item is
                // part of it.
                foreach (var o in List.SelectedItems)
                {
                    if (o.Equals(rawDropTarget))
                        one = true;
                    col.Add(o);
                }
                _dragDropStartPosition = e.GetPosition(List);
                _dragListBoxItem = GetListBoxItemFromPoint(e.GetPosition(List));
                if (one)
                {
                    var tBox = ElementNavigator.TryFindVisualParent<TextBox>(e.OriginalSource as UIElement);
                    var btn = ElementNavigator.TryFindVisualParent<System.Windows.Controls.Button>(e.OriginalSource as UIElement);
                    // Presses inside a TextBox or Button within the item clear the drag set, so
                    // those controls keep their normal behavior.
                    if (tBox != null || btn != null)
                    {
                        _dragElements = null;
                        return;
                    }
                        

                    _dragElements = col;
                    // Marked handled so the ListBox doesn't collapse the multi-selection to the
                    // pressed item before the drag begins.
                    e.Handled = true;
                }
                else
                    _dragElements = new List<object>() { rawDropTarget };
            }
        }
        
        private void DropCb(object sender, DragEventArgs e)
        {
            if (!this._inLocalDragDrop)
                return;
            // Handled is set first, so even ignored drops are not passed on.
            e.Handled = true;
            var l = List.SourceCollection;
            if (l == null)
                return;

            SetHitTestOfListBoxItems(true);

            var dragged = (List<object>)e.Data.GetData(SortFormat);
            var dropPos = e.GetPosition(List);
            var htitem = GetBoundItemDataFromPoint(dropPos);
            // Dropping onto one of the dragged items changes nothing.
            if (dragged == null || (htitem != null && dragged.Contains(htitem)))
                return;
                                    
            //Remove all dragged items
            var col = new List<object>();
            var newIdx = 0;
            // Collects the items before the target, minus the dragged ones. With A,B,C,D,E,
            // dragging B and D onto E collects A,C and stops at index 4.
            while (newIdx < l.Count)
            {
                if (htitem != null && l[newIdx].Equals(htitem))
                    break;
                if (!dragged.Contains(l[newIdx]))
                    col.Add(l[newIdx]);
                newIdx++;
            };

            // True when the probe half an item lower still hits the target, meaning an upper-half
            // drop, and the dragged items then go before it. False puts them after it, and null
            // means empty space, where they are appended.
            bool? below = null;
            if (htitem != null)
            {
                var lvi = List.ItemContainerGenerator.ContainerFromItem(htitem) as ListBoxItem;
                var itemHeight = lvi != null ? lvi.ActualHeight : 0;
                dropPos.Y += (itemHeight / 2.0);
                var newItem = GetBoundItemDataFromPoint(dropPos);
                below = htitem.Equals(newItem);
            }
            
            if (below == false)
                col.Add(htitem);

            //Add all dragged items
            foreach (var drag in dragged)
                col.Add(drag);
            
            if (below == true)
                col.Add(htitem);

            // Skips the target's own slot, already placed above; for an upper-half drop on E the
            // result is A,C,B,D,E.
            newIdx++;
            while (newIdx < l.Count)
            {
                if (htitem != null && l[newIdx].Equals(htitem))
                    break;
                if (!dragged.Contains(l[newIdx]))
                    col.Add(l[newIdx]);
                newIdx++;
            }

            // Writes the computed order back into the same collection instance.
            l.Clear();
            foreach (var o in col)
                l.Add(o);

            // Resorted receives the dragged items in selection order.
            List.InvokeResortedEvent(dragged);
        }
    }

    public class ResortedEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the moved items, which need not equal the list's current selection.
        /// </summary>
        public List<object> SelectedItems { get; set; }
        public ResortedEventArgs(List<object> l)
        {
             this.SelectedItems = l;
        }
    }
}
