using System.Linq;
using ICSharpCode.AvalonEdit.Document;
using RenmeNia.Controls.AvalonTextEditor.Helper.Folding;
using Xunit;

namespace RenmeNia.Controls.Tests
{
    public class FoldingStrategyTests
    {
        // The folding manager belongs to the editor's text area (WPF); the foldings it is given are checked.
        private static string[] Fold(AbstractFoldingStrategy strategy, string text)
        {
            var foldings = strategy.CreateNewFoldings(new TextDocument(text), out int firstErrorOffset);
            Assert.Equal(-1, firstErrorOffset);
            return foldings.Select(f => f.StartOffset + "-" + f.EndOffset).ToArray();
        }

        [Fact]
        public void BracesFoldAcrossLinesOnlyInStartOrder()
        {
            // "{}" on one line, the stray "}" and the unclosed "{" fold nothing; the inner pair closes first.
            string json = "{\n \"a\": {\n  \"c\": 1\n },\n \"b\": {}\n}\n}\n{";

            Assert.Equal(new[] { "0-33", "8-21" }, Fold(new BraceFoldingStrategy(), json));
        }

        [Fact]
        public void IndentedColonLinesFoldUntilAShallowerLine()
        {
            string text = "a:\r\n    b:\r\n        c\r\n    d\r\nx";

            Assert.Equal(new[] { "0-28", "4-21" }, Fold(new TabFoldingStrategy(), text));
        }
    }
}
