using System.Windows.Forms;

namespace RenmeNia.Util.MVVM.Dialog.Service
{
    /// <summary>
    /// Schnittstelle für generischen Dialogdienst
    /// </summary>
    public interface IDialogService
    {
        #region Public Methods

        /// <summary>
        /// Anzeigen des Projektbrowserdialogfensters.
        /// Rückgabewert ist der gewählte Pfad.
        /// </summary>
        string ShowFolderBrowserDialog(string selectedPath = null, string content = null, string caption = null);

        /// <summary>
        /// Anzeigen Nachrichtenfenster.
        /// Optional eine Antwort zurück wenn kein Ergebnis wird null zurück gegeben
        /// </summary>
        bool? ShowMessageBox(string content, string caption = null, MessageBoxButtons? buttons = null);

        /// <summary>
        /// Anzeigen des Dateidialogfensters.
        /// Rückgabewert ist der gewählte Pfad.
        /// </summary>
        string ShowOpenFileDialog(string selectedPath = null, string content = null, string caption = null);

        /// <summary>
        /// Anzeigen des Dateidialogfensters.
        /// Rückgabewert ist der gewählte Pfad.
        /// </summary>
        string ShowSaveFileDialog(string selectedPath = null, string content = null, string caption = null);

        #endregion
    }
}
