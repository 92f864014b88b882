using System.Windows;
using System.Windows.Controls;

namespace SOLNONEX.Office.JanusView.Controls
{
    /// <summary>
    /// Shown over the grid while it loads: a running progress bar.
    /// </summary>
    public class LoadingAnimation : UserControl
    {
        public LoadingAnimation()
        {
            Content = new ProgressBar
            {
                IsIndeterminate = true,
                Height = 6,
                Width = 120,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
        }
    }
}
