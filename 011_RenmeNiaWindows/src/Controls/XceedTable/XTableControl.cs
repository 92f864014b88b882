using System;
using System.Collections.Generic;
using System.Linq;
using ActiproSoftware.Windows.Themes;
using RenmeNia.Util;
using RenmeNia.Util.Command;
using Xceed.Wpf.DataGrid;
using System.Windows;
using Xceed.Wpf.DataGrid.Settings;
using System.ComponentModel;
using System.Windows.Controls;
using System.Data;
using Xceed.Wpf.DataGrid.Views;
using System.Windows.Controls.Primitives;
using RenmeNia.Windows.Controls.XceedTable.Public;
using RenmeNia.Windows.Controls.XceedTable.ColumnTemplates.Factory;
using System.Windows.Input;
using RenmeNia.Core.Logging;
using System.Threading;
using System.Windows.Threading;
using Xceed.Wpf.DataGrid.Markup;
using System.Windows.Media;

namespace RenmeNia.Windows.Controls.XceedTable
{
    public class XTableControl : DataGridControl
    {

        public bool UpdateRequired=false;

        public bool IsItemsRefreshActive;

        public static readonly DependencyProperty IsUpdatingProperty = DependencyProperty.Register("IsUpdating", typeof(bool), typeof(XTableControl));

        public virtual bool IsUpdating
        {
            get { return (bool)GetValue(IsUpdatingProperty); }
            set { SetValue(IsUpdatingProperty, value); }
        }

        #region Internal Private Variables
        private const UserSettings XCEED_TABLE_SETTINGS = (UserSettings)69889;
        private readonly Dictionary<string, SettingsRepository> _tableSettings = null;
        private SettingsRepository _defaultSettings = null;
        private SettingsRepository _defaultColumnPositions = null;
        private List<DataTemplate> _fixedHeaders = null;
        #endregion

        #region Internal Public Variables
        internal TemplateFactory TemplateFactory;
        #endregion

        #region Public Properties
        public SettingsRepository DefaultColumnPositions { get { return _defaultColumnPositions; } }
        public List<DataTemplate> FixedHeaders { get { return _fixedHeaders; } }
        public static Tracer TblTracer { get { return _tracer = _tracer ?? Tracer.Get("PropTable"); } }
        #endregion

        #region Internal Private Variables
        private static Tracer _tracer = null;
        #endregion

        #region PublicMethods
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [System.Diagnostics.DebuggerNonUserCode()]
        public virtual void CopyToClipboard(bool allEntries)
        {
            oCopyToClipboard(allEntries);
        }

        public void StoreDefaultColumnPositions()
        {
            _defaultColumnPositions = new SettingsRepository();
            SaveUserSettings(_defaultColumnPositions, (Xceed.Wpf.DataGrid.Settings.UserSettings)16);
        }

        public void StoreFixedHeaders()
        {
            _fixedHeaders = new List<DataTemplate>();
            foreach (DataTemplate dt in View.FixedHeaders)
            {
                _fixedHeaders.Add(dt);
            }
        }

        public void RestoreFixedHeaders()
        {
            if (View.FixedHeaders.Count == _fixedHeaders.Count)
                return;

            foreach (DataTemplate dt in _fixedHeaders)
            {
                View.FixedHeaders.Add(dt);
            }


        }

        public bool IsVariableRowHeight
        {
            get { return (bool)GetValue(IsVariableRowHeightProperty); }
            set { SetValue(IsVariableRowHeightProperty, value); }
        }
        public static readonly DependencyProperty IsVariableRowHeightProperty =
            DependencyProperty.Register("IsVariableRowHeight", typeof(bool), typeof(XTableControl));

        #endregion

        #region Constructor & Events
        public XTableControl()
        {
            TblTracer.SetStartTime();
            TblTracer.PrintTime("CTOR");
            SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.HighQuality);

            CellEditorDisplayConditions = CellEditorDisplayConditions.MouseOverCell;
            EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell | EditTriggers.CellIsCurrent;
            UpdateSourceTrigger = DataGridUpdateSourceTrigger.CellEndingEdit;
            IsRefreshCommandEnabled = false;
            AutoCreateColumns = true;
            IsCopyCommandEnabled = false;

            _tableSettings = new Dictionary<string, SettingsRepository>();
            TemplateFactory = new TemplateFactory();

            if(Application.Current!=null && Application.Current.MainWindow!=null)
                FontFamily = Application.Current.MainWindow.FontFamily;
            Loaded += LoadedCb;
            
            PreviewKeyDown += PreviewKeyDownCb;

            ResourceDictionary vertScrollBarResource = new ResourceDictionary();
            vertScrollBarResource.Source = new Uri("pack://application:,,,/RenmeNia.Windows;component/Styles/ScrollBar.xaml");
            Resources.MergedDictionaries.Add(vertScrollBarResource);

        }

        private void LoadedCb(object sender, RoutedEventArgs e)
        {
            TblTracer.PrintTime("Loaded");
            Loaded -= LoadedCb;

            SetStyles();
        }

        private bool _isColumnWidthHandled = false;
        private bool _isHandleColumnWidthPending = false;

        protected override void OnNotifyPropertyChanged(PropertyChangedEventArgs e)
        {
            base.OnNotifyPropertyChanged(e);

            if (_isHandleColumnWidthPending && e.PropertyName == "ActualWidth")
            {
                _isHandleColumnWidthPending = false;
                HandleColumnWidth();
            }

            if (!_isScrollBarStyleSet && e.PropertyName == "ActualWidth")
            {
                _isScrollBarStyleSet = true;
                SetScrollBarStyle();
            }
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if(HasValidationError)
            {
                return;
            }
            base.OnPreviewMouseDown(e);
        }

        private void HandleColumnWidth()
        {
            if (_isColumnWidthHandled)
                return;

            if (ActualWidth <= 0)
            {
                _isHandleColumnWidthPending = true;
                return;
            }

            _isColumnWidthHandled = CalcColumnWidth();
        }

        private bool _isScrollBarStyleSet = false;

        private void SetScrollBarStyle()
        {
            Style vertScrollBarStyle = (Style)FindResource("VertScrollBarMetroStyle");
            Style horzScrollBarStyle = (Style)FindResource("HorzScrollBarMetroStyle");

            var scrollBars = this.TryFindVisualChildren<ScrollBar>(ElementNavigatorMode.DirectChild);
            foreach (var scrollBar in scrollBars)
            {
                if (scrollBar.Name == "PART_HorizontalScrollBar")
                {
                    scrollBar.Style = horzScrollBarStyle;
                }
                if (scrollBar.Name == "PART_VerticalScrollBar")
                {
                    scrollBar.Style = vertScrollBarStyle;
                }
            }
        }

        protected DataTable CoreDataTable
        {
            get
            {
                var dataSource = DataContext as IXTableDataSource;
                if (dataSource == null)
                {
                    return null;
                }
                return dataSource.CoreDataTable;
            }
        }

        protected virtual bool CalcColumnWidth()
        {
            if (Columns.Count == 1 && Items.Count == 0)
            {
                Columns[0].Width = new ColumnWidth(240);
                return false;
            }
            DataTable dt = CoreDataTable;
            if (dt != null)
            {
                XTableColumnWidthInfo XTblColumnWidthInfo = new XTableColumnWidthInfo(this, dt);

                foreach (Column col in Columns)
                {
                    string fieldName = col.FieldName;
                    int index = 0;
                    foreach (XTblDataColumn XTblDataColumn in dt.Columns)
                    {
                        if (XTblDataColumn.ColumnName == fieldName)
                        {
                            XTblColumnWidthInfo.Add(col, index, XTblDataColumn.CellType, XTblDataColumn.Caption);
                        }
                        index++;
                    }
                }
                XTblColumnWidthInfo.TransferMinWidth(ActualWidth - 50);
                return dt.Rows.Count > 0;
            }

            return false;
        }

        public void RefreshItems()
        {
            try
            {
                IsItemsRefreshActive = true;
                EndEditing();
            }
            finally
            {
                IsItemsRefreshActive = false;
            }

            if (HasValidationError)
            {
                return;
            }

            Items.Refresh();
        }

        public static double RowHeight = 25;

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ExtTableRowControl();
        }
        private void SetStyles()
        {
            Style rowStyle = new Style();
            rowStyle.TargetType = typeof(ExtTableRowControl);
            if (!IsVariableRowHeight)
                rowStyle.Setters.Add(new Setter(HeightProperty, RowHeight - 1));
            else
                rowStyle.Setters.Add(new Setter(MinHeightProperty, RowHeight + 4));
            rowStyle.Setters.Add(new Setter(Control.BorderThicknessProperty, new System.Windows.Thickness(0, 0, 0, 1)));

            Brush fgBrush = FindResource(AssetResourceKeys.ListItemForegroundSelectedNormalBrushKey) as Brush;
            Brush bgUnfBrush = FindResource(AssetResourceKeys.ListItemBackgroundSelectedNormalBrushKey) as Brush;
            Brush bgBrush = FindResource(AssetResourceKeys.ListItemBackgroundSelectedFocusedBrushKey) as Brush;
            rowStyle.Setters.Add(new Setter(Row.SelectionBackgroundProperty, bgBrush));
            rowStyle.Setters.Add(new Setter(Row.SelectionForegroundProperty, fgBrush));
            rowStyle.Setters.Add(new Setter(Row.InactiveSelectionBackgroundProperty, bgUnfBrush));
            rowStyle.Setters.Add(new Setter(Row.InactiveSelectionForegroundProperty, fgBrush));

            Resources.Add(typeof(ExtTableRowControl), rowStyle);


        }
        protected override void OnItemsSourceChanged(global::System.Collections.IEnumerable oldValue, global::System.Collections.IEnumerable newValue)
        {
            TblTracer.PrintTime("OnItemsSourceChanged");
            DataGridCollectionView dctOld = oldValue as DataGridCollectionView;
            if (dctOld != null)
            {
                string tableName = ((DataView)dctOld.SourceCollection).Table.TableName;
                SettingsRepository userSettings = new SettingsRepository();
                SaveUserSettings(userSettings, XCEED_TABLE_SETTINGS);

                if (_tableSettings.ContainsKey(tableName))
                {
                    _tableSettings[tableName] = userSettings;
                }
                else
                {
                    _tableSettings.Add(tableName, userSettings);
                }
            }

            DataGridCollectionView dct = newValue as DataGridCollectionView;
            if (dct != null)
            {
                if (_defaultSettings == null)
                {
                    _defaultSettings = new SettingsRepository();
                    SaveUserSettings(_defaultSettings, XCEED_TABLE_SETTINGS);
                }
                string tbNm = ((DataView)dct.SourceCollection).Table.TableName;
                var settings = _tableSettings.ContainsKey(tbNm) ? _tableSettings[tbNm] : _defaultSettings;
                LoadUserSettings(settings, XCEED_TABLE_SETTINGS);
            }

            base.OnItemsSourceChanged(oldValue, newValue);
            // The cells show and edit their XTblCells through the template factory.
            foreach (ColumnBase col in Columns)
            {
                if (col.CellContentTemplateSelector == null)
                    col.CellContentTemplateSelector = new XTableTemplateSelector(this);
            }
            HandleColumnWidth();
        }
        private void PreviewKeyDownCb(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.F:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        InoCommands.Find.Execute(null, null);
                        e.Handled = true;
                        return;
                    }
                    break;
                case Key.F2:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        EndEditing();
                        e.Handled = HasValidationError;
                        return;
                    }
                    break;
                case Key.Tab:
                case Key.Up:
                case Key.Down:
                    if (HasValidationError)
                    {
                        e.Handled = true;
                        return;
                    }
                    HandleNavigationKey(sender, e);
                    break;
                case Key.Left:
                case Key.Right:
                    bool ctrl = (Keyboard.Modifiers & ModifierKeys.Control) > 0;
                    if (HasValidationError && ctrl)
                    {
                        e.Handled = true;
                        return;
                    }
                    HandleNavigationKey(sender, e);
                    break;
            }
        }
        private void HandleNavigationKey(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Up:
                case Key.Down:
                    {
                        bool up = e.Key == Key.Up;
                        DataGridCollectionView ov = ItemsSource as DataGridCollectionView;
                        if (ov == null)
                        {
                            e.Handled = true;
                            return;
                        }
                        int pos = ov.IndexOf(ov.CurrentItem);
                        if (Keyboard.Modifiers == ModifierKeys.Control)
                        {
                            if ((up && pos > 0) || (!up && pos < ov.Count - 1))
                            {
                                EndEditing();
                                if (HasValidationError)
                                {
                                    e.Handled = true;
                                    return;
                                }
                                DataRowView rowView = ov.GetItemAt(pos + (up ? -1 : 1)) as DataRowView;
                                SetSelected(rowView, true);
                            }
                            e.Handled = true;
                            return;
                        }
                        else if (!up && pos == ov.Count - 1 &&
                                 !(CurrentCell != null && CurrentCell.IsBeingEdited))
                        {
                            e.Handled = true;
                            return;
                        }

                        else if (up && pos == 0 &&
                                 !(CurrentCell != null && CurrentCell.IsBeingEdited))
                        {
                            e.Handled = true;
                            return;
                        }
                        break;
                    }
                case Key.Left:
                case Key.Right:
                    {
                        if ((Keyboard.Modifiers & ModifierKeys.Control) > 0)
                        {
                            bool left = e.Key == Key.Left;
                            int pos = VisibleColumns.IndexOf(CurrentColumn);
                            if ((left && pos > 0) || (!left && pos < VisibleColumns.Count - 1))
                            {
                                EndEditing();
                                if (HasValidationError)
                                {
                                    e.Handled = true;
                                    return;
                                }
                                int newPos = pos + (left ? -1 : 1);
                                CurrentColumn = VisibleColumns[newPos];
                                StartEditing();
                            }
                            e.Handled = true;
                            return;
                        }
                        break;
                    }
                case Key.Tab:
                    {
                        DataGridCollectionView ov = ItemsSource as DataGridCollectionView;
                        switch (Keyboard.Modifiers)
                        {
                            case ModifierKeys.None:
                                {
                                    int currCol = VisibleColumns.IndexOf(CurrentColumn);
                                    int currRow = ov != null ? ov.IndexOf(CurrentItem) : -1;
                                    if (currCol >= 0 && currRow >= 0)
                                    {
                                        EndEditing();
                                        if (HasValidationError)
                                        {
                                            e.Handled = true;
                                            return;
                                        }

                                        int columnPos = NextRwCell(currCol + 1, currRow);

                                        if (columnPos == -1)
                                        {
                                            if (ov != null && currRow == ov.Count - 1)
                                            {
                                                CurrentColumn = VisibleColumns[0];
                                                return;
                                            }
                                            currRow++;
                                            for (; ov != null && currRow < ov.Count; currRow++)
                                            {
                                                columnPos = NextRwCell(0, currRow);
                                                if (columnPos != -1) break;
                                            }
                                        }

                                        if (columnPos != -1)
                                        {
                                            CurrentColumn = VisibleColumns[columnPos];
                                            if (ov != null && currRow != ov.IndexOf(CurrentItem))
                                            {
                                                DataRowView rowView = ov.GetItemAt(currRow) as DataRowView;
                                                SetSelected(rowView, !ReadOnly, DispatcherPriority.Normal);
                                            }
                                        }
                                        StartEditing();

                                        e.Handled = true;
                                        return;
                                    }
                                    break;
                                }
                            case ModifierKeys.Shift:
                                {
                                    int currCol = VisibleColumns.IndexOf(CurrentColumn);
                                    int currRow = ov != null ? ov.IndexOf(CurrentItem) : -1;
                                    if (currCol >= 0 && currRow >= 0)
                                    {
                                        EndEditing();
                                        if (HasValidationError)
                                        {
                                            e.Handled = true;
                                            return;
                                        }

                                        int columnPos = RetPrevRwCell(currCol - 1, currRow);
                                        if (columnPos == -1)
                                        {
                                            currRow--;
                                            for (; currRow >= 0; currRow--)
                                            {
                                                columnPos = RetPrevRwCell(VisibleColumns.Count - 1, currRow);
                                                if (columnPos != -1) break;
                                            }
                                        }
                                        if (columnPos != -1)
                                        {
                                            CurrentColumn = VisibleColumns[columnPos];
                                            if (ov != null && currRow != ov.IndexOf(CurrentItem))
                                            {
                                                DataRowView rowView = ov.GetItemAt(currRow) as DataRowView;
                                                SetSelected(rowView, !ReadOnly, DispatcherPriority.Normal);
                                            }
                                        }
                                        StartEditing();

                                        e.Handled = true;
                                        return;
                                    }
                                    break;
                                }
                        }

                    }
                    break;
            }
        }
        private Cell CurrentCell
        {
            get
            {
                DataGridCollectionView ov = ItemsSource as DataGridCollectionView;
                if (ov != null)
                {
                    int pos = ov.IndexOf(ov.CurrentItem);
                    Row row = GetContainerFromIndex(pos) as Row;
                    if (row != null)
                    {
                        return row.Cells[CurrentColumn];
                    }
                }
                return null;
            }
        }
        public bool EndEditing()
        {
            bool done = false;
            try
            {
                EndEdit();
                done = true;
            }
            catch (Exception)
            {

            }
            return done;
        }
        private int NextRwCell(int startCol, int row)
        {
            for (int col = startCol; col < VisibleColumns.Count; col++)
            {
                if (DataCell(VisibleColumns[col].FieldName, row).CellState ==
                    XTblCellState.Standard) return col;
            }
            return -1;
        }
        private int RetPrevRwCell(int startCol, int row)
        {
            for (int col = startCol; col >= 0; col--)
            {
                if (DataCell(VisibleColumns[col].FieldName, row).CellState ==
                    XTblCellState.Standard) return col;
            }
            return -1;
        }

        public void StartEditing(DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            if (ReadOnly)
            {
                return;
            }
            Dispatcher.BeginInvoke(prio, (SendOrPostCallback)((x) => DoStartEditing()), null);
        }
        private void SetSelected(DataRowView rView, bool startEdit, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            if (rView != null)
            {
                Dispatcher.BeginInvoke(prio, (SendOrPostCallback)((x) =>
                {
                    CurrentItem = rView;
                    SelectedItems.Clear();
                    SelectedItem = rView;
                    if (startEdit)
                    {
                        DoStartEditing();
                    }
                }), null);
            }
        }
        private void DoStartEditing()
        {
            try
            {
                if (ReadOnly)
                {
                    return;
                }

                Xceed.Wpf.DataGrid.DataRow dRow = GetContainerFromItem(CurrentItem) as Xceed.Wpf.DataGrid.DataRow;
                if (dRow != null)
                {
                    int col = VisibleColumns.IndexOf(CurrentColumn);
                    DataGridCollectionView ov = ItemsSource as DataGridCollectionView;
                    if (ov != null)
                    {
                        int row = ov.IndexOf(CurrentItem);
                        if (CurrentColumn != null && CurrentItem != null && IsRwCell(col, row))
                        {
                            try
                            {
                                dRow.BeginEdit();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (SendOrPostCallback)((x) =>
                        {
                            if (!(Keyboard.FocusedElement is ExtTableCellControl))
                            {
                                FocusHelper.SetIfActive(this);
                            }
                        }), null);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        private bool IsRwCell(int col, int row)
        {
            return DataCell(VisibleColumns[col].FieldName, row).CellState == XTblCellState.Standard;
        }
        private XTblCell DataCell(string columnName, int rowIndex)
        {
            DataGridCollectionView ov = ItemsSource as DataGridCollectionView;
            XTblCell res = null;
            if (ov != null)
            {
                DataRowView rowView = ov.GetItemAt(rowIndex) as DataRowView;
                if (rowView != null)
                {
                    DataTable table = rowView.DataView.Table;
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        if (table.Columns[i].ColumnName == columnName)
                        {
                            res = rowView.Row[i] as XTblCell;
                        }
                    }
                }
            }
            return res;
        }
        private void oCopyToClipboard(bool allEntries)
        {
            try
            {
                IsCopyCommandEnabled = true;
                if (allEntries)
                {
                    List<object> sel=new List<object>();
                    foreach(var s in SelectedItems)
                    {
                        sel.Add(s);
                    }
                    SelectedItems.Clear();
                    foreach (var s in Items)
                    {
                        SelectedItems.Add(s);
                    }
                    ApplicationCommands.Copy.Execute(SelectedItems, this);
                    SelectedItems.Clear();
                    foreach (var s in sel)
                    {
                        SelectedItems.Add(s);
                    }
                    return;
                }
                ApplicationCommands.Copy.Execute(SelectedItems, this);
            }
            finally
            {
                IsCopyCommandEnabled = false;
            }

        }
        #endregion
    }
    public class XTableTemplateSelector : DataTemplateSelector
    {
        private XTableControl xceedTable;
        public XTableTemplateSelector(XTableControl xTable)
        {
            this.xceedTable = xTable;
        }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            XTblCell xtc = item as XTblCell;
            if (xtc != null)
            {
                xtc.Table = xceedTable;
                return xceedTable.TemplateFactory.CreateCellContentTemplate(xtc);
            }
            else if (container is InsertionCell)
            {
                return new DataTemplate();
            }
            return base.SelectTemplate(item, container);
        }
    }
}
