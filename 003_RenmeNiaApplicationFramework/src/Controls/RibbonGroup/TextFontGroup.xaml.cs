/*
 * Sets up the font group: the keyboard focus order through the font family, size and grow
 * controls, and a menu item that shows the apply-default-font command's label, icon and tooltip.
 */
using RenmeNia.Util.Command;
using RenmeNia.Windows.Controls.Ribbon;
using RenmeNia.Windows.Public.Controls;

namespace RenmeNia.ApplicationFramework.Controls.RibbonGroup
{
	public partial class TextFontGroup : RenmeNia.Windows.Public.Controls.RibbonGroup
	{
		public TextFontGroup()
		{
			this.InitializeComponent();

			uxFontFamily.NextFocusElement = uxFontSize;
			uxFontSize.PrevFocusElement = uxFontFamily;
			uxFontSize.NextFocusElement = uxGrowFont;
			var cmd = InoCommands.EditApplyDefFont;

			uxApplyDefFontMenu.Label = cmd.LabelTitle;
			uxApplyDefFontMenu.ImageSourceSmall = cmd.SmallImageSource;
			uxApplyDefFontMenu.ScreenTipImageSource = cmd.LargeImageSource;
			uxApplyDefFontMenu.ScreenTipHeader = cmd.LabelTitle;
			uxApplyDefFontMenu.ScreenTipDescription = cmd.ToolTipText;
		}
	}
}
