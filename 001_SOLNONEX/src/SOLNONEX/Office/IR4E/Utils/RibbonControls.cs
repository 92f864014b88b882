namespace SOLNONEX.Office.IR4E.Utils
{
    /// <summary>
    /// Possible Ribbon controls.
    /// </summary>
    public enum RibbonControls
    {
        /// <summary>
        /// This ribbon consist of RibbobButton.
        /// </summary>
        RibbonButton = 0,

        /// <summary>
        /// This ribbon consists of RibbonCombobox.
        /// </summary>
        RibbonComboBox,

        /// <summary>
        /// This ribbon constsists of RibbonGallery.
        /// </summary>
        RibbonGallery
    }
}
