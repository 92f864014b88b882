namespace RenmeNia.Util.MVVM.Dialog.Service.Complex.FrameworkDialogs
{
    /// <summary>
    /// Settings shared by open-file dialogs that a view-model dialog service fills in before
    /// showing a dialog and reads back afterwards.
    /// </summary>
    public interface IFileDialog
    {
        /// <summary>
        /// Gets or sets a value indicating whether the dialog box automatically adds an extension to a file name if the user omits the extension.
        /// </summary>
        bool AddExtension { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dialog box displays a warning if the user specifies a file name that does not exist.
        /// </summary>
        bool CheckFileExists { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dialog box accepts only valid Win32 file names.
        /// </summary>
        bool CheckPathExists { get; set; }

        /// <summary>
        /// Gets or sets the default file name extension.
        /// </summary>
        string DefaultExt { get; set; }

        /// <summary>
        /// Gets or sets a string containing the file name selected in the file dialog box.
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// Gets or sets the file names of all selected files in the dialog box.
        /// </summary>
        string[] FileNames { get; set; }

        /// <summary>
        /// Gets or sets the current file name filter string, which determines the choices that appear in the "Files of type" or "Save as type" box in the dialog box.
        /// </summary>
        string Filter { get; set; }

        /// <summary>
        /// Gets or sets the initial directory displayed by the file dialog box
        /// </summary>
        string InitialDirectory { get; set; }

        /// <summary>
        /// Gets or sets the file dialog box title.
        /// </summary>
        string Title { get; set; }
    }
}
