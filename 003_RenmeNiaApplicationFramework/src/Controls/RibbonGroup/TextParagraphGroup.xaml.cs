/*
 * Ribbon group whose layout and content come entirely from XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.ApplicationFramework.Controls.RibbonGroup;

public partial class TextParagraphGroup : global::RenmeNia.Windows.Public.Controls.RibbonGroup
{
    public TextParagraphGroup()
    {
        // Builds the declared visual tree from the markup.
        InitializeComponent();
    }
}
