/*
 * Three internal diff levels with implicit values 0, 1 and 2.
 */
namespace SOLNONEX.Office.Editor.DifferenceEngine
{
    internal enum DiffEngineLevel
    {
        FastImperfect,
        Medium,
        SlowPerfect
    }
}
