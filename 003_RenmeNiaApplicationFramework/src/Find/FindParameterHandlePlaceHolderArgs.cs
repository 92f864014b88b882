/*
 * Argument objects for placeholder handlers. The base wraps one arbitrary data object, and the
 * extended form adds a list pairing each parameter find term with a name.
 */
using System.Collections.Generic;
using RenmeNia.API.icw2elem;

namespace RenmeNia.ApplicationFramework.Find
{
    public class FindParameterHandlePlaceHolderArgs
    {
        public FindParameterHandlePlaceHolderArgs(object data)
        {
            Data = data;
        }

        public object Data { get; }
    }

    public class FindParameterHandlePlaceHolderArgsExtended : FindParameterHandlePlaceHolderArgs
    {
        public FindParameterHandlePlaceHolderArgsExtended(object data, List<(ARG_XFindTerm paramTerm, string paramName)> paramTerms) : base(data)
        {
            ParamTerms = paramTerms;
        }

        public List<(ARG_XFindTerm paramTerm, string paramName)> ParamTerms { get; }
    }
}
