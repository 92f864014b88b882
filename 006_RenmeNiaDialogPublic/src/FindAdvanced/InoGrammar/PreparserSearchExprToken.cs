/*
 * One clause of a search block, which parses its text with the grammar chosen by its kind and
 * keeps the result. When the parse has errors, it reports all messages and the first error's
 * position to the owning token list.
 */
using RenmeNia.Dialog.Public.FindAdvanced.Util;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    internal class PreparserSearchExprToken : PreparserToken
    {
        internal FSQLParsingResult ParsingResult { get; private set; }

        internal PreparserSearchExprToken(TokenType tt, int idx, string text) : base(tt, idx, text) {}

        internal override void SetText(string text)
        {
            base.SetText(text);
        }

        /// <summary>
        /// Null or blank text leaves ParsingResult as it was, which is either a previous result or
        /// null. Every kind other than SELECT and WHERE, that is COLLECT and NAVIGATE, uses the
        /// collect grammar. clsArgs is passed only to the WHERE and collect parses.
        /// </summary>
        internal FSQLParsingResult Parse(FSQLClassifierArgs clsArgs)
        {
            if (!string.IsNullOrEmpty(Text?.Trim()))
            {
                if (TType == TokenType.Select)
                    ParsingResult = new FSQLSelectParsingResult(TokenList.RefModel, new FSQLSelectGrammar(), Text);
                else if (TType == TokenType.Where)
                    ParsingResult = new FSQLWhereParsingResult(TokenList.RefModel, new FSQLWhereGrammar(), Text, clsArgs);
                else 
                    ParsingResult = new FSQLCollectParsingResult(TokenList.RefModel, new FSQLCollectGrammar(), Text, clsArgs);
            }

            // Messages are joined one per line. The position is that of the first error, shifted
            // by Idx: for Idx 20 and an error at 5, the position is 25.
            if (ParsingResult != null && ParsingResult.Errors.Count > 0)
            {
                var sb = new System.Text.StringBuilder();
                foreach (var err in ParsingResult.Errors)
                {
                    sb.AppendLine(err.Message);
                }
                TokenList.SetError(sb.ToString(), Idx + ParsingResult.Errors[0].Location.Position);
            }

            return ParsingResult;
        }
    }
}
