/*
 * Editing contract: start an edit for a clicked object, stop or cancel it, and delete the selected
 * items.
 */
namespace RenmeNia.Windows.Utilities.MultiSelectorDragAndDrop {
    public interface IMultiSelectorEditHandler {
        bool IsEditing { get; }

        bool StartEdit(object clickedObject);
        bool StopEdit();
        void CancelEdit();

        void DeleteSelected();
    }
}
