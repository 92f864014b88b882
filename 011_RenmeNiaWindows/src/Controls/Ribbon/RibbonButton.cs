/*
 * Ribbon button that takes its label, images and screen tip from an attached ExtCommand. Assigning
 * a command fills all of these, and a later change of variant size only recomputes the label. A
 * "-_" marker in the command's label becomes "- " at large size and disappears at other sizes.
 * Inside a menu with large items, the tip description shows under the item and the popup screen
 * tip is turned off. Rename, SetScreenTipHint and RemoveScreenTip return the button for chaining
 * and do nothing when no ExtCommand is attached.
 */
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives;
using ActiproSoftware.Windows.Controls.Ribbon.UI;
using RenmeNia.Util.ScreenTip;
using System.Windows;
using System.Windows.Media.Effects;

namespace RenmeNia.Windows.Controls.Ribbon
{
  public class RibbonButton : Button
  {
    #region Constructors

    public RibbonButton()
    {
    }

    public RibbonButton(RenmeNia.Util.Public.ExtCommand cmd) : base(cmd)
    {
    }

    #endregion Constructors


    #region Private Methods

    /// <summary>
    /// Example: "Auto-_Layout" gives "Auto- Layout" at Large and "AutoLayout" at Small or Medium.
    /// </summary>
    private string GetTitle(string cmdLabel, VariantSize size)
    {
      if (cmdLabel.Contains("-_"))
        cmdLabel = cmdLabel.Replace("-_", size == VariantSize.Large ? "- " : "");

      return cmdLabel;
    }

    #endregion Private Methods

    #region Methods

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);
      RenmeNia.Util.Public.ExtCommand cmd;
      if (e.Property == ControlBase.VariantSizeProperty)
      {
        var c = Command as RenmeNia.Util.Public.ExtCommand;
        if (c == null)
          return;

        var title = c.LabelTitle;
        var newTitle = GetTitle(title, VariantSize);

        // Label is only replaced when the marker was present, so a name set by Rename survives
        // size changes unless the command label contains "-_".
        if (title != newTitle)
          Label = newTitle;
      }

      if (e.Property != ControlBase.CommandProperty) return;

      cmd = Command as RenmeNia.Util.Public.ExtCommand;

      if (cmd == null)
        return;

      Label = GetTitle(cmd.LabelTitle, VariantSize);
      // The small image falls back to the large one when the command has none.
      ImageSourceSmall = cmd.SmallImageSource ?? cmd.LargeImageSource;
      ImageSourceLarge = cmd.LargeImageSource;

      // The header always uses the small form without the hyphen and appends any shortcut, as in
      // "Save (Ctrl+S)".
      ScreenTipHeader = GetTitle(cmd.LabelTitle, VariantSize.Small) + (cmd.ShortcutText != null ? $" ({cmd.ShortcutText})" : "");
      ScreenTipImageSource = cmd.ToolTipImageSource;
      ScreenTipDescription = ScreenTipFormatter.GetDescription(cmd.ToolTipText);
      ScreenTipFooter = ScreenTipFormatter.GetFooter(cmd.ToolTipText);


      // Parent is checked only when the command changes, so moving the button later does not
      // update this.
      var menu = this.Parent as Menu;

      if (menu != null && menu.ItemVariantSize == VariantSize.Large)
      {
        var description = ScreenTipFormatter.GetDescription(cmd.ToolTipText);
        MenuItemDescription = description;
        ScreenTipService.SetScreenTipIsEnabled(this, false);
      }

    }

    /// <summary>
    /// Overrides only the label and header; a later command change restores both from the command.
    /// </summary>
    public RibbonButton Rename(string name)
    {
      var newCmd = Command as RenmeNia.Util.Public.ExtCommand;

      if (newCmd == null)
        return this;

      Label = name;
      ScreenTipHeader = $"{name}{(newCmd.ShortcutText != null ? $" ({newCmd.ShortcutText})" : "")}";

      return this;
    }

    public RibbonButton SetScreenTipHint(string t)
    {
      if (!(Command is RenmeNia.Util.Public.ExtCommand))
        return this;

      ScreenTipDescription = ScreenTipFormatter.GetDescription(t);
      ScreenTipFooter = ScreenTipFormatter.GetFooter(t);

      return this;
    }

    public RibbonButton RemoveScreenTip()
    {
      if (!(Command is RenmeNia.Util.Public.ExtCommand))
        return this;

      ScreenTipHeader = null;
      ScreenTipFooter = null;
      ScreenTipDescription = null;
      ScreenTipImageSource = null;
      MenuItemDescription = null;

      return this;
    }

    #endregion Methods
  }
}
