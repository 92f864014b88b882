/*
 * Contract for a drop helper tied to a framework element and a tree grid. On and Off switch it,
 * and HandleDrag takes each drag event with an optional vertical reference point. It exposes the
 * last event args, the dropped data, the hovered node, the drop target and a replaceable handler
 * that creates nodes.
 */
using System.Windows;
using RenmeNia.Windows.Controls.TreeGrid.Drop.Target;

namespace RenmeNia.Windows.Controls.TreeGrid.Drop {
    public interface ITreeGridDropControl {
        FrameworkElement Control { get; }
        ITreeGridNode MouseOverNode { get; }

        ITreeGrid TreeGrid { get; }

        ITreeGridDropCreateNodeHandler CreateNodeHandler { get; set; }
        TreeGridDropTarget DropTarget { get; }

        DragEventArgs LastEventArgs { get; }
        IDataObject DropData { get; }

        void On();
        void Off();

        void HandleDrag(DragEventArgs e, Point? vertRefPoint);
    }
}
