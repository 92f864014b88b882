/*
 * Adds click, keyboard and drag behaviour to a MultiSelector reached through
 * IMultiSelectorDragAndDropDecorated. Preview mouse and key events are traced up the element tree
 * to the row under the input. They are then turned into single, toggle, range or deferred
 * selection, keyboard navigation, edit start and stop calls, and a drag start once the pointer
 * moves far enough with the button held. Selection changes made here run between Inc_Updating and
 * Dec_Updating, which collect the control's own SelectionChanged notifications and raise them
 * again as one combined event. _shiftStartItem is the range anchor shared by the mouse and
 * keyboard paths, and the mouse-down fields are set on press and read on release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using RenmeNia.Util;

namespace RenmeNia.Windows.Utilities.MultiSelectorDragAndDrop
{
    public class MultiSelectorDragAndDropDecorator
    {
        /// <summary>
        /// Element types whose clicks and keys are left to the element itself; FindRow stops at the
        /// first ancestor assignable to one of them.
        /// </summary>
        private readonly HashSet<Type> _ignoredTypes;
        /// <summary>
        /// The set is mutable, so callers can add or remove types after construction.
        /// </summary>
        public virtual HashSet<Type> IgnoredTypes
        {
            get { return _ignoredTypes; }
        }

        /// <summary>
        /// Raised once per batch while _updating is above zero, otherwise passed straight through
        /// from the control.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged;
        /// <summary>
        /// Nesting depth of Inc_Updating calls; zero means no batch is open.
        /// </summary>
        private int _updating;

        public MultiSelectorDragAndDropDecorator(IMultiSelectorDragAndDropDecorated decorated)
        {
            // Text boxes and buttons inside a row keep their own click and key handling.
            _ignoredTypes = new HashSet<Type> { typeof(TextBoxBase), typeof(ButtonBase) };
            MultiSelectorControlHandler = decorated;
            // Preview (tunnelling) events reach this code before child elements inside the row see
            // them.
            MultiSelectorControl.PreviewMouseLeftButtonDown += MultiSelectorControl_PreviewMouseLeftButtonDown;
            MultiSelectorControl.PreviewMouseLeftButtonUp += MultiSelectorControl_PreviewMouseLeftButtonUp;
            MultiSelectorControl.MouseLeave += MultiSelectorControl_MouseLeave;
            MultiSelectorControl.MouseMove += MultiSelectorControl_MouseMove;
            MultiSelectorControl.PreviewKeyDown += MultiSelectorControl_PreviewKeyDown;
            MultiSelectorControl.SelectionChanged += MultiSelectorControlOnSelectionChanged;
        }

        /// <summary>
        /// True while a batch opened here is running or while the handler reports a bulk update of
        /// SelectedItems.
        /// </summary>
        public bool IsUpdating { get { return _updating > 0 || IsUpdatingSelectedItems;} }

        /// <summary>
        /// Nothing is collected when SelectionChanged has no subscribers. During a batch an item
        /// that is added and later removed, or the reverse, cancels out. For example, unselecting A
        /// and then selecting A again leaves both sets empty, and no event is raised.
        /// </summary>
        void MultiSelectorControlOnSelectionChanged(object sender, SelectionChangedEventArgs selectionChangedEventArgs)
        {
            if(SelectionChanged != null)
            {
                if (_updating == 0)
                {
                    SelectionChanged(sender, selectionChangedEventArgs);
                }
                else
                {
                    foreach (var item in selectionChangedEventArgs.AddedItems)
                    {
                        if (_selectionRemovedItems.Contains(item))
                        {
                            _selectionRemovedItems.Remove(item);
                        }
                        else
                        {
                            _selectionAddedItems.Add(item);
                        }
                    }
                    foreach (var item in selectionChangedEventArgs.RemovedItems)
                    {
                        if (_selectionAddedItems.Contains(item))
                        {
                            _selectionAddedItems.Remove(item);
                        }
                        else
                        {
                            _selectionRemovedItems.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forgets the range anchor and the focus recorded at mouse-down.
        /// </summary>
        public void Clear()
        {
            _shiftStartItem = null;
            _mouseDownFocused = null;
        }

        /// <summary>
        /// Detaches the mouse and keyboard handlers attached in the constructor.
        /// </summary>
        public void Disconnect()
        {
            MultiSelectorControl.PreviewMouseLeftButtonDown -= MultiSelectorControl_PreviewMouseLeftButtonDown;
            MultiSelectorControl.PreviewMouseLeftButtonUp -= MultiSelectorControl_PreviewMouseLeftButtonUp;
            MultiSelectorControl.MouseLeave -= MultiSelectorControl_MouseLeave;
            MultiSelectorControl.MouseMove -= MultiSelectorControl_MouseMove;
            MultiSelectorControl.PreviewKeyDown -= MultiSelectorControl_PreviewKeyDown;
        }

        /// <summary>
        /// Net additions and removals gathered during the current batch; cleared when the outermost
        /// batch opens and after the event is raised.
        /// </summary>
        private readonly HashSet<object> _selectionAddedItems = new HashSet<object>();
        private readonly HashSet<object> _selectionRemovedItems = new HashSet<object>();
        private IMultiSelectorDragAndDropDecorated MultiSelectorControlHandler;
        private MultiSelector MultiSelectorControl { get { return MultiSelectorControlHandler.DecoratedMultiSelector; } }
        private bool AllowsMultiSelect { get { return MultiSelectorControlHandler.AllowsMultiSelect; } }
        /// <summary>
        /// Static, so the flag is shared by every decorator instance.
        /// </summary>
        private static bool _isDragDropStarted = false;
        /// <summary>
        /// Row that was already selected when pressed without modifiers; the press keeps the
        /// current multi-selection so it can be dragged, and release collapses the selection to
        /// this row.
        /// </summary>
        private FrameworkElement _selectOnMouseUp = null;
        /// <summary>
        /// Row under the last single-click press; release acts only on the same row.
        /// </summary>
        private FrameworkElement _mouseDownRow = null;
        /// <summary>
        /// Element focused at mouse-down, compared on release to see whether the press moved focus.
        /// </summary>
        private IInputElement _mouseDownFocused = null;
        private IList SelectedItems { get { return MultiSelectorControlHandler.DecoratedMultiSelector.SelectedItems; } }
        private bool IsUpdatingSelectedItems
        {
            get { return MultiSelectorControlHandler.IsUpdatingSelectedItems; }
        }
        /// <summary>
        /// Anchor for Shift range selection, held as a data item rather than a row element.
        /// </summary>
        private object _shiftStartItem;
        /// <summary>
        /// Set by a press without Ctrl and cleared once a drag starts or the button is seen
        /// released.
        /// </summary>
        private bool _dragPrepaired = false;
        /// <summary>
        /// Press position relative to the control, the origin for the drag-distance test.
        /// </summary>
        private Point _lastMouseLeftButton;

        /// <summary>
        /// Called with the event, the ignored ancestor found and the type it matched, in place of
        /// the default row handling.
        /// </summary>
        public Action<MouseButtonEventArgs, DependencyObject, Type> HandleIgnoredTypeMouseLeftButtonDown { get; set; }
        private void MultiSelectorControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Reset first so a press outside any row leaves no stale state from an earlier press.
            _selectOnMouseUp = null;
            _mouseDownRow = null;
            if (e.OriginalSource is DependencyObject)
            {
                object row = CanCatch(e.OriginalSource as DependencyObject,
                                      (obj, type) =>
                                      {
                                          if (HandleIgnoredTypeMouseLeftButtonDown != null)
                                              HandleIgnoredTypeMouseLeftButtonDown(e, obj, type);
                                      });
                if (row != null)
                    HandleMouseLeftButtonDown((FrameworkElement)row, e);
            }
        }

        public Action<MouseButtonEventArgs, DependencyObject, Type> HandleIgnoredTypeMouseLeftButtonUp { get; set; }
        private void MultiSelectorControl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is DependencyObject)
            {
                object row = CanCatch(e.OriginalSource as DependencyObject,
                                      (obj, type) =>
                                      {
                                          if (HandleIgnoredTypeMouseLeftButtonUp != null)
                                              HandleIgnoredTypeMouseLeftButtonUp(e, obj, type);
                                      });
                if (row != null)
                    HandleMouseLeftButtonUp((FrameworkElement)row, e);
            }
            // Cleared after handling, so a deferred selection is applied at most once per press.
            _selectOnMouseUp = null;
            _mouseDownRow = null;
        }

        private void MultiSelectorControl_MouseLeave(object sender, MouseEventArgs e)
        {
            _selectOnMouseUp = null;
            _mouseDownRow = null;
            // Leaving the control with the button still held starts the drag at once, whatever the
            // distance moved.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (_dragPrepaired)
                {
                    StartDragDrop();
                }
            }
            else
            {
                _dragPrepaired = false;
            }
        }

        private void StartDragDrop()
        {
            // Disarmed first so one press starts at most one drag.
            _dragPrepaired = false;
            if (!_isDragDropStarted && Keyboard.FocusedElement is DependencyObject)
            {
                DependencyObject focusedElement = (DependencyObject) Keyboard.FocusedElement;
                // No drag unless the focused element is the control itself or passes the
                // ElementNavigator.IsVisualAncestor check against it.
                if (focusedElement != MultiSelectorControl && !ElementNavigator.IsVisualAncestor(focusedElement, MultiSelectorControl))
                    return;
                // The flag is set only around the queueing call, because the finally block clears
                // it as soon as BeginInvoke returns.
                _isDragDropStarted = true;
                try
                {
                    // Queued at Render priority, so the handler's StartDragDrop runs after the
                    // current input handler has returned.
                    MultiSelectorControlHandler.DecoratedMultiSelector.Dispatcher.BeginInvoke(
                        DispatcherPriority.Render, new Action(
                            () => MultiSelectorControlHandler.StartDragDrop()));
                }
                finally
                {
                    _isDragDropStarted = false;
                }
            }
        }

        public Action<KeyEventArgs, DependencyObject, Type> HandleIgnoredTypeKeyDown { get; set; }
        private void MultiSelectorControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.OriginalSource is DependencyObject)
            {
                object row = CanCatch(e.OriginalSource as DependencyObject,
                                      (obj, type) =>
                                      {
                                          if (HandleIgnoredTypeKeyDown != null)
                                              HandleIgnoredTypeKeyDown(e, obj, type);
                                      });
                if (row != null)
                    HandleKeyDown((FrameworkElement)row, e);
            }
        }

        private void MultiSelectorControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (_dragPrepaired)
                {
                    // The distance is Euclidean. For example, a move of 3 by 4 gives 5, which
                    // starts the drag when the threshold is 4.
                    Point currLeftMouse = e.GetPosition(MultiSelectorControl);
                    Vector distance = new Vector(currLeftMouse.X - _lastMouseLeftButton.X,
                                                 currLeftMouse.Y - _lastMouseLeftButton.Y);
                    if (distance.Length >= SystemParameters.MinimumHorizontalDragDistance)
                    {
                        StartDragDrop();
                        e.Handled = true;
                    }
                }
            }
            else
            {
                _dragPrepaired = false;
            }
        }

        /// <summary>
        /// Looks for the row with this decorator's IgnoredTypes, passing ignored-type hits to the
        /// supplied callback.
        /// </summary>
        private object CanCatch(object originalSource, Action<DependencyObject, Type> handleIgnoredTypes)
        {
            return FindRow(originalSource, IgnoredTypes, handleIgnoredTypes);
        }

        /// <summary>
        /// Walks up from the source until it finds a row the handler accepts, then keeps walking
        /// until the decorated control is reached. It returns null if the source is not a
        /// DependencyObject, if an ignored type is met before the row, if another control of the
        /// decorated control's type is met first (a nested control), or if the walk throws.
        /// </summary>
        public object FindRow(object originalSource, HashSet<Type> ignoredTypes, Action<DependencyObject,Type> handleIgnoredTypes = null)
        {
            try
            {
                DependencyObject originalSourceControl = originalSource as DependencyObject;
                if (originalSourceControl == null)
                    return null;
                // A null set means no types are ignored.
                if (ignoredTypes == null)
                    ignoredTypes = new HashSet<Type>();

                object row = null;
                DependencyObject control = originalSourceControl;
                while (control != null)
                {
                    if (row == null)
                    {
                        if (MultiSelectorControlHandler.IsRow(control))
                        {
                            row = control;
                        }
                        else
                        {
                            foreach (Type type in ignoredTypes)
                            {
                                // Only ancestors below the row are checked; ignored types above
                                // the row do not matter.
                                if (type.IsAssignableFrom(control.GetType()))
                                {
                                    if (handleIgnoredTypes != null)
                                        handleIgnoredTypes(control, type);
                                    return null;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (control == MultiSelectorControl)
                            return row;
                        // A control of the same type between the row and this control owns the
                        // row, so the row is not ours.
                        if (MultiSelectorControl.GetType().IsAssignableFrom(control.GetType()))
                            return null;
                    }
                    // Content elements that are not visuals, such as text runs, have no visual
                    // parent and are followed through the logical tree.
                    if (control is Visual || control is Visual3D)
                    {
                        control = VisualTreeHelper.GetParent(control);
                    }
                    else
                    {
                        control = LogicalTreeHelper.GetParent(control);
                    }
                }
            }
            catch{}
            return null;
        }

        /// <summary>
        /// In multi-select mode this flips the row's item in SelectedItems directly, without
        /// batching, and makes it the new anchor. In single-select mode it replaces the selection.
        /// </summary>
        private void ToggleSelection(FrameworkElement row)
        {
            if (AllowsMultiSelect)
            {
                if (MultiSelectorControlHandler.IsSelected(row))
                    SelectedItems.Remove(row.DataContext);
                else
                    SelectedItems.Add(row.DataContext);
                _shiftStartItem = row.DataContext;
            }
            else
            {
                SelectOnlyOne(row.DataContext);
            }
        }

        /// <summary>
        /// Without an anchor this selects only the row and makes it the anchor; with one it selects
        /// from the anchor to the row and keeps the anchor.
        /// </summary>
        private void ShiftSelect(FrameworkElement row)
        {
            if (AllowsMultiSelect)
            {
                if (_shiftStartItem == null)
                    SelectOnlyOne(row.DataContext);
                else
                    SelectRange(_shiftStartItem, row.DataContext);
                if (_shiftStartItem == null)
                    _shiftStartItem = row.DataContext;
            }
            else
            {
                SelectOnlyOne(row.DataContext);
            }
        }

        /// <summary>
        /// Clears the selection and adds one item inside a batch, so subscribers see a single
        /// combined change.
        /// </summary>
        private void SelectOnlyOne(object item)
        {
            Inc_Updating();
            try
            {
                MultiSelectorControlHandler.UnselectAll();
                // A bulk update is opened only if none is already open, so nested calls do not end
                // the caller's update early.
                bool wasMultiUpdating = IsUpdatingSelectedItems;
                if (!wasMultiUpdating)
                    MultiSelectorControlHandler.BeginUpdateSelectedItems();
                try
                {
                    SelectedItems.Add(item);
                }
                finally
                {
                    if (!wasMultiUpdating)
                        MultiSelectorControlHandler.EndUpdateSelectedItems();
                }
            }
            finally
            {
                Dec_Updating();
            }
        }

        /// <summary>
        /// Opening the outermost batch discards any leftovers from before.
        /// </summary>
        private void Inc_Updating()
        {
            if (_updating == 0)
            {
                _selectionAddedItems.Clear();
                _selectionRemovedItems.Clear();
            }
            _updating++;
        }

        /// <summary>
        /// Closing the outermost batch raises one event with the net removed and added items, and
        /// only if either set is non-empty.
        /// </summary>
        private void Dec_Updating()
        {
            _updating--;
            if (_updating == 0)
            {
                if (SelectionChanged != null)
                {
                    if (_selectionRemovedItems.Count > 0 || _selectionAddedItems.Count > 0)
                    {
                        var args = new SelectionChangedEventArgs(Selector.SelectionChangedEvent,
                                                                 _selectionRemovedItems.ToList(),
                                                                 _selectionAddedItems.ToList());
                        SelectionChanged(MultiSelectorControl, args);
                        _selectionRemovedItems.Clear();
                        _selectionAddedItems.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Start and end are compared by reference. If they are the same item, only it is selected.
        /// </summary>
        private void SelectRange(object start, object end)
        {
            if(start == end)
            {
                SelectOnlyOne(start);
                return;
            }
            
            Inc_Updating();
            try
            {
                MultiSelectorControlHandler.UnselectAll();
                bool wasMultiUpdating = IsUpdatingSelectedItems;
                if(!wasMultiUpdating)
                    MultiSelectorControlHandler.BeginUpdateSelectedItems();
                try
                {
                    object endItem = null;
                    // The default view gives the items in their displayed order, so the range
                    // follows sorting and filtering.
                    ListCollectionView view = (ListCollectionView)CollectionViewSource.GetDefaultView(MultiSelectorControl.ItemsSource);
                    foreach (object item in view)
                    {
                        if(endItem == null)
                        {
                            // Whichever end appears first opens the range. For the view A, B, C, D
                            // with start D and end B, B opens it, endItem becomes D, and B, C and
                            // D are selected.
                            if (item == start || item == end)
                            {
                                if (item == start)
                                    endItem = end;
                                else
                                    endItem = start;

                                MultiSelectorControl.SelectedItems.Add(item);
                            }
                        }
                        else
                        {
                            MultiSelectorControl.SelectedItems.Add(item);
                            if (endItem == item)
                                return;
                        }
                    }
                }
                finally
                {
                    if (!wasMultiUpdating)
                        MultiSelectorControlHandler.EndUpdateSelectedItems();
                }
            }
            finally
            {
                Dec_Updating();
            }
        }

        /// <summary>
        /// Moves the selection to the item at rowIdx in the control's Items. With Shift and an
        /// anchor it selects a range and keeps the anchor; otherwise it selects that item alone and
        /// makes it the anchor. The item is scrolled into view before its row is fetched for focus.
        /// </summary>
        private void SelectItems(RoutedEventArgs e, int rowIdx)
        {
            object tvwi = MultiSelectorControl.Items[rowIdx];
            MultiSelectorControlHandler.ScrollIntoView(tvwi);
            if ((Keyboard.Modifiers & ModifierKeys.Shift) > 0 && _shiftStartItem != null)
                SelectRange(_shiftStartItem, tvwi);
            else
            {
                SelectOnlyOne(tvwi);
                _shiftStartItem = tvwi;
            }
            FrameworkElement element = MultiSelectorControlHandler.GetRow(rowIdx);
            MultiSelectorControlHandler.SetFocusToRow(element);
        }

        private void HandleMouseLeftButtonDown(FrameworkElement row, MouseButtonEventArgs e)
        {
            // Marked handled at once, so the row's children do not also process the press.
            e.Handled = true;
            object currentItem = row.DataContext;
            // If the handler refuses to end the current edit, the press does nothing more.
            if (!MultiSelectorControlHandler.StopEdit())
                return;
            // Ctrl presses never arm a drag.
            if(!KeyboardHelper.IsCtrlKeyDown)
            {
                _lastMouseLeftButton = e.GetPosition(MultiSelectorControl);
                _dragPrepaired = true;
            }
            // A double click reports a row double-click; triple and later clicks are ignored.
            if (e.ClickCount > 1)
            {
                if (e.ClickCount == 2)
                    MultiSelectorControlHandler.RowDoubleClick(row);
            }
            else
            {
                _mouseDownRow = row;
                _mouseDownFocused = Keyboard.FocusedElement;
                _selectOnMouseUp = null;
                // A true result from the handler means it has dealt with the press, and the
                // default selection and focus steps are skipped.
                if (!MultiSelectorControlHandler.RowLeftDown(row))
                {
                    if (currentItem != null)
                    {
                        if (AllowsMultiSelect)
                        {
                            if ((Keyboard.Modifiers & ModifierKeys.Control) > 0)
                            {
                                ToggleSelection(row);
                            }
                            else if ((Keyboard.Modifiers & ModifierKeys.Shift) > 0)
                            {
                                ShiftSelect(row);
                            }
                            else if (SelectedItems.Contains(currentItem))
                            {
                                _selectOnMouseUp = row;
                            }
                            else
                            {
                                SelectOnlyOne(currentItem);
                                _shiftStartItem = currentItem;
                            }
                        }
                        else
                        {
                            MultiSelectorControl.SelectedItem = currentItem;
                        }
                    }
                    // Focus goes to the clicked cell when it belongs to the same item, otherwise
                    // to the row.
                    DataGridCell cell = ElementNavigator.TryFindVisualParent<DataGridCell>(e.OriginalSource as DependencyObject);
                    if (cell != null && cell.DataContext == currentItem)
                    {
                        FocusHelper.Set(cell);
                    }
                    else
                        MultiSelectorControlHandler.SetFocusToRow(row);
                }
            }
            // Asks WPF to re-evaluate command CanExecute states, since the selection may have
            // changed.
            CommandManager.InvalidateRequerySuggested();
        }

        private void HandleMouseLeftButtonUp(FrameworkElement row, MouseButtonEventArgs e)
        {
            // Only a release on the same row as the single-click press counts.
            if (row == _mouseDownRow)
            {
                if (!MultiSelectorControlHandler.RowLeftUp(row))
                {
                    // StartEdit is tried only when the press left focus where it was. If it starts
                    // an edit, the selection is left as it is.
                    if (_mouseDownFocused != Keyboard.FocusedElement || // lost focus?
                        !MultiSelectorControlHandler.StartEdit(e.OriginalSource))
                    {
                        if (row == _selectOnMouseUp)
                        {
                            {
                                SelectOnlyOne(row.DataContext);
                                _shiftStartItem = row.DataContext;
                            }
                        }
                    }
                }
            }
        }

        private void HandleKeyDown(FrameworkElement row, KeyEventArgs e)
        {
            // IndexOf gives -1 when the row's item is not in Items; then Up, Down, Home, End and
            // the page keys change nothing.
            int currentIdx = MultiSelectorControl.Items.IndexOf(row.DataContext);
            switch(e.Key)
            {
                case Key.Escape:
                    // Escape and Return are marked handled only during an edit, so otherwise they
                    // continue to other handlers.
                    if(MultiSelectorControlHandler.IsEditing)
                    {
                        MultiSelectorControlHandler.CancelEdit();
                        e.Handled = true;
                    }
                    break;
                case Key.Return:
                    if (MultiSelectorControlHandler.IsEditing)
                    {
                        MultiSelectorControlHandler.StopEdit();
                        e.Handled = true;
                    }
                    break;
                case Key.Up:
                    e.Handled = true;
                    if(currentIdx > 0)
                    {
                        int idx = currentIdx - 1;
                        // Ctrl alone moves focus without changing the selection; exact equality
                        // means Ctrl with Shift still selects.
                        if(Keyboard.Modifiers == ModifierKeys.Control)
                        {
                            FrameworkElement tvwi = MultiSelectorControlHandler.GetRow(idx);
                            MultiSelectorControlHandler.SetFocusToRow(tvwi);
                        }
                        else
                            SelectItems(e, idx);
                    }
                    break;
                case Key.Down:
                    e.Handled = true;
                    if(currentIdx >= 0 && currentIdx < MultiSelectorControl.Items.Count - 1)
                    {
                        int idx = currentIdx + 1;
                        if (Keyboard.Modifiers == ModifierKeys.Control)
                        {
                            FrameworkElement tvwi = MultiSelectorControlHandler.GetRow(idx);
                            MultiSelectorControlHandler.SetFocusToRow(tvwi);
                        }
                        else
                            SelectItems(e, idx);
                    }
                    break;
                case Key.Home:
                    e.Handled = true;
                    if(currentIdx > 0)
                    {
                        if (Keyboard.Modifiers == ModifierKeys.Control)
                        {
                            FrameworkElement tvwi = MultiSelectorControlHandler.GetRow(0);
                            MultiSelectorControlHandler.SetFocusToRow(tvwi);
                        }
                        else
                            SelectItems(e, 0);
                    }
                    break;
                case Key.End:
                    e.Handled = true;
                    if(currentIdx >= 0 && currentIdx < MultiSelectorControl.Items.Count - 1)
                    {
                        int idx = MultiSelectorControl.Items.Count - 1;
                        if (Keyboard.Modifiers == ModifierKeys.Control)
                        {
                            FrameworkElement tvwi = MultiSelectorControlHandler.GetRow(idx);
                            MultiSelectorControlHandler.SetFocusToRow(tvwi);
                        }
                        else
                            SelectItems(e, idx);
                    }
                    break;
                case Key.Prior:
                    e.Handled = true;
                    if(currentIdx > 0)
                    {
                        ScrollViewer scrollViewer = ElementNavigator.TryFindVisualParent<ScrollViewer>(row as DependencyObject);
                        // With no ScrollViewer the key is still marked handled, but nothing moves.
                        if (scrollViewer == null)
                            return;
                        // ViewportHeight is used as a row count. For example, index 20 with a
                        // viewport of 10 moves to 11, and the result is clamped at 0.
                        int idx = Math.Max(0, (int) (currentIdx - scrollViewer.ViewportHeight + 1));
                        if (Keyboard.Modifiers == ModifierKeys.Control)
                        {
                            FrameworkElement tvwi = MultiSelectorControlHandler.GetRow(idx);
                            MultiSelectorControlHandler.SetFocusToRow(tvwi);
                        }
                        else
                            SelectItems(e, idx);
                    }
                    break;
                case Key.Next:
                    e.Handled = true;
                    {
                        int last = MultiSelectorControl.Items.Count - 1;
                        if (currentIdx >= 0 && currentIdx < last)
                        {
                            ScrollViewer scrollViewer = ElementNavigator.TryFindVisualParent<ScrollViewer>(row as DependencyObject);
                            if (scrollViewer == null)
                                return;
                            // Mirrors Page Up. Index 20 with a viewport of 10 moves to 29, capped
                            // at the last index.
                            int idx = Math.Min(last, (int) (currentIdx + scrollViewer.ViewportHeight - 1));
                            if (Keyboard.Modifiers == ModifierKeys.Control)
                            {
                                FrameworkElement tvwi = MultiSelectorControlHandler.GetRow(idx);
                                MultiSelectorControlHandler.SetFocusToRow(tvwi);
                            }
                            else
                                SelectItems(e, idx);
                        }
                    }
                    break;
                case Key.Delete:
                    // Delete is not marked handled, so it still reaches other handlers.
                    MultiSelectorControlHandler.DeleteSelected();
                    break;
                // Plain Space is left alone; Ctrl toggles the row and Shift extends the selection
                // from the anchor.
                case Key.Space:
                    if ((Keyboard.Modifiers & ModifierKeys.Control) > 0)
                    {
                        ToggleSelection(row);
                        e.Handled = true;
                    }
                    else if ((Keyboard.Modifiers & ModifierKeys.Shift) > 0)
                    {
                        ShiftSelect(row);
                        e.Handled = true;
                    }
                    break;
            }
        }
    }

}
