namespace RenmeNia.Util
{
   /// <summary>
   /// Values are 0, 1 and 2 in declared order, since none is set explicitly.
   /// </summary>
   public enum ElementNavigatorMode { DirectChild, NextLevel, FullDown }
}
