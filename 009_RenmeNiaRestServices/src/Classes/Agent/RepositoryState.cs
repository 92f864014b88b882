namespace RenmeNia.RestServices.Classes.Agent {
    /// <summary>
    /// UNKNOWN also serves as the "no override" marker in RepositoryDetailsDTO.
    /// </summary>
    public enum RepositoryState {
        LOAD,
        RECOVER,
        WORK,
        UPDATE,
        SHUTDOWN,
        STOPPED,
        RECOVERY_REQUIRED,
        SAVE_REPAIRDATA,
        DOWNLOAD_REPAIRDATA,
        REPLACE_REPOSITORY,
        INTERMEDIATE,
        UNKNOWN
    }
}
