/*
 * Gives Word synchronization detail rows a bitmap looked up by image name from the shared image
 * provider, passing null as the second argument.
 */
using SOLNONEX.Office.Shared.Controls.Synchronization;
using SOLNONEX.Office.ApplicationController.Classes;

namespace SOLNONEX.Office.IR4W.Utils
{
    public class SynchronizationDetailsWordClass : SynchronizationDetailsClass
    {
        protected override System.Drawing.Bitmap GetImage(string imageName)
        {
            return ImageProvider.Instance.GetImage(imageName, null);
        }
    }
}
