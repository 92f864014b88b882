using System.Windows.Controls;

namespace SOLNONEX.Office.RichTextControl
{
    /// <summary>
    /// A read-only rich text editor for one value of the conflict editor.
    /// </summary>
    public class TextEditor : UserControl
    {
        public TextEditor()
        {
            Editor = new BindableRichTextBox { IsReadOnly = true };
            Content = Editor;
        }

        public BindableRichTextBox Editor { get; private set; }
    }
}
