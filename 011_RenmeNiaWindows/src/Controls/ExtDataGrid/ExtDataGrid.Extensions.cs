using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RenmeNia.Windows.Controls.ExtDataGrid
{
  partial class ExtDataGrid
  {
    /// <summary>
    /// Occurs when a Copy command queries its target to see whether it’s enabled.
    /// </summary>
    public event CanExecuteRoutedEventHandler CanExecuteCopy;
    /// <summary>
    /// Occurs when the actions that is represented by a Copy command executes.
    /// </summary>
    public event ExecutedRoutedEventHandler ExecutedCopy;

    #region "GetRow"
    /// <summary>
    /// Gets the row of the datagrid.
    /// </summary>
    /// <param name="dataGrid">The data grid.</param>
    /// <param name="index">The index of the row</param>
    /// <param name="allowScrolling">if set to <c>true</c> [allow scrolling].</param>
    /// <returns>The <see cref="DataGridRow" /></returns>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static DataGridRow GetRow(DataGrid dataGrid, int index, bool allowScrolling = true)
    {
      return sGetRow(dataGrid, index, allowScrolling);
    }

    /// <summary>
    /// Gets the row of the datagrid.
    /// </summary>
    /// <param name="index">The index of the row</param>
    /// <param name="allowScrolling">if set to <c>true</c> [allow scrolling].</param>
    /// <returns>The <see cref="DataGridRow" /></returns>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public virtual DataGridRow GetRow(int index, bool allowScrolling = true)
    {
      return oGetRow(index, allowScrolling);
    }
    #endregion

    #region "GetCell"
    /// <summary>
    /// Gets the row of the cell.
    /// </summary>
    /// <param name="cell">The cell.</param>
    /// <returns>The row of the cell.</returns>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static DataGridRow GetRow(DataGridCell cell)
    {
      return sGetRow(cell);
    }

    /// <summary>
    /// Gets the cell.
    /// </summary>
    /// <param name="dataGrid">The data grid.</param>
    /// <param name="row">The row.</param>
    /// <param name="column">The column.</param>
    /// <returns>The <see cref="DataGridCell" /></returns>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static DataGridCell GetCell(DataGrid dataGrid, int row, int column)
    {
      return sGetCell(dataGrid, row, column);
    }

    /// <summary>
    /// Gets the cell of the datagrid. 
    /// </summary>
    /// <param name="row">The row index.</param>
    /// <param name="column">The column index.</param>
    /// <param name="allowScrolling">if set to <c>true</c> [allow scrolling] [default:true].</param>
    /// <returns>
    /// The <see cref="DataGridCell" />
    /// </returns>
    /// <remarks>
    /// Could be used only if the grid is already rendered!
    /// </remarks>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public virtual DataGridCell GetCell(int row, int column, bool allowScrolling = true)
    {
      return oGetCell(row, column, allowScrolling);
    }

    /// <summary>
    /// Gets the cell of the datagrid.
    /// </summary>
    /// <param name="row">The row.</param>
    /// <param name="column">The column.</param>
    /// <param name="allowScrolling">if set to <c>true</c> [allow scrolling] [default:true].</param>
    /// <returns>
    /// The <see cref="DataGridCell" />
    /// </returns>
    /// <remarks>
    /// Could be used only if the grid is already rendered!
    /// </remarks>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static DataGridCell GetCell(DataGridRow row, int column, bool allowScrolling = true)
    {
      return sGetCell(row, column, allowScrolling);
    }

    /// <summary>
    /// Gets the cell of the datagrid.
    /// </summary>
    /// <param name="cellContent">The cell content.</param>
    /// <returns><see cref="DataGridCell" /></returns>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static DataGridCell GetCell(Visual cellContent)
    {
      return sGetCell(cellContent);
    }
    #endregion

    #region "Get Parent"
    /// <summary>
    /// Gets the parent DataGrid of the DataGridRow
    /// </summary>
    /// <param name="row">The data grid row.</param>
    /// <returns>The <see cref="DataGrid" /></returns>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static DataGrid GetGrid(DataGridRow row)
    {
      return sGetGrid(row);
    }
    #endregion
  }
}
