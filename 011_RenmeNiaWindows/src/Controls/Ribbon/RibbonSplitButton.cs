using System.Windows;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives;

namespace RenmeNia.Windows.Controls.Ribbon
{
  /// <summary>
  /// Split button whose label and images come from its ExtCommand, as with RibbonButton; the
  /// popup holds the menu.
  /// </summary>
  public class RibbonSplitButton : SplitButton
  {
    public RibbonSplitButton()
    {
    }

    public RibbonSplitButton(RenmeNia.Util.Public.ExtCommand cmd)
    {
      Command = cmd;
    }

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);
      if (e.Property != ControlBase.CommandProperty) return;

      var cmd = Command as RenmeNia.Util.Public.ExtCommand;
      if (cmd == null)
        return;

      Label = cmd.LabelTitle;
      ImageSourceSmall = cmd.SmallImageSource ?? cmd.LargeImageSource;
      ImageSourceLarge = cmd.LargeImageSource;
    }
  }
}
