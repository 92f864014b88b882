/*
 * Produces brace-based folding regions for an AvalonEdit document and reformats JSON text. The
 * folding scan reads the characters once, pushing each opening-brace offset on a stack and popping
 * it at the next closing brace. It keeps only pairs that span a line break, and UpdateFoldings
 * passes the sorted result to a FoldingManager. Beautify works separately: it checks the outer
 * brackets, then rewrites the string character by character using counters for escapes, quotes and
 * indentation.
 */
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Folding;
using RenmeNia.Nls;
using SD = RenmeNia.Windows.StandardDialog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenmeNia.Controls.AvalonTextEditor.Helper.Folding
{
    /// <summary>
    /// Allows producing foldings from a document based on braces.
    /// </summary>
    public class BraceFoldingStrategy : AbstractFoldingStrategy
    {
        /// <summary>
        /// Gets/Sets the opening brace. The default value is '{'.
        /// </summary>
        public char OpeningBrace { get; set; }

        /// <summary>
        /// Gets/Sets the closing brace. The default value is '}'.
        /// </summary>
        public char ClosingBrace { get; set; }

        /// <summary>
        /// Creates a new BraceFoldingStrategy.
        /// </summary>
        public BraceFoldingStrategy()
        {
            // Both properties are copied into locals at the start of each scan, so changing them
            // affects only later scans.
            this.OpeningBrace = '{';
            this.ClosingBrace = '}';
        }

        /// <summary>
        /// Create <see cref="NewFolding"/>s for the specified document and updates the folding manager with them.
        /// </summary>
        public void UpdateFoldings(FoldingManager manager, TextDocument document)
        {
            int firstErrorOffset;
            // The base scan reports -1 here, which the folding manager reads as no parse error.
            IEnumerable<NewFolding> newFoldings = CreateNewFoldings(document, out firstErrorOffset);
            manager.UpdateFoldings(newFoldings, firstErrorOffset);
        }

        /// <summary>
        /// Create <see cref="NewFolding"/>s for the specified document.
        /// </summary>
        public override IEnumerable<NewFolding> CreateNewFoldings(TextDocument document, out int firstErrorOffset)
        {
            firstErrorOffset = -1;
            return CreateNewFoldings((ITextSource)document);
        }

        /// <summary>
        /// Create <see cref="NewFolding"/>s for the specified document.
        /// </summary>
        public IEnumerable<NewFolding> CreateNewFoldings(ITextSource document)
        {
            List<NewFolding> newFoldings = new List<NewFolding>();

            Stack<int> startOffsets = new Stack<int>();
            // This is the offset just past the most recent line break; an opening brace before it
            // sits on an earlier line than the current character.
            int lastNewLineOffset = 0;
            char openingBrace = this.OpeningBrace;
            char closingBrace = this.ClosingBrace;
            for (int i = 0; i < document.TextLength; i++)
            {
                char c = document.GetCharAt(i);
                if (c == openingBrace)
                {
                    startOffsets.Push(i);
                }
                else if (c == closingBrace && startOffsets.Count > 0)
                {
                    int startOffset = startOffsets.Pop();
                    // don't fold if opening and closing brace are on the same line
                    if (startOffset < lastNewLineOffset)
                    {
                        newFoldings.Add(new NewFolding(startOffset, i + 1));
                    }
                }
                else if (c == '\n' || c == '\r')
                {
                    lastNewLineOffset = i + 1;
                }
            }
            // Foldings are appended as inner blocks close, so an outer block lands after its
            // children; sorting restores start-offset order for the folding manager.
            newFoldings.Sort((a, b) => a.StartOffset.CompareTo(b.StartOffset));
            return newFoldings;
        }

        /// <summary>
        /// Beautify Json
        /// </summary>
        /// <param name="json"></param>
        /// <param name="indent"></param>
        /// <returns></returns>
        public string Beautify(string json, string indent = "  ")
        {
            string newJson = json;
            int indentation = 0;
            int quoteCount = 0;
            int escapeCount = 0;

            // Null or blank input comes back as is. The trimmed copy only checks that the text is
            // wrapped in {} or [], and the pipeline below formats the untrimmed original.
            if (string.IsNullOrWhiteSpace(json))
            {
                return json;
            }

            newJson = newJson.Trim();
            if ((newJson.StartsWith("{") && newJson.EndsWith("}"))
              || (newJson.StartsWith("[") && newJson.EndsWith("]")))
            {
                try
                {
                    // The counters are changed inside the lambdas, so the result depends on
                    // string.Concat enumerating each character once and in order. A backslash sets
                    // escapeCount to 1 while yielding 0, so only the following character is marked
                    // escaped. quoteCount is read before it is incremented, so an opening quote
                    // still counts as unquoted while everything up to and including the closing
                    // quote does not; only unquoted punctuation and whitespace are rewritten.
                    newJson = string.Concat(json
                      .Select(ch => new
                      {
                          ch,
                          escaped = (ch == '\\' && escapeCount == 0 ? escapeCount++ : escapeCount > 0 ? escapeCount-- : escapeCount) > 0
                      })
                      .Select(a => new { a.ch, a.escaped, quotes = a.ch == '"' && !a.escaped ? quoteCount++ : quoteCount })
                      .Select(a => new { a.ch, a.escaped, a.quotes, unquoted = a.quotes % 2 == 0 })
                      .Select(a => new { a.ch, a.escaped, a.quotes, a.unquoted, colon = a.ch == ':' && a.unquoted ? ": " : null })
                      .Select(a => new { a.ch, a.escaped, a.quotes, a.unquoted, a.colon, nospace = char.IsWhiteSpace(a.ch) && a.unquoted ? string.Empty : null })
                      .Select(a => new { a.ch, a.escaped, a.quotes, a.unquoted, a.colon, a.nospace, lineBreak = a.ch == ',' && a.unquoted ? a.ch + Environment.NewLine + string.Concat(Enumerable.Repeat(indent, indentation)) : null })
                      .Select(a => new { a.ch, a.escaped, a.quotes, a.unquoted, a.colon, a.nospace, a.lineBreak, openChar = (a.ch == '{' || a.ch == '[') && a.unquoted ? a.ch + Environment.NewLine + string.Concat(Enumerable.Repeat(indent, ++indentation)) : a.ch.ToString() })
                      .Select(a => new { a.ch, a.escaped, a.quotes, a.unquoted, a.colon, a.nospace, a.lineBreak, a.openChar, closeChar = (a.ch == '}' || a.ch == ']') && a.unquoted ? Environment.NewLine + string.Concat(Enumerable.Repeat(indent, --indentation)) + a.ch : a.ch.ToString() })
                      .Select(a => a.colon ?? (a.nospace ?? (a.lineBreak ?? (a.openChar.Length > 1 ? a.openChar : a.closeChar))))
                    );
                }
                catch (Exception ex)
                {
                    // Any exception restores the original text. For example, more closers than
                    // openers drive indentation below zero, and Enumerable.Repeat throws.
                    SD.Msg.Error(ex.Message);
                    newJson = json;
                }
            }
            else
            {
                SD.Msg.Error(NlsErr.JsonBraceError);
                return json; // 直接回傳原字串
            }

            return newJson;
        }
    }
}
