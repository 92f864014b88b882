// Stand-in for the Actipro ribbon library for WPF (ActiproSoftware.Ribbon.Wpf): the product's user-interface strings, which the project may replace.
using System.Collections.Generic;

namespace ActiproSoftware.Products.Ribbon
{
	public enum SRName
	{
		UIApplicationButtonLabelText,
		UIApplicationButtonScreenTipHeaderText,
		UIColorPickerGalleryItemShadeDarkerToolTip,
		UIColorPickerGalleryItemShadeLighterToolTip,
		UICustomizeMenuItemAddToQatText,
		UICustomizeMenuItemCustomizeQatText,
		UICustomizeMenuItemMinimizeRibbonText,
		UICustomizeMenuItemMoreCommandsText,
		UICustomizeMenuItemRemoveFromQatText,
		UICustomizeMenuItemShowAboveRibbonText,
		UICustomizeMenuItemShowBelowRibbonText,
		UICustomizeMenuItemShowQatAboveRibbonText,
		UICustomizeMenuItemShowQatBelowRibbonText,
		UICustomizeQatApplicationMenuText,
		UICustomizeQatMenuHeaderText,
		UICustomizeQatSeparatorText,
		UICustomizeQatTabText,
		UIPopupGalleryFilterAllText,
		UIQuickAccessToolBarCustomizeButtonToolTip,
		UIQuickAccessToolBarOverflowButtonToolTip,
		UIRecentDocumentListHeaderText,
		UIRecentDocumentPinButtonPinAutomationName,
		UIRecentDocumentPinButtonUnpinAutomationName,
		UIScreenTipToggleMinimizationDownDescription,
		UIScreenTipToggleMinimizationDownHeader,
		UIScreenTipToggleMinimizationUpDescription,
		UIScreenTipToggleMinimizationUpHeader
	}

	/// <summary>The product's texts; a custom string set by name replaces the default (the name itself).</summary>
	public static class SR
	{
		static readonly Dictionary<string, string> custom = new Dictionary<string, string>();

		public static void SetCustomString(string name, string value)
		{
			if (value == null) custom.Remove(name); else custom[name] = value;
		}

		public static string GetString(SRName name) => custom.TryGetValue(name.ToString(), out var value) ? value : name.ToString();
	}
}
