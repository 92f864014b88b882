/*
 * Names three ExtDataGrid style choices: None, Line and Cell.
 */
namespace RenmeNia.Windows.Controls.ExtDataGrid
{
	public enum ExtDataGridStyle
	{
		None,
		Line,
		Cell
	}
}
