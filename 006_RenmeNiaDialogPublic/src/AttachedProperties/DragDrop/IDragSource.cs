/*
 * Contracts for WPF drag and drop: a source gives effects and a payload for a data context, and a
 * target gives effects and accepts drops.
 */
using System.Windows;

namespace RenmeNia.Dialog.Public.AttachedProperties.DragDrop
{
    public interface IDragSource
    {
        DragDropEffects GetDragEffects(object dataContext);
        object GetData(object dataContext);
    }

    public interface IDropTarget
    {
        DragDropEffects GetDropEffects(DragEventArgs e);
        void Drop(DragEventArgs e);
    }
}
