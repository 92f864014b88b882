/*
 * Extends the WPF DataGrid with lookups for row and cell containers, a switchable style set, and
 * opt-outs for some built-in commands and keys. Row and cell lookups query an
 * ItemContainerGenerator first. If that finds nothing and scrolling is allowed, they scroll the
 * target into view and query again. The Invoke variants instead run the second query and the
 * callback inside DispatcherHelper.Loaded, so results arrive through a done delegate. ExtStyle
 * changes flow through OnPropertyChanged into ExtStyleChanged, which sets RowStyle and CellStyle
 * from one lazily loaded ResourceDictionary and merges it into Resources.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using RenmeNia.Util;

namespace RenmeNia.Windows.Controls.ExtDataGrid
{
  public partial class ExtDataGrid : DataGrid
  {
    /// <summary>
    /// Created on the first switch to Line or Tooltip and then reused, so the None case can remove
    /// exactly the dictionary that was merged.
    /// </summary>
    private ResourceDictionary _dataGridResource;

    public static readonly DependencyProperty IgnoreBeginEditCommandProperty;
    public static readonly DependencyProperty ExtStyleProperty;

    /// <summary>
    /// Besides registering both properties, overrides IsEnabled metadata so that every enable or
    /// disable re-coerces the add and delete row permissions and requeries commands.
    /// </summary>
    static ExtDataGrid()
    {
      IgnoreBeginEditCommandProperty = DependencyProperty.Register("IgnoreBeginEditCommand", typeof(bool), typeof(ExtDataGrid));
      ExtStyleProperty = DependencyProperty.Register("ExtStyle", typeof(ExtDataGridStyle), typeof(ExtDataGrid));

      var t = typeof(ExtDataGrid);

      IsEnabledProperty.OverrideMetadata(t, new FrameworkPropertyMetadata(OnIsEnabledChanged));
    }

    public ExtDataGrid()
    {
      IgnoreBeginEditCommand = false;
      ExtStyle = ExtDataGridStyle.None;

      PreviewMouseDoubleClick += ExtDataGrid_PreviewMouseDoubleClick;
    }

    /// <summary>
    /// Double-clicks that start inside a scroll bar or a column header are marked handled in the
    /// preview phase, so the grid's own double-click handling does not treat them as a click on a
    /// row.
    /// </summary>
    void ExtDataGrid_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      if (ElementNavigator.TryFindVisualParent<System.Windows.Controls.Primitives.ScrollBar>((DependencyObject)e.OriginalSource) != null || ElementNavigator.TryFindVisualParent<System.Windows.Controls.Primitives.DataGridColumnHeader>((DependencyObject)e.OriginalSource) != null)
      {
        e.Handled = true;
      }
    }

    #region "CanExecute/Executed"
    /// <summary>
    /// CanExecuteCopy subscribers see the query first; if a handler sets Handled, the DataGrid's
    /// default copy check is skipped.
    /// </summary>
    protected override void OnCanExecuteCopy(System.Windows.Input.CanExecuteRoutedEventArgs args)
    {
      if (CanExecuteCopy != null) { CanExecuteCopy(this, args); }
      if (!args.Handled)
      {
        base.OnCanExecuteCopy(args);
      }
    }
    /// <summary>
    /// Same order as the query above: ExecutedCopy subscribers run first, and setting Handled there
    /// replaces the DataGrid's own clipboard copy.
    /// </summary>
    protected override void OnExecutedCopy(System.Windows.Input.ExecutedRoutedEventArgs args)
    {
      if (ExecutedCopy != null) { ExecutedCopy(this, args); }
      if (!args.Handled)
      {
        base.OnExecutedCopy(args);
      }
    }
    #endregion "CanExecute/Executed"

    #region "GetRow"
    /// <summary>
    /// ContainerFromIndex gives null for a row that is not realized. Example: with rows 0–30 on
    /// screen, index 500 yields null, so the grid scrolls to Items[500] and queries again. With
    /// allowScrolling false, such a row gives null.
    /// </summary>
    private static DataGridRow sGetRow(DataGrid dataGrid, int index, bool allowScrolling)
    {
      DataGridRow rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(index);

      if (rowContainer == null && allowScrolling)
      {
        dataGrid.ScrollIntoView(dataGrid.Items[index]);
        rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(index);
      }

      return rowContainer;
    }

    /// <summary>
    /// When the row is already realized, or scrolling is off, done runs at once, possibly with
    /// null. Otherwise the grid scrolls, and the second query plus the callback run inside
    /// DispatcherHelper.Loaded.
    /// </summary>
    public static void InvokeGetRow(DataGrid dataGrid, int index, Action<DataGridRow> done, bool allowScrolling = true)
    {
      DataGridRow rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(index);

      if (rowContainer == null && allowScrolling)
      {
        dataGrid.ScrollIntoView(dataGrid.Items[index]);

        DispatcherHelper.Loaded(() =>
        {
          rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(index);
          done(rowContainer);
        });
        // Returning here keeps done from also running on the synchronous path below.
        return;
      }
      done(rowContainer);
    }

    /// <summary>
    /// Same two-step lookup keyed by the data item, so the item's current position in Items does
    /// not matter.
    /// </summary>
    public static DataGridRow GetRowFromItem(DataGrid dataGrid, object item, bool allowScrolling)
    {
      DataGridRow rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(item);

      if (rowContainer == null && allowScrolling)
      {
        dataGrid.ScrollIntoView(item);
        rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(item);
      }

      return rowContainer;
    }

    private DataGridRow oGetRow(int index, bool allowScrolling)
    {
      return GetRow(this, index, allowScrolling);
    }
    #endregion "GetRow"

    #region "GetCell"
    private static DataGridRow sGetRow(DataGridCell cell)
    {
      return null;
    }

    private static DataGridCell sGetCell(DataGrid dataGrid, int row, int column)
    {
      return null;
    }
    private static DataGridCell GetCell(DataGrid dataGrid, DataGridRow rowContainer, DataGridColumn column, bool allowScrolling)
    {
      if (dataGrid == null || rowContainer == null || column == null) { return null; }
      return GetCell(dataGrid, rowContainer, dataGrid.Columns.IndexOf(column), allowScrolling);
    }

    /// <summary>
    /// The cells of a row live in its DataGridCellsPresenter, whose generator maps column index to
    /// DataGridCell. The row and column are scrolled into view before the returned query, so a cell
    /// that is not realized can be produced. The result is null when the row is null or no
    /// presenter is found in its visual tree.
    /// </summary>
    private static DataGridCell GetCell(DataGrid dataGrid, DataGridRow rowContainer, int column, bool allowScrolling)
    {
      if (rowContainer != null)
      {
        System.Windows.Controls.Primitives.DataGridCellsPresenter presenter =
            ElementNavigator.TryFindVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(rowContainer);

        if (presenter != null)
        {
          DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
          dataGrid.ScrollIntoView(rowContainer, dataGrid.Columns[column]);
          return (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
        }
      }
      return null;
    }

    /// <summary>
    /// Every path ends in exactly one call to done: with null when the row or presenter is missing,
    /// otherwise after scrolling and re-querying inside DispatcherHelper.Loaded.
    /// </summary>
    public static void InvokeGetCell(DataGrid dataGrid, DataGridRow rowContainer, int column, Action<DataGridCell> done, bool allowScrolling = true)
    {
      if (rowContainer != null)
      {
        System.Windows.Controls.Primitives.DataGridCellsPresenter presenter =
            ElementNavigator.TryFindVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(rowContainer);

        if (presenter != null)
        {
          DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);

          DispatcherHelper.Loaded(() =>
          {
            dataGrid.ScrollIntoView(rowContainer, dataGrid.Columns[column]);
            cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
            done(cell);
          });
          return;
        }
      }

      done(null);
    }

    /// <summary>
    /// Realizes the row first, scrolling if allowed, then looks up the cell in that row.
    /// </summary>
    private DataGridCell oGetCell(int row, int column, bool allowScrolling)
    {
      DataGridRow rowContainer = GetRow(this, row, allowScrolling);
      return GetCell(this, rowContainer, column, allowScrolling);
    }
    /// <summary>
    /// An item that is not in Items gives index -1, so the result is null and nothing scrolls.
    /// </summary>
    public DataGridCell GetCell(object item, int column, bool allowScrolling = true)
    {
      DataGridCell cell = null;
      int index = this.Items.IndexOf(item);
      if (index >= 0)
      {
        cell = this.GetCell(index, column, allowScrolling);
      }

      return cell;
    }

    public void InvokeGetCell(object item, int column, Action<DataGridCell> done, bool allowScrolling = true)
    {
      int index = this.Items.IndexOf(item);
      if (index >= 0)
      {
        this.InvokeGetCell(index, column, done, allowScrolling);
        return;
      }

      done(null);
    }

    /// <summary>
    /// Chains the two asynchronous steps, row first and then its cell. A null row reaches
    /// InvokeGetCell's null check and ends in done(null).
    /// </summary>
    public void InvokeGetCell(int row, int column, Action<DataGridCell> done, bool allowScrolling = true)
    {
      InvokeGetRow(this, row, (DataGridRow rowContainer) =>
      {
        InvokeGetCell(this, rowContainer, column, done, allowScrolling);
      }, allowScrolling);
    }

    /// <summary>
    /// The owning grid is found by walking the visual tree upward from the row.
    /// </summary>
    private static DataGridCell sGetCell(DataGridRow row, int column, bool allowScrolling)
    {
      return GetCell(GetGrid(row), row, column, allowScrolling);
    }

    public static DataGridCell GetCell(DataGridRow row, DataGridColumn column, bool allowScrolling = true)
    {
      return GetCell(GetGrid(row), row, column, allowScrolling);
    }

    private static DataGridCell sGetCell(Visual cellContent)
    {
      return ElementNavigator.TryFindVisualToParent<DataGridCell>(cellContent);
    }
    #endregion "GetCell"

    #region "Get Parent"
    private static DataGrid sGetGrid(DataGridRow row)
    {
      return ElementNavigator.TryFindVisualToParent<DataGrid>(row);
    }
    #endregion "Get Parent"

    #region "small translate"
    /// <summary>
    /// Re-exposes DataGrid's protected selection-batching members so outside code can wrap bulk
    /// SelectedItems changes in a Begin and End pair.
    /// </summary>
    public new bool IsUpdatingSelectedItems { get { return base.IsUpdatingSelectedItems; } }
    public new void BeginUpdateSelectedItems()
    {
      base.BeginUpdateSelectedItems();
    }
    public new void EndUpdateSelectedItems()
    {
      base.EndUpdateSelectedItems();
    }
    #endregion "small translate"

    #region ExtStyle
    /// <summary>
    /// Assigning the value ExtStyle already holds raises no property change, so in that case the
    /// styles are reapplied directly. This restores RowStyle and CellStyle after something else has
    /// replaced them.
    /// </summary>
    public void EnsureExtStyle(ExtDataGridStyle value)
    {
      if (value == this.ExtStyle)
      {
        ExtStyleChanged();
      }
      else
      {
        this.ExtStyle = value;
      }
    }

    /// <summary>
    /// Enter and Ctrl+Tab never reach the DataGrid's own key handling, such as Enter moving to the
    /// next row. The event is left unhandled, so it still bubbles to parents.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      if (e.Key == Key.Return || (e.Key == Key.Tab && (e.KeyboardDevice.Modifiers & ModifierKeys.Control) != 0))
      {
        return;
      }

      base.OnKeyDown(e);
    }
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);

      if (e.Property == ExtStyleProperty)
      {
        ExtStyleChanged();
      }
    }
    /// <summary>
    /// None clears the local RowStyle and CellStyle and unmerges the dictionary. Line and Tooltip
    /// share the row style but take different cell styles. The Contains check keeps a repeated
    /// apply from merging the same dictionary twice.
    /// </summary>
    private void ExtStyleChanged()
    {
      switch (this.ExtStyle)
      {
        case ExtDataGridStyle.None:
          this.ClearValue(DataGrid.RowStyleProperty);
          this.ClearValue(DataGrid.CellStyleProperty);
          if (_dataGridResource != null)
          {
            this.Resources.MergedDictionaries.Remove(_dataGridResource);
          }
          break;
        case ExtDataGridStyle.Line:
        case ExtDataGridStyle.Tooltip:
          if (_dataGridResource == null)
          {
            _dataGridResource = new ResourceDictionary();
            _dataGridResource.Source = new Uri("pack://application:,,,/RenmeNia.Windows;component/Styles/DataGrid.xaml"); ;
          }
          if (this.ExtStyle == ExtDataGridStyle.Line)
          {
            this.RowStyle = (Style)_dataGridResource["DataGridRowStyle"];
            this.CellStyle = (Style)_dataGridResource["DefaultTextCellStyle"];
          }
          else
          {
            this.RowStyle = (Style)_dataGridResource["DataGridRowStyle"];
            this.CellStyle = (Style)_dataGridResource["SingleCellStyle"];
          }
          if (!this.Resources.MergedDictionaries.Contains(_dataGridResource))
          {
            this.Resources.MergedDictionaries.Add(_dataGridResource);
          }
          break;
      }
    }
    #endregion

    /// <summary>
    /// Re-coercing lets the add and delete row permissions reflect the new IsEnabled state. The
    /// requery refreshes the CanExecute state of commands.
    /// </summary>
    private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      d.CoerceValue(DataGrid.CanUserAddRowsProperty);
      d.CoerceValue(DataGrid.CanUserDeleteRowsProperty);

      CommandManager.InvalidateRequerySuggested();
    }

    #region "IgnoreBeginEditCommand"
    public virtual bool IgnoreBeginEditCommand
    {
      get { return (bool)GetValue(IgnoreBeginEditCommandProperty); }
      set { SetValue(IgnoreBeginEditCommandProperty, value); }
    }

    /// <summary>
    /// When ignoring, the command reports itself as not executable and stays unhandled with
    /// ContinueRouting set, so the BeginEdit query keeps routing to ancestors.
    /// </summary>
    protected override void OnCanExecuteBeginEdit(CanExecuteRoutedEventArgs e)
    {
      if (IgnoreBeginEditCommand)
      {
        e.CanExecute = false;
        e.Handled = false;
        e.ContinueRouting = true;
      }
      else
      {
        base.OnCanExecuteBeginEdit(e);
      }
    }
    /// <summary>
    /// Skipping the base call keeps the BeginEdit command from putting the grid into edit mode.
    /// </summary>
    protected override void OnExecutedBeginEdit(ExecutedRoutedEventArgs e)
    {
      if (!IgnoreBeginEditCommand)
      {
        base.OnExecutedBeginEdit(e);
      }
    }
    #endregion "IgnoreBeginEditCommand"

    #region "Properties"
    public virtual ExtDataGridStyle ExtStyle
    {
      get { return (ExtDataGridStyle)GetValue(ExtStyleProperty); }
      set { SetValue(ExtStyleProperty, value); }
    }
    #endregion "Properties"
  }
}
