/*
 * Scopes of the FSQL grammar. Each scope is a single bit in a long, so several can be combined
 * into one set and tested with bitwise masks.
 */
using System;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    // symbold are used as ints to create bitsets, hence n per 2^n

    [Flags]
    internal enum FSQLScope : long
    {
        /// <summary>
        /// Null takes its own bit rather than 0, so a value of 0 means an empty set, not Null.
        /// </summary>
        Null = 0x0000_0000_0001L,
        Invalid = 0x0000_0000_0002L,
        Comment = 0x0000_0000_0004L,

        KeySelect = 0x0000_0000_0010L,
        KeyFrom = 0x0000_0000_0020L,
        FromExpr = 0x0000_0000_0040L,

        KeyElements = 0x0000_0000_0080L,
        KeyCollect = 0x0000_0000_0100L,
        KeyNavigate = 0x0000_0000_0200L,

        /// <summary>
        /// Some bits are left unassigned, for example 0x0400 between KeyNavigate and KeyWhere.
        /// </summary>
        KeyWhere = 0x0000_0000_0800L,

        PropName = 0x0000_0000_1000L,
        PropOp = 0x0000_0000_2000L,
        PropVal = 0x0000_0000_4000L,

        LogOp = 0x0000_0000_8000L,
        PropNameOrSelect = 0x0000_0001_0000L,

        ViewName = 0x0000_0002_0000L,
        ViewSep = 0x0000_0004_0000L,
        ViewCnstr = 0x0000_0008_0000L,
        ViewOp = 0x0000_0010_0000L,

        SubSearch = 0x0000_0040_0000L,
        KeyUnion = 0x0000_0080_0000L,

        ColViewName = 0x0000_0200_0000L, // starting after a result keyword of collect navigate
        ColViewSep = 0x0000_0400_0000L,
        ColViewCnstr = 0x0000_0800_0000L,
    }
}
