using System.Windows.Controls;
using System.Windows.Documents;

namespace RenmeNia.Util.Document
{
    public static class InlineUIContainerExtensions
    {
        /// <summary> the image the container shows, or null </summary>
        public static Image GetImage(this InlineUIContainer container)
        {
            return container.Child as Image;
        }
    }
}
