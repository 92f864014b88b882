/*
 * Counts every item of a TreeView at all depths by adding each level's count and recursing into
 * items that have children; two roots, one holding three leaves, give 5.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using RenmeNia.Core.Logging;

namespace RenmeNia.Util
{
  public static class TreeViewHelper
  {
    public static int CountNodesInTreeView (TreeView tree)
    {
      int CountNextLevel (ItemCollection items)
      {
        int count = items.Count;
        foreach (TreeViewItem tvi in items)
        {
          if (tvi.HasItems)
            count += CountNextLevel(tvi.Items);
        }
        return count;
      }

      return tree.HasItems ? (0 + CountNextLevel(tree.Items)) : 0;
    }
  }
}
