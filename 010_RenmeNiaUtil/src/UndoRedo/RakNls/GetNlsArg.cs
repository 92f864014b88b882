/*
 * Parameterless callback that yields an object each time it is invoked.
 */
namespace RenmeNia.Util.UndoRedo.RakNls
{
    public delegate object GetNlsArg();
}
