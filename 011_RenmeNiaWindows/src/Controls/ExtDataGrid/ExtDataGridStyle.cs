/*
 * Chooses which row and cell styles ExtDataGrid applies.
 */
namespace RenmeNia.Windows.Controls.ExtDataGrid
{
  public enum ExtDataGridStyle
  {
    None,
    Line,
    Tooltip = 2
  }
}
