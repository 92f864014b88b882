#region

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using RenmeNia.Util.DataBindingConverters;
using RenmeNia.Windows.Controls.TreeGrid.Converter;
using RenmeNia.Windows.Controls.TreeGrid.Events;

#endregion

namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
    public class TreeGridCheckboxChildrenCheckedHandler : ITreeGridCheckHandler
    {
        private class TreeGridCheckboxChildrenCheckedControl : Border
        {
        }

        private static readonly ChildStateConverter CsConv = new();
        private static readonly ChildStateTooltipConverter Cs2TtConv = new();

        private static readonly BoolVisibilityConverter False2VisConv = new()
        {
            FalseIs = Visibility.Visible,
            TrueIs = Visibility.Hidden
        };

        private static readonly BoolVisibilityConverter True2VisConv = new()
        {
            FalseIs = Visibility.Hidden,
            TrueIs = Visibility.Visible
        };

        private int CheckingArgsCounter;
        private TreeGridCheckedChangedArgs _CheckingArgs;
        private ITreeGridInternal _Treegrid;
        private ITreeGridNodeKeyHandler _SameForCheckingHandler;

        [GeneratedCode("Innovator", "10.1")]
        [System.Diagnostics.DebuggerNonUserCode]
        public virtual void ChildrenCheckedChanged(ITreeGridNode node, bool? oldValue)
        {
            oChildrenCheckedChanged(node, oldValue);
        }

        public event TreeGridCheckedChangedHandler CheckedChanged;

        [GeneratedCode("Innovator", "10.1")]
        [System.Diagnostics.DebuggerNonUserCode]
        public virtual void SetChildrenChecked(ITreeGridNode node, bool? value)
        {
            oSetChildrenChecked(node, value);
        }

        public TreeGridCheckboxChildrenCheckedHandler(ITreeGridInternal treegrid)
        {
            _Treegrid = treegrid;
            _SameForCheckingHandler = new TreeGridDefaultNodeKeyHandler();
            treegrid.AddIgnoredClickType(typeof(TreeGridCheckboxChildrenCheckedControl));
        }

        public object NlsSomeAreCheckedTT
        {
            get => Cs2TtConv.NlsSomeAreChecked;
            set => Cs2TtConv.NlsSomeAreChecked = value;
        }

        public object NlsNoneSingleIsCheckedTT
        {
            get => Cs2TtConv.NlsNoneSingleIsChecked;
            set => Cs2TtConv.NlsNoneSingleIsChecked = value;
        }

        public object NlsNoneMultiIsCheckedTT
        {
            get => Cs2TtConv.NlsNoneMultiIsChecked;
            set => Cs2TtConv.NlsNoneMultiIsChecked = value;
        }

        public object NlsAllAreCheckedTT
        {
            get => Cs2TtConv.NlsAllAreChecked;
            set => Cs2TtConv.NlsAllAreChecked = value;
        }

        public object NlsOneIsCheckedTT
        {
            get => Cs2TtConv.NlsOneIsChecked;
            set => Cs2TtConv.NlsOneIsChecked = value;
        }

        protected ITreeGridInternal Treegrid => _Treegrid;

        protected ITreeGridRootNode Root => Treegrid.Root;

        protected ITreeGridRootNodeInternal InternalRoot => Treegrid.Root.InternalITreeGridRootNode;

        private ITreeGridCheckHandler AsITreeGridCheckHandler => this;

        ITreeGridNodeKeyHandler ITreeGridCheckHandler.SameForCheckingHandler
        {
            get => SameForCheckingHandler;
            set => SameForCheckingHandler = value;
        }

        public ITreeGridNodeKeyHandler SameForCheckingHandler
        {
            get => _SameForCheckingHandler;
            set
            {
                if (value == null)
                {
                    _SameForCheckingHandler = new TreeGridDefaultNodeKeyHandler();
                }
                else
                {
                    _SameForCheckingHandler = value;
                }
            }
        }

        UIElement ITreeGridCheckHandler.GetTreeCellCheckableControl(UIElement currentControl, ITreeGridNode node)
        {
            return GetTreeCellCheckableControl(currentControl, node);
        }

        private UIElement GetTreeCellCheckableControl(UIElement currentControl, ITreeGridNode node)
        {
            if (currentControl is not StackPanel panel)
            {
                panel = new StackPanel
                {
                    Orientation = Orientation.Horizontal
                };

                TreeGridCheckboxChildrenCheckedControl border = new TreeGridCheckboxChildrenCheckedControl();
                panel.Children.Add(border);

                border.BorderBrush = Brushes.Gray;
                border.BorderThickness = new Thickness(1);
                border.Width = 6;
                border.Height = 6;
                border.VerticalAlignment = VerticalAlignment.Center;

                Binding binding;

                binding = new Binding("CheckData.ChildrenChecked")
                {
                    Converter = CsConv
                };
                BindingOperations.SetBinding(border, Border.BackgroundProperty, binding);

                binding = new Binding("CheckData.ChildrenChecked")
                {
                    Converter = Cs2TtConv
                };
                BindingOperations.SetBinding(border, FrameworkElement.ToolTipProperty, binding);

                binding = new Binding("IsLeaf")
                {
                    Converter = False2VisConv
                };
                BindingOperations.SetBinding(border, UIElement.VisibilityProperty, binding);

                border.MouseLeftButtonDown += SquareMouseLeftButtonDown;

                CheckBox checkBox = new CheckBox();
                panel.Children.Add(checkBox);

                binding = new Binding("CheckData.IsChecked");
                BindingOperations.SetBinding(checkBox, ToggleButton.IsCheckedProperty, binding);

                binding = new Binding("CheckData.IsCheckable")
                {
                    Converter = True2VisConv
                };
                BindingOperations.SetBinding(checkBox, UIElement.VisibilityProperty, binding);

                checkBox.Checked += TreeCheckBoxChanged;
                checkBox.Unchecked += TreeCheckBoxChanged;

                checkBox.VerticalAlignment = VerticalAlignment.Center;
            }

            return panel;
        }

        private void SquareMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (((FrameworkElement)sender).DataContext is ITreeGridNodeInternal node)
            {
                CheckBranch(node, !ChildrenChecked(node).GetValueOrDefault());
            }
        }

        protected void TreeCheckBoxChanged(object sender, RoutedEventArgs e)
        {
            CheckBoxChanged(sender as CheckBox);
        }

        public void SetIsEnabledForAll(bool isEnabled)
        {
            SetIsEnabledAll(_Treegrid.Root, isEnabled);
        }

        private void SetIsEnabledAll(ITreeGridNode node, bool isEnabled)
        {
            if (node != null)
            {
                ITreeGridCheckHandlerData data = node.CheckData;
                if (data != null)
                {
                    data.IsEnabled = isEnabled;
                }

                foreach (ITreeGridNode child in node.AllChildren)
                {
                    SetIsEnabledAll(child, isEnabled);
                }
            }
        }

        public void SetIsCheckedForAll(bool? isChecked)
        {
            SetIsCheckedAll(_Treegrid.Root, isChecked);
        }

        private void SetIsCheckedAll(ITreeGridNode node, bool? isChecked)
        {
            if (node != null)
            {
                ITreeGridCheckHandlerData data = node.CheckData;
                if (data != null)
                {
                    data.IsChecked = isChecked;
                }

                foreach (ITreeGridNode child in node.AllChildren)
                {
                    SetIsCheckedAll(child, isChecked);
                }
            }
        }

        private void CheckBoxChanged(CheckBox checkbox)
        {
            if (checkbox.DataContext is ITreeGridNode node)
            {
                bool absorb = StartCheckChanging();
                try
                {
                    if (absorb)
                    {
                        bool? isChecked = checkbox.IsChecked;

                        SetIsChecked(node, isChecked);

                        if (Treegrid.SelectedItems.Contains(node))
                        {
                            foreach (ITreeGridNode selected in Treegrid.SelectedItems)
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

        private void HandleIsCheckedChanged(ITreeGridNode node, bool? oldValue)
        {
            StartCheckChanging();
            try
            {
                AddChangingDataIsChecked(oldValue, node);
                DoIsCheckedChanged(node, oldValue);

                if (CheckingArgsCounter == 1)
                {
                    SynchronizeNodes();
                }
            }
            finally
            {
                StopCheckChanging();
            }
        }

        private void SynchronizeNodes()
        {
            Dictionary<ITreeGridNodeInternal, bool?> recordedStates = new Dictionary<ITreeGridNodeInternal, bool?>();
            Dictionary<ITreeGridNodeInternal, bool?> validStates = new Dictionary<ITreeGridNodeInternal, bool?>();
            TreeGridCheckedChangedArgs args = _CheckingArgs;

            foreach (ITreeGridNodeInternal node in args.IsCheckedList.Keys)
            {
                bool? isChecked = args.IsCheckedList[node];
                recordedStates[node] = isChecked;
                validStates[node] = isChecked;
            }

            while (validStates.Count > 0)
            {
                Dictionary<ITreeGridNode, List<ITreeGridNodeInternal>> grouped = GetSameForChecking(validStates.Keys);
                foreach (ITreeGridNodeInternal key in grouped.Keys)
                {
                    List<ITreeGridNodeInternal> group = grouped[key];

                    if (group.Count > 1)
                    {
                        SynchronizeGroup(group, key);
                    }
                }

                Dictionary<ITreeGridNodeInternal, bool?> newStates = new Dictionary<ITreeGridNodeInternal, bool?>();
                validStates.Clear();

                foreach (ITreeGridNodeInternal node in args.IsCheckedList.Keys)
                {
                    bool? isChecked = args.IsCheckedList[node];
                    if (!recordedStates.TryGetValue(node, out bool? oldValue) || !oldValue.Equals(isChecked))
                    {
                        validStates[node] = isChecked;
                    }

                    newStates[node] = isChecked;
                }

                recordedStates = newStates;
            }
        }

        private void SynchronizeGroup(List<ITreeGridNodeInternal> group, ITreeGridNodeInternal referenceNode)
        {
            if (referenceNode.IsLeaf)
            {
                bool? state = IsChecked(referenceNode);
                if (state.HasValue)
                {
                    foreach (ITreeGridNodeInternal node in group)
                    {
                        if (node.IsLeaf)
                        {
                            SetIsChecked(node, state);
                        }
                    }
                }
            }
        }

        private void DoIsCheckedChanged(ITreeGridNode node, bool? oldValue)
        {
            if (!node.IsLeaf)
            {
                bool? isChecked = IsChecked(node);
                if (isChecked.HasValue)
                {
                    CheckBranch((ITreeGridNodeInternal)node, isChecked.Value);

                    SetParentChildrenChecked(node);
                }
                else
                {
                    if (node.Parent != null)
                    {
                        CheckData(node.Parent).IsChecked = null;
                    }
                }
            }
            else
            {
                bool? isChecked = IsChecked(node);
                if (!isChecked.HasValue)
                {
                    SetIsChecked(node, true);
                }
                else
                {
                    SetParentChildrenChecked(node);
                }
            }
        }

        private void SetParentChildrenChecked(ITreeGridNode node)
        {
            ITreeGridNode parent = node.Parent;
            if (parent != null)
            {
                bool isSomeChecked = false;
                bool isSomeNotChecked = false;
                bool isNullChecked = false;

                foreach (ITreeGridNode child in parent.AllChildren)
                {
                    if (child.IsLeaf)
                    {
                        if (IsChecked(child).GetValueOrDefault())
                        {
                            isSomeChecked = true;
                        }
                        else
                        {
                            isSomeNotChecked = true;
                        }
                    }
                    else
                    {
                        bool? childrenChecked = ChildrenChecked(child);
                        if (!childrenChecked.HasValue)
                        {
                            isNullChecked = true;
                            break;
                        }

                        if (IsCheckable(child))
                        {
                            if (IsChecked(child).GetValueOrDefault())
                            {
                                isSomeChecked = true;

                                if (ChildrenChecked(child) == false)
                                {
                                    isNullChecked = true;
                                    break;
                                }
                            }
                            else
                            {
                                isSomeNotChecked = true;

                                if (ChildrenChecked(child) == true)
                                {
                                    isNullChecked = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (ChildrenChecked(child) == true)
                            {
                                isSomeChecked = true;
                            }
                            else if (ChildrenChecked(child) == false)
                            {
                                isSomeNotChecked = true;
                            }
                        }
                    }

                    if (isSomeChecked && isSomeNotChecked)
                    {
                        isNullChecked = true;
                        break;
                    }
                }

                if (isNullChecked)
                {
                    SetChildrenChecked(parent, null);
                }
                else
                {
                    SetChildrenChecked(parent, isSomeChecked);
                }
            }
        }

        void ITreeGridCheckHandler.SetCheckData(ITreeGridNode node)
        {
            SetCheckData(node);
        }

        protected virtual void SetCheckData(ITreeGridNode node)
        {
            node.CheckData = new TreeGridCheckboxChildrenCheckedHandlerData(node);
        }

        void ITreeGridCheckHandler.DataChanged(ITreeGridNode node)
        {
            DataChanged(node);
        }

        protected virtual void DataChanged(ITreeGridNode node)
        {
        }

        HashSet<ITreeGridNodeInternal> ITreeGridCheckHandler.GetSameForChecking(ITreeGridNodeInternal node)
        {
            HashSet<ITreeGridNodeInternal> result = new HashSet<ITreeGridNodeInternal>();

            CollectSameForChecking(InternalRoot, node, result);

            return result;
        }

        protected Dictionary<ITreeGridNode, List<ITreeGridNodeInternal>> GetSameForChecking(IEnumerable<ITreeGridNodeInternal> nodes)
        {
            Dictionary<ITreeGridNode, List<ITreeGridNodeInternal>> result = new Dictionary<ITreeGridNode, List<ITreeGridNodeInternal>>();

            CollectSameForChecking(InternalRoot, nodes, result);

            return result;
        }

        private void CollectSameForChecking(ITreeGridNodeInternal node, ITreeGridNodeInternal referenceNode, HashSet<ITreeGridNodeInternal> result)
        {
            if (AsITreeGridCheckHandler.SameForCheckingHandler.GetKey(node).Equals(AsITreeGridCheckHandler.SameForCheckingHandler.GetKey(referenceNode)))
            {
                result.Add(node);
            }

            foreach (ITreeGridNodeInternal child in node.AllChildren)
            {
                CollectSameForChecking(child, referenceNode, result);
            }
        }

        private void CollectSameForChecking(ITreeGridNodeInternal node, IEnumerable<ITreeGridNodeInternal> nodes, Dictionary<ITreeGridNode, List<ITreeGridNodeInternal>> result)
        {
            foreach (ITreeGridNodeInternal refNode in nodes)
            {
                if (AsITreeGridCheckHandler.SameForCheckingHandler.GetKey(node).Equals(AsITreeGridCheckHandler.SameForCheckingHandler.GetKey(refNode)))
                {
                    List<ITreeGridNodeInternal> list;
                    if (!result.TryGetValue(refNode, out list))
                    {
                        list = new List<ITreeGridNodeInternal>();
                        result[refNode] = list;
                    }

                    list.Add(node);

                    break;
                }
            }

            foreach (ITreeGridNodeInternal child in node.AllChildren)
            {
                CollectSameForChecking(child, nodes, result);
            }
        }

        HashSet<ITreeGridNode> ITreeGridCheckHandler.GetAllChecked()
        {
            HashSet<ITreeGridNode> result = new HashSet<ITreeGridNode>();

            FillChecked(Root, result, true);

            return result;
        }

        protected virtual void FillChecked(ITreeGridNode node, HashSet<ITreeGridNode> result, bool? condition)
        {
            if (IsChecked(node).Equals(condition))
            {
                result.Add(node);
            }

            foreach (ITreeGridNode child in node.AllChildren)
            {
                FillChecked(child, result, condition);
            }
        }

        void ITreeGridCheckHandler.CheckBranch(ITreeGridNodeInternal branchRoot, bool isChecked)
        {
            CheckBranch(branchRoot, isChecked);
        }

        private void CheckBranch(ITreeGridNodeInternal branchRoot, bool isChecked)
        {
            if (isChecked)
            {
                branchRoot.EnshureChildren();
            }

            StartCheckChanging();
            try
            {
                foreach (ITreeGridNodeInternal child in branchRoot.AllChildren)
                {
                    if (IsCheckable(child) && IsChecked(child) != isChecked)
                    {
                        SetIsChecked(child, isChecked);
                    }

                    CheckBranch(child, isChecked);
                }
            }
            finally
            {
                StopCheckChanging();
            }
        }

        void ITreeGridCheckHandler.SetIsChecked(ITreeGridNode node, bool? value)
        {
            SetIsChecked(node, value);
        }

        protected virtual void SetIsChecked(ITreeGridNode node, bool? value)
        {
            if (IsCheckable(node) || !value.GetValueOrDefault())
            {
                CheckData(node).IsChecked = value;
            }
        }

        bool ITreeGridCheckHandler.CheckOnly(ITreeGridNodeInternal node)
        {
            return CheckOnly(InternalRoot, node);
        }

        private bool CheckOnly(ITreeGridNodeInternal node, ITreeGridNodeInternal toCheck)
        {
            bool checkNode = CheckOnlyChildren(node, toCheck);

            CheckOnlyNode(node, toCheck);

            if (!checkNode)
            {
                return IsChecked(node).GetValueOrDefault();
            }

            return true;
        }

        private bool CheckOnlyChildren(ITreeGridNodeInternal node, ITreeGridNodeInternal toCheck)
        {
            bool checkNode = false;

            foreach (ITreeGridNodeInternal child in node.AllChildren)
            {
                CheckOnlyNode(child, toCheck);
                checkNode |= CheckOnlyChildren(child, toCheck) || IsChecked(child).GetValueOrDefault();
            }

            SetChildrenChecked(node, checkNode);

            if (!checkNode)
            {
                return IsChecked(node).GetValueOrDefault();
            }

            return true;
        }

        private void CheckOnlyNode(ITreeGridNodeInternal node, ITreeGridNodeInternal toCheck)
        {
            bool isSame = SameForChecking(node, toCheck);

            if (IsCheckable(node))
            {
                if (IsChecked(node) != isSame)
                {
                    SetIsChecked(node, isSame);
                }
            }
        }

        void ITreeGridCheckHandler.StartCheckChanging()
        {
            StartCheckChanging();
        }

        private bool StartCheckChanging()
        {
            if (_CheckingArgs == null)
            {
                _CheckingArgs = new TreeGridCheckedChangedArgs();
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

        private void StopCheckChanging()
        {
            if (CheckingArgsCounter > 0)
            {
                CheckingArgsCounter--;

                if (CheckingArgsCounter == 0)
                {
                    TreeGridCheckedChangedArgs args = _CheckingArgs;
                    _CheckingArgs = null;

                    if (CheckedChanged != null)
                    {
                        if (args != null)
                        {
                            if (args.IsCheckedList.Count > 0 || args.ChildrenCheckedList.Count > 0)
                            {
                                CheckedChanged(this, args);
                            }
                        }
                    }
                }
            }
        }

        public void Reset()
        {
        }

        protected virtual bool SameForChecking(ITreeGridNodeInternal testNode, ITreeGridNodeInternal referenceNode)
        {
            return SameForCheckingHandler.GetKey(testNode).Equals(SameForCheckingHandler.GetKey(referenceNode));
        }

        protected bool? IsChecked(ITreeGridNode node)
        {
            return CheckData(node).IsChecked;
        }

        private bool IsCheckable(ITreeGridNode node)
        {
            return (node.CheckData as TreeGridCheckboxChildrenCheckedHandlerData)?.IsCheckable ?? false;
        }

        protected bool? ChildrenChecked(ITreeGridNode node)
        {
            return ((TreeGridCheckboxChildrenCheckedHandlerData)node.CheckData).ChildrenChecked;
        }

        private TreeGridCheckboxChildrenCheckedHandlerData CheckData(ITreeGridNode node)
        {
            return node.CheckData as TreeGridCheckboxChildrenCheckedHandlerData;
        }

        protected void AddChangingDataIsChecked(bool? oldValue, ITreeGridNode node)
        {
            AddChangingData(_CheckingArgs.IsCheckedList, node, oldValue, IsChecked(node));
        }

        protected static void AddChangingData(Dictionary<ITreeGridNode, bool?> list, ITreeGridNode node, bool? oldValue, bool? newValue)
        {
            if (list.TryGetValue(node, out bool? current))
            {
                if (newValue == current)
                {
                    list.Remove(node);
                }
            }
            else
            {
                list[node] = oldValue;
            }
        }

        private void oChildrenCheckedChanged(ITreeGridNode node, bool? oldValue)
        {
            StartCheckChanging();
            try
            {
                AddChangingDataChildrenChecked(oldValue, node);
                SetParentChildrenChecked(node);
            }
            finally
            {
                StopCheckChanging();
            }
        }

        private void AddChangingDataChildrenChecked(bool? oldValue, ITreeGridNode node)
        {
            AddChangingData(_CheckingArgs.ChildrenCheckedList, node, oldValue, CheckData(node).ChildrenChecked);
        }

        private void oSetChildrenChecked(ITreeGridNode node, bool? value)
        {
            CheckData(node).ChildrenChecked = value;
        }
    }

    public class TreeGridCheckboxChildrenCheckedHandlerData : TreeGridCheckHandlerData
    {
        private bool IsInitialized;

        public static readonly DependencyProperty IsCheckableProperty =
            DependencyProperty.Register(
                "IsCheckable",
                typeof(bool),
                typeof(TreeGridCheckboxChildrenCheckedHandlerData));

        public static readonly DependencyProperty ChildrenCheckedProperty =
            DependencyProperty.Register(
                "ChildrenChecked",
                typeof(bool?),
                typeof(TreeGridCheckboxChildrenCheckedHandlerData));

        private bool _IsCheckable;
        private bool? _ChildrenChecked;

        public virtual bool IsCheckable
        {
            get => (bool)GetValue(IsCheckableProperty);
            set => SetValue(IsCheckableProperty, value);
        }

        public virtual bool? ChildrenChecked
        {
            get => (bool?)GetValue(ChildrenCheckedProperty);
            set => SetValue(ChildrenCheckedProperty, value);
        }

        public TreeGridCheckboxChildrenCheckedHandlerData(ITreeGridNode node) : base(node)
        {
            SetValue(IsCheckableProperty, true);
            ChildrenChecked = false;
            IsCheckable = true;
            IsInitialized = true;
        }

        private bool getIsCheckable()
        {
            return _IsCheckable;
        }

        private void setIsCheckable(bool value)
        {
            _IsCheckable = value;
        }

        private bool? getChildrenChecked()
        {
            return _ChildrenChecked;
        }

        private void setChildrenChecked(bool? value)
        {
            _ChildrenChecked = value;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (IsInitialized)
            {
                if (e.Property == ChildrenCheckedProperty)
                {
                    if (Node != null)
                    {
                        ((TreeGridCheckboxChildrenCheckedHandler)Node.Root.Tree.CheckHandler).ChildrenCheckedChanged(Node, (bool?)e.OldValue);
                    }
                }
            }
        }
    }

}
