/*
 * A ribbon group whose shown code only builds its markup-defined content through
 * InitializeComponent in the constructor; no commands or state are handled in this code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using RenmeNia.Windows.Controls.RichText;
using RenmeNia.Windows.Controls;
using RenmeNia.Util.Public;
using RenmeNia.Windows.Public.Controls;

namespace RenmeNia.ApplicationFramework.Controls.RibbonGroup
{
    /// <summary>
    /// Interaction logic for TextTranslationGroup
    /// </summary>
    public partial class TextTranslationGroup : RenmeNia.Windows.Public.Controls.RibbonGroup
    {
        public TextTranslationGroup()
        {
            this.InitializeComponent();
        }
    }
}
