using System.Collections.Generic;
using RenmeNia.API.icw2meta;

namespace RenmeNia.Controls.CustomTreeView
{
  /// <summary>
  /// A node shown by the CustomTreeView; the tree asks it for its children.
  /// </summary>
  public interface ICustomNode
  {
    IList<ICustomNode> Children { get; }

    /// <summary>
    /// The model element behind the node, or null.
    /// </summary>
    ADClientAble AsADClientAble { get; }
  }

  /// <summary>
  /// A node whose children are only made when it is expanded; IsLeaf tells beforehand whether it has any.
  /// </summary>
  public interface ILazyLoadableNode : ICustomNode
  {
    bool IsLeaf { get; }
  }

  public class CustomNodeEventArgs : System.EventArgs
  {
    public ICustomNode Node { get; set; }
  }

  public delegate void CustomNodeEventHandler(object sender, CustomNodeEventArgs args);
}
