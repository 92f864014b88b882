/*
 * Sets the style of the ffCombo and fsCombo boxes to the shared theme combo-box style as a
 * resource reference, which follows theme changes.
 */
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Themes;

namespace RenmeNia.Windows.Controls.RichText
{
    public partial class ExtMiniToolBar
    {
        public ExtMiniToolBar()
        {
            InitializeComponent();

            this.ffCombo.SetResourceReference(System.Windows.Controls.Primitives.Selector.StyleProperty, SharedResourceKeys.ComboBoxStyleKey);
            this.fsCombo.SetResourceReference(System.Windows.Controls.Primitives.Selector.StyleProperty, SharedResourceKeys.ComboBoxStyleKey);
        }
    }
}
