/*
 * Gives every derived observable object the same Mediator, because the field is static; it is a
 * separate instance from MediatorObject's.
 */
namespace RenmeNia.Util.MVVM
{
    public class MediatableObservableObject : ObservableObject
    {
        private static readonly MediatorLib.Mediator mediator = new MediatorLib.Mediator();

        public MediatableObservableObject()
        {
        }

        public MediatorLib.Mediator Mediator
        {
            get
            {
                return mediator;
            }
        }
    }
}
