/*
 * Static factory for menu items, whose constructors are internal; callers build a tree by nesting
 * Menu calls around Command and Separator leaves and optional tags.
 */
namespace RenmeNia.Util.Menu
{
  using System.Collections.Generic;
  using System.Windows.Input;

  using RenmeNia.Util.MVVM;

  public class Menus
  {
    public static ActionCommandMenuItem Command(ActionCommand command, object tag = null)
    {
      return new ActionCommandMenuItem(command, tag);
    }

    /// <summary>
    /// A command whose static type is ActionCommand binds to the overload above and gets no label;
    /// other ICommand values come here.
    /// </summary>
    public static CommandMenuItem Command(ICommand command, object tag = null, string label = "")
    {
      return new CommandMenuItem(command, tag, label);
    }

    public static SeparatorMenuItem Separator(object tag = null)
    {
      return new SeparatorMenuItem(tag);
    }

    public static MenuMenuItem Menu(string label, object tag, IEnumerable<IMenuItem> children)
    {
      return new MenuMenuItem(label, tag, children);
    }

    public static MenuMenuItem Menu(string label, IEnumerable<IMenuItem> children)
    {
      return new MenuMenuItem(label, null, children);
    }

    /// <summary>
    /// The params overloads take children inline, e.g. Menu("File", tag, open, Separator(), exit);
    /// MenuMenuItem copies the array.
    /// </summary>
    public static MenuMenuItem Menu(string label, object tag, params IMenuItem[] children)
    {
      return new MenuMenuItem(label, tag, children);
    }

    /// <summary>
    /// Without a tag argument, the menu's Tag is null.
    /// </summary>
    public static MenuMenuItem Menu(string label, params IMenuItem[] children)
    {
      return new MenuMenuItem(label, null, children);
    }
  }
}
