/*
 * Command that carries only a VerifyName string on top of ExtCommand.
 */
namespace RenmeNia.Util.Command
{
   public class DynExecuteSavedVerifyCommand : Public.ExtCommand
   {
      private string _VerifyName;
      public virtual string VerifyName
      {
         get { return _VerifyName; }
         set { _VerifyName = value; }
      }
   }
}
