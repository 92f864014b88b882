#pragma warning disable 1591

namespace RenmeNia.Controls.CustomTreeView
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Windows.Controls;
  using RenmeNia.Controls.ExtTreeView;
  using RenmeNia.Util.Collections;
  using System.Diagnostics;
  using System.Windows;
  using System.Windows.Input;
  using System.Windows.Data;
  using System.CodeDom.Compiler;
  using RenmeNia.API.icw2meta;

public class CustomTreeView : ContentControl, ITreeModel
{
  private static RoutedEventArgs lastSelectionChangedArgs;
  public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register("SelectionMode", typeof(SelectionMode), typeof(CustomTreeView));
  public static readonly DependencyProperty NodeTemplateProperty =	DependencyProperty.Register("NodeTemplate", typeof(DataTemplate), typeof(CustomTreeView));
  private ICustomNode _Root;
  private bool IgnoreSelectionChanged;
  private bool _HideRoot = false;
  
  public CustomTreeView()
  {
    EmbeddedTreeView LocalInnerTree = new EmbeddedTreeView();

    Content = LocalInnerTree;
    
    Binding LocalBinding = new Binding("SelectionMode");
    LocalBinding.Source = this;
    
    BindingOperations.SetBinding(
         LocalInnerTree,
         EmbeddedTreeView.SelectionModeProperty,
         LocalBinding
         );

    Tree.Model = this;

    GotKeyboardFocus += new KeyboardFocusChangedEventHandler(CustomTreeView_GotKeyboardFocus);
    Focusable = false;
  }

  private ITreeModel AsTreeModel
  {
    get { return this; }
  }

  public bool AutoScrollOnExpanded { get; set; }

  private List<TreeNode> Expand(List<ICustomNode> path)
  {
    if (path == null) return null;

    List<TreeNode> result = new List<TreeNode>();

    if (path.Count > 0)
    {
      if (HideRoot)
      {
        path = new List<ICustomNode>(path);
        path.RemoveAt(0);
      }

      TreeNode parent = null;
      foreach (ICustomNode item in path)
      {
        parent = FindChildNode(parent, item);
        if (parent == null) return null; // node deleted
        result.Add(parent);
        parent.IsExpanded = true;
      }
    }

    return result;
  }

  private TreeNode FindChildNode(TreeNode parent, ICustomNode node)
  {
    if (parent == null)
    {
      foreach (TreeNode child in Tree.Nodes)
      {
        if (child.Tag.Equals(node)) return child;
      }
    }
    else
    {
      foreach (TreeNode child in parent.Nodes)
      {
        if (child.Tag.Equals(node)) return child;
      }
    }

    return null;
  }

  private List<ICustomNode> FindPath(ICustomNode find)
  {
    List<ICustomNode> result = FindInversePath(Root, find);
    if (result == null) return null;
    if (result.Count > 1)
    {
      List<ICustomNode> temp = new List<ICustomNode>();
      for (int i = result.Count - 1; i >= 0; i--)
      {
        temp.Add(result[i]);
      }
      return temp;
    }
    else
    {
      return result;
    }
  }

  private List<ICustomNode> FindInversePath(ICustomNode node, ICustomNode find)
  {
    if (node != null)
    {
      if (node.Equals(find)) return new List<ICustomNode>();
      foreach (ICustomNode child in node.Children)
      {
        List<ICustomNode> path = FindInversePath(child, find);
        if (path != null)
        {
          path.Add(node);
          return path;
        }
      }
    }

    return null;
  }

  private EmbeddedTreeView getInnerTree()
  {
    return Content as EmbeddedTreeView;
  }

  private TreeList getTree()
  {
    return InnerTree.uxTree;
  }

  #region  Public interface methods

  #region Common methods

  private void oRefresh()
  {
    if (Tree.Model != null)
    {
      lastSelectionChangedArgs = null;
      Tree.Model = new CustomTreeView();
      Tree.Model = this;
      if (lastSelectionChangedArgs != null)
      {
        DoSelectionChanged(lastSelectionChangedArgs);
      }
    }
  }

  protected virtual ICustomNode getRoot()
  {
    return _Root;
  }

  protected virtual void setRoot(ICustomNode value)
  {
    _Root = value;
  }

  private ICustomNode getSelectedItem()
  {
    TreeNode node = Tree.SelectedItem as TreeNode;
    if (node != null)
    {
      return node.Tag as ICustomNode;
    }
    else
    {
      return null;
    }
  }

  public void CollectExpanded(Dictionary<ADClientAble, ICustomNode> wasExpanded)
  {
    InnerTree.CollectExpanded(wasExpanded);
  }

  private void oCollectExpanded(HashSet<ADClientAble> wasExpanded)
  {
    InnerTree.CollectExpanded(wasExpanded);
  }
  
  private void setSelectedItem(ICustomNode value)
  {
    List<ICustomNode> path = FindPath(value);
    if (path != null)
    {
      List<TreeNode> result = Expand(path);
      if (result != null)
      {
        TreeNode node = null;
        if (result.Count == 0)
        {
          node = FindChildNode(null, value);
        }
        else
        {
          node = FindChildNode(result[result.Count - 1], value);
        }
        
        if (Tree.SelectedItems.Count != 1 || Tree.SelectedItem != node)
        {        
          if (node != null)
          {
            IgnoreSelectionChanged = true;
            try
            {
              if (Tree.SelectedItems.Count > 1)
              {
                Tree.SelectedItems.Clear();
              }
            }
              
            finally
            {
              IgnoreSelectionChanged = false;
            }
              
            Tree.SelectedItem = node;
            Tree.ScrollIntoView(node);
          }
        }
      }
    }
  }

  private List<ICustomNode> getSelectedItems()
  {
    List<ICustomNode> result = new List<ICustomNode>();

    foreach (TreeNode node in Tree.SelectedItems)
    {
      result.Add(node.Tag as ICustomNode);
    }

    return result;
  }

  private void setSelectedItems(List<ICustomNode> value)
  {
    if (Tree.SelectionMode == SelectionMode.Single)
    {
      Tree.SelectedItem = null;
    }
    else
    {
      Tree.SelectedItems.Clear();
    }
    foreach (ICustomNode item in value)
    {
        List<ICustomNode> path = FindPath(item);
        if (path != null)
      {
        List<TreeNode> result = Expand(path);
        if (result != null)
        {
          TreeNode node = null;
          if (result.Count == 0)
          {
            node = FindChildNode(null, item);
          }
          else
          {
            node = FindChildNode(result[result.Count - 1], item);
          }
          if (node != null)
          {
            if (Tree.SelectionMode == SelectionMode.Single)
            {
              Tree.SelectedItem = node;
              return;
            }
            else
            {
              Tree.SelectedItems.Add(node);
            }
          }
        }
      }
    }
  }

  private void oExpandAll()
  {
    Tree.ExpandAllNodes();
  }
  #endregion

  List<FrameworkElement> oGetPresentationControls(List<ICustomNode> path, bool expandIfNeeded)
  {
    /* Find the last shown node in the path */
    List<FrameworkElement> result = new List<FrameworkElement>();
    var temp = new List<TreeNode>(Tree.Nodes);
    int lastPos = 0;
    TreeNode currNode = temp[0];
    while (currNode != null && lastPos < path.Count)
    {
      ICustomNode toFind = path[lastPos];
      currNode = null;
      foreach (TreeNode child in temp)
      {
        if (child.Tag == toFind)
        {
          currNode = child;
          int ind = Tree.Rows.IndexOf(child);
          if (ind >= 0)
          {
            if (expandIfNeeded && !child.IsExpanded && lastPos < path.Count - 1)
            {
              child.IsExpanded = true;
            }
            FrameworkElement item = Tree.ItemContainerGenerator.ContainerFromIndex(ind) as FrameworkElement;
            if (item != null)
            {
              result.Add(item);
            }
          }
          temp = new List<TreeNode>(child.Children);
          break;
        } // end of if (child.Tag == toFind)
      } // end of foreach (TreeNode child in temp)

      if (currNode != null)
      {
        lastPos++;
      }

    } // end of while (currNode != null && lastPos < path.Count)

    return result;
  }
  #region Model methods

  private IEnumerable oGetChildren(object parent)
  {
    IEnumerable result;
    if (parent == null)
    {
      if (HideRoot && Root != null)
      {
        result = GetChildren(Root);
      }
      else
      {
        var col = new ObservableCollectionAdv<ICustomNode>();
        if (Root != null)
          col.Add(Root);
        result = col;
      }
    }
    else
    {
      result = (parent as ICustomNode).Children;
    }
    return result;
  }

  private bool oHasChildren(object parent)
  {
    ILazyLoadableNode lazyNode = parent as ILazyLoadableNode;
    if (lazyNode == null)
    {
      return (parent as ICustomNode).Children.Count > 0;
    }
    else
    {
      return !lazyNode.IsLeaf;
    }
  }

  private void oNodeExpanded(object node)
  {
    if (Expanded != null)
    {
      CustomNodeEventArgs args = new CustomNodeEventArgs ();
      args.Node = node as ICustomNode;
      Expanded (this, args);
    }
    if (AutoScrollOnExpanded)	// autoscroll to last subnode
    {
	    ICustomNode customNode = node as ICustomNode;

	    if (customNode.Children.Count > 0)
	    {
		    ScrollIntoView(customNode.Children[customNode.Children.Count - 1]);
        if (customNode.Children.Count > 1) ScrollIntoView(customNode);
	    }
    }
  }

  private void oMouseDoubleClick(object node)
  {
  }

  private void oExpand(ICustomNode node)
  {
    InnerTree.Expand(node);
  }

  private void oCollapse(ICustomNode node)
  {
    InnerTree.Collapse(node);
  }

  private bool oIsExpanded(ICustomNode node)
  {
    return InnerTree.IsExpanded(node);
  }

  private void oScrollIntoView(ICustomNode node)
  {
    InnerTree.ScrollIntoView(node);
  }

  private List<ICustomNode> oGetVisibleItems()
  {
    return InnerTree.GetVisibleItems();
  }

  private bool oScrollToFirst(HashSet<ICustomNode> nodes)
  {
    return InnerTree.ScrollToFirst(nodes);
  }

  private bool oScrollToLast(HashSet<ICustomNode> nodes)
  {
    return InnerTree.ScrollToLast(nodes);
  }

  private void oFocus(ICustomNode node)
  {
    InnerTree.Focus(node);
  }

  private void CustomTreeView_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
  {
    if (Keyboard.FocusedElement == this || Keyboard.FocusedElement == Content) // focus on us - pass it to children
    {
      if (SelectedItems.Count > 0)
      {
        Focus(SelectedItems[0]);
      }
    }
  }

  private void oPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
  {
  }

  private void oDoSelectionChanged(RoutedEventArgs e)
  {
    lastSelectionChangedArgs = e;
    if (SelectionChanged != null)
    {
      SelectionChanged(this, e);
    }
  }

  private void oKeyDown(KeyEventArgs e)
  {
  }

  private void oMouseMove(object sender, MouseEventArgs e)
  {
  }

  private void oMouseLeftButtonUp()
  {
  }
  #endregion
  #endregion
  #region Events
  #region ITreeModel members

  IEnumerable ITreeModel.GetChildren(object parent)
  {
    return GetChildren(parent);
  }

  bool ITreeModel.HasChildren(object parent)
  {
    return HasChildren(parent);
  }

  void ITreeModel.NodeExpanded(object node)
  {
    NodeExpanded(node);
  }

  void ITreeModel.NodeCollapsed(object node)
  {
    if (Collapsed != null)
    {
      CustomNodeEventArgs args = new CustomNodeEventArgs();
      args.Node = node as ICustomNode;
      Collapsed(this, args);
    }
  }
  bool ITreeModel.MouseDoubleClick(object node)
  {
    MouseDoubleClick(node);
    return false;
  }

  void ITreeModel.PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
  {
    PreviewMouseLeftButtonDown(sender, e);
  }

  void ITreeModel.SelectionChanged(RoutedEventArgs e)
  {
    if (!IgnoreSelectionChanged) DoSelectionChanged(e);
  }

  void ITreeModel.KeyDown(KeyEventArgs e)
  {
    KeyDown(e);
  }


  void ITreeModel.MouseMove(object sender, MouseEventArgs e)
  {
    MouseMove(sender, e);
  }

  void ITreeModel.MouseLeave(object sender, MouseEventArgs e)
  {
  }

  void ITreeModel.MouseDown(object sender, MouseEventArgs e)
  {
  }

  void ITreeModel.MouseUp(object sender, MouseEventArgs e)
  {
  }
  void ITreeModel.NodeFirstExpanded(object node)
  {
  }
  void ITreeModel.MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
  {
    MouseLeftButtonUp();
  }
  void ITreeModel.MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
  {
  }
  
  void ITreeModel.ExpanderPreviewLeftButtonUp(object sender, MouseButtonEventArgs e)
  {
  }

  #endregion

  #endregion
  #region Properties
  #region Common properties
  /* Interface part */
  public virtual TreeList Tree
  {
    get
    {
      return getTree();
    }
  }
  public virtual EmbeddedTreeView InnerTree
  {
    get
    {
      return getInnerTree();
    }
  }
  public ICustomNode Root
  {
    get
    {
      return getRoot();
    }
    set
    {
      setRoot(value);
    }
  }
  public virtual ICustomNode SelectedItem
  {
    get
    {
      return getSelectedItem();
    }
    set
    {
      setSelectedItem(value);
    }
  }
  public virtual List<ICustomNode> SelectedItems
  {
    get
    {
      return getSelectedItems();
    }
    set
    {
      setSelectedItems(value);
    }
  }
  public event EventHandler SelectionChanged;

  public virtual bool HideRoot
  {
    get
    {
      return _HideRoot;
    }
    set
    {
      _HideRoot = value;
    }
  }
  public virtual SelectionMode SelectionMode
  {
    get
    {
      return (SelectionMode)GetValue(SelectionModeProperty);
    }
    set
    {
      SetValue(SelectionModeProperty, value);
    }
  }

  #endregion
  #region Events
  public event CustomNodeEventHandler Expanded;
  public event CustomNodeEventHandler Collapsed;
  #endregion
  #region Style

  public virtual DataTemplate NodeTemplate
  {
    get
    {
      return (DataTemplate)GetValue(NodeTemplateProperty);
    }
    set
    {
      SetValue(NodeTemplateProperty, value);
    }
  }
  protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
  {
    base.OnPropertyChanged(e);
    if (e.Property == NodeTemplateProperty)
    {
      InnerTree.NodeTemplate = NodeTemplate;
    }
  }

  #endregion

  #endregion
  #region Partial class methods

  #region Common methods
  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  public virtual List<FrameworkElement> GetPresentationControls(List<ICustomNode> path, bool expandIfNeeded)
  {
    return oGetPresentationControls(path, expandIfNeeded);
  }
  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  public void Refresh()
  {
    oRefresh();
  }
  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  public void ExpandAll()
  {
    oExpandAll();
  }
  #endregion
  #region Methods Encapsulation

  #region Model methods

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  protected virtual IEnumerable GetChildren(object parent)
  {
    return oGetChildren(parent);
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  public void CollectExpanded(HashSet<ADClientAble> wasExpanded)
  {
    oCollectExpanded(wasExpanded);
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  protected virtual bool HasChildren(object parent)
  {
    return oHasChildren(parent);
  }
  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  protected virtual void NodeExpanded(object node)
  {
    oNodeExpanded(node);
  }
  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  protected virtual void MouseDoubleClick(object node)
  {
    oMouseDoubleClick(node);
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  protected virtual void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
  {
    oPreviewMouseLeftButtonDown(sender, e);
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  protected virtual void DoSelectionChanged(RoutedEventArgs e)
  {
    oDoSelectionChanged(e);
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  protected virtual void KeyDown(KeyEventArgs e)
  {
    oKeyDown(e);
  }
  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  protected virtual void MouseMove(object sender, MouseEventArgs e)
  {
    oMouseMove(sender, e);
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  protected virtual void MouseLeftButtonUp()
  {
    oMouseLeftButtonUp();
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  public virtual void Expand(ICustomNode node)
  {
    oExpand(node);
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  public virtual void Collapse(ICustomNode node)
  {
    oCollapse(node);
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  public virtual bool IsExpanded(ICustomNode node)
  {
    return oIsExpanded(node);
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  public virtual void ScrollIntoView(ICustomNode node)
  {
    oScrollIntoView(node);
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  public virtual List<ICustomNode> GetVisibleItems()
  {
    return oGetVisibleItems();
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  public virtual bool ScrollToFirst(HashSet<ICustomNode> nodes)
  {
    return oScrollToFirst(nodes);
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  public virtual bool ScrollToLast(HashSet<ICustomNode> nodes)
  {
    return oScrollToLast(nodes);
  }

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  public virtual void Focus(ICustomNode node)
  {
    oFocus(node);
  }
  #endregion
  #endregion
  #endregion

}
}
