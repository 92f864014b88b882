/*
 * Works out which comparison operators a query may offer for a set of IntelliSense properties.
 * Flags are gathered across every property, so the result is the union of what each one allows.
 * The operators come out in a fixed group order: equality, ordering, text matching, null tests and
 * then default tests.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using System.Collections.Generic;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{

    internal class PropertyArgList : List<ARG_XFindSqlIntelliSenseProperty>
    {
        internal List<string> GetOperators()
        {
            bool text = false;
            bool numeric = false;
            bool itemref = false;
            bool enumerated = false;
            bool profileFound = false;
            bool searchOps = false;
            // With no properties the list falls back to text operators, meaning equality plus the
            // text-matching group, without null tests.
            if (this.Count == 0)
                text = true;

            foreach (ARG_XFindSqlIntelliSenseProperty p in this)
            {
                if (p is ARG_XFindSqlIntelliSenseProfileProperty)
                    profileFound = true;

                switch (p.KType)
                {
                    // Char and Binary enable text matching and null tests.
                    case K_TYPE.Char:
                    case K_TYPE.Binary:
                        text = true;
                        searchOps = true;
                        break;
                    case K_TYPE.Decimal:
                    case K_TYPE.Integer:
                        numeric = true;
                        searchOps = true;
                        break;
                    case K_TYPE.Meta:
                        // History reference properties count as item references but get no null
                        // tests, unlike the other item-reference types. Any other meta property is
                        // treated as numeric.
                        if (p is ARG_XFindSqlIntelliSenseMetaProperty vp)
                        {
                            if (vp.Vattr == MM2ElemConstants.PropID_CReferencedByHistory
                                || vp.Vattr == MM2ElemConstants.PropID_CReferencesHistory)
                            {
                                itemref = true;
                                break;
                            }
                        }
                        numeric = true;
                        break;
                    case K_TYPE.Formatted:
                    case K_TYPE.BDecimal:
                    case K_TYPE.TimeStamp:
                        itemref = true;
                        searchOps = true;
                        break;
                    case K_TYPE.Enum:
                        // Enums get equality operators only, unless another property in the set
                        // adds more.
                        enumerated = true;
                        break;
                    default:
                        break;
                }
            }
            List<string> list = new List<string>();
            // Trace for one Integer property: numeric and searchOps are set, which gives =, <>, <,
            // <=, >, >=, IS NULL and IS NOT NULL.
            if (text | numeric | itemref | enumerated)
            {
                list.Add("=");
                list.Add("<>");
            }
            if (numeric | itemref)
            {
                list.Add("<");
                list.Add("<=");
                list.Add(">");
                list.Add(">=");
            }
            if (text)
            {
                list.Add("CONTAINS");
                list.Add("REGEXP");
                list.Add("NOT REGEXP");
                list.Add("LIKE");
                list.Add("NOT LIKE");
            }
            if (searchOps)
            {
                list.Add("IS NULL");
                list.Add("IS NOT NULL");
            }
            // Any profile property adds the default tests, whatever its own type contributes.
            if (profileFound)
            {
                list.Add("IS DEFAULT");
                list.Add("IS NOT DEFAULT");
            }
            if (list.Count == 0)
            {
                list.Add("TO DO");
            }

            return list;
        }
    }
}
