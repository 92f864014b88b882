using RenmeNia.Util;
using RenmeNia.Windows.Utilities.MultiSelectorDragAndDrop;
using System.Collections.Generic;
using System.Windows.Controls;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
  /// <summary>
  /// Tree grid default edit handler.
  /// </summary>
  public class TreeGridDefaultEditHandler : MultiSelectorEditHandlerNull
  {
    private readonly ITreeGrid _tree;

    /// <summary>
    /// A constructor.
    /// </summary>
    /// <param name="tree"></param>
    public TreeGridDefaultEditHandler(ITreeGrid tree) { _tree = tree; }

    /// <summary>
    /// Cancels editing.
    /// </summary>
    protected override void CancelEdit()
    {
      _tree.CancelEdit();
    }

    /// <summary>
    /// Returns flag that specifies whether the tree grid is being editing.
    /// </summary>
    /// <returns></returns>
    protected override bool GetIsEditing()
    {
      return _tree.IsEditing;
    }

    /// <summary>
    /// Provides method of starting editing on the tree grid.
    /// </summary>
    /// <param name="clickedObject"></param>
    /// <returns></returns>
    protected override bool StartEdit(object clickedObject)
    {
      // Edits begin only from a click inside a selected row whose data is a tree node.
      var row = ElementNavigator.TryFindVisualParent(new HashSet<System.Type>() { typeof(DataGridRow) }, null, clickedObject, true) as DataGridRow;
      if (row != null && row.IsSelected && row.DataContext is ITreeGridNode)
      {
        _tree.BeginEdit();
      }

      // Returns false even when editing was started.
      return false;
    }

    /// <summary>
    /// Provides method of stopping editing on the tree grid.
    /// </summary>
    /// <returns></returns>
    protected override bool StopEdit()
    {
      _tree.CommitEdit();
      // Always reports editing stopped after committing.
      return true;
    }
  }
}
