/*
 * Gets told which child changed, the object owning the property, and its name.
 */
namespace RenmeNia.Util.ViewModelHelper
{
    public interface IPersistentOwner
    {
        void PersistentChildChanged(object child, object propertyOwner, string propertyName);
    }
}
