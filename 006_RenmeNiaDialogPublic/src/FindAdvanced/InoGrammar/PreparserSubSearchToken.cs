/*
 * Represents a top-level block that names a saved search. The name is the block text with "--"
 * comments and blank lines removed, and a name that spans several lines is recorded as an error.
 * Colorize checks the name against the model and user search lists of FindService to pick the
 * colour. ExecuteSearch runs the named search through FindService.
 */
using Irony.Parsing;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.ApplicationFramework.Find;
using RenmeNia.Dialog.Public.Find;
using RenmeNia.Dialog.Public.FindAdvanced.Util;
using RenmeNia.Util.Extensions;
using RenmeNia.Util.Public;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    internal class PreparserSubSearchToken : PreparserToplevelToken, IExecutableToken
    {
        internal string SearchName { get; private set; }
        private int _errorPos = -1;
        private string _errorText;

        /// <summary>
        /// Returns null when the text yields no name, for example when it holds only comments or
        /// whitespace.
        /// </summary>
        internal static PreparserSubSearchToken Get(PreparserToplevelTokenList tokenList, int idx, string text)
        {
            var t = new PreparserSubSearchToken(tokenList, idx, text);
            if (string.IsNullOrEmpty(t.SearchName))
                return null;
            return t;
        }

        private PreparserSubSearchToken(PreparserToplevelTokenList tokenList, int idx, string text) : base(TokenType.SubSearch, idx, text)
        {
            TokenList = tokenList;
            SearchName = GetName(text);
            CheckText(text);
        }

        /// <summary>
        /// The error state is reset before the check runs again, so an error from the old text does
        /// not carry over.
        /// </summary>
        internal override void SetText(string text)
        {
            base.SetText(text);
            SearchName = GetName(text);
            _errorPos = -1;
            _errorText = null;
            CheckText(text);
        }

        /// <summary>
        /// The error is placed at the start of the token, not at the newline.
        /// </summary>
        private void CheckText(string text)
        {
            if (SearchName.Contains("\n"))
            {
                _errorPos = Idx;
                _errorText = "Newline in name invalid.";
            }
        }

        /// <summary>
        /// Each line is trimmed and cut at "--", and non-empty remains are joined with '\n'. "My
        /// Search -- note" gives "My Search", while "Foo\n\nBar" gives "Foo\nBar", which CheckText
        /// then flags as an error.
        /// </summary>
        private string GetName(string text)
        {
            var retVal = string.Empty;
            var lines = text.Split('\n');
            for (var i = 0; i < lines.Length; ++i)
            {
                var line = lines[i].Trim();
                var idx = line.IndexOf("--");
                if (idx != -1)
                    line = line.Substring(0, idx).Trim();
                if (!string.IsNullOrEmpty(line))
                    retVal += line + '\n';
            }

            return retVal.Trim();
        }

        int IExecutableToken.ErrorPos
        {
            get
            {
                return _errorPos;
            }
        }
        string IExecutableToken.ErrorText
        {
            get
            {
                return _errorText;
            }
        }

        /// <summary>
        /// Blank text, or a name with no trailing whitespace, is still in the sub-search scope.
        /// Trailing whitespace moves to the UNION keyword scope: "Foo" gives SubSearch, and "Foo "
        /// gives KeyUnion.
        /// </summary>
        internal override FSQLScope GetScope()
        {
            if (string.IsNullOrWhiteSpace(Text))
                return FSQLScope.SubSearch;
            var trimmed = Text.TrimEnd();
            if (Text.Length == trimmed.Length)
                return FSQLScope.SubSearch;
            return FSQLScope.KeyUnion;
        }

        internal override void Colorize(FlowDocument doc)
        {
            // Both search lists are queried on every call.
            var isValid = FindService.Instance.GetModelSearchList().Contains(SearchName) || FindService.Instance.GetUserSearchList().Contains(SearchName);
            TextRange myRange = null;
            var lines = Text.Split('\n');
            var consumed = 0;
            // On each line, the part before "--" is coloured violet for a known name or red
            // otherwise, and the comment part is coloured gray. consumed adds one per line for the
            // split-off '\n'.
            for (var i = 0; i < lines.Length; ++i)
            {
                var line = lines[i];
                var length = line.Length;
                var lineStart = Idx + consumed;
                var commentIdx = line.IndexOf("--");
                if (commentIdx == -1)
                {
                    var startPtr = doc.GetPointerFromCharOffset(lineStart);
                    var endPtr = doc.GetPointerFromCharOffset(lineStart + length);
                    myRange = new TextRange(startPtr, endPtr);
                }
                else
                {
                    var startPtr = doc.GetPointerFromCharOffset(lineStart);
                    var endPtr = doc.GetPointerFromCharOffset(lineStart + commentIdx);
                    myRange = new TextRange(startPtr, endPtr);
                    var comStartPtr = doc.GetPointerFromCharOffset(lineStart + commentIdx);
                    endPtr = doc.GetPointerFromCharOffset(lineStart + length);
                    var comRange = new TextRange(comStartPtr, endPtr);
                    comRange.SetForeground(Brushes.Gray);
                }
                myRange.SetForeground(isValid?Brushes.BlueViolet:RedBrush);
                consumed += length + 1;
            }
            
        }

        /// <summary>
        /// Only the search name, model and options are used; the placeholders, elements and
        /// recursive flag are ignored.
        /// </summary>
        ElementSet IExecutableToken.ExecuteSearch(FSQLPlaceHolders placeHolders, List<ELElement> elements, bool recursive, out bool canceled, IFindOptions searchOptions)
        {
            var refMdl = TokenList.RefModel;
            return FindService.Instance.RunSearch(SearchName, out canceled, refMdl, searchOptions);
        }
    }
}
