using System.Windows.Controls;

namespace SOLNONEX.Office.RichTextControl
{
    /// <summary>
    /// The rich text box of a <see cref="TextEditor"/>; DisableUpdate marks the time its document is
    /// reloaded by the conflict editor.
    /// </summary>
    public class BindableRichTextBox : RichTextBox
    {
        public bool DisableUpdate { get; set; }
    }
}
