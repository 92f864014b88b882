/*
 * Code-behind for a ribbon group declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.ApplicationFramework.Controls.RibbonGroup;

public partial class TextHyperlinkGroup : global::RenmeNia.Windows.Public.Controls.RibbonGroup
{
    public TextHyperlinkGroup()
    {
        // Loads the XAML; named elements are null before this call.
        InitializeComponent();
    }
}
