/*
 * Adds no logic beyond loading its XAML-defined ribbon group.
 */
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.ApplicationFramework.Controls.RibbonGroup;

public partial class TextSpellingGroup : global::RenmeNia.Windows.Public.Controls.RibbonGroup
{
    public TextSpellingGroup()
    {
        // Without this call the group would render empty.
        InitializeComponent();
    }
}
