/*
 * Finds the item container under the mouse by checking containers in index order and returning the
 * first with IsMouseOver; items without a generated container are skipped, and null means none
 * matched.
 */
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.Util.Extensions {

  public static class ItemsControlExtensions {

    /// <summary>
    /// Returns the item (container) that is under the mouse.
    /// </summary>
    public static UIElement GetMouseOverItem(this ItemsControl itemsControl) {
      UIElement item = null;
      for (int i = 0; i < itemsControl.Items.Count; i++) {
        UIElement el = itemsControl.ItemContainerGenerator.ContainerFromIndex(i) as UIElement;
        if (el != null && el.IsMouseOver) {
          item = el;
          break;
        }
      }
      return item;
    }

  }
}
