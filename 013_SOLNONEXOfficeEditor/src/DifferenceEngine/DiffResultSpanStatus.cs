/*
 * Four internal span states with implicit values 0 to 3.
 */
namespace SOLNONEX.Office.Editor.DifferenceEngine
{
    internal enum DiffResultSpanStatus
    {
        NoChange,
        Replace,
        DeleteSource,
        AddDestination
    }
}
