/*
 * Delegate that builds a command's UserData from the command itself.
 */
namespace RenmeNia.Util.Command
{
   public delegate object DynCreateExtCommandUserDataProvider(DynCreateExtCommand cmd);
}
