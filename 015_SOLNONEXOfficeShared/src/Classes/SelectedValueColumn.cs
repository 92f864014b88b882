/*
 * Two-valued column choice, where First is the zero default value.
 */
namespace SOLNONEX.Office.Shared.Classes
{
    public enum SelectedValueColumn
    {
        First,
        Second
    }
}
