using System.Windows;
using System.Windows.Controls;
using RenmeNia.Windows.Controls.XceedTable.Public;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    /// <summary>
    /// Lets a cell's text wrap over several lines when its table has variable row heights;
    /// otherwise the text stays on one line. Controls not made yet (null) are left alone.
    /// </summary>
    internal class MultilineManager
    {
        public void HandlePropertyChanged(XTblCell cell, TextBlock textBlock)
        {
            if (textBlock == null)
            {
                return;
            }
            bool multiline = IsMultiline(cell);
            textBlock.TextWrapping = multiline ? TextWrapping.Wrap : TextWrapping.NoWrap;
            textBlock.TextTrimming = multiline ? TextTrimming.None : TextTrimming.CharacterEllipsis;
        }

        public void HandlePropertyChanged(XTblCell cell, TextBox textBox)
        {
            if (textBox == null)
            {
                return;
            }
            bool multiline = IsMultiline(cell);
            textBox.TextWrapping = multiline ? TextWrapping.Wrap : TextWrapping.NoWrap;
            textBox.AcceptsReturn = multiline;
        }

        private static bool IsMultiline(XTblCell cell)
        {
            return cell != null && cell.Table != null && cell.Table.IsVariableRowHeight;
        }
    }
}
