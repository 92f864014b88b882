/*
 * Grid splitter whose appearance comes from its XAML markup, which the constructor loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.Windows.Controls
{
    public partial class ExtGridSplitter : GridSplitter
    {
        public ExtGridSplitter()
        {
            this.InitializeComponent();
        }
    }
}
