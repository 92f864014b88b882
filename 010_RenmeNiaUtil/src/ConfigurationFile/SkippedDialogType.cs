/*
 * Enumerates two dialog kinds, implicitly numbered 0 and 1.
 */
namespace RenmeNia.Util.ConfigurationFile
{
   public enum SkippedDialogType
   {
      CreateNewChangeSetBeforeMerge
      , ChangeSetDetails_SetSelectionAfterTableChange
   }
}
