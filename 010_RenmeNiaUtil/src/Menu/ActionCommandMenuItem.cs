/*
 * Wraps an ActionCommand and an optional tag as a menu leaf with no children; the constructor is
 * internal, so other assemblies create it through the Menus factory.
 */
namespace RenmeNia.Util.Menu
{
  using System.Collections.Generic;
  using RenmeNia.Util.MVVM;

  public class ActionCommandMenuItem : IMenuItem
  {
    private readonly ActionCommand command;
    private readonly object tag;
    private readonly IList<IMenuItem> children;

    internal ActionCommandMenuItem(ActionCommand command, object tag = null)
    {
      // An empty read-only list keeps Children non-null, and adding to it throws.
      this.children = new List<IMenuItem>().AsReadOnly();
      this.command = command;
      this.tag = tag;
    }

    public IList<IMenuItem> Children { get => this.children; }

    public bool Isleaf => true;

    public object Tag => this.tag;

    public ActionCommand Command { get => this.command; }
  }
}
