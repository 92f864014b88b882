/*
 * Synchronization failure kinds, with Unknown as the zero default value.
 */
namespace SOLNONEX.Office.Shared.Enums
{
    public enum SyncronizationError
    {
        Unknown,
        Conflict,
        UpdateError,
        CommitError
    }
}
