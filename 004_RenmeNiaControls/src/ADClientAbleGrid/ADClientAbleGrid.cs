using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using RenmeNia.API.icw2elem;

namespace RenmeNia.Controls.ADClientAbleGrid
{
    /// <summary>
    /// A list of ADClientAbleGridSourceItems in fixed columns. A click on a column header sorts by
    /// that column (again: the other way round).
    /// </summary>
    public class ADClientAbleGrid : ListView
    {
        public static readonly RoutedEvent RowOrderChangedEvent = EventManager.RegisterRoutedEvent(
            "RowOrderChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ADClientAbleGrid));

        private List<ADClientAbleGridSourceItem> _itemsSource;

        public ADClientAbleGrid()
        {
            SelectionMode = SelectionMode.Extended;
            var view = new GridView();
            View = view;
            Columns = new ADClientAbleGridColumns(view.Columns);
            AddHandler(GridViewColumnHeader.ClickEvent, new RoutedEventHandler(ColumnHeader_Click));
        }

        /// <summary>
        /// Raised when the order of the rows changes: by sorting, or by AfterChange.
        /// </summary>
        public event RoutedEventHandler RowOrderChanged
        {
            add { AddHandler(RowOrderChangedEvent, value); }
            remove { RemoveHandler(RowOrderChangedEvent, value); }
        }

        public ADClientAbleGridColumns Columns { get; private set; }

        public new List<ADClientAbleGridSourceItem> ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                _itemsSource = value;
                base.ItemsSource = value;
            }
        }

        /// <summary>
        /// The columns the rows are sorted by, first key first.
        /// </summary>
        public List<ADClientAbleGridColumn> SortedColumns
        {
            get
            {
                return Items.SortDescriptions
                    .Select(sd => Columns.All.FirstOrDefault(c => c.SortMemberPath == sd.PropertyName))
                    .Where(c => c != null)
                    .ToList();
            }
        }

        /// <summary>
        /// The elements of the selected rows.
        /// </summary>
        public List<ELElement> Selected
        {
            get { return SelectedItems.OfType<ADClientAbleGridSourceItem>().Select(i => i.Element).ToList(); }
        }

        /// <summary>
        /// Shows the rows again after ItemsSource was changed in place; item, if given, becomes
        /// the selection.
        /// </summary>
        public void AfterChange(object item, bool orderChanged)
        {
            Items.Refresh();
            if (item != null)
            {
                SelectedItem = item;
            }
            if (orderChanged)
            {
                RaiseEvent(new RoutedEventArgs(RowOrderChangedEvent, this));
            }
        }

        /// <summary>
        /// Scrolls the row into view once the list is laid out; the row takes the focus when asked.
        /// </summary>
        public void BeginScrollToItem(object item, bool focus)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                ScrollIntoView(item);
                if (focus && ItemContainerGenerator.ContainerFromItem(item) is ListViewItem row)
                {
                    row.Focus();
                }
            }));
        }

        private void ColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            var column = (e.OriginalSource as GridViewColumnHeader)?.Column as ADClientAbleGridColumn;
            if (column == null || column.SortMemberPath == null)
            {
                return;
            }
            var direction = ListSortDirection.Ascending;
            if (Items.SortDescriptions.Count == 1 && Items.SortDescriptions[0].PropertyName == column.SortMemberPath
                && Items.SortDescriptions[0].Direction == ListSortDirection.Ascending)
            {
                direction = ListSortDirection.Descending;
            }
            Items.SortDescriptions.Clear();
            Items.SortDescriptions.Add(new SortDescription(column.SortMemberPath, direction));
            RaiseEvent(new RoutedEventArgs(RowOrderChangedEvent, this));
        }
    }

    /// <summary>
    /// A column that can be hidden: a collapsed column keeps no width.
    /// </summary>
    public class ADClientAbleGridColumn : GridViewColumn
    {
        private Visibility _visibility = Visibility.Visible;
        private double _visibleWidth = double.NaN;

        public string SortMemberPath { get; set; }

        public Visibility Visibility
        {
            get { return _visibility; }
            set
            {
                if (value == _visibility) return;
                if (value == Visibility.Visible)
                {
                    Width = _visibleWidth;
                }
                else
                {
                    _visibleWidth = Width;
                    Width = 0;
                }
                _visibility = value;
            }
        }
    }

    /// <summary>
    /// The columns of an ADClientAbleGrid, each bound to a property of ADClientAbleGridSourceItem.
    /// </summary>
    public class ADClientAbleGridColumns
    {
        internal ADClientAbleGridColumns(GridViewColumnCollection columns)
        {
            InternalOrderColumn = Add(columns, "#", "InternalOrder");
            NameColumn = Add(columns, "Name", "DisplayName");
            TypeColumn = Add(columns, "Type", "Type");
            PathColumn = Add(columns, "Path", "Path");
            TextColumn = Add(columns, "Text", null);
            ContextColumn = Add(columns, "Context", null);
            AttachmentColumn = Add(columns, "Attachment", null);
            CreatedColumn = Add(columns, "Created", "Created");
            ChangedColumn = Add(columns, "Changed", "Changed");
        }

        private List<ADClientAbleGridColumn> _all = new List<ADClientAbleGridColumn>();

        /// <summary>
        /// A column without a path stays empty and does not sort.
        /// </summary>
        private ADClientAbleGridColumn Add(GridViewColumnCollection columns, string header, string path)
        {
            var column = new ADClientAbleGridColumn
            {
                Header = header,
                DisplayMemberBinding = path == null ? null : new Binding(path),
                SortMemberPath = path
            };
            columns.Add(column);
            _all.Add(column);
            return column;
        }

        internal IEnumerable<ADClientAbleGridColumn> All
        {
            get { return _all; }
        }

        public ADClientAbleGridColumn InternalOrderColumn { get; private set; }
        public ADClientAbleGridColumn NameColumn { get; private set; }
        public ADClientAbleGridColumn TypeColumn { get; private set; }
        public ADClientAbleGridColumn PathColumn { get; private set; }
        public ADClientAbleGridColumn TextColumn { get; private set; }
        public ADClientAbleGridColumn ContextColumn { get; private set; }
        public ADClientAbleGridColumn AttachmentColumn { get; private set; }
        public ADClientAbleGridColumn CreatedColumn { get; private set; }
        public ADClientAbleGridColumn ChangedColumn { get; private set; }
    }
}
