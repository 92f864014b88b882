/*
 * Takes a snapshot of the clipboard into a private DataObject and later puts it back.
 * SaveClipboardContents has to run before RestoreClipboardContents, and each save replaces the
 * last snapshot.
 */
using System.Windows.Forms;

namespace SOLNONEX.Office.Shared.ClipboardUtils
{
    /// <summary>
    /// Keeps the user's clipboard contents while the add-ins copy through the clipboard, and puts
    /// them back afterwards.
    /// </summary>
    public class ClipboardHelper
    {
        private DataObject _saved;

        public void SaveClipboardContents()
        {
            // The snapshot is cleared first, so saving an empty clipboard leaves no old snapshot
            // behind.
            _saved = null;
            IDataObject current = Clipboard.GetDataObject();
            if (current == null) { return; }
            _saved = new DataObject();
            // Only native formats are listed, and data that comes back null is dropped.
            foreach (string format in current.GetFormats(false))
            {
                object data = current.GetData(format, false);
                if (data != null) { _saved.SetData(format, false, data); }
            }
        }

        public void RestoreClipboardContents()
        {
            // With no snapshot, or one with no formats, the clipboard is emptied rather than left
            // with what was copied in between.
            if (_saved == null || _saved.GetFormats(false).Length == 0)
            {
                Clipboard.Clear();
                return;
            }
            // true keeps the data on the clipboard after the application exits.
            Clipboard.SetDataObject(_saved, true);
        }
    }
}
