namespace RenmeNia.Util.Command
{
   /// <summary> Run a SearchQuery in the AdHoc Find engine
   /// 
   /// </summary>
   public class DynFindCommand : Public.ExtCommand
   {
      /// <summary>
      /// Stays null until the caller sets it.
      /// </summary>
      private string _QueryName;
      public virtual string QueryName
      {
         get { return _QueryName; }
         set { _QueryName = value; }
      }
   }
}
