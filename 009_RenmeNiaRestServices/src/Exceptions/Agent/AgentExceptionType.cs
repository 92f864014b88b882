/*
 * Lists agent error kinds. UNKNOWN comes first, so it is value 0 and the default of any unset
 * field of this type.
 */
namespace RenmeNia.RestServices.Exceptions.Agent {
    public enum AgentExceptionType {
        UNKNOWN,
        INOAGENT_USER_INVALID_PERMISSION,
        REPOSITORY_INVALID_PERMISSION,
        REPOSITORY_INVALID_STATE,
        REPOSITORY_DETAILS_NOT_FOUND,
        REPOSITORY_FOLDER_NO_ACCESS,
        DATABASE_INVALID_VERSION,
        RECOVER_BACKUP_DETAILS_NOT_FOUND,
        QUOTAS_NOT_FOUND,
        QUOTAS_EXCEEDED,
        NOT_EXACTLY_ONE_MODEL,
        NOT_SAME_AD_MODEL,
        INVALID_REGULAR_EXPRESSION,
        TOKEN_INVALID,
        INVALID_VALUE
    }
}
