/*
 * Read-only rich text display for hyperlink sequences; on top of ItlsRichTextDisplay's setup, it
 * centres its editor vertically and turns off vertical scrolling.
 */
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class HyperlinkSequenceDisplay : ItlsRichTextDisplay
    {
        public HyperlinkSequenceDisplay()
        {
            EditCtrl.VerticalAlignment = VerticalAlignment.Center;
            EditCtrl.VerticalContentAlignment = VerticalAlignment.Center;
            EditCtrl.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
        }
    }
}
