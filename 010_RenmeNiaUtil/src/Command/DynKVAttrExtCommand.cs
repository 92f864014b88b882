/*
 * Command holding a K_VATTR value, one model element and a list of model elements. The list
 * instance is created once and cannot be replaced, only filled or cleared, and ModelElement is
 * independent of it.
 */
namespace RenmeNia.Util.Command
{
   public class DynKVAttrExtCommand : Public.ExtCommand
   {
      public System.Collections.Generic.List<API.icw2model.MEModelElement> ModelElementList => _ModelElementList;
      private readonly System.Collections.Generic.List<API.icw2model.MEModelElement> _ModelElementList = new System.Collections.Generic.List<API.icw2model.MEModelElement>();

      private API.icw2elem.K_VATTR _VAttr;
      public virtual API.icw2elem.K_VATTR VAttr
      {
         get { return _VAttr; }
         set { _VAttr = value; }
      }

      private API.icw2model.MEModelElement _ModelElement;
      public virtual API.icw2model.MEModelElement ModelElement
      {
         get { return _ModelElement; }
         set { _ModelElement = value; }
      }
   }
}
