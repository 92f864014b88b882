/*
 * Delegate that handles a script search placeholder from its arguments and returns a flag.
 */
namespace RenmeNia.Dialog.Public.Find
{
    public delegate bool HandleScriptSearchPlaceHolder(HandleScriptSearchPlaceHolderArgs args);
}
