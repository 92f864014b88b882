using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RenmeNia.API;
using RenmeNia.API.icw2elem;
using RenmeNia.Controls.CustomTreeView;
using RenmeNia.Controls.ExtTreeView;

namespace RenmeNia.Controls.CheckableTreeView {

  public partial class CheckableTreeView : UserControl, ICheckableTreeView {

    #region Constructor and fields

    private HashSet<ICheckableNode> CheckboxNodes = new HashSet<ICheckableNode>();

    public CheckableTreeView()
      : base() {
      InitializeComponent();
      Mode = CheckableTreeViewMode.Multi;
      uxTree.NodeTemplate = Resources["CheckTreeNode"] as DataTemplate;
    }
    #endregion

    #region Global ischecked data

    private IsCheckedChangedArgs GlobalChangingData {
      get { return Root.Filter.ChangingData; }
      set { Root.Filter.ChangingData = value; }
    }
    #endregion

    #region Events

    private void TreeCheckBoxChanged(object sender, RoutedEventArgs e) {
      CheckBox cb = sender as CheckBox;
      CheckableNode node = cb.DataContext as CheckableNode;
      if (node != null && GlobalChangingData == null) { // no recursion
        GlobalChangingData = new IsCheckedChangedArgs(); // start recursion
        try {
          bool? value = cb.IsChecked;
          node.SetIsChecked(value);
          if (uxTree.SelectedItems.Contains(node)) {
            foreach (CheckableNode selected in uxTree.SelectedItems) {
              selected.SetIsChecked(value);
            }
          }
        }
        finally {
          IsCheckedChangedArgs tmp = GlobalChangingData;
          GlobalChangingData = null; // stop recursion
          SendIsCheckedChangedEvent(tmp);
        }
      }
    }

    public virtual void SendIsCheckedChangedEvent(IsCheckedChangedArgs data) {
      if (IsCheckedChanged != null) IsCheckedChanged(this, data);
    }

    private void InoCheckBox_Checked(object sender, RoutedEventArgs e) {
      ICheckableNode node = (sender as FrameworkElement).DataContext as ICheckableNode;
      if (node != null && !CheckboxNodes.Contains(node))
        node.CheckBranch(true);
    }

    private void InoCheckBox_Unchecked(object sender, RoutedEventArgs e) {
      ICheckableNode node = (sender as FrameworkElement).DataContext as ICheckableNode;
      if (node != null
          && !CheckboxNodes.Contains(node))
        node.CheckBranch(false);
    }

    private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
      ICheckableNode node = (sender as FrameworkElement).DataContext as ICheckableNode;
      if (node != null && !CheckboxNodes.Contains(node))
        node.CheckBranch(!(node.ChildrenChecked ?? false));
    }

    /// <summary>
    /// Gets or sets the root node of the tree view
    /// </summary>
    public virtual ICheckableRootNode Root {
      get { return getRoot(); }
      set { setRoot(value); }
    }

    private ICheckableRootNode getRoot() {
      return uxTree.Root as ICheckableRootNode;
    }

    protected virtual void setRoot(ICheckableRootNode value) {
      if (uxTree.Root != value)
        uxTree.Root = value;
    }

    /// <summary>
    /// Gets if the root node has to hide itself
    /// </summary>
    public virtual bool HideRoot {
      get { return _HideRoot; }
      set { _HideRoot = value; }
    } bool _HideRoot;

    public virtual CheckableTreeViewMode Mode {
      get { return (CheckableTreeViewMode)GetValue(ModeProperty); }
      set { SetValue(ModeProperty, value); }
    }

    public static readonly DependencyProperty ModeProperty =
        DependencyProperty.Register("Mode", typeof(CheckableTreeViewMode), typeof(CheckableTreeView));

    private void uxTree_SelectionChanged(object sender, EventArgs e) {
      if (SelectionChanged != null)
        SelectionChanged(this, e);
    }

    /// <summary>
    /// Toggles the selected nodes check value when space is pressed
    /// </summary>
    private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e) {
      if (e.Key == Key.Space && Keyboard.Modifiers == ModifierKeys.None) {
        if (Keyboard.FocusedElement is FrameworkElement focusedElement) {
          object obj = focusedElement.DataContext;
          if (obj is TreeNode)
            obj = (obj as TreeNode).Tag;
          if (obj is ICheckableNode node && node.IsCheckable) {
            if (node.IsChecked ?? false) {
              if (Mode == CheckableTreeViewMode.Multi) {
                node.IsChecked = false;
                e.Handled = true;
              }
            }
            else {
              node.IsChecked = true;
              e.Handled = true;
            }
          }
        }
      }
    }

    #endregion

    #region INotifiableTreeView members

    /// <summary>
    /// Gets or sets the currently selected item
    /// </summary>
    public virtual ICustomNode SelectedItem {
      get { return getSelectedItem(); }
      set { setSelectedItem(value); }
    }

    private ICustomNode getSelectedItem() {
      return uxTree.SelectedItem;
    }

    private void setSelectedItem(ICustomNode value) {
      uxTree.SelectedItem = value;
    }

    public virtual List<ICustomNode> SelectedItems {
      get { return getSelectedItems(); }
      set { setSelectedItems(value); }
    }

    private List<ICustomNode> getSelectedItems() {
      return uxTree.SelectedItems;
    }

    private void setSelectedItems(List<ICustomNode> value) {
      uxTree.SelectedItems = value;
    }

    /// <summary>
    /// Gets or sets the item template for the tree view
    /// </summary>
    public virtual DataTemplate NodeTemplate {
      get { return (DataTemplate)GetValue(NodeTemplateProperty); }
      set { SetValue(NodeTemplateProperty, value); }
    }

    public static readonly DependencyProperty NodeTemplateProperty =
        DependencyProperty.Register("NodeTemplate", typeof(DataTemplate), typeof(CheckableTreeView));

    /// <summary>
    /// Used to overwrite the default refresh method
    /// </summary>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public virtual void Refresh() {
      oRefresh();
    }

    private void oRefresh() {
      uxTree.Refresh();
    }

    /// <summary>
    /// This expands all items of the whole tree.
    /// </summary>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public virtual void ExpandAll() {
      oExpandAll();
    }

    private void oExpandAll() {
      uxTree.ExpandAll();
    }

    /// <summary>
    /// Expands an item within the tree view
    /// </summary>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public virtual void Expand(ICustomNode node) {
      oExpand(node);
    }

    private void oExpand(ICustomNode node) {
      uxTree.Expand(node);
    }

    /// <summary>
    /// Collapses an item within the tree view
    /// </summary>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public virtual void Collapse(ICustomNode node) {
      oCollapse(node);
    }

    private void oCollapse(ICustomNode node) {
      uxTree.Collapse(node);
    }

    /// <summary>
    /// Gets if the node is expanded or collapsed
    /// </summary>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public virtual bool IsExpanded(ICustomNode node) {
      return oIsExpanded(node);
    }

    private bool oIsExpanded(ICustomNode node) {
      return uxTree.IsExpanded(node);
    }

    /// <summary>
    /// Adjusts the scrolling area so that the node is visible
    /// </summary>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public virtual void ScrollIntoView(ICustomNode node) {
      oScrollIntoView(node);
    }

    private void oScrollIntoView(ICustomNode node) {
      uxTree.ScrollIntoView(node);
    }

    /// <summary>
    /// Returns the items that are currently visible in the tree
    /// </summary>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public virtual List<ICustomNode> GetVisibleItems() {
      return oGetVisibleItems();
    }

    private List<ICustomNode> oGetVisibleItems() {
      return uxTree.GetVisibleItems();
    }

    /// <summary>
    /// Scrolls the first node of the visible nodes to the first place of the tree
    /// </summary>
    /// <returns>true, if the tree was scrolled to the top, otherwise false</returns>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public virtual bool ScrollToFirst(HashSet<ICustomNode> nodes) {
      return oScrollToFirst(nodes);
    }

    private bool oScrollToFirst(HashSet<ICustomNode> nodes) {
      return uxTree.ScrollToFirst(nodes);
    }

    /// <summary>
    /// Scrolls the last node of the visible nodes to the last place of the tree
    /// </summary>
    /// <returns>true, if the tree was scrolled to the bottom, otherwise false</returns>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public virtual bool ScrollToLast(HashSet<ICustomNode> nodes) {
      return oScrollToLast(nodes);
    }

    private bool oScrollToLast(HashSet<ICustomNode> nodes) {
      return uxTree.ScrollToLast(nodes);
    }

    /// <summary>
    /// Focuses the node
    /// </summary>
    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public virtual void Focus(ICustomNode node) {
      oFocus(node);
    }

    private void oFocus(ICustomNode node) {
      uxTree.Focus(node);
    }

    /// <summary>
    /// Indicates if a node has been expanded
    /// </summary>
    public event CustomNodeEventHandler Expanded;
    private void uxTree_Expanded(object sender, CustomNodeEventArgs args) {
      if (Expanded != null)
        Expanded(this, args);
    }

    /// <summary>
    /// Indicates if a node has been collapsed
    /// </summary>
    public event CustomNodeEventHandler Collapsed;
    private void uxTree_Collapsed(object sender, CustomNodeEventArgs args) {
      if (Collapsed != null)
        Collapsed(this, args);
    }

    #endregion

    #region ICheckableTreeView members

    public virtual Dictionary<ELElement, HashSet<CheckableNode>> ElemToNode {
      get { return _ElemToNode; }
      set { _ElemToNode = value; }
    }
    private Dictionary<ELElement, HashSet<CheckableNode>> _ElemToNode;

    public event EventHandler SelectionChanged;

    public event IsCheckedChangedHandler IsCheckedChanged;
    #endregion
  }
}
