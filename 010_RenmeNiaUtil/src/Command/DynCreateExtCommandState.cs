/*
 * States of a create command; setting Execute counts a use.
 */
namespace RenmeNia.Util.Command
{
   public enum DynCreateExtCommandState
   {
      No,
      Finding,
      Dragging,
      Execute,
   }
}
