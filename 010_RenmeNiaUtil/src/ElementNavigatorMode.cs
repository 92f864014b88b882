namespace RenmeNia.Util
{
   /// <summary>
   /// Values are 0 to 4 in declared order, since none is set explicitly.
   /// </summary>
   public enum ElementNavigatorMode { DirectChild, NextLevel, FullDown, ClosedPopups, LoadedTemplates }
}
