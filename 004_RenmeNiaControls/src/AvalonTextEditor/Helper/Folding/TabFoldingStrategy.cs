/*
 * Builds folding regions from indentation in Python style: a line with text and a colon opens a
 * region that lasts until a later line is no deeper than it. Lines are walked in order with a
 * running offset. Each line's leading spaces and tabs give its depth, open regions are kept as a
 * stack of start offsets, and any region still open at the end closes at the final offset.
 */
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Folding;
using System.Collections.Generic;
using System.Text;

namespace RenmeNia.Controls.AvalonTextEditor.Helper.Folding
{
    /// <summary>
    /// Allows producing foldings from a document based on indentation after a colon.
    /// </summary>
    public class TabFoldingStrategy : AbstractFoldingStrategy
    {
        /// <summary>
        /// A tab counts as four columns, and every four columns make one nesting level.
        /// </summary>
        private const int SpacesInTab = 4;

        /// <summary>
        /// Creates a new TabFoldingStrategy.
        /// </summary>
        public TabFoldingStrategy()
        { }

        /// <summary>
        /// Create <see cref="NewFolding"/>s for the specified document.
        /// </summary>
        public override IEnumerable<NewFolding> CreateNewFoldings(TextDocument document, out int firstErrorOffset)
        {
            firstErrorOffset = -1;
            return CreateNewFoldingsByLine(document);
        }

        /// <summary>
        /// Create <see cref="NewFolding"/>s for the specified document.
        /// </summary>
        public IEnumerable<NewFolding> CreateNewFoldingsByLine(ITextSource document)
        {
            List<NewFolding> newFoldings = new List<NewFolding>();
            // The document must really be a TextDocument, because it is cast to one for line
            // access; a document of one line or fewer yields no foldings.
            if (document == null || (document as TextDocument).LineCount <= 1)
            {
                return newFoldings;
            }

            int pos = 0;
            Stack<int> foldingStack = new Stack<int>();
            StringBuilder sb = new StringBuilder();

            foreach (DocumentLine line in (document as TextDocument).Lines)
            {
                if (pos >= document.TextLength)
                {
                    break;
                }

                sb.Clear();
                int depth = 0;
                bool afternonblank = false;
                bool aftercolon = false;
                // Scanning stops once both text and a colon have been seen. Spaces and tabs add to
                // depth only before the first other character.
                for (int i = 0; i < line.Length && !(afternonblank && aftercolon); i++)
                {
                    char c = document.GetCharAt(pos + i);
                    switch (c)
                    {
                        case ' ':
                            if (afternonblank == false) depth++;
                            break;
                        case '\t':
                            if (afternonblank == false) depth += SpacesInTab;
                            break;
                        case ':':
                            //folding mark found
                            aftercolon = true;
                            break;
                        default:
                            afternonblank = true;
                            break;
                    }
                }
                // A depth that is not a multiple of four, such as 2 or 6, leaves the line out
                // entirely: it neither opens nor closes a region.
                if (depth % SpacesInTab != 0)
                {
                    pos += line.TotalLength;
                    continue;
                }
                int curdepth = depth / SpacesInTab;
                // A colon line opens a region only if its level is at least the number of open
                // regions. Otherwise, including an empty line at depth 0, regions are popped until
                // only curdepth remain, and a colon line reaching this branch does not open its
                // own region.
                if (curdepth >= foldingStack.Count && afternonblank && aftercolon)
                {
                    foldingStack.Push(pos);
                }
                else
                {
                    while (curdepth < foldingStack.Count)
                    {
                        int oldpos = foldingStack.Pop();
                        // Each closed region ends two characters before the current line's start
                        // offset.
                        NewFolding newFolding = new NewFolding() { StartOffset = oldpos, EndOffset = pos - 2 };
                        newFoldings.Add(newFolding);
                    }
                }
                pos += line.TotalLength;
            }

            while (foldingStack.Count > 0)
            {
                int oldpos = foldingStack.Pop();
                NewFolding newFolding = new NewFolding() { StartOffset = oldpos, EndOffset = pos };
                newFoldings.Add(newFolding);
            }
            newFoldings.Sort((a, b) => a.StartOffset.CompareTo(b.StartOffset));
            return newFoldings;
        }
    }
}
