/*
 * Turns list tags into List and ListItem blocks, including nested lists. _list is the innermost
 * open list. Each new list is placed through AddBlock, so a list opened inside an item becomes a
 * child of that ListItem. Opening an item makes it the ParaOwner, so later paragraphs land inside
 * it, and closing an item sets ParaOwner back to null. EndList climbs back to the enclosing list
 * when the list is nested.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenmeNia.Util.Document.BBCodeImport
{
    internal class BBcListHandler
    {
        /// <summary>
        /// The shared data handler; this class changes its ParaOwner and resets its InlineOwner.
        /// </summary>
        private readonly BBcDataHandler _exporter;
        private List _list;

        internal BBcListHandler(BBcDataHandler e)
        {
            _exporter = e;
        }

        /// <summary>
        /// ff and fs are the current character format. They are applied to the whole list, so its
        /// markers match the text.
        /// </summary>
        internal bool ApplyTag(BBcTag tag, FontFamily ff, double fs)
        {
            switch (tag.Keyword)
            {
                case "ul":
                    return CreateList(false, ff, fs);
                case "/ul":
                    return EndList();
                case "ol":
                    return CreateList(true, ff, fs);
                case "/ol":
                    return EndList();
                case "li":
                    return CreateListItem();
                case "/li":
                    return EndListItem();
            }
            return false;
        }

        /// <summary>
        /// Creates a new list object
        /// </summary>
        /// <param name="isNumbered">The list item are numbered (decimal) - otherwise bullets are used</param>
        /// <param name="ff">The font family to be used</param>
        /// <param name="fs">The font size to be used</param>
        /// <returns></returns>
        private bool CreateList(bool isNumbered, FontFamily ff, double fs)
        {
            // "ol" gives decimal numbers and "ul" gives discs. fs 0 or a null ff leaves the list
            // inheriting the document font.
            List newList = new List { MarkerStyle = isNumbered ? TextMarkerStyle.Decimal : TextMarkerStyle.Disc };
            if (fs > 0)
                newList.FontSize = fs;
            if (ff != null)
                newList.FontFamily = ff;
            _exporter.AddBlock(newList);
            _list = newList;
            return true;
        }

        private bool EndList()
        {
            // For a nested list, the enclosing List and ListItem are restored, so text after
            // "[/ol]" continues in the outer item. In "[ul][li]a[ol][li]b[/li][/ol]c", c lands in
            // the first item.
            ListItem p = _list?.Parent as ListItem;
            if (p != null)
            {
                _list = p.Parent as List;
                _exporter.ParaOwner = p;
            }
            else
                _list = null;
            return true;
        }

        private bool CreateListItem()
        {
            // The item's first paragraph comes from InlineOwner, so text that follows goes
            // straight into the item.
            ListItem li = new ListItem(_exporter.InlineOwner.CreateParagraph());
            _list?.ListItems.Add(li);
            _exporter.ParaOwner = li;
            return true;
        }

        private bool EndListItem()
        {
            // Reset drops the item's paragraph if it is empty, so the next text opens a new
            // paragraph placed by AddBlock.
            _exporter.ParaOwner = null;
            _exporter.InlineOwner.Reset();
            return true;
        }

        /// <summary>
        /// ParaOwner is null after "[/li]", so this is false between items. CreateRun uses that to
        /// drop newline-only text there.
        /// </summary>
        internal bool IsInListItem => _list != null && _exporter.ParaOwner != null;
        internal bool IsInList => _list != null;
    }
}
