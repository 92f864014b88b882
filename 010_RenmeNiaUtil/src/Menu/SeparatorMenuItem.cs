/*
 * A menu leaf for a divider, carrying no command or label, only an optional tag.
 */
namespace RenmeNia.Util.Menu
{
  using System.Collections.Generic;

  public class SeparatorMenuItem : IMenuItem
  {
    private readonly IList<IMenuItem> children;
    private readonly object tag;

    internal SeparatorMenuItem(object tag = null)
    {
      // An empty read-only list keeps Children non-null like the other leaves.
      this.children = new List<IMenuItem>().AsReadOnly();
      this.tag = tag;
    }

    public IList<IMenuItem> Children { get => this.children; }

    public bool Isleaf => true;

    public object Tag => this.tag;
  }
}
