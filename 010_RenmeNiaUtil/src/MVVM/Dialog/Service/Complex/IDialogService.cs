using RenmeNia.Util.MVVM.Dialog.Service.Complex.FrameworkDialogs.FolderBrowse;
using RenmeNia.Util.MVVM.Dialog.Service.Complex.FrameworkDialogs.OpenFile;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Forms;

namespace RenmeNia.Util.MVVM.Dialog.Service.Complex
{
    /// <summary>
    /// Schnittstelle zur Verwaltung von Dialogen im MVVM-Muster
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Read-only Liste mit Dialogansichten.
        /// Wird verwendet, um den Kontext der Dialogansicht aus dem Dialogdienst abzurufen.
        /// </summary>
        ReadOnlyCollection<FrameworkElement> Views { get; }

        /// <summary>
        /// Registriere Ansicht im Dienst
        /// </summary>
        /// <param name="view">View zur Registrierung im Dienst</param>
        void Register(FrameworkElement view);

        /// <summary>
        /// Deregistrierung der Ansicht im Dienst
        /// </summary>
        /// <param name="view">View zur Deregistrierung im Dienst</param>
        void Unregister(FrameworkElement view);

        /// <summary>
        /// Schnittstelle: Anzeigefenster für Dialogfeld.
        /// Das Dialogfenster erbt den Besitzer des übergeordneten Ansichtsmodells.
        /// </summary>
        bool? ShowDialog(object ownerViewModel, object viewModel);

        /// <summary>
        /// Schnittstelle: Anzeigefenster für Dialogfeld.
        /// Dialogfelder erben den Besitzer des übergeordneten Ansichtsmodells.
        /// </summary>
        /// <typeparam name="T">Fensterdialog angegeben</typeparam>
        bool? ShowDialog<T>(object ownerViewModel, object viewModel) where T : Window;

        /// <summary>
        /// Schnittstelle: Zeigt ein WPF MessageBox an.
        /// </summary>
        MessageBoxResult ShowMessageBox(object ownerViewModel, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);

        /// <summary>
        /// Schnittstelle: Anzeigendialog OpenFileDialog
        /// </summary>
        /// <returns>Dialogergebnis</returns>
        DialogResult ShowOpenFileDialog(object ownerViewModel, IOpenFileDialog openFileDialog);

        /// <summary>
        /// Schnittstelle: Anzeige des Ordnerbrowserdialogfelds
        /// </summary>
        /// <returns>Dialogergebnis</returns>
        DialogResult ShowFolderBrowserDialog(object ownerViewModel, IFolderBrowserDialog folderBrowserDialog);
    }
}
