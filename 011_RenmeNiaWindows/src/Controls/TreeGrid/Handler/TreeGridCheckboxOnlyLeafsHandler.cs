using RenmeNia.Windows.Controls.TreeGrid.Events;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
  /// <summary>
  /// Implements TreeGridCheckboxOnlyLeafsHandler.
  /// </summary>
  public class TreeGridCheckboxOnlyLeafsHandler : ITreeGridCheckHandler
	{
	  #region fields

	  /// <summary>
	  /// Nesting depth of Start/StopCheckChanging calls; the batch ends and IsCheckedChanged fires
	  /// only when it returns to zero.
	  /// </summary>
	  private int CheckingArgsCounter;

	  /// <summary>
	  /// Collects old values of every node changed during the current batch; null outside a batch.
	  /// </summary>
	  private TreeGridIsCheckedChangedArgs _CheckingArgs;

	  private ITreeGridInternal _Treegrid;

	  private ITreeGridNodeKeyHandler _SameForCheckingHandler;

    #endregion fields

    #region constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="TreeGridCheckboxOnlyLeafsHandler"/> 
    /// class.
    /// </summary>
    /// <param name="treegrid">Interface of the control that includes the handler.</param>
    public TreeGridCheckboxOnlyLeafsHandler(ITreeGridInternal treegrid)
    {
      this._Treegrid = treegrid;
			// A key handler is always present, so the GetKey calls below never see a null handler.
			this._SameForCheckingHandler = new TreeGridDefaultNodeKeyHandler();
		}

    #endregion constructor

    #region properties

    /// <summary>
    /// Gets the information about the tree grid with check handler within 
    /// the tree.
    /// </summary>
    protected ITreeGridInternal Treegrid
    {
      get { return _Treegrid; }
    }

    /// <summary>
    /// Gets the root node of the tree.
    /// </summary>
    protected ITreeGridRootNode Root
    {
      get { return Treegrid.Root; }
    }

    /// <summary>
    /// Gets the information about the root node of the tree.
    /// </summary>
    protected ITreeGridRootNodeInternal InternalRoot
    {
      get { return Treegrid.Root.InternalITreeGridRootNode; }
    }

    /// <summary>
    /// Gets the information about the tree grid check handler.
    /// </summary>
    private ITreeGridCheckHandler AsITreeGridCheckHandler
    {
      get { return this; }
    }

    /// <summary>
    /// Gets or sets setting that specifies checkbox visibility.
    /// </summary>
    public bool SupportsVisibility { get; set; }

    #endregion properties

    #region public methods

    /// <summary>
    /// Provides interface of the default node handler for the tree check handler.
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
      return GetTreeCellCheckableControl(currentControl, node);
    }

    /// <summary>
    /// Creates checkbox control within the tree node's rendering.
    /// </summary>
    /// <param name="currentControl">Information about current checkbox.</param>
    /// <param name="node">Tree node.</param>
    /// <returns>Control implementing an area within the node, </returns>
    protected virtual UIElement GetTreeCellCheckableControl(UIElement currentControl, ITreeGridNode node)
    {
      // A control passed back in is reused as is; bindings and handlers are attached only to a
      // newly created box.
      var checkBox = currentControl as ToggleButton;

			if (checkBox == null)
			{
        checkBox = CreateCheckbox(node);
				// binding for check
				var bindingChecked = new Binding("CheckData.IsChecked");
				BindingOperations.SetBinding(checkBox, ToggleButton.IsCheckedProperty, bindingChecked);

				// binding for visibility
				if (SupportsVisibility)
				{
					var bindingVisibility = new Binding("CheckData.CheckBoxVisibility");
					BindingOperations.SetBinding(checkBox, UIElement.VisibilityProperty, bindingVisibility);
				}

				// event handlers
				checkBox.Checked += TreeCheckBoxChanged;
				// Both events go to the same handler, which reads the new state from the box
				// itself.
				checkBox.Unchecked += TreeCheckBoxChanged;

				checkBox.VerticalAlignment = VerticalAlignment.Center;
			}

			return checkBox;
    }

    /// <summary>
    /// Creates check box control within the tree node's rendering.
    /// </summary>
    /// <param name="node">Tree node.</param>
    /// <returns>Control implementing an area within the node, </returns>
    protected virtual ToggleButton CreateCheckbox(ITreeGridNode node)
    {
      return new CheckBox();
    }

    /// <summary>
    /// Controls check box changing.
    /// </summary>
    /// <param name="sender">Place where the check box was clicked.</param>
    /// <param name="e">Information about the event/data.</param>
    protected void TreeCheckBoxChanged(object sender, RoutedEventArgs e)
    {
      // Assumes CreateCheckbox returned a CheckBox; another ToggleButton type makes the argument
      // null here.
      CheckBoxChanged(sender as CheckBox);
    }

    /// <summary>
    /// Sets the value of check box enabled states for all the nodes in the tree.
    /// </summary>
    /// <param name="isEnalbed">Specifies the value of the IsCheckable property
    /// of the node data.</param>
    public void SetIsEnabledForAll(bool isEnalbed)
    {
      SetIsEnabledAll(_Treegrid.Root, isEnalbed);
    }

    /// <summary>
    /// Sets is enabled property value for the node and all of its descendants.
    /// </summary>
    /// <param name="node">Tree node.</param>
    /// <param name="isEnalbed">Specifies the value of IsEnabled property
    /// of the node data.</param>
    private void SetIsEnabledAll(ITreeGridNode node, bool isEnalbed)
    {
      if (node != null)
      {
        var nodeData = node.CheckData;
        if (nodeData != null)
        {
          nodeData.IsEnabled = isEnalbed;
        }

        foreach (var child in node.AllChildren)
        {
          SetIsEnabledAll(child, isEnalbed);
        }
      }
    }

    /// <summary>
    /// Sets the value of check box checked states for all the nodes in the tree.
    /// </summary>
    /// <param name="isChecked">Specifies the value of the IsChecked property
    /// of the node data.</param>
    public void SetIsCheckedForAll(bool? isChecked)
    {
      SetIsCheckedAll(_Treegrid.Root, isChecked);
    }

    /// <summary>
    /// Sets is checked property value for the node and all of its descendants.
    /// </summary>
    /// <param name="node">Tree node.</param>
    /// <param name="isChecked">Specifies the value of the IsChecked property
    /// of the node data.</param>
    private void SetIsCheckedAll(ITreeGridNode node, bool? isChecked)
    {
      if (node != null)
      {
        var nodeData = node.CheckData;
        if (nodeData != null)
        {
          nodeData.IsChecked = isChecked;
        }

        foreach (var child in node.AllChildren)
        {
          SetIsCheckedAll(child, isChecked);
        }
      }
    }

    /// <summary>
    /// Controls the check box changes.
    /// </summary>
    /// <param name="checkbox">Information about the check box to be changed.</param>
    private void CheckBoxChanged(CheckBox checkbox)
    {
      var node = checkbox.DataContext as ITreeGridNode;

      if (node != null)
      {
        // Only the outermost click applies the change; a Checked event raised by the propagation
        // itself gets false here and does nothing.
        var startedHere = StartCheckChanging();
        
        try
        {
          if (startedHere)
          {
            var isChecked = checkbox.IsChecked;
            SetIsChecked(node, isChecked);

            // Clicking a box inside the selection applies the same state to every selected row.
            if (Treegrid.SelectedItems.Contains(node))
            {
              foreach (var selected in Treegrid.SelectedItems.Cast<ITreeGridNode>())
              {
                SetIsChecked(selected, isChecked);
              }
            }
          }
        }
        finally
        {
          StopCheckChanging();
        }
      }
    }

    void ITreeGridCheckHandler.HandleIsCheckedChanged(ITreeGridNode node, bool? oldValue)
    {
      HandleIsCheckedChanged(node, oldValue);
    }

    /// <summary>
    /// Recalculates checks state after a check box state is changed.
    /// </summary>
    /// <param name="node">Tree node for which the state has been changed.</param>
    /// <param name="oldValue">The previous check state of the node.</param>
    private void HandleIsCheckedChanged(ITreeGridNode node, bool? oldValue)
    {
      // Every change opens a nested level so that parent and branch updates made below fall into
      // one batch.
      StartCheckChanging();
      try
      {
        // Recorded before propagating, so the batch holds the value the node had before this first
        // change.
        AddChangingDataIsChecked(oldValue, node);
        DoIsCheckedChanged(node, oldValue);
        // Only the outermost change triggers group syncing; nested changes raised while
        // propagating skip it.
        if (CheckingArgsCounter == 1)
          SynchronizeNodes();
      }
      finally
      {
        StopCheckChanging();
      }
    }

    /// <summary>
    /// Checks all nodes after a change, taking into account chekkings.
    /// </summary>
    private void SynchronizeNodes()
    {
      // save the original data
      Dictionary<ITreeGridNodeInternal, bool?> savedOriginalSyncData = new Dictionary<ITreeGridNodeInternal, bool?>();
      // The current list of data to be checked
      Dictionary<ITreeGridNodeInternal, bool?> currentIsCheckedData = new Dictionary<ITreeGridNodeInternal, bool?>();

      // Fill the current data
      var args = _CheckingArgs;
      // Snapshot of the batch at entry; later passes handle only nodes whose recorded value is new
      // or has changed since.
      foreach (var node in args.IsCheckedList.Keys)
      {
        var isChecked = args.IsCheckedList[node];
        savedOriginalSyncData[(ITreeGridNodeInternal)node] = isChecked;
        currentIsCheckedData[(ITreeGridNodeInternal)node] = isChecked;
      }

      // Repeat checking while there is data that needs to be done 
      while (currentIsCheckedData.Count > 0)
      {
        // One full tree walk per pass groups every node whose key matches a pending node.
        Dictionary<ITreeGridNode, List<ITreeGridNodeInternal>> sameNodes = GetSameForChecking(currentIsCheckedData.Keys);

        // make the required changes
        foreach (var reference in sameNodes.Keys)
        {
          var group = sameNodes[reference];

          // If the group contains one node, then the group is given by this node and no synchronization is required
          if (group.Count > 1)
            SynchronizeGroup(group, (ITreeGridNodeInternal)reference);
        }

        // save into original 
        var newSyncData = new Dictionary<ITreeGridNodeInternal, bool?>();

        // clear the current data
        currentIsCheckedData.Clear();

        // prepare the current data
        foreach (var node in args.IsCheckedList.Keys)
        {
          var isChecked = args.IsCheckedList[node];
          bool? savedOriginalIsChecked;
          if (!savedOriginalSyncData.TryGetValue((ITreeGridNodeInternal)node, out savedOriginalIsChecked) ||
              !savedOriginalIsChecked.Equals(isChecked))
          {
            // Syncing a group changes more nodes, which adds entries to the batch; those entries
            // drive the next pass until a pass adds nothing new.
            currentIsCheckedData[(ITreeGridNodeInternal)node] = isChecked;
          }
          newSyncData[(ITreeGridNodeInternal)node] = isChecked;
        }
        savedOriginalSyncData = newSyncData;
      }
    }

    /// <summary>
    /// Brings the states of all nodes in the group to the state of the reference node.
    /// </summary>
    /// <param name="group">The group of nodes.</param>
    /// <param name="referenceNode">Reference node.</param>
    private void SynchronizeGroup(List<ITreeGridNodeInternal> group, ITreeGridNodeInternal referenceNode)
    {
      // Only leaf states are copied between same-key nodes; parents follow their children instead.
      if (referenceNode.IsLeaf)
      {
        var isChecked = IsChecked(referenceNode);
        // An undetermined leaf state is not copied to the group.
        if (isChecked.HasValue)
        {
          foreach (var node in group)
            if (node.IsLeaf)
              SetIsChecked(node, isChecked);
        }
      }
    }

    /// <summary>
    /// Updates the states of the branch and of the parent node after
    /// the state of a node is changed.
    /// </summary>
    /// <param name="node">Tree node for which the state has been changed.</param>
    /// <param name="oldValue">The previous check state of the node.</param>
    private void DoIsCheckedChanged(ITreeGridNode node, bool? oldValue)
    {
      if (!node.IsLeaf)
      {
        // A determined branch state is pushed down to all children and then up to the parent.
        var check = IsChecked(node);

        // everything in branch is null
        if (check != null)
        {
          CheckBranch(node as ITreeGridNodeInternal, IsChecked(node).Value);
          SetParentChildrenChecked(node);
        }
        else if (node.Parent != null)
        {
          // An undetermined branch makes its parent undetermined as well.
          CheckData(node.Parent).IsChecked = null;
        }
      }
      else
      {
        var check = IsChecked(node);
        if (check != null)
        {
          SetParentChildrenChecked(node);
        }
        else
        {
          // A leaf cannot stay undetermined; a cycle of the three-state box to null is turned into
          // checked.
          SetIsChecked(node, true);
        }
      }
    }

    /// <summary>
    /// Recalculates the check state of the parent node from the states of its children.
    /// </summary>
    /// <param name="node">Tree node whose parent is updated.</param>
    private void SetParentChildrenChecked(ITreeGridNode node)
    {
      var parent = node.Parent;
      if (parent != null)
      {
        // setup result state
        bool checkedPresent = false;
        bool unCheckedPresent = false;
        bool nullStatePresent = false;

        foreach (var child in parent.AllChildren)
        {
          if (child.IsLeaf)
          {
            // consider leaf
            if (IsChecked(child) ?? false) checkedPresent = true;
            else unCheckedPresent = true;
          }
          else
          {
            if (IsChecked(child) == null)
            {
              nullStatePresent = true;
              // One undetermined child branch makes the parent undetermined without looking at the
              // rest.
              break;
            }
            else if (IsChecked(child).Value) checkedPresent = true;
            else unCheckedPresent = true;
          }
          // Mixed checked and unchecked children also give an undetermined parent.
          if (checkedPresent && unCheckedPresent)
          {
            nullStatePresent = true;
            break;
          }
        }

        if (!nullStatePresent)
        {
          // All children checked gives true, all unchecked gives false; with no children the
          // parent becomes true.
          CheckData(parent).IsChecked = !unCheckedPresent;
          return;
        }

        CheckData(parent).IsChecked = null;
      }
    }

    void ITreeGridCheckHandler.SetCheckData(ITreeGridNode node)
    {
      SetCheckData(node);
    }

    /// <summary>
    /// Sets the check data for a tree node.
    /// </summary>
    /// <param name="node">Tree node.</param>
    protected virtual void SetCheckData(ITreeGridNode node)
    {
			node.CheckData = new TreeGridCheckHandlerData(node);
		}

    void ITreeGridCheckHandler.DataChanged(ITreeGridNode node)
    {
      DataChanged(node);
    }

    /// <summary>
    /// This is virtual method that must be overriden in order to handle
    /// node data change events.
    /// </summary>
    /// <param name="node">The node whose data are changed.</param>
    protected virtual void DataChanged(ITreeGridNode node)
    {
    }

    HashSet<ITreeGridNodeInternal> ITreeGridCheckHandler.GetSameForChecking(ITreeGridNodeInternal node)
    {
      var result = new HashSet<ITreeGridNodeInternal>();

      CollectSameForChecking(InternalRoot, node, result);

      return result;
    }

    /// <summary>
    /// Gets a dictionary consisted of (node, group) pairs,
    /// where nodes from the group are equal for checking to the corresponding node.
    /// </summary>
    /// <param name="nodes">The nodes we look groups for.</param>
    /// <returns>A dictionary consisted of (node, group) pairs.</returns>
    protected Dictionary<ITreeGridNode, List<ITreeGridNodeInternal>> GetSameForChecking(IEnumerable<ITreeGridNodeInternal> nodes)
    {
      Dictionary<ITreeGridNode, List<ITreeGridNodeInternal>> result = new Dictionary<ITreeGridNode, List<ITreeGridNodeInternal>>();

      // visit all the tree
      CollectSameForChecking(InternalRoot, nodes, result);

      return result;
    }

    /// <summary>
    /// Fills a HashSet with nodes equal for checking.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="referenceNode">A node whose key is used for comparison.</param>
    /// <param name="result">The HashSet to fill.</param>
    private void CollectSameForChecking(ITreeGridNodeInternal node, ITreeGridNodeInternal referenceNode, HashSet<ITreeGridNodeInternal> result)
    {
      // Compares the keys with Equals, so GetKey must not return null for any node in the tree.
      if (AsITreeGridCheckHandler.SameForCheckingHandler.GetKey(node).Equals(AsITreeGridCheckHandler.SameForCheckingHandler.GetKey(referenceNode)))
        result.Add(node);

      foreach (ITreeGridNodeInternal child in node.AllChildren)
        CollectSameForChecking(child, referenceNode, result);
    }

    /// <summary>
    /// Fills a dictionary consisted of (node, group) pairs,
    /// where nodes from the group are equal for checking to the corresponding node.
    /// Processes the given node.
    /// </summary>
    /// <param name="node">The current node.</param>
    /// <param name="nodes">The nodes we look groups for.</param>
    /// <param name="result">The HashSet to fill.</param>
    private void CollectSameForChecking(ITreeGridNodeInternal node, IEnumerable<ITreeGridNodeInternal> nodes, Dictionary<ITreeGridNode, List<ITreeGridNodeInternal>> result)
    {
      // Check whether the node complies with some of the nodes for a check
      foreach (var referenceNode in nodes)
      {
        // A node joins the group of the first pending node with an equal key; a node also joins
        // its own group.
        if (AsITreeGridCheckHandler.SameForCheckingHandler.GetKey(node).Equals(AsITreeGridCheckHandler.SameForCheckingHandler.GetKey(referenceNode)))
        {
          List<ITreeGridNodeInternal> item;
          if (!result.TryGetValue(referenceNode, out item))
          {
            item = new List<ITreeGridNodeInternal>();
            result[referenceNode] = item;
          }

          item.Add(node);
          // Stops at the first match so a node is added to only one group.
          break;
        }
      }

      // Recursively process all descendants
      foreach (ITreeGridNodeInternal child in node.AllChildren)
        CollectSameForChecking(child, nodes, result);
    }

    /// <summary>
    /// Fills a hash set with all nodes that are checked being currently.
    /// </summary>
    /// <returns>The hash set with all nodes that are checked being currently.</returns>
    HashSet<ITreeGridNode> ITreeGridCheckHandler.GetAllChecked()
    {
      var result = new HashSet<ITreeGridNode>();
      FillChecked(Root, result, true);
      return result;
    }

    /// <summary>
    /// Fills a hash set with all nodes that are equal to the "condition".
    /// </summary>
    /// <param name="node">The node whose childs are processed.</param>
    /// <param name="result">The hash set with resulting nodes.</param>
    /// <param name="condition">The condition.</param>
    protected virtual void FillChecked(ITreeGridNode node, HashSet<ITreeGridNode> result, bool? condition)
    {
      // Nullable Equals matches null to null, so a null condition would collect undetermined
      // nodes.
      if (IsChecked(node).Equals(condition))
        result.Add(node);

      foreach (var child in node.AllChildren)
        FillChecked(child, result, condition);
    }

    void ITreeGridCheckHandler.CheckBranch(ITreeGridNodeInternal branchRoot, bool isChecked)
    {
      CheckBranch(branchRoot, isChecked);
    }

    /// <summary>
    /// Checks branch with all its children if required.
    /// </summary>
    /// <param name="branchRoot">Root node of the branch.</param>
    /// <param name="isChecked">The check state to be set for the branch.</param>
    private void CheckBranch(ITreeGridNodeInternal branchRoot, bool isChecked)
    {
      // Children are loaded only when checking; unchecking touches the children already present.
      if (isChecked) branchRoot.EnshureChildren();
			// Keeps the whole branch update inside one batch and one IsCheckedChanged event.
			StartCheckChanging();
      try
      {
        foreach (ITreeGridNodeInternal child in branchRoot.AllChildren)
        {
          // Setting only on a real change avoids a HandleIsCheckedChanged call for nodes already
          // in the target state.
          if(IsChecked(child) != isChecked) SetIsChecked(child, isChecked);
          CheckBranch(child, isChecked);
        }
      }
      finally { StopCheckChanging(); }      
    }

    void ITreeGridCheckHandler.SetIsChecked(ITreeGridNode node, bool? value)
    {
      SetIsChecked(node, value);
    }

    /// <summary>
    /// Sets check box's state of a tree node.
    /// </summary>
    /// <param name="node">Tree node.</param>
    /// <param name="value">The check state to be set.</param>
    protected virtual void SetIsChecked(ITreeGridNode node, bool? value)
    {
      CheckData(node).IsChecked = value;
    }

    bool ITreeGridCheckHandler.CheckOnly(ITreeGridNodeInternal node)
    {
      return CheckOnly(InternalRoot, node);
    }

    /// <summary>
    /// When changing state of the node or the whole branch all other nodes in the tree
    /// become unchecked.
    /// </summary>
    /// <param name="node">The changed node with its children.</param>
    /// <param name="toCheck">The node which checking was changed.</param>
    /// <returns>True if the branch consists of the changed node or its descendant;
    /// otherwise false.</returns>
    private bool CheckOnly(ITreeGridNodeInternal node, ITreeGridNodeInternal toCheck)
    {
      // Children are processed before the node itself, so the node's own state is read after it
      // was set.
      var childrenBranch = CheckOnlyChildren(node, toCheck);
      CheckOnlyNode(node, toCheck);
			// True when the node or any descendant ends up checked.
			return childrenBranch ? true : (IsChecked(node) ?? false);
    }

    /// <summary>
    /// Set node's state to unchecked including all its children.
    /// When changing state of the children,unchecking all other children
    /// of other nodes.
    /// </summary>
    /// <param name="node">The node with children to be changed.</param>
    /// <param name="toCheck">The node which check state was changed.</param>
    /// <returns>True if the branch consists of the changed node's 
    /// child and to this child; otherwise false.</returns>
    private bool CheckOnlyChildren(ITreeGridNodeInternal node, ITreeGridNodeInternal toCheck)
    {
      var checkedNodeInBranch = false;
      foreach (ITreeGridNodeInternal child in node.AllChildren)
      {
        CheckOnlyNode(child, toCheck);
        // Accumulated over all children, so a checked node in any child's branch is reported.
        checkedNodeInBranch = CheckOnlyChildren(child, toCheck) || (IsChecked(child) ?? false) || checkedNodeInBranch;
      }
      return checkedNodeInBranch;
    }

    /// <summary>
    /// Unchecked the node by all nodes except the specified one.
    /// </summary>
    /// <param name="node">The node to be unchecked.</param>
    /// <param name="toCheck">The node which checking was changed.</param>
    private void CheckOnlyNode(ITreeGridNodeInternal node, ITreeGridNodeInternal toCheck)
    {
      var sameForChecking = SameForChecking(node,toCheck);
      // A node ends checked exactly when its key equals the key of toCheck.
      if (IsChecked(node) != sameForChecking)
      {
        SetIsChecked(node, sameForChecking);
      }
    }

    void ITreeGridCheckHandler.StartCheckChanging()
    {
      StartCheckChanging();
    }

    /// <summary>
    /// Creates the instance of TreeGridIsCheckedChangedArgs,
    /// to check time of starting and ending checking.
    /// </summary>
    /// <returns>True if CheckingArgs is null;othrwise false.</returns>
    private bool StartCheckChanging()
    {
      if (_CheckingArgs == null)
      {
        // The first call opens a new batch and reports true to its caller.
        _CheckingArgs = new TreeGridIsCheckedChangedArgs();
        CheckingArgsCounter = 1;
        return true;
      }

      CheckingArgsCounter++;
      return false;
    }

    void ITreeGridCheckHandler.StopCheckChanging()
    {
      StopCheckChanging();
    }

    /// <summary>
    /// Finishes checking or decrease the elimination of the recursion in 
    /// checking change method.
    /// </summary>
    private void StopCheckChanging()
    {
      // An extra Stop call without a matching Start is ignored instead of going negative.
      if (CheckingArgsCounter > 0)
      {
        CheckingArgsCounter--;

        if (CheckingArgsCounter == 0)
        {
          var args = _CheckingArgs;
          _CheckingArgs = null;

          // The event is raised only for a batch that left at least one net change.
          if(IsCheckedChanged != null && args.IsCheckedList.Count > 0)
            IsCheckedChanged(this, args);
        }
      }
    }

    /// <summary>
    /// Occurs when the check states of nodes have been changed.
    /// </summary>
    public event TreeGridIsCheckedChangedHandler IsCheckedChanged;

    /// <summary>
    /// Dummy function
    /// </summary>
    public void Reset()
    {
    }

    #endregion public methods

    #region protected methods

    /// <summary>
    /// Returns true if two nodes can be treated as the same in context
    /// of the check data.
    /// </summary>
    /// <param name="testNode"></param>
    /// <param name="referenceNode"></param>
    /// <returns></returns>
    protected virtual bool SameForChecking(ITreeGridNodeInternal testNode, ITreeGridNodeInternal referenceNode)
    {
      return SameForCheckingHandler.GetKey(testNode).Equals(SameForCheckingHandler.GetKey(referenceNode));
    }

    /// <summary>
    /// Gets the state of the check box of a tree node.
    /// </summary>
    /// <param name="node">Tree node.</param>
    /// <returns>True if node's check box state is checked, false if it is unchecked
    /// and null if it is undefined.</returns>
    protected bool? IsChecked(ITreeGridNode node)
    {
      return CheckData(node).IsChecked;
    }

    /// <summary>
    /// Provides the information about a tree check data.
    /// </summary>
    /// <param name="node">Tree node.</param>
    /// <returns></returns>
    protected ITreeGridCheckHandlerData CheckData(ITreeGridNode node)
    {
      return node.CheckData;
    }

    /// <summary>
    /// Specifies the data of a tree node to be added before the check data will be changed.
    /// </summary>
    /// <param name="oldValue"></param>
    /// <param name="node"></param>
    protected void AddChangingDataIsChecked(bool? oldValue, ITreeGridNode node)
    {
      AddChangingData(_CheckingArgs.IsCheckedList, node, oldValue, IsChecked(node));
    }

    /// <summary>
    /// Specifies the data of a tree node to be added before the check data will be changed.
    /// </summary>
    /// <param name="list"></param>
    /// <param name="node"></param>
    /// <param name="oldValue"></param>
    /// <param name="newValue"></param>
    protected static void AddChangingData(Dictionary<ITreeGridNode, bool?> list, ITreeGridNode node, bool? oldValue, bool? newValue)
    {
      bool? listData;
      if (list.TryGetValue(node, out listData))
      {
        // Returning to the value recorded first removes the node, so a change and its undo leave
        // no entry.
        if (newValue == listData)
          list.Remove(node);
      }
      else
      {
        // Only the first old value of a node in a batch is kept; later changes leave it as is.
        list[node] = oldValue;
      }
    }
    #endregion protected methods
  }
}
