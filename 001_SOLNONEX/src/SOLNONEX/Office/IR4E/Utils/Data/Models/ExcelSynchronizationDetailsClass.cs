namespace SOLNONEX.Office.IR4E.Utils.Data.Models
{
    using System.Drawing;

    using SOLNONEX.Office.ApplicationController.Classes;
    using SOLNONEX.Office.Shared.Controls.Synchronization;
    using SOLNONEX.Office.Shared.Interfaces;

    /// <summary>
    /// Synchronization details whose images come from the image provider.
    /// </summary>
    internal class ExcelSynchronizationDetailsClass : SynchronizationDetailsClass
    {
        /// <summary>
        /// Gets the image for the synchronization window.
        /// </summary>
        /// <param name="imageName">The image name to load.</param>
        /// <returns>
        /// The fitting image if available.
        /// </returns>
        protected override Bitmap GetImage(string imageName)
        {
            // Images are resolved by name from the add-in's image provider.
            return ImageProvider.Instance.GetImage(imageName);
        }
    }
}
