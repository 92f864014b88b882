namespace SOLNONEX.Office.Shared.Enums
{
    public enum SyncronizationStatus
    {
        Unknown,
        Syncronized,
        IncomingChanges,
        OutgoingChanges,
        BothChanged,
        IsNew
    }
}
