/*
 * Exposes one static Mediator shared by all MediatorObject instances, separate from the one in
 * MediatableObservableObject.
 */
namespace RenmeNia.Util.MVVM.MediatorPattern
{
    public class MediatorObject
    {
        private static readonly MediatorLib.Mediator mediator = new MediatorLib.Mediator();

        public MediatorObject()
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
