/*
 * Empty abstract base with a protected constructor, so only subclasses are ever created.
 */
namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    public abstract class PurposeBase
    {
        protected PurposeBase()
        {
        }
    }
}
