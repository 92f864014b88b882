/*
 * Four commands with implicit values 0 to 3 in declaration order.
 */
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.ContentManager.Messages
{
    public enum CSCommand
    {
        Activate,
        Deactivate,
        RefreshProtocol,
        Close,
    }
}
