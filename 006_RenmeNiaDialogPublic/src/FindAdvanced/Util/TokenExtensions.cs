/*
 * Extension methods for the find-query tokens. They classify tokens as keywords, terminals or
 * operators, turn operator and value tokens into search codes and strings, give positions and
 * neighbouring tokens, and color a FlowDocument to match the tokens. Most tests require
 * TokenCategory.Content. A bracket counts as a view bracket only after FSQLViewMetaClassDictionary
 * has stored classifier args in its Details.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.ApplicationFramework.Util;
using RenmeNia.Dialog.Public.FindAdvanced.InoGrammar;
using Irony.Parsing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media;
using RenmeNia.Util.Extensions;

namespace RenmeNia.Dialog.Public.FindAdvanced.Util
{
    static class TokenExtensions
    {
        static readonly List<string> LogOpKeywords = new List<string> { "AND", "OR" };

        /// <summary>
        /// Error-category tokens also count, as long as they have a terminal and no key term.
        /// </summary>
        internal static bool IsIdentifier(this Token t)
        {
            return (t.Category == TokenCategory.Content || t.Category == TokenCategory.Error) &&
                t.Terminal != null &&
                t.KeyTerm == null;
        }

        /// <summary>
        /// A null keyword matches any keyword. Otherwise the key term text must match exactly,
        /// including case.
        /// </summary>
        internal static bool IsKeyword(this Token t, string keyword = null)
        {
            KeyTerm kt = t.KeyTerm;
            return t.Category == TokenCategory.Content && kt != null && (keyword == null || keyword == kt.Text);
        }

        internal static bool IsTerminal(this Token t, string termType)
        {
            Terminal term = t.Terminal;
            return t.Category == TokenCategory.Content && term != null && term.Name == termType;
        }

        /// <summary>
        /// True when the token text is a case-insensitive prefix of pattern; for example, "fr"
        /// matches "FROM". Empty token text matches any pattern.
        /// </summary>
        internal static bool IsPattern(this Token t, string pattern)
        {
            Terminal term = t.Terminal;
            return t.Category == TokenCategory.Content && term != null && pattern.StartsWith(t.Text, StringComparison.InvariantCultureIgnoreCase);
        }
        /// <summary>
        /// The counts must be equal. A null entry in names accepts any term at that position.
        /// </summary>
        internal static bool CheckTermNames(this ParseTreeNodeList nodes, params string[] names)
        {
            if (nodes.Count != names.Length) return false;
            int i = 0;
            foreach (ParseTreeNode node in nodes)
            {
                if (names[i] != null && names[i] != node.Term.Name)
                    return false;
                i++;
            }
            return true;
        }


        internal static bool IsPropOp(this Token t)
        {
            KeyTerm kt = t.KeyTerm;
            return t.Category == TokenCategory.Content && kt != null && FSQLStrings.Operators.Contains(kt.Text);
        }

        /// <summary>
        /// Negated forms are returned as a base code plus isNot. "&lt;=" becomes not GT, "&gt;="
        /// becomes not LT, and "&lt;&gt;" becomes not EQ. Any unlisted text gives EQ with isNot
        /// false.
        /// </summary>
        internal static K_OPERATOR GetOperator(this Token t, out bool isNot)
        {
            isNot = false;
            switch (t.Text)
            {
                case "=": return K_OPERATOR.EQ;
                case "<>": isNot = true; return K_OPERATOR.EQ;
                case "<": return K_OPERATOR.LT;
                case "<=": isNot = true; return K_OPERATOR.GT;
                case ">": return K_OPERATOR.GT;
                case ">=": isNot = true; return K_OPERATOR.LT;
                case "CONTAINS": return K_OPERATOR.CON;
                case "REGEXP": return K_OPERATOR.RE;
                case "NOT REGEXP": isNot = true; return K_OPERATOR.RE;
                case "LIKE": return K_OPERATOR.LIKE;
                case "NOT LIKE": isNot = true; return K_OPERATOR.LIKE;
                case "IS NULL": return K_OPERATOR.NULL;
                case "IS NOT NULL": isNot = true; return K_OPERATOR.NULL;
                case "IS DEFAULT": return K_OPERATOR.DEFAULT;
                case "IS NOT DEFAULT": isNot = true; return K_OPERATOR.DEFAULT;
                default: return K_OPERATOR.EQ;
            }
        }

        /// <summary>
        /// String and integer literals return their text with placeholders replaced. TRUE and FALSE
        /// map to the server's yes and no strings by comparing with "True", ignoring case. Any
        /// other token returns null.
        /// </summary>
        internal static string GetValue(this Token t, FSQLPlaceHolders placeholders)
        {
            if (t.IsTerminal("TermStringValue"))
            {
                return t.GetValueString(placeholders);
            }
            if (t.IsTerminal("TermIntegerValue"))
            {
                return t.GetValueString(placeholders);
            }
            if (t.IsKeyword("TRUE") || t.IsKeyword("FALSE"))
            {
                if (!t.GetValueString(placeholders).Equals(true.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    return InoServerUtil.NoString;
                }
                return InoServerUtil.YesString;
            }
            return null;
        }


        /// <summary>
        /// Each key is replaced in enumeration order, and the loop stops once no "$" is left. For
        /// example, "$a$-x" with $a$ set to 7 gives "7-x". A key whose value is null is removed
        /// from the text, because String.Replace drops matches when the replacement is null.
        /// placeHolders must not be null when the text contains "$".
        /// </summary>
        internal static string GetValueString(this Token t, FSQLPlaceHolders placeHolders)
        {
            string val = t.ValueString;
            if (!val.Contains("$")) return val;
            foreach (string ph in placeHolders.Keys)
            {
                val = val.Replace(ph, placeHolders[ph]);
                if (!val.Contains("$")) return val;
            }
            return val;
        }

        internal static bool IsLogOp(this Token t)
        {
            KeyTerm kt = t.KeyTerm;
            return t.Category == TokenCategory.Content && kt != null && LogOpKeywords.Contains(kt.Text);
        }
        internal static string GetKeyword(this Token t)
        {
            KeyTerm kt = t.KeyTerm;
            if (t.Category == TokenCategory.Content && kt != null)
            {
                return kt.Text;
            }
            return null;
        }
        /// <summary>
        /// Returns the token's midpoint; position 10 with length 4 gives 12.
        /// </summary>
        internal static int GetPos(this Token t)
        {
            return t.Location.Position + (t.Length / 2);
        }

        internal static int GetEndPos(this Token t)
        {
            return t.Location.Position + t.Length;
        }

        /// <summary>
        /// Checks key terms without regard to category and returns the first index, or -1.
        /// </summary>
        internal static int GetKeywordIndex(this TokenList tokens, string keyword)
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                KeyTerm kt = tokens[i].KeyTerm;
                if (kt != null && kt.Text == keyword)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Needs at least one token. Text of length 12 with the last token at 8, length 3 (ending
        /// at 11), gives true.
        /// </summary>
        internal static bool IsTrailingWhitespace(this TokenList tokens, int textlen)
        {
            Token t = tokens.GetLastToken();
            return textlen > t.Location.Position + t.Length;
        }


        /// <summary>
        /// These return null when the list has fewer tokens than the position asked for.
        /// </summary>
        internal static Token GetLastToken(this TokenList tokens)
        {
            if (tokens.Count < 1) return null;
            return tokens[tokens.Count - 1];
        }
        internal static Token GetSecondLastToken(this TokenList tokens)
        {
            if (tokens.Count < 2) return null;
            return tokens[tokens.Count - 2];
        }
        internal static Token GetThirdLastToken(this TokenList tokens)
        {
            if (tokens.Count < 3) return null;
            return tokens[tokens.Count - 3];
        }

        /// <summary>
        /// Literals and TRUE/FALSE are colored green, other keywords black, line comments gray, and
        /// other named terminals DodgerBlue. offset shifts token positions into the document.
        /// startPtr carries each token's end forward as the starting point for the next lookup.
        /// Returns the end offset of the last token, or 0 when the list is empty.
        /// </summary>
        internal static int SetTokenListColor(this TokenList tokens, FlowDocument doc, int offset)
        {
            int charCnt = 0;
            TextPointer startPtr = null;

            foreach (Token t in tokens)
            {
                if (t.IsKeyword("TRUE") || t.IsKeyword("FALSE"))
                {
                    charCnt = t.SetTokenColor(doc, offset, ref startPtr, Brushes.Green);
                }
                else if (t.KeyTerm != null)
                {
                    charCnt = t.SetTokenColor(doc, offset, ref startPtr, Brushes.Black);
                }
                else if (t.Terminal?.Name != null)
                {
                    switch (t.Terminal.Name)
                    {
                        case "Line Comment":
                            charCnt = t.SetTokenColor(doc, offset, ref startPtr, Brushes.Gray);
                            break;
                        case "TermStringValue":
                        case "TermIntegerValue":
                            charCnt = t.SetTokenColor(doc, offset, ref startPtr, Brushes.Green);
                            break;
                        default:
                            charCnt = t.SetTokenColor(doc, offset, ref startPtr, Brushes.DodgerBlue);
                            break;
                    }
                }
                else
                {
                    charCnt = t.SetTokenColor(doc, offset, ref startPtr, Brushes.Black);
                }
            }
            return charCnt;
        }
        /// <summary>
        /// The start pointer is looked up from the previous token's end, and the end pointer from
        /// this token's start.
        /// </summary>
        static int SetTokenColor(this Token t, FlowDocument doc, int offset, ref TextPointer startPtr, Brush b)
        {
            int tcpStartOffset = offset + t.Location.Position;
            int tcpEndOffset = tcpStartOffset + t.Length;
            TextPointer tcpStart = doc.GetPointerFromCharOffset(tcpStartOffset, startPtr);
            TextPointer tcpEnd = doc.GetPointerFromCharOffset(tcpEndOffset, tcpStart);
            TextRange tr = new TextRange(tcpStart, tcpEnd);
            tr.SetForeground(b);
            startPtr = tcpEnd;
            return tcpEndOffset;
        }

        /// <summary>
        /// An opening view bracket is a "(" whose Details hold classifier args.
        /// </summary>
        internal static bool IsOpeningViewBracket(this Token t)
        {
            return t.IsKeyword("(") && t.Details is FSQLClassifierArgs;
        }

        internal static bool IsClosingViewBracket(this Token t)
        {
            return t.IsKeyword(")") && t.Details is FSQLClassifierArgs;
        }

    }
}
