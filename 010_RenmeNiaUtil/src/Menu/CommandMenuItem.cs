/*
 * Wraps any ICommand as a childless menu leaf with an optional tag and a label that can fall back
 * to the command's own title.
 */
namespace RenmeNia.Util.Menu
{
  using System.Collections.Generic;
  using System.Windows.Input;

  public class CommandMenuItem : IMenuItem
  {
    private readonly ICommand command;
    private readonly object tag;
    private readonly IList<IMenuItem> children;
    private readonly string label;

    internal CommandMenuItem(ICommand command, object tag = null, string label = "")
    {
      this.children = new List<IMenuItem>().AsReadOnly();
      this.command = command;
      this.tag = tag;
      // A null or empty label is replaced by LabelTitle only when the command is an ExtCommand;
      // otherwise the given label is kept, so "" with a plain ICommand stays "".
      this.label = string.IsNullOrEmpty(label) ? (this.command as RenmeNia.Util.Public.ExtCommand) is RenmeNia.Util.Public.ExtCommand extCommand ? extCommand.LabelTitle : label : label;
    }

    public IList<IMenuItem> Children { get => this.children; }

    public bool Isleaf => true;

    public object Tag => this.tag;

    public ICommand Command { get => this.command; }

    public string Label { get => this.label; }
  }
}
