/*
 * Editor subclass whose constructor installs an extended search panel on its own text area, so
 * each instance gets one panel, starting closed.
 */
using RenmeNia.Controls.AvalonTextEditor.Search;

namespace RenmeNia.Controls.AvalonTextEditor.Helper
{
    public class AvalonTextEditorExt : ICSharpCode.AvalonEdit.TextEditor
    {
        public AvalonTextEditorExt() : base()
        {
            SearchPanelExtended.Install(this as ICSharpCode.AvalonEdit.TextEditor);
        }
    }
}
