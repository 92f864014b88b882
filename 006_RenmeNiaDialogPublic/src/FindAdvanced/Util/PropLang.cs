/*
 * Two property language choices; API, with value 0, is the default.
 */
namespace RenmeNia.Dialog.Public.FindAdvanced.Util
{
    internal enum PropLang
    {
        API,
        MODEL,
    }
}
