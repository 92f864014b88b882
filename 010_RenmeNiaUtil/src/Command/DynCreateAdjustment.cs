/*
 * Lists the placement adjustments a dynamic create command can carry.
 */
namespace RenmeNia.Util.Command
{
   public enum DynCreateAdjustment
   {
      None,

      HorizontalEdgeSource,
      VerticalEdgeSource,
      SelfCenter,
   }
}
