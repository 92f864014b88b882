/*
 * Public ribbon menu type deriving from ExtMenu, adding no behaviour.
 */
using RenmeNia.Windows.Controls.Ribbon;

namespace RenmeNia.Windows.Public.Controls {
  public class RibbonMenu : ExtMenu {
    public RibbonMenu() { }
  }
}
