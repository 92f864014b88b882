/*
 * Base for folding strategies: a subclass computes the new foldings and the first error offset for
 * a document, and UpdateFoldings hands both to the folding manager in one call.
 */
using System.Collections.Generic;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Folding;

namespace RenmeNia.Controls.AvalonTextEditor.Helper.Folding
{
    public abstract class AbstractFoldingStrategy
    {
        public abstract IEnumerable<NewFolding> CreateNewFoldings(TextDocument document, out int firstErrorOffset);
        public void UpdateFoldings(FoldingManager manager, TextDocument document)
        {
            int firstErrorOffset;
            IEnumerable<NewFolding> newFoldings = CreateNewFoldings(document, out firstErrorOffset);
            manager.UpdateFoldings(newFoldings, firstErrorOffset);
        }
    }
}
