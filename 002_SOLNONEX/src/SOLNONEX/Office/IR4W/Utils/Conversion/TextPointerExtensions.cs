using System.Windows;
using System.Windows.Documents;

namespace SOLNONEX.Office.IR4W.Utils.Conversion
{
    /// <summary>
    /// Positions in a flow document.
    /// </summary>
    public static class TextPointerExtensions
    {
        /// <summary>
        /// True when both positions lie in the same block (paragraph, list, table, ...).
        /// </summary>
        public static bool IsInSameBlockElement(this TextPointer pointer, TextPointer other)
        {
            var block = GetBlock(pointer);
            return block != null && block == GetBlock(other);
        }

        private static Block GetBlock(TextPointer pointer)
        {
            DependencyObject element = pointer?.Parent;
            while (element != null && !(element is Block))
                element = (element as TextElement)?.Parent;
            return element as Block;
        }
    }
}
