/*
 * Builds ribbon screen tips through static factories that call one of two private constructors.
 * Plain and footer tips format text through ScreenTipFormatter and raise MinWidth in steps by the
 * longest text length, while table tips take a formatted table and a fixed Width.
 */
using System;
using System.Windows;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using RenmeNia.Util.ScreenTip;

namespace RenmeNia.Windows.ScreenTip {
  public class ExtScreenTip : ActiproSoftware.Windows.Controls.Ribbon.Controls.ScreenTip {
    #region Factory actions

    public static ExtScreenTip GetTip(string text) {
      return GetTip(null, text);
    }

    public static ExtScreenTip GetTip(string header, string text) {
      return new ExtScreenTip(header, text, false);
    }

    public static ExtScreenTip GetFooterTip(string text) {
      return GetFooterTip(null, text);
    }

    public static ExtScreenTip GetFooterTip(string header, string text) {
      return new ExtScreenTip(header, text, true);
    }

    public static ExtScreenTip GetTableTip(string text, int width) {
      return GetTableTip(null, text, width);
    }

    public static ExtScreenTip GetTableTip(string header, string text, int width) {
      return new ExtScreenTip(header, text, width);
    }

    #endregion

    #region Constructors

    private ExtScreenTip(string header, string text, bool splitText) {
      Header = header;
      var maxLength = 0;

      // Footer tips split the text into a description and an optional footer; the longest length
      // is the description's string length or an int footer Tag.
      if (splitText) {
        Description = ScreenTipFormatter.GetDescription(text);
        maxLength = ((string)Description).Length;
        var footer = ScreenTipFormatter.GetFooter(text);
        if (footer != null) {
          Footer = footer;
          if (footer.Tag is int) maxLength = Math.Max(maxLength, (int)footer.Tag);
        }
      }
      else {
        var description = ScreenTipFormatter.GetText(text);

        Description = description;
        // A null description or a Tag that is not an int leaves maxLength at zero, so MinWidth
        // stays unset.
        if (description?.Tag is int) maxLength = (int)description.Tag;
      }

      // For example, a length of 95 exceeds 80 but not 120, giving MinWidth 400; a length of 40 or
      // less sets nothing.
      if (maxLength > 120)
        MinWidth = 480;
      else if (maxLength > 80)
        MinWidth = 400;
      else if (maxLength > 40)
        MinWidth = 320;
    }

    private ExtScreenTip(string header, string text, int width) {
      Header = header;
      Description = ScreenTipFormatter.GetTable(text, width);
      // The width gets 32 added, so a requested width of 300 gives 332.
      Width = width + 32;
    }

    #endregion
  }
}
