/*
 * Base view model that inherits the shared mediator and stores the singleton dialog service for
 * subclasses to use.
 */
namespace RenmeNia.Util.MVVM
{
    public class ViewModelBase : MediatableObservableObject
    {
        #region Services
        protected readonly Dialog.Service.IDialogService DialogService;
        #endregion

        public ViewModelBase() : base()
        {
            DialogService = Dialog.Service.DialogService.Instance;
        }
    }
}
