/*
 * Placement choices for a new requirement; the unnumbered members continue after 2, so
 * OverInAWordCursor is 3 and OnlyInDocument is 4.
 */
namespace SOLNONEX.Office.Shared.Enums
{
    public enum RequirementPositionAtCreate
    {
        AsBrotherAfter = 0,
        AsBrotherBefore = 1,
        AsChildLast = 2,
        OverInAWordCursor,
        OnlyInDocument
    }
}
