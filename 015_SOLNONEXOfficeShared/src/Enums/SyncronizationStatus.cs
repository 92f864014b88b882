/*
 * Synchronization states numbered implicitly, from Unknown at 0 to ChangedOnInnovatorToRemove at
 * 19; inserting a member mid-list shifts the number of every later member.
 */
namespace SOLNONEX.Office.Shared.Enums
{
    public enum SyncronizationStatus
    {
        Unknown,
        Synchronized,
        IncomingChanges,
        OutgoingChanges,
        BothChanged,
        IsNew,
        Changed,
        Modified,
        NotExist,
        Added,
        Deleted,
        Updated,
        Offline,
        OfflineNeedUpdate,
        InNewCreation,
        NameConflict,
        ContentConflict,
        OnlyNameModified,
        ElementAtEnd,
        ChangedOnInnovatorToRemove
    }
}
