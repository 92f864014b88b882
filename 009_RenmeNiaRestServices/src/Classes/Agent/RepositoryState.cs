/*
 * Lists repository states, LOAD = 0 through Initialized = 15, followed by aliases that reuse
 * existing values rather than adding new ones.
 */
namespace RenmeNia.RestServices.Classes.Agent {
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
        UNKNOWN,
        INVALID,
        Unusable,
        Installing,
        Initialized,
        // The same states under the names the callers in RenmeNia.Util use.
        Starting = LOAD,
        Running = WORK,
        RUNNING = WORK,
        Updating = UPDATE,
        Stopping = SHUTDOWN,
        Stopped = STOPPED,
        Recovering = RECOVER,
        RecoveryRequired = RECOVERY_REQUIRED,
        /// <summary>
        /// Aliases compare equal to their targets: DAMAGED, RecoveryRequired and RECOVERY_REQUIRED
        /// are one value, as are UNDEFINED and UNKNOWN, which RepositoryDetailsDTO treats as no
        /// override.
        /// </summary>
        DAMAGED = RECOVERY_REQUIRED,
        SaveRepairData = SAVE_REPAIRDATA,
        ReplaceRepository = REPLACE_REPOSITORY,
        Unknown = UNKNOWN,
        UNDEFINED = UNKNOWN
    }
}
