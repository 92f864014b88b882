using System.Windows;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
    /// <summary>
    /// Gives the cell or row the logical and keyboard focus.
    /// </summary>
    public class TreeGridDefaultFocusHandler : ITreeGridFocusHandler
    {
        public void SetFocus(UIElement cell)
        {
            FocusHelper.Set(cell);
        }

        public void Reset()
        {
        }
    }
}
