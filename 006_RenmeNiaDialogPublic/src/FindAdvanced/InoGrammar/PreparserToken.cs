/*
 * Base of all preparser tokens, holding a kind, a start offset, the text and the owning token
 * list. It maps kinds to their keywords and creates tokens for keyword kinds, creating
 * set-operator tokens as top-level tokens and clause keywords as expression tokens. Colorize and
 * SetText are the points subclasses override.
 */
using System.Windows.Documents;
using System.Windows.Media;
using Irony.Parsing;
using System.Windows.Media.TextFormatting;
using RenmeNia.Util.Extensions;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    internal class PreparserToken
    {
        /// <summary>
        /// Union and Except are the set keywords, SubSearch through Comment are top-level block
        /// kinds, and Select through Where are clause kinds.
        /// </summary>
        internal enum TokenType
        {
            None,

            Union, Except,

            SubSearch, SubSearchVar, SearchExpr, Comment,

            Select, Collect, Navigate, Where
        }

        /// <summary>
        /// Only the six keyword kinds have a spelling, always in upper case; every other kind gives
        /// null.
        /// </summary>
        internal static string GetKeyword(TokenType tt)
        {
            switch(tt)
            {
                case TokenType.Union:
                    return "UNION";
                case TokenType.Except:
                    return "EXCEPT";
                case TokenType.Select:
                    return "SELECT";
                case TokenType.Collect:
                    return "COLLECT";
                case TokenType.Navigate:
                    return "NAVIGATE";
                case TokenType.Where:
                    return "WHERE";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns null for kinds without a keyword. A null text is kept as null.
        /// </summary>
        internal static PreparserToken CreateKeywordToken(TokenType tt, int idx, string text = null)
        {
            switch(tt)
            {
                case TokenType.Union:
                case TokenType.Except:
                    return new PreparserToplevelToken(tt, idx, text);
                case TokenType.Select:
                case TokenType.Collect:
                case TokenType.Navigate:
                case TokenType.Where:
                    return new PreparserSearchExprToken(tt, idx, text);
            }

            return null;
        }
        internal PreparserTokenList TokenList { get; set; }

        internal TokenType TType { get; private set; }

        internal string Keyword
        {
            get
            {
                return GetKeyword(TType);
            }
        }

        /// <summary>
        /// Gives 0 for kinds without a keyword; for example, Select gives 6.
        /// </summary>
        internal int KeywordLength
        {
            get
            {
                if (Keyword == null)
                    return 0;
                return Keyword.Length;
            }
        }

        
        string _text;
        internal string Text
        {
            get
            {
                return _text;
            }
        }

        /// <summary>
        /// Subclasses override this to recompute state derived from the text. Idx is set only by
        /// the constructor and does not change here.
        /// </summary>
        internal virtual void SetText(string text)
        {
            _text = text;
        }

        internal int Idx { get; private set; }

        /// <summary>
        /// Fully opaque brush used for a SELECT block's base colour and for unknown sub-search
        /// names.
        /// </summary>
        protected SolidColorBrush RedBrush = new SolidColorBrush(Color.FromArgb(255, 214, 26, 92));

        internal PreparserToken(TokenType tt, int idx, string text = null)
        {
            TType = tt;
            Idx = idx;
            _text = text;
        }

        /// <summary>
        /// The base token paints nothing.
        /// </summary>
        internal virtual void Colorize(FlowDocument doc)
        {

        }
    }
}
