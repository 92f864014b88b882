namespace RenmeNia.Util.MVVM.Dialog.Service.Complex.FrameworkDialogs.OpenFile
{
    /// <summary>
    /// Adds multi-selection to the shared file dialog settings.
    /// </summary>
    public interface IOpenFileDialog : IFileDialog
    {
        /// <summary>
        /// Gets or sets a value indicating whether the dialog box allows multiple files to be selected.
        /// </summary>
        bool Multiselect { get; set; }
    }
}
