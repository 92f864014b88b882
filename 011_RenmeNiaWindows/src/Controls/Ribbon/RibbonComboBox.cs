using System.Windows;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;

namespace RenmeNia.Windows.Controls.Ribbon
{
  /// <summary>
  /// Editable ribbon combo box; Tab moves the focus on to NextFocusElement, Shift+Tab back to
  /// PrevFocusElement, where they are set.
  /// </summary>
  public class RibbonComboBox : ComboBox
  {
    public RibbonComboBox()
    {
      IsEditable = true;
    }

    public UIElement NextFocusElement { get; set; }

    public UIElement PrevFocusElement { get; set; }

    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
      if (e.Key == Key.Tab)
      {
        UIElement target = (Keyboard.Modifiers & ModifierKeys.Shift) != 0 ? PrevFocusElement : NextFocusElement;
        if (target != null && target.Focus())
        {
          e.Handled = true;
          return;
        }
      }
      base.OnPreviewKeyDown(e);
    }
  }
}
