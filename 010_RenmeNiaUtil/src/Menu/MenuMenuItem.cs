/*
 * Groups child items under a label into a submenu; a menu given no children counts as a leaf and
 * reports itself disabled.
 */
namespace RenmeNia.Util.Menu
{
  using System.Collections.Generic;
  using System.Linq;

  public class MenuMenuItem : IMenuItem
  {
    private readonly IList<IMenuItem> children;
    private readonly string label;
    private readonly object tag;

    internal MenuMenuItem(string label, object tag, IEnumerable<IMenuItem> children)
    {
      this.label = label;
      this.tag = tag;
      // Copies the children into a new list, so later changes to the caller's sequence don't
      // change this menu; a null sequence throws.
      this.children = new List<IMenuItem>(children).AsReadOnly();
    }

    public IList<IMenuItem> Children => this.children;

    public bool Isleaf => !this.children.Any();

    public string Label { get => this.label; }

    public bool IsEnabled => !this.Isleaf;

    public object Tag => this.tag;
  }
}
