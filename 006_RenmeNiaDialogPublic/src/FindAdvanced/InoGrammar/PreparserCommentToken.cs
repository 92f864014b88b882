/*
 * A top-level comment block that paints its whole span gray and reports the Comment scope for
 * completion.
 */
using Irony.Parsing;
using System.Windows.Documents;
using System.Windows.Media;
using RenmeNia.Util.Extensions;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    internal class PreparserCommentToken : PreparserToplevelToken
    {
        internal PreparserCommentToken(PreparserToplevelTokenList tokenList, int idx, string text) : base(TokenType.Comment, idx, text)
        {
            TokenList = tokenList;
        }

        internal override void Colorize(FlowDocument doc)
        {
            var start = Idx;
            // Despite its name, this holds the end offset, which is Idx plus the text length.
            var length = start + Text.Length;
            var startPointer = doc.GetPointerFromCharOffset(start);
            var endPointer = doc.GetPointerFromCharOffset(length);
            var myRange = new TextRange(startPointer, endPointer);
            myRange.SetForeground(Brushes.Gray);
        }

        internal override FSQLScope GetScope()
        {
            return FSQLScope.Comment;
        }
    }
}
