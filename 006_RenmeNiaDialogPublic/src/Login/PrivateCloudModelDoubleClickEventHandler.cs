/*
 * Sender-plus-arguments handler for a double click on a private cloud model.
 */
namespace RenmeNia.Dialog.Public.Login
{
    public delegate void PrivateCloudModelDoubleClickEventHandler(object sender, PrivateCloudModelEventArgs args);
}
