/*
 * Synchronization actions, where None is zero and so is the default for unset fields; the others
 * run from 1 to 7.
 */
namespace SOLNONEX.Office.Shared.Enums
{
    public enum SyncronizationAction
    {
        None,
        ReplaceLocaly,
        ReplaceInModel,
        Add,
        Create,
        Update,
        UpdateContent,
        ForceUpdate
    }
}
