/*
 * Holds the clauses of one SELECT block and parses them in order, passing each SELECT or COLLECT
 * result's classifier output on to the clauses after it. It also merges a SELECT term and a WHERE
 * term into one search term.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.Dialog.Public.FindAdvanced.Util;
using RenmeNia.Util.Public;
using RenmeNia.Util.Server;
using System.Collections.Generic;
using Irony.Parsing;
using RenmeNia.Dialog.Public.Find;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    internal class PreparserSearchExprTokenList : PreparserTokenList
    {
        internal PreparserSearchExprTokenList(Model mdl) : base(mdl) {}

        /// <summary>
        /// Errors are cleared before parsing. clsArgs starts as null, so a WHERE sees the
        /// classifier output of the nearest earlier SELECT or collect-grammar clause, and a WHERE
        /// with no such clause before it gets null.
        /// </summary>
        internal void Parse()
        {
            FSQLClassifierArgs clsArgs = null;
            ClearError();
            for (var i = 0; i < Count; ++i)
            {
                var pRes = ((PreparserSearchExprToken)this[i]).Parse(clsArgs);
                if (pRes is FSQLSelectParsingResult || pRes is FSQLCollectParsingResult)
                    clsArgs = pRes.ClassifierOutArgs;
            }
        }

        /// <summary>
        /// When both terms exist they are combined under an AND term with SELECT first. Otherwise
        /// whichever term is non-null is returned, and null is returned when both are null.
        /// </summary>
        internal static ARG_XFindTerm GetFindArg(FSQLSelectParsingResult sResult, FSQLWhereParsingResult wResult, FSQLPlaceHolders placeholders)
        {
            var sArg = sResult.GetXFindArg();
            var wArg = wResult?.GetXFindArg(placeholders);
            ARG_XFindTerm retVal;
            if (sArg != null && wArg != null)
            {
                retVal = new ARG_XFindAndTerm(false, new List<ARG_XFindTerm>());
                ((ARG_XFindAndTerm)retVal).SeqTerm.Add(sArg);
                ((ARG_XFindAndTerm)retVal).SeqTerm.Add(wArg);
            }
            else
                retVal = sArg != null ? sArg : wArg;

            return retVal;
        }

        internal ARG_XFindTerm GetCollectArg(FSQLCollectParsingResult result)
        {
            return null;
        }
    }
}
