/*
 * Defines a ribbon group that, from construction, cannot be cloned onto the quick access toolbar.
 */
using ActiproSoftware.Windows.Controls.Ribbon.UI;
using ActiproSoftware.Windows.Media;
using System.Windows;
using ActiproSoftware.Windows;

namespace RenmeNia.Windows.Public.Controls {
  public class RibbonGroup: ActiproSoftware.Windows.Controls.Ribbon.Controls.Group {

    public RibbonGroup() {
      SetValue(CloneService.CanCloneToQuickAccessToolBarProperty, false);
    }
  }
}
