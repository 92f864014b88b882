/*
 * Shows a tree as the flat rows of a DataGrid. Refresh remembers the selection and scroll position
 * through the handlers, then rebuilds the list of shown nodes by walking expanded nodes from Root
 * and assigning each its layer. It optionally sorts the whole list as one table, sets it as
 * ItemsSource, and restores the selection and position. Node changes arrive through the
 * ITreeGridInternal callbacks and trigger a refresh. BeginUpdating/EndUpdating suppress those
 * refreshes, and nested pairs rebuild once at the outermost end. Sorting replaces the DataGrid's
 * own sorting with a priority list of columns compared by SortHandler. Drag and drop keeps
 * per-drag state in the _drop fields until EndDrop clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using RenmeNia.Util;
using RenmeNia.Windows.Controls.TreeGrid.Converter;
using RenmeNia.Windows.Controls.TreeGrid.Drop;
using RenmeNia.Windows.Controls.TreeGrid.Drop.Target;
using RenmeNia.Windows.Controls.TreeGrid.Events;
using RenmeNia.Windows.Controls.TreeGrid.Handler;
using RenmeNia.Windows.Utilities.MultiSelectorDragAndDrop;

namespace RenmeNia.Windows.Controls.TreeGrid
{
    /// <summary>
    /// A tree shown in the rows of a DataGrid: the shown nodes (the expanded part of the tree below
    /// Root, sorted and filtered) are the rows, and the tree column indents its cells and holds the
    /// expanders. Selection, expanding, sorting, tooltips, focus, checking and dropping are done by
    /// the replaceable handlers; mouse selection and drag start by the MultiSelectorDragAndDropDecorator.
    /// </summary>
    public class TreeGrid : UserControl, ITreeGridInternal, IMultiSelectorDragAndDropDecorated
    {
        /// <summary>
        /// Bubbling routed event raised when the decorator reports a double click on a row;
        /// listeners can mark it handled.
        /// </summary>
        public static readonly RoutedEvent RowDoubleClickEvent = EventManager.RegisterRoutedEvent(
            "RowDoubleClick", RoutingStrategy.Bubble, typeof(TreeGridNodeEventHandler), typeof(TreeGrid));

        /// <summary>
        /// Same value the tree cell uses for its per-layer margin, so offsets computed here match
        /// the drawn indent.
        /// </summary>
        private const double IndentWidth = LevelToIndentConverter.Indent;

        private readonly DataGrid _grid;
        private readonly MultiSelectorDragAndDropDecorator _decorator;
        private readonly ObservableCollection<TreeGridColumn> _columns = new ObservableCollection<TreeGridColumn>();
        /// <summary>
        /// The rows, in display order; the same list object is the DataGrid's ItemsSource until the
        /// next rebuild replaces it.
        /// </summary>
        private List<ITreeGridNode> _shownNodes = new List<ITreeGridNode>();
        /// <summary>
        /// Columns in sort order; empty means unsorted, and IsSorted reads its count.
        /// </summary>
        private List<TreeGridColumn> _sortPriority = new List<TreeGridColumn>();
        private ITreeGridRootNode _root;
        private TreeGridTemplateColumn _treeColumn;
        /// <summary>
        /// Set when TreeColumn is assigned from outside; while false, the first added template
        /// column becomes the tree column automatically.
        /// </summary>
        private bool _treeColumnChosen;
        private bool _hideRoot;
        private TreeGridHandleViewStyle _handleViewStyle = TreeGridHandleViewStyle.Auto;

        /// <summary>
        /// Nesting depth of BeginUpdating; Refresh returns at once while it is above zero.
        /// </summary>
        private int _updatingCounter;
        private int _updateSelectedCounter;
        /// <summary>
        /// True only while RebuildRows swaps the ItemsSource and restores the selection, so
        /// decorator selection events from that swap are not passed on.
        /// </summary>
        private bool _isRefreshing;
        private bool _isEditing;
        private bool _selectionIsChanging;
        /// <summary>
        /// The handlers and expansion restorer captured by the outermost BeginUpdating and used by
        /// the matching EndUpdating.
        /// </summary>
        private ITreeGridSelectionHandler _updatingSelectionHandler;
        private ITreeGridPositionHandler _updatingPositionHandler;
        private ExpandedRestorer _updatingRestorer;

        private ITreeGridSelectionHandler _selectionHandler;
        private ITreeGridTooltipHandler _tooltipHandler;
        private ITreeGridPositionHandler _positionHandler;
        private ITreeGridDropHandler _dropHandler;
        private ITreeGridCheckHandler _checkHandler;
        private ITreeGridExpandHandler _expandHandler;
        private ITreeGridFocusHandler _focusHandler;
        private ITreeGridSortHandler _sortHandler;
        private ITreeGridNodeKeyHandler _nodeKeyHandler;
        private ITreeGridFilterHandler _filterHandler;
        private IMultiSelectorEditHandler _editHandler;

        /// <summary>
        /// Drag state: the row under the pointer, the chosen target, the adorner drawn on that row,
        /// the drop feedback control and the auto-scroll adorner for the whole drag.
        /// </summary>
        private ITreeGridNode _dropNode;
        private TreeGridDropTarget _dropTarget;
        private TreeGridDropContainerAdorner _dropContainerAdorner;
        private ITreeGridDropControl _dropControl;
        private ITreeGridAutoScrollAdorner _autoScrollAdorner;

        public TreeGrid()
        {
            // Rows are whole-row selected and never added, deleted or resized by the user; columns
            // come only from the Columns collection, and AllowDrop lets the drag handlers below
            // receive events.
            _grid = new DataGrid
            {
                AutoGenerateColumns = false,
                CanUserAddRows = false,
                CanUserDeleteRows = false,
                CanUserResizeRows = false,
                HeadersVisibility = DataGridHeadersVisibility.Column,
                GridLinesVisibility = DataGridGridLinesVisibility.None,
                SelectionUnit = DataGridSelectionUnit.FullRow,
                SelectionMode = DataGridSelectionMode.Extended,
                RowHeaderWidth = 0,
                Background = Brushes.Transparent,
                AllowDrop = true,
            };
            Content = _grid;

            // Each handler starts with a default, and every handler property setter falls back to
            // a default on null, so the handlers are never null.
            _checkHandler = new TreeGridCheckNullHandler();
            _filterHandler = TreeGridFilterNullHandler.Instance;
            _nodeKeyHandler = new TreeGridDefaultNodeKeyHandler();
            _sortHandler = new TreeGridDefaultSortHandler();
            _expandHandler = new TreeGridDefaultExpandHandler(this);
            _focusHandler = new TreeGridDefaultFocusHandler();
            _tooltipHandler = new TreeGridDefaultTooltipHandler(this);
            _selectionHandler = new TreeGridDefaultSelectionHandler(this);
            _positionHandler = new TreeGridDefaultPositionHandler(this);
            _dropHandler = new TreeGridDropNullHandler();
            _editHandler = new TreeGridDefaultEditHandler(this);

            _columns.CollectionChanged += OnColumnsChanged;
            _grid.Sorting += OnGridSorting;
            _grid.LoadingRow += OnGridLoadingRow;
            // _isEditing tracks the grid's edit state for the key handler and CommitEdit; both
            // ending events clear it.
            _grid.BeginningEdit += (s, e) => _isEditing = true;
            _grid.RowEditEnding += (s, e) => _isEditing = false;
            _grid.CellEditEnding += (s, e) => _isEditing = false;
            _grid.PreviewKeyDown += OnGridPreviewKeyDown;
            _grid.DragEnter += OnGridDragEnter;
            _grid.DragOver += OnGridDragOver;
            _grid.DragLeave += OnGridDragLeave;
            _grid.Drop += OnGridDrop;

            _decorator = new MultiSelectorDragAndDropDecorator(this);
            _decorator.SelectionChanged += OnDecoratorSelectionChanged;

            _root = new TreeGridRootNode(this);
            // The rows are first built when the control loads, after columns and root have been
            // set up.
            Loaded += (s, e) => Refresh();
        }

        #region Events

        public event TreeGridNodeBoolChangedEventHandler ExpandedChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event SelectionChangedEventHandler SelectionChangedWorkaround;

        public event TreeGridNodeEventHandler RowDoubleClick
        {
            add { AddHandler(RowDoubleClickEvent, value); }
            remove { RemoveHandler(RowDoubleClickEvent, value); }
        }

        #endregion

        #region Properties

        public Control TreeControl
        {
            get { return _grid; }
        }

        public ITreeGridInternal InternalITreeGrid
        {
            get { return this; }
        }

        public ITreeGridRootNode Root
        {
            get { return _root; }
            // Assigning the same root does nothing; a different root disconnects the old one from
            // this tree before the rows are rebuilt from the new one.
            set
            {
                if (ReferenceEquals(_root, value))
                    return;
                if (_root != null)
                    _root.InternalITreeGridRootNode?.DisconnectTree();
                _root = value;
                Refresh();
            }
        }

        public bool HideRoot
        {
            get { return _hideRoot; }
            set
            {
                _hideRoot = value;
                Refresh();
            }
        }

        public ObservableCollection<TreeGridColumn> Columns
        {
            get { return _columns; }
        }

        public TreeGridTemplateColumn TreeColumn
        {
            get { return _treeColumn; }
            // Assigning always marks the tree column as chosen, even when the value is unchanged.
            set
            {
                _treeColumnChosen = true;
                if (ReferenceEquals(_treeColumn, value))
                    return;
                TreeGridTemplateColumn old = _treeColumn;
                _treeColumn = value;
                // The old column's raw column gets Bind called for its CellTemplateProperty, then
                // the new one's template binding is cleared and replaced by a template that
                // creates a TreeGridTreeCell.
                if (old != null && old.RawColumn != null)
                    old.Bind(DataGridTemplateColumn.CellTemplateProperty);
                if (value != null && value.RawColumn is DataGridTemplateColumn raw)
                {
                    BindingOperations.ClearBinding(raw, DataGridTemplateColumn.CellTemplateProperty);
                    raw.CellTemplate = new DataTemplate { VisualTree = new FrameworkElementFactory(typeof(TreeGridTreeCell)) };
                }
            }
        }

        public ITreeGridSortMode SortMode { get; set; }

        public TreeGridHandleViewStyle HandleViewStyle
        {
            get { return _handleViewStyle; }
            set
            {
                _handleViewStyle = value;
                Refresh();
            }
        }

        public SelectionMode SelectionMode
        {
            // DataGrid selection modes are mapped to the two Selector modes; any mode other than
            // Single counts as Extended.
            get { return _grid.SelectionMode == DataGridSelectionMode.Single ? SelectionMode.Single : SelectionMode.Extended; }
            set { _grid.SelectionMode = value == SelectionMode.Single ? DataGridSelectionMode.Single : DataGridSelectionMode.Extended; }
        }

        public ITreeGridNode SelectedItem
        {
            get { return _grid.SelectedItem as ITreeGridNode; }
            // A node that is not a row yet has its parent expanded first, so the grid contains the
            // item it is asked to select.
            set
            {
                if (value != null && !_shownNodes.Contains(value))
                    ShowNode(value);
                _grid.SelectedItem = value;
            }
        }

        public IList SelectedItems
        {
            get { return _grid.SelectedItems; }
        }

        public List<ITreeGridNode> ShownNodes
        {
            get { return _shownNodes; }
        }

        public bool IsUpdatingSelectedItems
        {
            get { return _updateSelectedCounter > 0; }
        }

        public bool AllowsColumnReorder
        {
            get { return _grid.CanUserReorderColumns; }
            set { _grid.CanUserReorderColumns = value; }
        }

        public ITreeGridNode CurrentItem
        {
            get { return _grid.CurrentItem as ITreeGridNode; }
            set { _grid.CurrentItem = value; }
        }

        public TreeGridColumn CurrentColumn
        {
            // Found by matching the DataGrid's current column with each column's raw column; null
            // when no column matches.
            get { return _columns.FirstOrDefault(c => c.RawColumn != null && c.RawColumn == _grid.CurrentColumn); }
            set { _grid.CurrentColumn = value?.RawColumn; }
        }

        public Brush VerticalGridLinesBrush
        {
            get { return _grid.VerticalGridLinesBrush; }
            set
            {
                _grid.VerticalGridLinesBrush = value;
                // Giving a brush turns on vertical grid lines; null turns all grid lines off.
                _grid.GridLinesVisibility = value != null ? DataGridGridLinesVisibility.Vertical : DataGridGridLinesVisibility.None;
            }
        }

        /// <summary>
        /// Starts a drag of the selected rows; without one no drag starts.
        /// </summary>
        public IDragDropStarter DragStartHandler { get; set; }

        public IMultiSelectorEditHandler EditHandler
        {
            get { return _editHandler; }
            set { _editHandler = value ?? new TreeGridDefaultEditHandler(this); }
        }

        public ITreeGridSelectionHandler SelectionHandler
        {
            get { return _selectionHandler; }
            set { _selectionHandler = value ?? new TreeGridDefaultSelectionHandler(this); }
        }

        public ITreeGridTooltipHandler TooltipHandler
        {
            get { return _tooltipHandler; }
            set { _tooltipHandler = value ?? new TreeGridDefaultTooltipHandler(this); }
        }

        public ITreeGridPositionHandler PositionHandler
        {
            get { return _positionHandler; }
            set { _positionHandler = value ?? new TreeGridDefaultPositionHandler(this); }
        }

        public ITreeGridDropHandler DropHandler
        {
            get { return _dropHandler; }
            set { _dropHandler = value ?? new TreeGridDropNullHandler(); }
        }

        /// <summary>
        /// A new check handler gives every node its check data and redraws the rows.
        /// </summary>
        public ITreeGridCheckHandler CheckHandler
        {
            get { return _checkHandler; }
            // Every node reached by Root.ForEach, and the root itself, gets its check data from
            // the new handler before the rows are rebuilt.
            set
            {
                _checkHandler = value ?? new TreeGridCheckNullHandler();
                if (_root != null)
                {
                    _checkHandler.SetCheckData(_root);
                    _root.ForEach(delegate (ITreeGridNode node) { _checkHandler.SetCheckData(node); }, true);
                }
                Refresh();
            }
        }

        public ITreeGridExpandHandler ExpandHandler
        {
            get { return _expandHandler; }
            set { _expandHandler = value ?? new TreeGridDefaultExpandHandler(this); }
        }

        public ITreeGridFocusHandler FocusHandler
        {
            get { return _focusHandler; }
            set { _focusHandler = value ?? new TreeGridDefaultFocusHandler(); }
        }

        public ITreeGridSortHandler SortHandler
        {
            get { return _sortHandler; }
            set { _sortHandler = value ?? new TreeGridDefaultSortHandler(); }
        }

        public ITreeGridNodeKeyHandler NodeKeyHandler
        {
            get { return _nodeKeyHandler; }
            set { _nodeKeyHandler = value ?? new TreeGridDefaultNodeKeyHandler(); }
        }

        /// <summary>
        /// A new filter handler takes effect on all nodes at once.
        /// </summary>
        public ITreeGridFilterHandler FilterHandler
        {
            get { return _filterHandler; }
            set
            {
                // The root is told the filter changed before the refresh, so the rebuilt rows
                // follow the new filter.
                _filterHandler = value ?? TreeGridFilterNullHandler.Instance;
                _root?.FilterChanged();
                Refresh();
            }
        }

        public bool SelectionIsChanging
        {
            get { return _selectionIsChanging; }
        }

        public bool IsUpdating
        {
            get { return _updatingCounter > 0; }
        }

        public bool IsSorted
        {
            get { return _sortPriority.Count > 0; }
        }

        public bool IsEditing
        {
            get { return _isEditing; }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
        }

        public bool IgnoreRefresh { get; set; }

        #endregion

        #region Ignored click types

        public HashSet<Type> GetIgnoredClickTypes()
        {
            return _decorator.IgnoredTypes;
        }

        public void AddIgnoredClickType(Type item)
        {
            _decorator.IgnoredTypes.Add(item);
        }

        public void RemoveIgnoredClickType(Type item)
        {
            _decorator.IgnoredTypes.Remove(item);
        }

        #endregion

        /// <summary>
        /// Tree view shows expanders and indents the tree column; table view shows the rows flat.
        /// Auto is a tree unless the rows are sorted as one table.
        /// </summary>
        public static bool HandleViewStyleAsTree(ITreeGrid tree)
        {
            // A null tree counts as a tree view. In Auto, only a table-sorted grid shows flat; for
            // example, sorted with SortMode Table gives false, and unsorted gives true.
            if (tree == null)
                return true;
            switch (tree.HandleViewStyle)
            {
                case TreeGridHandleViewStyle.Tree:
                    return true;
                case TreeGridHandleViewStyle.Table:
                    return false;
                default:
                    return !(tree.IsSorted && tree.SortMode == ITreeGridSortMode.Table);
            }
        }

        #region Shown nodes and refresh

        /// <summary>
        /// Rebuilds the rows from the tree; selection and scroll position are kept by the handlers.
        /// </summary>
        public void Refresh(ITreeGridSelectionHandler selectionHandler = null, ITreeGridPositionHandler positionHandler = null)
        {
            // Skipped while IgnoreRefresh is set or inside BeginUpdating; EndUpdating does the
            // pending rebuild.
            if (IgnoreRefresh || IsUpdating)
                return;
            // Handlers given as arguments replace the configured ones for this one refresh only.
            ITreeGridSelectionHandler sel = selectionHandler ?? SelectionHandler;
            ITreeGridPositionHandler pos = positionHandler ?? PositionHandler;
            sel.RememberSelection();
            pos.RememberPosition();
            RebuildRows(sel);
            // Position is restored without taking focus.
            pos.RestorePosition(false);
        }

        private void RebuildRows(ITreeGridSelectionHandler sel)
        {
            // The old selection is copied before the swap, so one combined SelectionChanged can be
            // raised afterwards.
            var oldSelection = _grid.SelectedItems.Cast<object>().ToList();
            _isRefreshing = true;
            try
            {
                _shownNodes = BuildShownNodes();
                // A new list object is assigned each time, so the DataGrid regenerates its rows
                // from it.
                _grid.ItemsSource = _shownNodes;
                sel.RestoreSelection();
            }
            finally
            {
                _isRefreshing = false;
            }
            // Example: old {A, B} and new {B, C} raise one event with A removed and C added; an
            // unchanged selection raises nothing.
            var newSelection = _grid.SelectedItems.Cast<object>().ToList();
            var removed = oldSelection.Except(newSelection).ToList();
            var added = newSelection.Except(oldSelection).ToList();
            if (removed.Count > 0 || added.Count > 0)
                RaiseSelectionChanged(new SelectionChangedEventArgs(Selector.SelectionChangedEvent, removed, added));
        }

        private List<ITreeGridNode> BuildShownNodes()
        {
            var list = new List<ITreeGridNode>();
            if (_root == null)
                return list;
            // With a hidden root its children are loaded first and become layer 0; otherwise the
            // root is layer 0 and its children layer 1.
            if (HideRoot)
            {
                _root.InternalITreeGridNode.EnshureChildren();
                AddChildren(_root, 0, list);
            }
            else
            {
                AddNode(_root, 0, list);
            }
            // Table sorting reorders the finished flat list, so parents and children mix while
            // each node keeps its layer.
            if (IsSorted && SortMode == ITreeGridSortMode.Table)
                list = GetSorted(list).ToList();
            return list;
        }

        private void AddNode(ITreeGridNode node, int layer, List<ITreeGridNode> list)
        {
            // The layer is stored on the node, and the tree cell reads it for its indent.
            node.Layer = layer;
            list.Add(node);
            if (node.IsExpanded)
                AddChildren(node, layer + 1, list);
        }

        private void AddChildren(ITreeGridNode node, int layer, List<ITreeGridNode> list)
        {
            // Children are taken in the order UnfilteredChildrenSorted gives them, and each adds
            // its own subtree only when expanded.
            foreach (ITreeGridNode child in node.UnfilteredChildrenSorted)
                AddNode(child, layer, list);
        }

        /// <summary>
        /// Expands the parents of a node so that it becomes a row.
        /// </summary>
        private void ShowNode(ITreeGridNode node)
        {
            // Nothing to expand for a node without a parent.
            if (node.Parent == null)
                return;
            StartExpandedChanging();
            try
            {
                // The expansion is bracketed like the expand handler's, so the root can treat it
                // as one change.
                node.Parent.Expand();
            }
            finally
            {
                StopExpandedChanging();
            }
        }

        public HashSet<ITreeGridNode> GetShownNodes()
        {
            return new HashSet<ITreeGridNode>(_shownNodes);
        }

        /// <summary>
        /// The nodes whose rows lie within the visible part of the grid; includeIncomplete adds the
        /// rows cut off at the top or bottom.
        /// </summary>
        public List<ITreeGridNode> GetVisibleNodes(bool includeIncomplete, bool update = true)
        {
            // UpdateLayout first makes row positions current unless the caller passes update
            // false.
            if (update)
                _grid.UpdateLayout();
            var result = new List<ITreeGridNode>();
            double height = _grid.ActualHeight;
            foreach (ITreeGridNode node in _shownNodes)
            {
                // Rows without a generated container, such as virtualized ones off screen, are
                // skipped.
                var row = _grid.ItemContainerGenerator.ContainerFromItem(node) as DataGridRow;
                if (row == null || !row.IsVisible)
                    continue;
                double top = row.TranslatePoint(new Point(0, 0), _grid).Y;
                double bottom = top + row.ActualHeight;
                // Positions are relative to the grid's top; for example, with height 200 a row
                // from 190 to 210 is only partly visible and counts only with includeIncomplete.
                bool complete = top >= 0 && bottom <= height;
                bool partly = bottom > 0 && top < height;
                if (complete || (includeIncomplete && partly))
                    result.Add(node);
            }
            return result;
        }

        #endregion

        #region Updating

        public void BeginUpdating(ITreeGridSelectionHandler selectionHandler = null, ITreeGridPositionHandler positionHandler = null, bool restoreExpanded = true)
        {
            // Only the outermost call remembers the selection, position and expansion; nested
            // calls only count.
            _updatingCounter++;
            if (_updatingCounter > 1)
                return;
            _updatingSelectionHandler = selectionHandler ?? SelectionHandler;
            _updatingPositionHandler = positionHandler ?? PositionHandler;
            _updatingSelectionHandler.RememberSelection();
            _updatingPositionHandler.RememberPosition();
            _updatingRestorer = null;
            if (restoreExpanded)
            {
                // The ExpandedRestorer records the expansion now so EndUpdating can restore it
                // after the tree has been changed.
                _updatingRestorer = new ExpandedRestorer(this);
                _updatingRestorer.Remember();
            }
        }

        public void EndUpdating(bool catchFocus = false, bool doRefresh = true)
        {
            // Surplus calls at depth zero are ignored, and inner calls only count down.
            if (_updatingCounter == 0)
                return;
            _updatingCounter--;
            if (_updatingCounter > 0)
                return;
            // At the outermost end the root is told the update is done, the expansion is restored,
            // and then the rows are rebuilt with the handlers captured at the start.
            _root?.InternalITreeGridNode.UpdatingDone();
            _updatingRestorer?.Restore();
            _updatingRestorer = null;
            // With doRefresh false or IgnoreRefresh set, the rows stay as they were until the next
            // Refresh.
            if (doRefresh && !IgnoreRefresh)
            {
                RebuildRows(_updatingSelectionHandler);
                _updatingPositionHandler.RestorePosition(catchFocus);
            }
        }

        public void Updating(Action func, TreeGridUpdatingArgs args = null)
        {
            args = args ?? new TreeGridUpdatingArgs();
            // DoIt false runs the action without any updating bracket.
            if (!args.DoIt)
            {
                func();
                return;
            }
            // The finally block ends the bracket even if the action throws, so the counter cannot
            // stay raised.
            BeginUpdating(args.SelectionHandler, args.PositionHandler, args.RestoreExpanded);
            try
            {
                func();
            }
            finally
            {
                EndUpdating(args.CatchFocus, args.DoRefresh);
            }
        }

        public void BeginUpdateSelectedItems()
        {
            _updateSelectedCounter++;
        }

        public void EndUpdateSelectedItems()
        {
            // Never goes below zero, so an unmatched End is harmless.
            if (_updateSelectedCounter > 0)
                _updateSelectedCounter--;
        }

        public void StartExpandedChanging()
        {
            _root?.InternalITreeGridRootNode?.StartExpandedChanging();
        }

        public void StopExpandedChanging()
        {
            _root?.InternalITreeGridRootNode?.StopExpandedChanging();
        }

        #endregion

        #region ITreeGridInternal

        /// <summary>
        /// Each expansion change rebuilds the rows before ExpandedChanged is raised, so listeners
        /// see the new rows; inside an updating bracket the Refresh returns at once.
        /// </summary>
        void ITreeGridInternal.IsExpandedChanged(TreeGridNodeBoolChangedEventArgs args)
        {
            Refresh();
            ExpandedChanged?.Invoke(this, args);
        }

        void ITreeGridInternal.NodeRemoved(ITreeGridNode removed, ITreeGridNode parentOfRemoved)
        {
            // Removing a node that is not a row leaves the rows alone.
            if (_shownNodes.Contains(removed))
                Refresh();
        }

        void ITreeGridInternal.NodeAdded(ITreeGridNode node)
        {
            // A new child shows as a row under an expanded parent, or as an expander on a shown one.
            if (node.Parent == null || _shownNodes.Contains(node.Parent) || (HideRoot && node.Parent == _root))
                Refresh();
        }

        void ITreeGridInternal.ClearInternalControl()
        {
            _shownNodes = new List<ITreeGridNode>();
            _grid.ItemsSource = _shownNodes;
        }

        FrameworkElement ITreeGridInternal.GetExpanderControl(ITreeGridNode node, bool allowScrolling)
        {
            // The expander is the ToggleButton in the tree column's cell; the row may be scrolled
            // into view first when allowScrolling is set.
            FrameworkElement cell = GetCellContainer(node, _treeColumn, allowScrolling);
            return cell != null ? ElementNavigator.TryFindVisualChild<ToggleButton>(cell) : null;
        }

        /// <summary>
        /// Distance from the left of the grid to the content of the tree column, expander included.
        /// </summary>
        double ITreeGridInternal.GetLeftOffsetOfTreeColumnContent()
        {
            double offset = 0;
            // Sums the widths of visible columns left of the tree column in display order. For
            // example, columns of 100 and 50 before it give 150 plus 16 in tree view, 166 in all.
            // Without a tree column every visible column is summed.
            foreach (DataGridColumn col in _grid.Columns.Where(c => c.Visibility == Visibility.Visible).OrderBy(c => c.DisplayIndex))
            {
                if (_treeColumn != null && col == _treeColumn.RawColumn)
                    break;
                offset += col.ActualWidth;
            }
            return offset + (HandleViewStyleAsTree(this) ? IndentWidth : 0);
        }

        public List<TreeGridColumn> GetSortPriority()
        {
            // A copy, so callers cannot change the tree's sort priority through it.
            return new List<TreeGridColumn>(_sortPriority);
        }

        #endregion

        #region Columns

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removed columns lose their raw column and their place in the sort priority; removing
            // the tree column sets TreeColumn to null, which marks the tree column as chosen.
            if (e.OldItems != null)
            {
                foreach (TreeGridColumn col in e.OldItems)
                {
                    if (col.RawColumn != null)
                        _grid.Columns.Remove(col.RawColumn);
                    if (col == _treeColumn)
                        TreeColumn = null;
                    col.RawColumn = null;
                    _sortPriority.Remove(col);
                }
            }
            // A Reset clears every raw column and the sort priority, and setting TreeColumn to
            // null again counts as a choice.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                _grid.Columns.Clear();
                _sortPriority.Clear();
                TreeColumn = null;
            }
            if (e.NewItems != null)
            {
                int index = e.NewStartingIndex;
                foreach (TreeGridColumn col in e.NewItems)
                {
                    // Text columns get a DataGridTextColumn; all other columns get a
                    // DataGridTemplateColumn.
                    DataGridColumn raw = col is TreeGridTextColumn ? new DataGridTextColumn() : (DataGridColumn)new DataGridTemplateColumn();
                    // New raw columns are inserted at the same index as in Columns when that index
                    // is valid, otherwise appended.
                    if (index >= 0 && index <= _grid.Columns.Count)
                        _grid.Columns.Insert(index++, raw);
                    else
                        _grid.Columns.Add(raw);
                    col.RawColumn = raw;
                    (col as TreeGridTemplateColumn)?.SetTreeGrid(this);
                    // Until a tree column is chosen, the first template column holds the expanders.
                    if (!_treeColumnChosen && _treeColumn == null && col is TreeGridTemplateColumn templateColumn)
                    {
                        // The automatic pick goes through the TreeColumn setter, and the flag is
                        // cleared again so the pick does not count as chosen.
                        TreeColumn = templateColumn;
                        _treeColumnChosen = false;
                    }
                }
            }
        }

        #endregion

        #region Sorting

        public void Sort(TreeGridColumn col)
        {
            if (col == null)
            {
                Unsort();
                return;
            }
            // Clicking the first sort column while it is ascending turns it descending; any other
            // case sorts ascending. Repeated clicks on Name give ascending, descending, then
            // ascending again.
            ListSortDirection direction = ListSortDirection.Ascending;
            if (_sortPriority.Count > 0 && _sortPriority[0] == col && col.SortDirection == ListSortDirection.Ascending)
                direction = ListSortDirection.Descending;
            foreach (TreeGridColumn c in _columns)
                c.SortDirection = null;
            // All other columns lose their direction, SortHandler.Init may change the one-column
            // priority, and null from Init leaves the grid unsorted.
            _sortPriority = SortHandler.Init(new List<TreeGridColumn> { col }) ?? new List<TreeGridColumn>();
            col.SortDirection = direction;
            Refresh();
        }

        public void SortMulti(List<TreeGridColumn> cols)
        {
            if (cols == null || cols.Count == 0)
            {
                Unsort();
                return;
            }
            // Columns leaving the sort lose their direction, and new ones start ascending, while
            // columns already in the sort keep theirs.
            foreach (TreeGridColumn c in _columns.Where(c => !cols.Contains(c)))
                c.SortDirection = null;
            foreach (TreeGridColumn c in cols.Where(c => c.SortDirection == null))
                c.SortDirection = ListSortDirection.Ascending;
            _sortPriority = SortHandler.Init(new List<TreeGridColumn>(cols)) ?? new List<TreeGridColumn>();
            Refresh();
        }

        public void Sort(List<ITreeGridNode> nodesToSort)
        {
            if (nodesToSort == null)
                return;
            // The caller's list is sorted in place by replacing its contents with the sorted
            // order.
            IList<ITreeGridNode> sorted = GetSorted(nodesToSort);
            nodesToSort.Clear();
            nodesToSort.AddRange(sorted);
        }

        public void Unsort()
        {
            foreach (TreeGridColumn c in _columns)
                c.SortDirection = null;
            _sortPriority = new List<TreeGridColumn>();
            // The sort handler is reset after the directions and priority are cleared and before
            // the rows are rebuilt.
            SortHandler.Reset();
            Refresh();
        }

        /// <summary>
        /// Sorted by the sort priority, each column in its direction; nodes that compare equal keep
        /// the order in which they were added.
        /// </summary>
        public IList<ITreeGridNode> GetSorted(IEnumerable<ITreeGridNode> toSort)
        {
            var list = toSort.ToList();
            // Unsorted grids and lists of fewer than two nodes come back in their given order.
            if (!IsSorted || list.Count < 2)
                return list;
            var priority = _sortPriority.ToList();
            // Each node is paired with its original index, which breaks ties because List.Sort
            // does not keep equal items in order.
            var indexed = list.Select((node, index) => new KeyValuePair<ITreeGridNode, int>(node, index)).ToList();
            indexed.Sort((a, b) =>
            {
                foreach (TreeGridColumn col in priority)
                {
                    // Columns are tried in priority order, and the first nonzero comparison
                    // decides; a descending column negates it. For example, with [Name ascending,
                    // Size descending] equal names fall through to Size, where the larger size
                    // comes first.
                    int c = SortHandler.Compare(a.Key, b.Key, col);
                    if (c != 0)
                        return col.SortDirection == ListSortDirection.Descending ? -c : c;
                }
                return a.Value.CompareTo(b.Value);
            });
            return indexed.Select(x => x.Key).ToList();
        }

        private void OnGridSorting(object sender, DataGridSortingEventArgs e)
        {
            // Marking the event handled keeps the DataGrid from sorting its own view; the tree
            // grid sorts its rows itself.
            e.Handled = true;
            TreeGridColumn col = _columns.FirstOrDefault(c => c.RawColumn == e.Column);
            if (col == null)
                return;
            // Shift with an existing sort flips the direction of a column already in the sort or
            // appends a new one at lowest priority, and SortMulti keeps the other directions.
            if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0 && IsSorted)
            {
                var cols = _sortPriority.ToList();
                if (cols.Contains(col))
                    col.SortDirection = col.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                else
                    cols.Add(col);
                SortMulti(cols);
            }
            else
            {
                Sort(col);
            }
        }

        #endregion

        #region Editing, scrolling, containers

        public void BeginEdit()
        {
            _grid.BeginEdit();
        }

        public void CancelEdit()
        {
            _grid.CancelEdit();
            _isEditing = false;
        }

        public void CommitEdit()
        {
            // Commits the whole row only when an edit is running; the flag is cleared either way.
            if (_isEditing)
                _grid.CommitEdit(DataGridEditingUnit.Row, true);
            _isEditing = false;
        }

        public void ScrollToItem(ITreeGridNode scrollTo, bool doFocus = true)
        {
            if (scrollTo == null)
                return;
            // Nodes that are not rows get their parent expanded first, so ScrollIntoView finds the
            // item.
            if (!_shownNodes.Contains(scrollTo))
                ShowNode(scrollTo);
            _grid.ScrollIntoView(scrollTo);
            if (doFocus)
            {
                // Focus goes to the row through the focus handler, with the row generated by
                // scrolling if needed.
                FrameworkElement row = GetRowContainer(scrollTo, true);
                if (row != null)
                    FocusHandler.SetFocus(row);
            }
        }

        public void ScrollToCell(ITreeGridNode item, TreeGridColumn col, bool doFocus = true)
        {
            if (item == null)
                return;
            // Without a raw column this falls back to scrolling to the row.
            if (col?.RawColumn == null)
            {
                ScrollToItem(item, doFocus);
                return;
            }
            if (!_shownNodes.Contains(item))
                ShowNode(item);
            _grid.ScrollIntoView(item, col.RawColumn);
            // The cell becomes the grid's current cell even when focus is not taken.
            _grid.CurrentCell = new DataGridCellInfo(item, col.RawColumn);
            if (doFocus)
            {
                FrameworkElement cell = GetCellContainer(item, col, true);
                if (cell != null)
                    FocusHandler.SetFocus(cell);
            }
        }

        public void BeginScrollToItem(ITreeGridNode scrollTo, bool doFocus = true, EventHandler done = null)
        {
            // Queued at Loaded priority, so it runs after pending higher-priority work such as
            // data binding and rendering; done is invoked after the scroll.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                ScrollToItem(scrollTo, doFocus);
                done?.Invoke(this, EventArgs.Empty);
            }));
        }

        public void BeginScrollToCell(ITreeGridNode item, TreeGridColumn col, bool doFocus = true, EventHandler done = null)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                ScrollToCell(item, col, doFocus);
                done?.Invoke(this, EventArgs.Empty);
            }));
        }

        public FrameworkElement GetRowContainer(ITreeGridNode node, bool allowScrolling)
        {
            if (node == null)
                return null;
            // Virtualized rows have no container; when scrolling is allowed and the node is shown,
            // it is scrolled into view and the layout updated so the row is generated.
            var row = _grid.ItemContainerGenerator.ContainerFromItem(node) as DataGridRow;
            if (row == null && allowScrolling && _shownNodes.Contains(node))
            {
                _grid.ScrollIntoView(node);
                _grid.UpdateLayout();
                row = _grid.ItemContainerGenerator.ContainerFromItem(node) as DataGridRow;
            }
            return row;
        }

        public FrameworkElement GetCellContainer(ITreeGridNode node, TreeGridColumn col, bool allowScrolling)
        {
            if (col?.RawColumn == null)
                return null;
            var row = GetRowContainer(node, allowScrolling) as DataGridRow;
            if (row == null)
                return null;
            // The cell is found as the parent of the column's content in that row; null when the
            // content is missing or sits elsewhere.
            return col.RawColumn.GetCellContent(row)?.Parent as DataGridCell;
        }

        public void SelectAll()
        {
            _grid.SelectAll();
        }

        #endregion

        #region Selection

        private void OnDecoratorSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes caused by the ItemsSource swap are swallowed; RebuildRows raises
            // one combined event instead.
            if (_isRefreshing)
                return;
            RaiseSelectionChanged(e);
        }

        private void RaiseSelectionChanged(SelectionChangedEventArgs e)
        {
            // SelectionIsChanging is true only while SelectionChanged handlers run; the finally
            // block resets it even when a handler throws.
            _selectionIsChanging = true;
            try
            {
                SelectionChanged?.Invoke(this, e);
            }
            finally
            {
                _selectionIsChanging = false;
            }
            // SelectionChangedWorkaround gets the same arguments later, at Background priority,
            // after the synchronous handlers and pending layout.
            if (SelectionChangedWorkaround != null)
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => SelectionChangedWorkaround?.Invoke(this, e)));
        }

        #endregion

        #region Rows: tooltips and keys

        private void OnGridLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // A non-null placeholder lets WPF raise ToolTipOpening; removing before adding keeps a
            // recycled row from being subscribed twice.
            e.Row.ToolTip = string.Empty;
            e.Row.ToolTipOpening -= OnRowToolTipOpening;
            e.Row.ToolTipOpening += OnRowToolTipOpening;
        }

        private void OnRowToolTipOpening(object sender, ToolTipEventArgs e)
        {
            var row = (DataGridRow)sender;
            var node = row.Item as ITreeGridNode;
            if (node == null)
            {
                e.Handled = true;
                return;
            }
            // The tooltip is built only when it is about to open; a null result or a row without a
            // node cancels the popup.
            TooltipHandler.SetTooltip(node);
            if (node.ToolTip == null)
                e.Handled = true;
            else
                row.ToolTip = node.ToolTip;
        }

        /// <summary>
        /// Right or + expands the current node, Left or - collapses it (Left on a collapsed node
        /// goes to its parent).
        /// </summary>
        private void OnGridPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Editing and the flat table view leave the keys to the DataGrid.
            if (IsEditing || !HandleViewStyleAsTree(this))
                return;
            // Acts on the current item, or on the selected item when there is no current one.
            ITreeGridNode node = CurrentItem ?? SelectedItem;
            if (node == null)
                return;
            switch (e.Key)
            {
                // Add and Subtract are the numeric keypad keys.
                case Key.Right:
                case Key.Add:
                    if (!node.IsLeaf && !node.IsExpanded)
                    {
                        ExpandHandler.HandleUserChange(node, true);
                        e.Handled = true;
                    }
                    break;
                case Key.Left:
                case Key.Subtract:
                    // Left on a collapsed node selects its parent, but only when the parent is
                    // itself a row, so a hidden root is never selected.
                    if (node.IsExpanded)
                    {
                        ExpandHandler.HandleUserChange(node, false);
                        e.Handled = true;
                    }
                    else if (e.Key == Key.Left && node.Parent != null && _shownNodes.Contains(node.Parent))
                    {
                        SelectedItem = node.Parent;
                        ScrollToItem(node.Parent);
                        e.Handled = true;
                    }
                    break;
            }
        }

        #endregion

        #region Drag and drop

        private void OnGridDragEnter(object sender, DragEventArgs e)
        {
            // A handler that refuses drops shows no effect and gets no further drag calls for this
            // enter.
            if (!DropHandler.AllowDrop)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                return;
            }
            DropHandler.DragEnter(e);
            // One auto-scroll adorner serves the whole drag; EndDrop removes it.
            if (_autoScrollAdorner == null)
            {
                _autoScrollAdorner = new TreeGridDefaultAutoScrollAdorner(_grid, this);
                _autoScrollAdorner.On();
            }
        }

        private void OnGridDragOver(object sender, DragEventArgs e)
        {
            e.Handled = true;
            if (!DropHandler.AllowDrop)
            {
                e.Effects = DragDropEffects.None;
                return;
            }
            // Marked handled, so the grid's own handling does not override the effects set here.
            _autoScrollAdorner?.HandleDrag(e);
            DropHandler.DragOver(e);
            var source = e.OriginalSource as DependencyObject;
            // The node is the item of the DataGridRow around the element under the pointer; null
            // outside any row.
            ITreeGridNode node = (source != null ? ElementNavigator.TryFindVisualParent<DataGridRow>(source) : null)?.Item as ITreeGridNode;
            if (!ReferenceEquals(node, _dropNode))
            {
                // When the pointer moves to another row, the old row's feedback is removed and a
                // container adorner is made for the new row.
                EndDropFeedback();
                _dropNode = node;
                if (node != null)
                {
                    _dropContainerAdorner = new TreeGridDropContainerAdorner(_grid, this, node);
                    _dropContainerAdorner.On(e);
                }
            }
            TreeGridDropTarget target = null;
            bool allowDrop = true;
            // Without a row adorner the drop handler gets a null target and decides alone.
            if (_dropContainerAdorner != null)
                target = _dropContainerAdorner.CanDrop(e, out allowDrop, out Point? vertStartPoint);
            // The adorner can refuse, and the drop handler can refuse or change the target through
            // ref; a refusal removes the drop control and clears the target.
            if (!allowDrop || !DropHandler.CanDrop(e, node, ref target))
            {
                e.Effects = DragDropEffects.None;
                _dropTarget = null;
                _dropControl?.Off();
                _dropControl = null;
                return;
            }
            // The drop control is made again only when none exists or the target's type changed,
            // so moving within one kind of target keeps the same control.
            if (_dropControl == null || !Equals(_dropTarget?.GetType(), target?.GetType()))
            {
                _dropControl?.Off();
                _dropControl = DropHandler.CreateDropControl(node, _grid, target);
                _dropControl?.On();
            }
            _dropTarget = target;
        }

        private void OnGridDragLeave(object sender, DragEventArgs e)
        {
            // Leaving into a child element of the grid raises DragLeave too.
            Point pos = e.GetPosition(_grid);
            // A point strictly inside the grid means the pointer moved onto a child element; only
            // leaving the grid's bounds ends the drag state.
            if (pos.X > 0 && pos.Y > 0 && pos.X < _grid.ActualWidth && pos.Y < _grid.ActualHeight)
                return;
            DropHandler.DragLeaf(e);
            EndDrop();
        }

        private void OnGridDrop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            // Node and target are read before EndDrop clears them.
            ITreeGridNode node = _dropNode;
            TreeGridDropTarget target = _dropTarget;
            EndDrop();
            // The drop is passed on only when drops are allowed and there is a node or a target.
            if (DropHandler.AllowDrop && (node != null || target != null))
                DropHandler.Drop(e, node, target);
        }

        private void EndDropFeedback()
        {
            // Clears the per-row feedback and the remembered node and target, and leaves
            // auto-scrolling running.
            _dropContainerAdorner?.Off();
            _dropContainerAdorner = null;
            _dropControl?.Off();
            _dropControl = null;
            _dropTarget = null;
            _dropNode = null;
        }

        private void EndDrop()
        {
            EndDropFeedback();
            _autoScrollAdorner?.Off();
            _autoScrollAdorner = null;
        }

        #endregion

        #region IMultiSelectorDragAndDropDecorated

        MultiSelector IMultiSelectorDragAndDropDecorated.DecoratedMultiSelector
        {
            get { return _grid; }
        }

        bool IMultiSelectorDragAndDropDecorated.AllowsMultiSelect
        {
            // Multi-select follows the DataGrid's mode: anything other than Single allows it.
            get { return _grid.SelectionMode != DataGridSelectionMode.Single; }
        }

        void IMultiSelectorDragAndDropDecorated.Connect(MultiSelector selector)
        {
        }

        void IMultiSelectorDragAndDropDecorated.Disconnect()
        {
            _decorator.Disconnect();
        }

        bool IMultiSelectorDragAndDropDecorated.RowDoubleClick(FrameworkElement row)
        {
            var node = (row as DataGridRow)?.Item as ITreeGridNode;
            if (node == null)
                return false;
            // Raised on this control and bubbles up; the returned Handled flag tells the decorator
            // whether a listener took the double click.
            var args = new TreeGridNodeEventArgs(RowDoubleClickEvent) { Node = node };
            RaiseEvent(args);
            return args.Handled;
        }

        bool IMultiSelectorDragAndDropDecorated.IsSelected(FrameworkElement row)
        {
            return (row as DataGridRow)?.IsSelected ?? false;
        }

        bool IMultiSelectorDragAndDropDecorated.IsRow(object row)
        {
            return row is DataGridRow;
        }

        void IMultiSelectorDragAndDropDecorated.UnselectAll()
        {
            _grid.UnselectAll();
        }

        void IMultiSelectorDragAndDropDecorated.SetFocusToRow(FrameworkElement row)
        {
            if (row != null)
                FocusHandler.SetFocus(row);
        }

        FrameworkElement IMultiSelectorDragAndDropDecorated.GetRow(int endIdx)
        {
            // The index is a position in the shown nodes; out-of-range indexes give null, and the
            // row may be scrolled into view to generate it.
            if (endIdx < 0 || endIdx >= _shownNodes.Count)
                return null;
            return GetRowContainer(_shownNodes[endIdx], true);
        }

        void IMultiSelectorDragAndDropDecorated.ScrollIntoView(object row)
        {
            // Accepts either a row or an item, scrolling to the row's item.
            _grid.ScrollIntoView(row is DataGridRow r ? r.Item : row);
        }

        bool IMultiSelectorDragAndDropDecorated.RowLeftDown(FrameworkElement row)
        {
            return false;
        }

        bool IMultiSelectorDragAndDropDecorated.RowLeftUp(FrameworkElement row)
        {
            return false;
        }

        void IDragDropStarter.StartDragDrop()
        {
            DragStartHandler?.StartDragDrop();
        }

        bool IMultiSelectorEditHandler.IsEditing
        {
            get { return EditHandler.IsEditing; }
        }

        bool IMultiSelectorEditHandler.StartEdit(object clickedObject)
        {
            // Edit calls from the decorator are passed to the current EditHandler.
            return EditHandler.StartEdit(clickedObject);
        }

        bool IMultiSelectorEditHandler.StopEdit()
        {
            return EditHandler.StopEdit();
        }

        void IMultiSelectorEditHandler.CancelEdit()
        {
            EditHandler.CancelEdit();
        }

        void IMultiSelectorEditHandler.DeleteSelected()
        {
            EditHandler.DeleteSelected();
        }

        #endregion
    }

    /// <summary>
    /// Cell of the tree column: indent by the node's layer, expander, the check box of the check
    /// handler and the content made by the tree column's cell template.
    /// </summary>
    internal class TreeGridTreeCell : DockPanel
    {
        /// <summary>
        /// Kept between builds and handed back to the check handler, so it can reuse the control.
        /// </summary>
        private UIElement _checkControl;

        public TreeGridTreeCell()
        {
            LastChildFill = true;
            // The cell is rebuilt each time its node changes, as when rows are recycled.
            DataContextChanged += (s, e) => Build();
        }

        private void Build()
        {
            // The children are cleared first; a node not in a TreeGrid leaves the cell empty.
            Children.Clear();
            var node = DataContext as ITreeGridNode;
            var tree = node?.Tree as TreeGrid;
            if (tree == null)
                return;
            bool asTree = TreeGrid.HandleViewStyleAsTree(tree);

            // In table view the expander is collapsed and takes no space; a leaf's expander is
            // hidden but keeps its 16 units, so leaf content lines up with its siblings.
            var expander = new ToggleButton
            {
                Width = 16,
                Height = 16,
                Focusable = false,
                Padding = new Thickness(0),
                BorderThickness = new Thickness(0),
                Background = Brushes.Transparent,
                Content = node.IsExpanded ? "\u25E2" : "\u25B7",
                IsChecked = node.IsExpanded,
                Visibility = !asTree ? Visibility.Collapsed : (node.IsLeaf ? Visibility.Hidden : Visibility.Visible),
            };
            // The indent is the layer times 16 from the converter; for example, layer 2 gives a
            // left margin of 32. It is set only in tree view.
            if (asTree)
                Margin = (Thickness)((IValueConverter)new LevelToIndentConverter()).Convert(node.Layer, typeof(Thickness), null, null);
            expander.Click += (s, e) =>
            {
                // Handled keeps the click from reaching the row, and the expand handler decides
                // what the toggle does.
                e.Handled = true;
                tree.ExpandHandler.HandleUserChange(node, !node.IsExpanded);
            };
            SetDock(expander, Dock.Left);
            Children.Add(expander);

            _checkControl = tree.CheckHandler.GetTreeCellCheckableControl(_checkControl, node);
            if (_checkControl != null)
            {
                // A reused control may still sit in another panel, and an element can have only
                // one parent, so it is removed there first.
                if (_checkControl is FrameworkElement fe && fe.Parent is Panel oldPanel)
                    oldPanel.Children.Remove(_checkControl);
                SetDock(_checkControl, Dock.Left);
                Children.Add(_checkControl);
            }

            TreeGridTemplateColumn col = tree.TreeColumn;
            // Added last, so with LastChildFill it takes the remaining width; content is the node
            // with the tree column's template or selector.
            Children.Add(new ContentPresenter
            {
                Content = node,
                ContentTemplate = col?.CellTemplate,
                ContentTemplateSelector = col?.CellTemplateSelector,
                VerticalAlignment = VerticalAlignment.Center,
            });
        }
    }
}
