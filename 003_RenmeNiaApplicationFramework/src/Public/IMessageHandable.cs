/*
 * Single entry point through which an object receives a WindowMessage.
 */
namespace RenmeNia.ApplicationFramework.Public
{
    public interface IMessageHandable
    {
        void MessageHandler(WindowMessage msg);
    }
}
