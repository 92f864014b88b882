/*
 * Internal contract for one find criterion: a K_M3TYPE, a K_OPERATOR, a negation flag and a value
 * string.
 */
using RenmeNia.API.icw2elem;

namespace RenmeNia.ApplicationFramework.Find.Classes
{
    interface IFindValue
    {
        K_M3TYPE Km3 { get; set; }
        K_OPERATOR Operator { get; set; }
        bool IsNot { get; set; }
        string Value { get; set; }
    }
}
