/*
 * Defines the contract for a tree-structured grid. It covers a root node, columns, selection,
 * sorting, scrolling and cell editing. Behaviour is delegated to replaceable handler objects for
 * selection, tooltips, position, drop, checks, expansion, focus, sorting, node keys and filtering.
 * Several operations come as Begin/End or Start/Stop pairs, with status properties such as
 * IsUpdating and IsUpdatingSelectedItems. ITreeGridInternal adds callbacks for expansion, node
 * addition and node removal, along with the underlying control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using RenmeNia.Windows.Controls.TreeGrid.Drop;
using RenmeNia.Windows.Controls.TreeGrid.Events;
using RenmeNia.Windows.Controls.TreeGrid.Handler;


namespace RenmeNia.Windows.Controls.TreeGrid
{
    public interface ITreeGrid
    {
        bool IsVisible { get; }
        bool HideRoot { get; set; }
        ITreeGridRootNode Root { get; set; }
        TreeGridTemplateColumn TreeColumn { get; set; }
        System.Collections.ObjectModel.ObservableCollection<TreeGridColumn> Columns { get; }
        ITreeGridSortMode SortMode { get; set; }
        SelectionMode SelectionMode { get; set; }
        ITreeGridNode SelectedItem { get; set; }
        System.Collections.IList SelectedItems { get; }

        /// <summary>
        /// ShownNodes is a List, while GetShownNodes returns a HashSet, so callers choose between
        /// order and fast lookup.
        /// </summary>
        List<ITreeGridNode> ShownNodes { get; }
        bool IsUpdatingSelectedItems { get; }
        bool AllowsColumnReorder { get; set; }
        ITreeGridNode CurrentItem { get; set; }
        TreeGridColumn CurrentColumn { get; set; }

        ITreeGridSelectionHandler SelectionHandler { get; set; }
        ITreeGridTooltipHandler TooltipHandler { get; set; }
        ITreeGridPositionHandler PositionHandler { get; set; }
        ITreeGridDropHandler DropHandler { get; set; }
        ITreeGridCheckHandler CheckHandler { get; set; }
        ITreeGridExpandHandler ExpandHandler { get; set; }
        ITreeGridFocusHandler FocusHandler { get; set; }
        ITreeGridSortHandler SortHandler { get; set; }
        ITreeGridNodeKeyHandler NodeKeyHandler { get; set; }

        ITreeGridFilterHandler FilterHandler { get; set; }

        /// <summary>
        /// The ignored click types are held as a HashSet, so adding the same Type twice keeps only
        /// one entry.
        /// </summary>
        HashSet<Type> GetIgnoredClickTypes();
        void AddIgnoredClickType(Type item);
        void RemoveIgnoredClickType(Type item);

        /// <summary>
        /// Exposes the same grid through the wider internal interface, which derives from
        /// ITreeGrid.
        /// </summary>
        ITreeGridInternal InternalITreeGrid { get; }
        event TreeGridNodeBoolChangedEventHandler ExpandedChanged;
        event SelectionChangedEventHandler SelectionChanged;
        event SelectionChangedEventHandler SelectionChangedWorkaround;

        bool SelectionIsChanging { get; }
        bool IsUpdating { get; }
        bool IsSorted { get; }
        bool IsEditing { get; }
        bool IsRefreshing { get; }



        TreeGridHandleViewStyle HandleViewStyle { get; set; }
        /// <summary>
        /// Both handlers are optional and default to null. BeginUpdating accepts the same pair.
        /// </summary>
        void Refresh(ITreeGridSelectionHandler selectionHandler = null, ITreeGridPositionHandler positionHandler = null);

        void BeginUpdateSelectedItems();
        void EndUpdateSelectedItems();
        void StartExpandedChanging();
        void StopExpandedChanging();
        HashSet<ITreeGridNode> GetShownNodes();
        /// <summary>
        /// The Begin scroll variants accept a done EventHandler. ScrollToItem and ScrollToCell take
        /// only the focus flag.
        /// </summary>
        void BeginScrollToItem(ITreeGridNode scrollTo, bool doFocus = true, EventHandler done = null);
        void BeginScrollToCell(ITreeGridNode item, TreeGridColumn col, Boolean doFocus = true, EventHandler done = null);
        List<ITreeGridNode> GetVisibleNodes(bool includeIncomplete, bool update = true);
        /// <summary>
        /// restoreExpanded defaults to true. EndUpdating defaults to catchFocus false and doRefresh
        /// true. Updating instead takes the work as an Action, with optional args.
        /// </summary>
        void BeginUpdating(ITreeGridSelectionHandler selectionHandler = null, ITreeGridPositionHandler positionHandler = null, bool restoreExpanded = true);
        void EndUpdating(bool catchFocus = false, bool doRefresh = true);
        void Updating(Action func, TreeGridUpdatingArgs args = null);
        void BeginEdit();
        void CancelEdit();
        void CommitEdit();
        void Unsort();
        void ScrollToItem(ITreeGridNode scrollTo, bool doFocus = true);
        void ScrollToCell(ITreeGridNode item, TreeGridColumn col, bool doFocus = true);
        /// <summary>
        /// Both container getters take an allowScrolling flag and return a FrameworkElement.
        /// </summary>
        System.Windows.FrameworkElement GetCellContainer(ITreeGridNode node, TreeGridColumn col, bool allowScrolling);
        System.Windows.FrameworkElement GetRowContainer(ITreeGridNode node, bool allowScrolling);
        /// <summary>
        /// Sorting can take an explicit node list, one column, or several columns through
        /// SortMulti. GetSorted accepts any enumerable and returns an IList.
        /// </summary>
        void Sort(List<ITreeGridNode> nodesToSort);
        void Sort(TreeGridColumn col);
        void SortMulti(List<TreeGridColumn> cols);
        IList<ITreeGridNode> GetSorted(IEnumerable<ITreeGridNode> toSort);
        bool IgnoreRefresh { get; set; }
    }

    /// <summary>
    /// The members declared here are not on ITreeGrid itself; they are reached through
    /// InternalITreeGrid or a cast.
    /// </summary>
    public interface ITreeGridInternal : ITreeGrid
    {
        Control TreeControl { get; }
        void IsExpandedChanged(TreeGridNodeBoolChangedEventArgs node);
        /// <summary>
        /// Receives the removed node together with its former parent.
        /// </summary>
        void NodeRemoved(ITreeGridNode removed, ITreeGridNode parentOfRemoved);
        void ClearInternalControl();
        void NodeAdded(ITreeGridNode node);
        System.Windows.FrameworkElement GetExpanderControl(ITreeGridNode node, bool allowScrolling);
        double GetLeftOffsetOfTreeColumnContent();
        /// <summary>
        /// Returns the sort columns as a List.
        /// </summary>
        List<TreeGridColumn> GetSortPriority();
    }
}
