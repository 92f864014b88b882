namespace RenmeNia.Util.Command
{
   /// <summary>
   /// Holds the start element and its default target. Both start null and are set independently, so
   /// either may be missing.
   /// </summary>
   public class DynJumpToDefaultReferenceCommand : Public.ExtCommand
   {
      /// <summary> the element of the selected elementset entry to start gather the references </summary>
      private API.icw2elem.ELElement _StartElement;
      public virtual API.icw2elem.ELElement StartElement
      {
         get { return _StartElement; }
         set { _StartElement = value; }
      }

      /// <summary> the default jump target </summary>
      private API.icw2pres.ARG_ReferenceContextOut _Reference;
      public virtual API.icw2pres.ARG_ReferenceContextOut Reference
      {
         get { return _Reference; }
         set { _Reference = value; }
      }
   }
}
