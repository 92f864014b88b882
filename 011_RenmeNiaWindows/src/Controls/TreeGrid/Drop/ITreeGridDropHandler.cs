/*
 * Contract for the drop logic of a tree grid. DragEnter, DragLeaf and DragOver each report a bool
 * per event. CanDrop may change the drop target through its ref parameter before Drop receives the
 * node and target. CreateDropControl builds the drop helper for a hovered node and its scroll
 * content.
 */
using System.Windows;
using RenmeNia.Windows.Controls.TreeGrid.Drop.Target;

namespace RenmeNia.Windows.Controls.TreeGrid.Drop {
    public interface ITreeGridDropHandler {
        bool AllowDrop { get; }       

        bool DragEnter(DragEventArgs e);
        bool DragLeaf(DragEventArgs e);

        bool DragOver(DragEventArgs e);
        
        void Drop(DragEventArgs e, ITreeGridNode target, TreeGridDropTarget dropTarget);

        bool CanDrop(DragEventArgs e, ITreeGridNode target, ref TreeGridDropTarget dropTarget);        
        bool CanDropOverride(DragEventArgs e, ITreeGridNode target, FrameworkElement targetContainer);

        void Reset();

        ITreeGridDropControl CreateDropControl(ITreeGridNode mouseOverNode, FrameworkElement scrollContent, TreeGridDropTarget dropTarget);
    }
}
