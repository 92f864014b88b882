/*
 * Command carrying a menu item, an icon name and a command name as plain settable properties; the
 * class adds no behavior to ExtCommand beyond storing them.
 */
namespace RenmeNia.Util.Command
{
   public class DynExecuteVerifyCommand : Public.ExtCommand
   {
      private API.icw2meta.MMMenuItem _Item;
      private string _IconName;
      private string _CmdName;
      public virtual API.icw2meta.MMMenuItem Item
      {
         get { return _Item; }
         set { _Item = value; }
      }
      public virtual string IconName
      {
         get { return _IconName; }
         set { _IconName = value; }
      }
      public virtual string CmdName
      {
         get { return _CmdName; }
         set { _CmdName = value; }
      }
   }
}
