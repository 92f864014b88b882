/*
 * Provides a do-nothing IMultiSelectorEditHandler: editing never starts or runs, stopping always
 * succeeds, and cancel and delete have no effect. Each interface member is implemented explicitly
 * and forwards to a protected virtual method, so a subclass overrides only what it needs.
 */
namespace RenmeNia.Windows.Utilities.MultiSelectorDragAndDrop
{
    public class MultiSelectorEditHandlerNull : IMultiSelectorEditHandler
    {
        bool IMultiSelectorEditHandler.StartEdit(object clickedObject)
        {
            return StartEdit(clickedObject);
        }

        protected virtual bool StartEdit(object clickedObject)
        {
            return false;
        }

        bool IMultiSelectorEditHandler.StopEdit()
        {
            return StopEdit();
        }

        /// <summary>
        /// Returning true reports that there was nothing to stop.
        /// </summary>
        protected virtual bool StopEdit()
        {
            return true;
        }

        public bool IsEditing
        {
            get { return GetIsEditing(); }
        }

        protected virtual bool GetIsEditing()
        {
            return false;
        }

        void IMultiSelectorEditHandler.CancelEdit()
        {
            CancelEdit();
        }

        protected virtual void CancelEdit()
        {
        }

        void IMultiSelectorEditHandler.DeleteSelected()
        {
            DeleteSelected();
        }

        protected virtual void DeleteSelected() {}
    }
}
