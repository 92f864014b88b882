/*
 * Element origin, Cache as 1 and Model as 2; the default 0 names neither.
 */
namespace SOLNONEX.Office.Shared.Enums
{
    public enum TableElementSource
    {
        Cache = 1,
        Model = 2
    }
}
