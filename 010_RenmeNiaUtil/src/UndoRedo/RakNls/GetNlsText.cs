/*
 * Parameterless callback that yields a string each time it is invoked.
 */
namespace RenmeNia.Util.UndoRedo.RakNls
{
    public delegate string GetNlsText();
}
