/*
 * Works out which part of an advanced search query the caret is in, using the last three tokens of
 * the text and whether the text ends in whitespace. An unfinished literal is judged from its error
 * text alone. Otherwise the last two tokens are reduced to coarse token types and matched against
 * the parse result's scope table, and the first matching row gives the scope.
 */
using Irony.Parsing;
using RenmeNia.Dialog.Public.FindAdvanced.Util;
using System;
using System.Collections.Generic;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    /// <summary>
    /// One scope table row. TT.Null in either token slot, and a null TrailingWhitespace, act as
    /// wildcards that match anything.
    /// </summary>
    internal class TblItem
    {
        internal readonly TT LastTokenType;
        internal readonly TT SecondLastTokenType;
        internal readonly bool? TrailingWhitespace;
        internal readonly FSQLScope Scope;

        internal TblItem(TT ltt, TT sltt, bool? tWS, FSQLScope scope)
        {
            LastTokenType = ltt;
            SecondLastTokenType = sltt;
            TrailingWhitespace = tWS;
            Scope = scope;
        }
    }

    internal static class ScopeTable
    {
        /// <summary>
        /// Reduces a token to a coarse type, using the preceding token only to tell quoted names
        /// apart.
        /// </summary>
        private static TT GetTokenType(Token prevToken, Token t)
        {
            if (t is null)
                return TT.Null;

            // Content tokens that are not key terms are told apart by their first character, and
            // an empty text counts as a pattern.
            if (t.Category == TokenCategory.Content && t.Terminal is not null && t.KeyTerm is null)
            {      // token is an entity or a value
                if (t.Text.Length == 0)       //pattern
                    return TT.Pattern;
                else if (t.Text.StartsWith("«"))       //stereotype
                    return TT.Stereotype;
                else if (t.Text.StartsWith("#"))        //meta class
                    return TT.MetaClass;
                else if (t.Text.StartsWith("["))      //profile
                    return TT.Profile;
                else if (t.Text.StartsWith("\""))
                {
                    // A quoted name right after FROM names a view, one after COLLECT or NAVIGATE
                    // names a collect or navigate view, and one anywhere else names a property.
                    if (prevToken.IsKeyword("FROM"))     //view name
                        return TT.ViewName;
                    else if (prevToken.IsKeyword("COLLECT") || prevToken.IsKeyword("NAVIGATE"))
                        return TT.ColViewName;
                    else
                        return TT.PropName;        //property name
                }
                else if (t.Text.StartsWith("'"))      // property value
                    return TT.PropValue;
                else
                    return TT.Pattern;
            }

            if (t.IsKeyword("SPECIFICATIONS"))
                return TT.PropName;

            if (t.IsKeyword(":"))
                return TT.Colon;

            if (t.IsKeyword("("))
                return TT.OpenBrk;

            if (t.IsKeyword(")"))
            {
                // A closing bracket ends a view when the parser attached classifier arguments to
                // it; otherwise it closes a logical group.
                if (t.Details is FSQLClassifierArgs)
                    return TT.ViewEnd;
                else
                    return TT.LogOpEnd;
            }

            if (t.IsPropOp())
                return TT.PropOp;

            if (t.IsLogOp())
                return TT.LogOp;

            if (t.IsKeyword("WHERE"))
                return TT.KeyWhere;

            if (t.IsKeyword("COLLECT"))
                return TT.KeyCollect;

            if (t.IsKeyword("NAVIGATE"))
                return TT.KeyNavigate;

            if (t.IsKeyword("SELECT"))
                return TT.KeySel;

            if (t.IsKeyword("FROM"))
                return TT.KeyFrom;

            if (t.IsKeyword("ELEMENTS"))
                return TT.KeyEls;

            if (t.IsKeyword("SPECIFICATIONS"))
                return TT.KeySpec;

            if (t.IsKeyword("TRUE"))
                return TT.KeyTrue;

            if (t.IsKeyword("FALSE"))
                return TT.KeyFalse;

            // Tokens matching none of these checks become TT.Null, which only wildcard rows of the
            // table match.
            return TT.Null;
        }

        internal static FSQLScope GetScope(FSQLParsingResult presult, PreparserToken.TokenType ttype, TokenList tokens, int textLen)
        {
            Token lastToken = tokens.GetLastToken();
            Token secondLastToken = tokens.GetSecondLastToken();
            Token thirdLastToken = tokens.GetThirdLastToken();
            bool trailingWhitespace = tokens.IsTrailingWhitespace(textLen);

            // if we have an error in string we quit the table lookup
            if (lastToken.IsError())
                switch (lastToken.Text)
                {
                    // The error token's text is compared with the literal start delimiters, and
                    // any other error text gives FSQLScope.Null.
                    case "«":    // stereotype starting delimiter
                    case "#":    // meta class starting delimiter
                    case "[":    // profile starting delimiter
                        // Collect and navigate views are expected to be quoted, so «, # or [ there
                        // is valid only as a constraint right after a colon. Anywhere else these
                        // characters start a from expression.
                        if (ttype == PreparserToken.TokenType.Collect
                            || ttype == PreparserToken.TokenType.Navigate)
                        { // for collect or navigate we expect view name to start with "
                            if (!secondLastToken.IsKeyword(":"))
                                return FSQLScope.Invalid;
                            else
                                return FSQLScope.ColViewCnstr;
                        }
                        else
                            return FSQLScope.FromExpr;
                    case "\"":   // we think now we have the view name
                        if (ttype == PreparserToken.TokenType.Collect
                            || ttype == PreparserToken.TokenType.Navigate)
                            return FSQLScope.ColViewName;
                        else
                            return secondLastToken.IsKeyword("FROM") ? FSQLScope.ViewName : FSQLScope.PropName;
                    case "'":    // we have a property value here
                        return FSQLScope.PropVal;
                    default:
                        return FSQLScope.Null;
                }


            // we have no (lexical) error in the last tokens, lets do the table loop up
            TT tt = GetTokenType(secondLastToken, lastToken);
            // Each type is computed together with the token before it, which is why three trailing
            // tokens are fetched.
            TT stt = GetTokenType(thirdLastToken, secondLastToken);

            // Rows are tested in table order and the first match wins, so a narrower row has to
            // come before a broader one. If nothing matches, the scope is Invalid.
            List<TblItem> tbl = presult.GetScopeTableItems();

            int ctr = -1;
            //compares each scope table entry with current last tokens and trailingWhiteSpace and returns the scope mode if there is a match
            foreach (TblItem item in tbl)
            {
                ctr++;
                // For example, a row (KeyFrom, Null, null) matches whenever the last token is
                // FROM, whatever precedes it and whether or not whitespace follows.
                if ((item.LastTokenType == TT.Null || item.LastTokenType == tt) &&
                    (item.SecondLastTokenType == TT.Null || item.SecondLastTokenType == stt) &&
                    ((item.TrailingWhitespace is null) || item.TrailingWhitespace == trailingWhitespace))
                    return item.Scope;
            }
            return FSQLScope.Invalid;
        }
    }
}
