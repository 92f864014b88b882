/*
 * Parameterless delegate that returns an untyped object for a script search placeholder.
 */
namespace RenmeNia.Dialog.Public.Find
{
    public delegate object UseScriptSearchPlaceHolder();
}
