/*
 * Kinds numbered sequentially from Null = 0, naming keywords, names, operators, values and
 * brackets; unlike FSQLScope, they are not combinable flags.
 */
namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    internal enum TT
    {
        Null = 0,
        KeySel,
        KeyFrom,
        KeyCollect,
        KeyNavigate,
        ColViewName,
        KeyWhere,
        KeyEls,
        KeySpec,
        Pattern,
        PropName,
        ViewName,
        MetaClass,
        Stereotype,
        Profile,
        PropOp,
        PropValue,
        KeyFalse,
        KeyTrue,
        LogOp,
        OpenBrk,
        LogOpEnd,
        ViewEnd,
        Colon,
    }
}
