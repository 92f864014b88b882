/*
 * Starts a drag-and-drop operation with one parameterless call.
 */
namespace RenmeNia.Windows.Utilities.MultiSelectorDragAndDrop {
    public interface IDragDropStarter {
        void StartDragDrop();
    }
}
