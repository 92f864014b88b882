/*
 * Walks a query's token list once and attaches classifier argument sets to the Details of WHERE,
 * FROM and bracket tokens. These record which view's classifiers apply at each point in the query.
 * The constructor keeps two stacks of token indexes: one for brackets still open, and one for
 * brackets that opened a "( FROM name ..." sub-view. Classifiers for each sub-view are fetched
 * through FSQLServerData.GetViewTargets3, starting from the enclosing scope. GetElementCollection
 * and GetParentClassifiers then scan backwards from a token and count the tagged brackets to find
 * the innermost or the enclosing scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.Dialog.Public.FindAdvanced.InoGrammar;
using RenmeNia.API.srv;
using Irony.Parsing;

namespace RenmeNia.Dialog.Public.FindAdvanced.Util
{
    internal class FSQLViewMetaClassDictionary
    {
        private readonly TokenList _tokens;

        /// <summary>
        /// Expects well-formed nesting. A WHERE that is not first peeks whereClauseStack, and a
        /// FROM pops parentheseStack, so both stacks must be non-empty at those points.
        /// </summary>
        internal FSQLViewMetaClassDictionary(Model mdl, FSQLClassifierArgs selectClsArgs, TokenList tokens)
        {
            _tokens = tokens;
            if (tokens.Count == 0) return;

            Stack<int> parentheseStack = new Stack<int>();
            Stack<int> whereClauseStack = new Stack<int>();
            for (int i = 0; i < tokens.Count; )
            {
                if (tokens[i].IsKeyword("WHERE"))
                {
                    // A WHERE at index 0 is the top-level clause and gets the select classifiers.
                    // An inner WHERE takes the args of the bracket that opened its sub-view.
                    if (i == 0)
                    {
                        AddDetails(tokens[i], selectClsArgs);
                    }
                    else
                    {
                        int idx = whereClauseStack.Peek();
                        AddDetails(tokens[i], (FSQLClassifierArgs)tokens[idx].Details);
                    }
                }
                if (tokens[i].IsKeyword("("))
                {
                    parentheseStack.Push(i);
                }
                if (tokens[i].IsKeyword(")"))
                {
                    // The higher of the two stack tops is the bracket this ")" closes. For
                    // example, ql=3 and br=7 means an ordinary "(" at 7 is still open, so only it
                    // is popped. When both stacks are empty, both values are -1 and nothing
                    // happens.
                    int ql = whereClauseStack.Count > 0 ? whereClauseStack.Peek() : -1;
                    int br = parentheseStack.Count > 0 ? parentheseStack.Peek() : -1;
                    if (ql > br)
                    {
                        // Tagging the closing bracket with the same args makes it a closing view
                        // bracket for the backward scans.
                        AddDetails(tokens[i], (FSQLClassifierArgs)tokens[ql].Details);
                        whereClauseStack.Pop();
                    }
                    if (br > ql) { 
                        parentheseStack.Pop();
                    }
                }
                // The FROM branch advances i itself. If no property name follows the FROM, i
                // already points at the next token, which is checked on the next pass.
                if (tokens[i].IsKeyword("FROM"))
                {
                    int fromIdx = i;
                    i++;
                    if (i < tokens.Count)
                    {
                        Token nv = tokens[i];
                        if (nv.IsTerminal("TermPropName"))
                        {
                            FSQLClassifierArgs prev = whereClauseStack.Count > 0 ? tokens[whereClauseStack.Peek()].Details as FSQLClassifierArgs : selectClsArgs;
                            FSQLClassifierArgs clsArgs = FSQLServerData.GetViewTargets3(mdl, prev, nv.ValueString);
                            // The "(" just before FROM moves from the plain bracket stack to the
                            // view stack, and becomes the owner of the view's classifiers.
                            int parenthesPos = parentheseStack.Pop();
                            whereClauseStack.Push(parenthesPos);
                            AddDetails(tokens[parenthesPos], clsArgs);
                            i++;
                            // A ":" starts a filter. FilterViewTargets returns the index to
                            // continue from, together with narrowed args that replace those on
                            // both the bracket and the FROM token.
                            if (i < tokens.Count && tokens[i].IsKeyword(":"))
                            {
                                FSQLClassifierArgs args;
                                i = clsArgs.FilterViewTargets(tokens, i, out args);
                                AddDetails(tokens[parenthesPos], args);
                                clsArgs = args;
                            }
                            AddDetails(tokens[fromIdx], clsArgs);
                        }
                    }
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Refuses to overwrite Details of another type. Null or empty args are stored as null, so
        /// a bracket without classifiers never counts as a view bracket.
        /// </summary>
        void AddDetails(Token t, FSQLClassifierArgs args)
        {
            if (t.Details != null && !(t.Details is FSQLClassifierArgs))
            {
                throw new Exception("Internal error: token details not null.");
            }

            t.Details = (args != null && args.Count > 0) ? args : null;
        }

        /// <summary>
        /// Starts at the last index holding t (the same object), or at the end of the list.
        /// Scanning backwards, each closing view bracket adds one and each opening view bracket
        /// subtracts one. The first opening bracket that drives the count below zero encloses the
        /// position. Example: for "WHERE x IN ( FROM A ) AND y", starting at y, ")" brings the
        /// count to 1 and "(" back to 0, so the scan reaches the WHERE at index 0.
        /// </summary>
        internal FSQLClassifierArgs GetElementCollection(Token t = null)
        {
            int pos = _tokens.Count - 1;
            if (t != null)
            {
                for (int i = 0; i < _tokens.Count; i++)
                {
                    if (_tokens[i] == t) pos = i;
                }
            }

            int vlCnt = 0;
            for (int i = pos; i >= 0; i--)
            {
                if (_tokens[i].IsKeyword("WHERE") && i == 0)
                {
                    return (FSQLClassifierArgs)_tokens[i].Details;
                }
                if (_tokens[i].IsOpeningViewBracket())
                {
                    vlCnt--;
                    if (vlCnt < 0 && _tokens[i].Details != null)
                    {
                        return (FSQLClassifierArgs)_tokens[i].Details;
                    }
                }
                if (_tokens[i].IsClosingViewBracket()) vlCnt++;
            }
            return null;
        }

        /// <summary>
        /// Unlike GetElementCollection, this skips the enclosing view and returns the Details of
        /// the first WHERE found once the count is negative, which is the WHERE outside that view.
        /// At top level the count never goes negative, so the result is null.
        /// </summary>
        internal FSQLClassifierArgs GetParentClassifiers(Token t = null)
        {
            int pos = _tokens.Count - 1;
            if (t != null)
            {
                for (int i = 0; i < _tokens.Count; i++)
                {
                    if (_tokens[i] == t) pos = i;
                }
            }

            int vlCnt = 0;
            for (int i = pos; i >= 0; i--)
            {
                if (_tokens[i].IsKeyword("WHERE") && vlCnt < 0)
                {
                    return (FSQLClassifierArgs)_tokens[i].Details;
                }
                if (_tokens[i].IsOpeningViewBracket()) vlCnt--;
                if (_tokens[i].IsClosingViewBracket()) vlCnt++;
            }
            return null;
        }
    }
}
