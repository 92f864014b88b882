/*
 * Moves focus to a given cell element and can be reset.
 */
using System.Windows;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    public interface ITreeGridFocusHandler {
        void SetFocus(UIElement cell);

        void Reset();
    }
}
