/*
 * Explicit values: Matched 1, NoMatch -1, Unknown -2; zero is unnamed.
 */
namespace SOLNONEX.Office.Editor.DifferenceEngine
{
    internal enum DiffStatus
    {
        Matched = 1, NoMatch = -1, Unknown = -2
    }
}
