/*
 * Uploaded is 0, Conflicted 1 and None 2, by declaration order.
 */
namespace SOLNONEX.Office.IR4W.UserControls
{
    public enum OfflineState
    {
        Uploaded,
        Conflicted,
        None
    }
}
