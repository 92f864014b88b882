/*
 * Contract for an adorner over a settable rectangle, switched by On and Off, that turns each drag
 * event into a double value.
 */
using System.Windows;
using System.Windows.Documents;

namespace RenmeNia.Windows.Controls.TreeGrid.Drop {
    public interface ITreeGridAutoScrollAdorner {
        Rect Area { get; set;}
        Adorner Adorner { get; }

        void On();
        void Off();

        double HandleDrag(DragEventArgs e);
    }
}
