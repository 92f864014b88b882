/*
 * Represents a top-level block whose first non-comment line starts with SELECT. It colours the
 * block, works out the completion scope at its end, and runs it as a search. Its clause tokens
 * (SELECT, COLLECT, NAVIGATE, WHERE) live in ChildTokens, which must be assigned before Colorize,
 * GetScope, ErrorPos or ExecuteSearch are used. Child offsets are relative to the block, so every
 * position sent to the document or reported as an error adds this token's Idx. ExecuteSearch runs
 * the clauses as a pipeline in which each stage searches the elements found by the stage before
 * it.
 */
using Irony.Parsing;
using RenmeNia.ApplicationFramework.Find;
using RenmeNia.Dialog.Public.FindAdvanced.Util;
using RenmeNia.Util;
using RenmeNia.Util.Public;
using RenmeNia.API.icw2meta;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using RenmeNia.API.icw2elem;
using System.Windows.Media;
using RenmeNia.Nls;
using RenmeNia.API.srv;
using RenmeNia.Util.Server;
using RenmeNia.Util.Extensions;
using RenmeNia.Dialog.Public.Find;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    internal class PreparserAdvSearchToken : PreparserToplevelToken, IExecutableToken
    {
        /// <summary>
        /// Lines starting with "--" after trimming are skipped, and the first non-blank line
        /// decides the result. For "-- note\n\nSELECT ..." the result is true, and for "COLLECT
        /// ..." it is false. Text made only of comments and blank lines gives false, and the check
        /// is case-sensitive, so "select" gives false.
        /// </summary>
        internal static bool IsAdvSearch(string text)
        {
            var lines = text.Split('\n');
            foreach (var line in lines)
            {
                var trimmedLine = line.Trim();
                if (!trimmedLine.StartsWith("--"))
                {
                    if (trimmedLine.StartsWith(PreparserToken.GetKeyword(TokenType.Select)))
                        return true;
                    if (!string.IsNullOrEmpty(trimmedLine))
                        return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns null when the text is not a SELECT block; otherwise builds the token.
        /// </summary>
        internal static PreparserAdvSearchToken Get(PreparserToplevelTokenList tokenList, int idx, string text)
        {
            if (!IsAdvSearch(text))
                return null;

            return new PreparserAdvSearchToken(tokenList, idx, text);
        }

        internal PreparserAdvSearchToken(PreparserToplevelTokenList tokenList, int idx, string text) : base(TokenType.SearchExpr, idx, text)
        {
            TokenList = tokenList;
        }

        internal PreparserSearchExprTokenList ChildTokens { get; set; }

        /// <summary>
        /// -1 means the clauses had no error. Otherwise the clause-relative position is shifted by
        /// Idx: for Idx 40 and a child error at 7, the result is 47.
        /// </summary>
        int IExecutableToken.ErrorPos
        {
            get
            {
                if (ChildTokens.ErrorPos == -1)
                    return -1;
                return Idx + ChildTokens.ErrorPos;
            }
        }
        string IExecutableToken.ErrorText
        {
            get
            {
                return ChildTokens.ErrorText;
            }
        }

        /// <summary>
        /// Returns null when there are no clauses. The cast assumes every child is a
        /// PreparserSearchExprToken.
        /// </summary>
        internal PreparserSearchExprToken LastExprToken
        {
            get
            {
                if (ChildTokens == null || ChildTokens.Count == 0)
                    return null;
                return (PreparserSearchExprToken)ChildTokens[ChildTokens.Count - 1];
            }
        }

        /// <summary>
        /// The whole block is painted red first, then each clause repaints its own span from its
        /// parse tokens, and finally comments are painted gray. The last colour applied wins, so
        /// this order lets clause colours override the red and comment gray override everything.
        /// </summary>
        internal override void Colorize(FlowDocument doc)
        {
            var startPtr = doc.GetPointerFromCharOffset(Idx);
            var endPtr = doc.GetPointerFromCharOffset(Idx + Text.Length);
            var myRange = new TextRange(startPtr, endPtr);
            myRange.SetForeground(RedBrush);

            foreach (var child in ChildTokens)
                ((PreparserSearchExprToken)child).ParsingResult.Tokens.SetTokenListColor(doc, Idx + child.Idx);

            // consumed adds one per line for the '\n' removed by Split. For lines "SELECT a" (8
            // chars) and "-- x", the second line starts at Idx + 9.
            var lines = Text.Split('\n');
            var consumed = 0;
            for (var i = 0; i < lines.Length; ++i)
            {
                var line = lines[i];
                var length = line.Length;
                var lineStart = Idx + consumed;
                var commentIdx = line.IndexOf("--");
                if (commentIdx != -1)
                {
                    var comStartPtr = doc.GetPointerFromCharOffset(lineStart + commentIdx);
                    endPtr = doc.GetPointerFromCharOffset(lineStart + length);
                    var comRange = new TextRange(comStartPtr, endPtr);
                    comRange.SetForeground(Brushes.Gray);
                }
                consumed += length + 1;
            }
            
        }

        /// <summary>
        /// A SELECT clause that parsed completely leads to the WHERE keyword scope. Otherwise the
        /// scope is looked up from the last clause's parse tokens and its text length.
        /// </summary>
        internal override FSQLScope GetScope()
        {

            var lastExpr = LastExprToken;
            var pRes = lastExpr.ParsingResult;
            var tree = pRes.Tree;

            if (lastExpr.TType == TokenType.Select)
            {
                if (pRes.IsCompletedWithPattern || pRes.IsCompleted)
                    return FSQLScope.KeyWhere;
            }

            var tList = new TokenList();
            foreach (Token token in tree.Tokens)
            {
                // This keeps every token except the Outline token whose value is "EOF", and the
                // inner check also drops comment tokens.
                if (token.Category != TokenCategory.Outline || (string)token.Value != "EOF")
                {
                    if (token.Category != TokenCategory.Comment)
                        tList.Add(token);
                }
            }
            return ScopeTable.GetScope(pRes, lastExpr.TType, tList, lastExpr.Text.Length);
        }

        /// <summary>
        /// Returns nothing when only placeholders are requested. A parse error is raised as an
        /// exception before any search runs.
        /// </summary>
        ElementSet IExecutableToken.ExecuteSearch(FSQLPlaceHolders placeHolders, List<ELElement> elements, bool recursive, out bool canceled, IFindOptions searchOptions)
        {
            var refMdl = TokenList.RefModel;
            canceled = false;

            object optionsValue = null;
            searchOptions?.Options.TryGetValue(ScriptSearchOptions.OptionKey, out optionsValue);

            if (optionsValue is ScriptSearchOptionsOnlyPlaceholders)
                return new ElementSet();

            if (AsIExecutableToken.ErrorText != null)
                throw new System.Exception(AsIExecutableToken.ErrorText);

            var retVal = new ElementSet();
            var retItems = elements;
            // retItems starts as the given elements, and each SELECT, COLLECT or NAVIGATE clause
            // searches within it. A WHERE directly after a clause filters that clause; WHERE
            // tokens are never stages themselves. SELECT merges its WHERE through GetFindArg,
            // while COLLECT and NAVIGATE both use the collect search.
            for (var i = 0; i < ChildTokens.Count; i++)
            {
                if (ChildTokens[i].TType == TokenType.Select || ChildTokens[i].TType == TokenType.Collect || ChildTokens[i].TType == TokenType.Navigate)
                {
                    var exprToken = (PreparserSearchExprToken)ChildTokens[i];
                    var whereToken = (i + 1 < ChildTokens.Count && ChildTokens[i + 1].TType == TokenType.Where) ? (PreparserSearchExprToken)ChildTokens[i + 1] : null;
                    var wRes = whereToken?.ParsingResult as FSQLWhereParsingResult;
                    List<ELElement> partialResult = null;
                    if (ChildTokens[i].TType == TokenType.Select)
                    {
                        var findArg = PreparserSearchExprTokenList.GetFindArg((FSQLSelectParsingResult)exprToken.ParsingResult, wRes, placeHolders);
                        partialResult = ELElementHelper.GetXFind(refMdl, retItems, recursive, false, false, findArg);
                    }
                    else
                    {
                        var cArg = ((FSQLCollectParsingResult)exprToken.ParsingResult).GetXFindArg();
                        var wArg = wRes?.GetXFindArg(placeHolders);
                        partialResult = ELElementHelper.GetXFindCollect(refMdl, retItems, cArg, false, wArg);
                    }
                    // NAVIGATE hits only feed the next stage and are not added to the result. For
                    // SELECT A NAVIGATE B COLLECT C, the result holds the A and C hits but not the
                    // B hits.
                    if (ChildTokens[i].TType != TokenType.Navigate)
                        retVal.AddRange(ListUtil.Filter<ADClientAble>(partialResult));
                    // The next stage searches only the ELElement hits of this stage. An empty
                    // stage ends the pipeline early, and the results collected so far are
                    // returned.
                    retItems = ListUtil.Filter<ELElement>(partialResult);
                    if (retItems.Count == 0)
                        break;
                }
            }

            return retVal;
        }

        IExecutableToken AsIExecutableToken { get { return this; } }

        /// <summary>
        /// Builds a single search term only for a lone SELECT or for SELECT followed by WHERE. Any
        /// other clause shape returns null, and so does any exception, including one raised when
        /// there are no clauses.
        /// </summary>
        internal ARG_XFindTerm GetArg(FSQLPlaceHolders placeholders = null)
        {
            try
            {
                var sResToken = ChildTokens[0] as PreparserSearchExprToken;
                if (sResToken != null && sResToken.TType == TokenType.Select)
                {
                    var sRes = (FSQLSelectParsingResult)sResToken.ParsingResult;
                    if (ChildTokens.Count == 1)
                        return PreparserSearchExprTokenList.GetFindArg(sRes, null, placeholders);
                    else if (ChildTokens.Count == 2)
                    {
                        var wResToken = ChildTokens[1] as PreparserSearchExprToken;
                        if (wResToken != null && wResToken.TType == TokenType.Where)
                        {
                            var wRes = (FSQLWhereParsingResult)wResToken.ParsingResult;
                            return PreparserSearchExprTokenList.GetFindArg(sRes, wRes, placeholders);
                        }
                    }
                }

                return null;
            }
            catch
            { 
                return null;
            }
        }
       
    }
}
