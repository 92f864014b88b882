/*
 * Makes every cell in a row an ExtTableCellControl, and rejects other cell types when cells are
 * reused.
 */
namespace RenmeNia.Windows.Controls.XceedTable
{
	using System.Windows;
	using Xceed.Wpf.DataGrid;

	public class ExtTableRowControl : Xceed.Wpf.DataGrid.DataRow
	{
		protected override Xceed.Wpf.DataGrid.Cell CreateCell(Xceed.Wpf.DataGrid.ColumnBase column)
		{
			var cell = new ExtTableCellControl();
			return cell;
		}
		
		protected override bool IsValidCellType(Xceed.Wpf.DataGrid.Cell cell)
		{
			return cell is ExtTableCellControl;
		}
	}
}
