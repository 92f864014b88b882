/*
 * Holds the paragraph and the optional link span that new inlines go into, plus the alignment for
 * the next paragraph. AddInline puts inlines into the link span first, then into the paragraph,
 * and drops them when neither exists, so callers check IsNull and create a paragraph first. An
 * opening alignment tag that differs from the last paragraph's alignment calls Reset, so the next
 * text starts a new paragraph; closing alignment tags only clear the pending alignment.
 */
using System.Windows;
using System.Windows.Documents;

namespace RenmeNia.Util.Document.BBCodeImport
{
    /// <summary>
    /// Controls access to inlines and provides helper methods
    /// </summary>
    internal class BBcInlineOwner
    {
        private Paragraph _paragraph;
        private Span _linkSpan;
        /// <summary>
        /// BBcDataHandler.CreateRun reads and sets this field directly. Null means no alignment tag
        /// is open.
        /// </summary>
        internal TextAlignment? _paraAlignment;
        /// <summary>
        /// The alignment of the last paragraph created. Opening tags compare against it: in
        /// "[center]a[/center][center]b", the second "center" matches, so no Reset happens and b
        /// continues the same paragraph.
        /// </summary>
        private TextAlignment? _lastUsedParaAlignment;

        /// <summary>
        /// "quote" and "/quote" are used without effect, so they never reach the table or list
        /// handlers.
        /// </summary>
        internal bool ApplyTag(BBcTag tag)
        {
            switch (tag.Keyword)
            {
                case "right":
                    _paraAlignment = TextAlignment.Right;
                    if (_lastUsedParaAlignment != _paraAlignment)
                        Reset();
                    return true;
                case "left":
                    _paraAlignment = TextAlignment.Left;
                    if (_lastUsedParaAlignment != _paraAlignment)
                        Reset();
                    return true;
                case "/center":
                case "/right":
                case "/justify":
                    _paraAlignment = null;
                    return true;
                case "center":
                    _paraAlignment = TextAlignment.Center;
                    if (_lastUsedParaAlignment != _paraAlignment)
                        Reset();
                    return true;
                case "justify":
                    _paraAlignment = TextAlignment.Justify;
                    if (_lastUsedParaAlignment != _paraAlignment)
                        Reset();
                    return true;
                case "quote":
                case "/quote":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Resets flowdocument by removing lastly empty paragraph. Should be
        /// called at end of data allocation.
        /// </summary>
        internal void Reset()
        {
            // An empty paragraph is removed only when its parent is a ListItem, TableCell or
            // FlowDocument.
            if (_paragraph != null && _paragraph.Inlines.Count == 0 && _paragraph.Parent != null)
            {
                object p = _paragraph.Parent;
                if (p is ListItem ownerAsItem)
                    ownerAsItem.Blocks.Remove(_paragraph);
                else if (p is TableCell ownerAsCell)
                    ownerAsCell.Blocks.Remove(_paragraph);
                else if (p is FlowDocument ownerAsDoc)
                    ownerAsDoc.Blocks.Remove(_paragraph);
            }
            // Clearing both references makes IsNull true, so the next text or link creates a new
            // paragraph.
            _paragraph = null;
            _linkSpan = null;
        }

        internal Paragraph CreateParagraph()
        {
            // Resetting first discards an empty predecessor, so repeated alignment or item tags
            // leave no blank paragraphs behind.
            Reset();
            _paragraph = new Paragraph();
            _paragraph.TextAlignment = _paraAlignment ?? TextAlignment.Left; // if 'null' then use left
            _lastUsedParaAlignment = _paragraph.TextAlignment;

            // Scales the configured ParagraphSpacing by 18/11 and rounds it: 11 gives 18 and 5
            // gives 8. Only the bottom margin is set.
            double sp = System.Math.Round(ConfigurationFile.GlobalOptions.ParagraphSpacing * 18 / 11.0);
            _paragraph.Margin = new Thickness(0, 0, 0, sp);

            return _paragraph;
        }

        internal Span CreateSpan()
        {
            // Only stores the span as the current target; the caller must insert it into the
            // document, as CreateUrl does with its Hyperlink.
            _linkSpan = new Span();
            return _linkSpan;
        }

        internal void ResetSpan()
        {
            // Later inlines go back to the paragraph, after the link.
            _linkSpan = null;
        }

        /// <summary>Returns whether current paragraph exists. If null, new paragraph should be created.</summary>
        internal bool IsNull => _paragraph == null && _linkSpan == null;

        /// <summary>Returns whether current paragraph is null or is empty.</summary>
        internal bool IsNullOrEmpty => (_paragraph == null || _paragraph.Inlines.Count == 0) &&
                                       (_linkSpan == null || _linkSpan.Inlines.Count == 0);

        internal void AddInline(Inline inl)
        {
            // When no span or paragraph exists, the inline is simply dropped.
            if (_linkSpan != null)
                _linkSpan.Inlines.Add(inl);
            else if (_paragraph != null)
                _paragraph.Inlines.Add(inl);
        }

        /// <summary>Returns whether current paragraph contains lines. If null or empty, this method returns false.</summary>
        internal bool IsInline
        {
            get
            {
                // While a link span is open, only the span is checked, so a fresh link reports
                // false even if the paragraph already has text.
                if (_linkSpan != null)
                    return _linkSpan.Inlines.Count > 0;
                return _paragraph != null && _paragraph.Inlines.Count > 0;
            }
        }
    }
}
