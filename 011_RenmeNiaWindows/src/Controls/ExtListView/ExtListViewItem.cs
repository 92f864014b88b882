/*
 * A ListViewItem that, with Shift and Ctrl released, defers the click selection on an already
 * selected item until button release, so pressing inside a multi-selection doesn't collapse it.
 */
using System.Windows.Input;
using System.Windows.Controls;

namespace RenmeNia.Windows.Controls.ExtListView
{
    public class ExtListViewItem : ListViewItem
    {
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (!IsSelected
                    || Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift)
                    || Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl)
                    || Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift)
                    || Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl))
                base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift)
                    || Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl)
                    || Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift)
                    || Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl))
                base.OnMouseLeftButtonUp(e);
            else
            {
                // Runs the press handler on release, applying the deferred plain-click selection.
                base.OnMouseLeftButtonDown(e);
            }
        }
    }
}
