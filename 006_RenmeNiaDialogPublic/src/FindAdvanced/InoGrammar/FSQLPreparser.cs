/*
 * Splits an advanced search text into top-level parts before any grammar parsing. UNION and EXCEPT
 * divide the text into search expressions. Each search expression is then cut into SELECT,
 * COLLECT, NAVIGATE and WHERE clauses, each holding its text up to the next keyword. Keywords
 * count only as whole words outside -- line comments. Errors are recorded on the token lists
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Irony.Parsing;
using RenmeNia.Dialog.Public.FindAdvanced.Util;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    class FSQLPreparser
    {
        private RenmeNia.API.srv.Model _refModel;
        private PreparserToplevelTokenList Tokens;
        /// <summary>
        /// Builds a preparser over the text and returns its top-level token list.
        /// </summary>
        internal static PreparserToplevelTokenList GetTokens(RenmeNia.API.srv.Model mdl, string text)
        {
            var preparser = new FSQLPreparser(mdl, text);
            return preparser.Tokens;
        }

        internal FSQLPreparser(RenmeNia.API.srv.Model mdl, string text)
        {
            _refModel = mdl;
            Tokens = Parse(text);
        }

        /// <summary>
        /// Returns the earliest occurrence of any of the given keywords at or after startIdx, with
        /// an index into the whole text. When two keywords start at the same place, the one listed
        /// first wins because the comparison is strict. Returns null when none occurs.
        /// </summary>
        PreparserToken GetNextKeywordToken(string text, int startIdx, List<PreparserToken.TokenType> keywordTTypes)
        {
            var firstttype = PreparserToken.TokenType.None;
            int firstIdx = int.MaxValue;
            foreach(var ttype in keywordTTypes)
            {
                var keyword = PreparserToken.GetKeyword(ttype);
                var idx = IndexOf(text.Substring(startIdx), keyword);
                if (idx != -1 && idx + startIdx < firstIdx)
                {
                    firstIdx = startIdx + idx;
                    firstttype = ttype;
                }
            }
            if (firstttype != PreparserToken.TokenType.None)
            {
                var keywordText = PreparserToken.GetKeyword(firstttype);
                return PreparserToken.CreateKeywordToken(firstttype, firstIdx, keywordText);
            }
            return null;
        }
        /// <summary>
        /// Searches line by line and matches only when the keyword has whitespace or a line edge on
        /// both sides, and starts before any -- on that line. k adds each line's length plus one
        /// for the split '\n'. So in "a\nb UNION c", UNION is found at 4, while "xUNION" and "--
        /// UNION" never match. The search is case-sensitive.
        /// </summary>
        int IndexOf(string text, string keyword)
        {
            var lines = text.Split('\n');
            int k = 0;
            for (var i = 0; i < lines.Length; i++)
            {
                var line = lines[i];
                var idx = line.IndexOf(keyword, 0, StringComparison.InvariantCulture);
                var commentIdx = line.IndexOf("--", 0, StringComparison.InvariantCulture);
                while (idx != -1 && (commentIdx == -1 || commentIdx >= idx))
                {
                    var end = idx + keyword.Length;
                    var isWExprBegin = (idx == 0) || Char.IsWhiteSpace(line[idx - 1]);
                    var isWExprEnd = (line.Length == end) || Char.IsWhiteSpace(line[end]);
                    if (isWExprBegin && isWExprEnd)
                    {
                        return idx + k;
                    }
                    idx = line.IndexOf(keyword, idx + 1, StringComparison.InvariantCulture);
                }
                k += line.Length + 1;
            }
            return -1;
        }

        /// <summary>
        /// Given "A UNION B", this yields a search token "A " at 0, the UNION token, and a search
        /// token " B" at 7. Segments that are blank after trimming are dropped. Each search token
        /// then gets its clause tokens parsed, and UpdateErrors runs once over the finished list.
        /// </summary>
        PreparserToplevelTokenList Parse(string text)
        {
            PreparserToplevelTokenList ret = new PreparserToplevelTokenList(_refModel);

            int pos = 0;
            while (pos < text.Length)
            {
                var t = GetNextKeywordToken(text, pos, new List<PreparserToken.TokenType> { PreparserToken.TokenType.Union, PreparserToken.TokenType.Except });
                if (t == null)
                    break;
                var searchText = text.Substring(pos, t.Idx - pos);
                if (!string.IsNullOrEmpty(searchText?.Trim()))
                {
                    ret.AddSearchToken(pos, searchText);
                }
                switch (t.TType)
                {
                    case PreparserToken.TokenType.Union:
                        // The cast through object succeeds only if the keyword token's runtime
                        // type is PreparserToplevelToken; otherwise it throws
                        // InvalidCastException.
                        ret.AddToken((PreparserToplevelToken)(object)t);
                        break;
                    case PreparserToken.TokenType.Except:
                        ret.AddToken((PreparserToplevelToken)(object)t);
                        break;
                }
                // Resumes after the keyword, so the next search cannot find the same occurrence
                // again.
                pos = t.Idx + t.Keyword.Length;
            }
            if (pos < text.Length)
            {
                var searchText = text.Substring(pos);
                if (!string.IsNullOrEmpty(searchText?.Trim()))
                {
                    ret.AddSearchToken(pos, searchText);
                }
            }
            for (var i = 0; i < ret.Count; i++)
            {
                var t = ret[i];
                if (t.TType == PreparserToken.TokenType.SearchExpr)
                {
                    var srchToken = t as PreparserAdvSearchToken;
                    if (srchToken != null)
                    {
                        srchToken.ChildTokens = GetChildTokens(t);
                        srchToken.ChildTokens?.Parse();
                    }
                }
            }
            ret.UpdateErrors();
            return ret;
        }
        /// <summary>
        /// Text before SELECT may only be blank or -- comment lines, and a missing SELECT is also
        /// an error at position 0. After that, the text splits at COLLECT, NAVIGATE and WHERE.
        /// "SELECT FROM ELEMENTS WHERE x COLLECT "p"" gives the SELECT, WHERE and COLLECT tokens,
        /// each running to the next keyword.
        /// </summary>
        internal PreparserSearchExprTokenList GetChildTokens(PreparserToken t)
        {
            PreparserSearchExprTokenList ret = new PreparserSearchExprTokenList(_refModel);
            PreparserToken prev = null;

            int pos = 0;
            {
                var st = GetNextKeywordToken(t.Text, pos, new List<PreparserToken.TokenType> { PreparserToken.TokenType.Select});
                if (st == null)
                {
                    ret.SetError(RenmeNia.Nls.NlsErr.FindAdvancedSyntaxError, 0);
                    return ret;
                }
                var commentText = t.Text.Substring(0, st.Idx)?.Trim();
                if (!IsComment(commentText))
                {
                    ret.SetError(RenmeNia.Nls.NlsErr.FindAdvancedSyntaxError, 0);
                    return ret;
                }
                else
                {
                    prev = st;
                    pos = st.Idx + st.KeywordLength;
                }
            }
            {
                var hasWhere = false;
                while (pos < t.Text.Length)
                {
                    var keywords = new List<PreparserToken.TokenType> { PreparserToken.TokenType.Collect, PreparserToken.TokenType.Navigate };
                    // WHERE is not searched directly after a WHERE, so a second WHERE stays inside
                    // the first one's text. After a COLLECT or NAVIGATE, WHERE is accepted again.
                    if (!hasWhere)
                    {
                        keywords.Add(PreparserToken.TokenType.Where);
                    }
                    var st = GetNextKeywordToken(t.Text, pos, keywords);
                    if (st == null)
                    {
                        break;
                    }
                    hasWhere = st.TType == PreparserToken.TokenType.Where;
                    if (prev != null)
                    {
                        ret.AddToken((PreparserSearchExprToken)(object)prev);
                        prev.SetText(
                            t.Text.Substring(prev.Idx, st.Idx - prev.Idx));
                    }
                    prev = st;
                    pos = st.Idx + st.KeywordLength;
                }
            }
            // The last keyword found has no successor, so its text runs to the end of the
            // expression.
            if (prev != null)
            {
                ret.AddToken((PreparserSearchExprToken)(object)prev);
                prev.SetText(t.Text.Substring(prev.Idx));
            }
            return ret.Count > 0 ? ret : null;
        }

        /// <summary>
        /// Returns true when every line is empty or starts with -- after trimming. Empty text gives
        /// one empty line and so counts as a comment.
        /// </summary>
        bool IsComment(string text)
        {
            var lines = text.Split('\n');
            foreach (var line in lines)
            {
                var l = line.Trim();
                if (string.IsNullOrEmpty(l) || l.StartsWith("--"))
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
    }
}
