using System.Windows;
using System.Collections.Generic;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
  /// <summary>
  /// Implements the empty check handler.
  /// </summary>
  public class TreeGridCheckNullHandler : ITreeGridCheckHandler
  {
    /// <summary>
    /// Kept only so the key handler property behaves as in the working handler; nothing here reads
    /// it.
    /// </summary>
    private ITreeGridNodeKeyHandler _SameForCheckingHandler;

    /// <summary>
    /// Don't do anything in the class.
    /// </summary>
    /// <param name="isChecked"></param>
    public void SetIsCheckedForAll(bool? isChecked)
    {
    }

    #region constructor

    /// <summary>
    /// A constructor.
    /// </summary>
    public TreeGridCheckNullHandler()
    {
			_SameForCheckingHandler = new TreeGridDefaultNodeKeyHandler();
		}

    #endregion constructor

    #region public methods
    /// <summary>
    /// Provides interface of the default node handler for 
    /// the tree check handler.
    /// </summary>
    ITreeGridNodeKeyHandler ITreeGridCheckHandler.SameForCheckingHandler
    {
      get { return SameForCheckingHandler; }
      set { SameForCheckingHandler = value; }
    }

    /// <summary>
    /// Provides default node handler for the tree check handler.
    /// </summary>
    public ITreeGridNodeKeyHandler SameForCheckingHandler
    {
      get { return _SameForCheckingHandler; }
      set
      {
        // Null is replaced with the default key handler, so the getter never returns null.
        if (value == null)
        {
          _SameForCheckingHandler = new TreeGridDefaultNodeKeyHandler();
          return;
        }
        _SameForCheckingHandler = value;
      }
    }

    UIElement ITreeGridCheckHandler.GetTreeCellCheckableControl(UIElement currentControl, ITreeGridNode node)
    {
      // A null control means the tree row shows no check box.
      return null;
    }

    /// <summary>
    /// Check changes are ignored, so no batching, propagation or IsCheckedChanged event happens
    /// with this handler.
    /// </summary>
    void ITreeGridCheckHandler.HandleIsCheckedChanged(ITreeGridNode node, bool? oldValue)
    {
    }

    /// <summary>
    /// No check data is created, so node CheckData stays unset with this handler.
    /// </summary>
    void ITreeGridCheckHandler.SetCheckData(ITreeGridNode node)
    {
    }

    void ITreeGridCheckHandler.DataChanged(ITreeGridNode node)
    {
    }

    HashSet<ITreeGridNodeInternal> ITreeGridCheckHandler.GetSameForChecking(ITreeGridNodeInternal node)
    {
      return new HashSet<ITreeGridNodeInternal>();
    }

    HashSet<ITreeGridNode> ITreeGridCheckHandler.GetAllChecked()
    {
      return new HashSet<ITreeGridNode>();
    }

    void ITreeGridCheckHandler.CheckBranch(ITreeGridNodeInternal branchRoot, bool isChecked)
    {
    }

    void ITreeGridCheckHandler.SetIsChecked(ITreeGridNode node, bool? value)
    {
    }

    /// <summary>
    /// Always reports that no node in the tree ended up checked.
    /// </summary>
    bool ITreeGridCheckHandler.CheckOnly(ITreeGridNodeInternal node)
    {
      return false;
    }

    void ITreeGridCheckHandler.StartCheckChanging()
    {
    }

    void ITreeGridCheckHandler.StopCheckChanging()
    {
    }

		/// <summary>
		/// Dummy method.
		/// </summary>
		/// <param name="isEnalbed"></param>
		public void SetIsEnabledForAll(bool isEnalbed)
		{
		}

    /// <summary>
    /// Dumm function.
    /// </summary>
    public void Reset()
    {
    }
    #endregion public methods
  }
}
