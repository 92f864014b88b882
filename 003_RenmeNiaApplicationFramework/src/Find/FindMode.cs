/*
 * Search kinds with implicit values 0 (NameSearch) to 7 (ScriptSearch), plus MRU at 0x7f and
 * Invalid at 0xff.
 */
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.Find
{
    public enum FindMode
    {
        NameSearch,
        TextSearch,
        PropertySearch,
        AnnoSearch,
        LabelSearch,
        HistorySearch,
        OptionSearch,
        ScriptSearch,
        MRU = 0x7f,
        Invalid = 0xff,
    }
}
