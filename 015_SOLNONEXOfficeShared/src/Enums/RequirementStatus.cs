/*
 * Requirement states numbered from 1 to 6, so the default value 0 matches no named member.
 */
namespace SOLNONEX.Office.Shared.Enums
{
    public enum RequirementStatus
    {
        OnlyInModel = 1,
        OnlyInDocument = 2,
        Synchronized = 3,
        Conflict = 4,
        ModifiedInDocument = 5,
        ModifiedInModel = 6
    }
}
