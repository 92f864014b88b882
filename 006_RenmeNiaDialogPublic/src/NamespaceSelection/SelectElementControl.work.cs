using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml;

using ActiproSoftware.Windows.Controls.Navigation;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;

using RenmeNia.ApplicationFramework.Public;
using RenmeNia.API.client;
using RenmeNia.API.icw2class;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Controls.ADClientAbleName;
using RenmeNia.Controls.ADClientAbleGrid;
using RenmeNia.Controls.CustomTreeView;
using RenmeNia.Dialog.Public.NamespaceSelection.Generics.View;
using RenmeNia.Dialog.Public.NamespaceSelection.InnovatorModel;
using RenmeNia.Nls;
using RenmeNia.Util.Extensions;
using RenmeNia.Util.Server;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls.TreeGrid;
using RenmeNia.Windows.Controls.TreeGrid.Handler;
using RenmeNia.Windows.Controls.TreeGrid.Events;
using RenmeNia.Windows.Utilities.MultiSelectorDragAndDrop;
using RenmeNia.Windows.StandardDialog;
using RenmeNia.Util.ICC;
using RenmeNia.Util;

using RenmeNia.Util.Public;
using RenmeNia.API.srv;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.API.impl;

namespace RenmeNia.Dialog.Public.NamespaceSelection {
    public partial class SelectElementControl : System.Windows.Controls.UserControl, InnovatorModel.INodeFilter, IDragDropStarter {
        private bool _AreLeafsInTreeVisible;
        private Dictionary<ELElement, InoClientTreeNode<ARG_NameAbleSelectDlgNode>> _NodeIndex;
        private const int MAX_ENTRY_COUNT = 32000;

        private bool _treeForMany;
        private bool _dontShowTree = false;
        private bool _dontSelect = false;
        private PurposeBase _purpose;
        private bool _readyToWork;
        private ARG_TreeArgNameAbleSelectDlgNode _srvArg;
        private ARG_TreeArgNameAbleSelectDlgNode _filterArg;
        private SelElemNode _root;
        private bool _isList = false;
        private bool _isTree = false;
        private bool _isMany = false;
        private bool _isFlat = false;

        bool _holdElemsSelection = false;
        private bool _synchronizing = false;

        private readonly System.Windows.Controls.MenuItem _uxMnuSelParentInTree;

        readonly RenmeNia.Controls.ADClientAbleName.ADClientAbleNameItem _emptyItem = new RenmeNia.Controls.ADClientAbleName.ADClientAbleNameItem();

        private HashSet<ELElement> _AddedElements = new HashSet<ELElement>();

        bool _ignoreIsMany = true; // stop reevaluation while working on oh cb filters
        GridLength _uxColTreeWidth = new GridLength(1, GridUnitType.Star);


        public event System.EventHandler CloseDialog;
        public event System.EventHandler SelectionChanged;

        Dictionary<PurposeBase, RuntimeConfiguration> _remember = null;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<SelectedElement> SelectedElements => getSelectedElements();
        public System.Collections.ObjectModel.ReadOnlyCollection<ELElement> SelectedPath => getSelectedPath();
        public bool CloseIt = false;

        public SelectElementControl()
        {
            InitializeComponent();
            uxElems.Sort(uxElems.Columns[0]);
            uxTree.AutoScrollOnExpanded = true;
            uxTree.DataContext = new TreeDragSource();
            uxElems.DragStartHandler = this;
            uxElems.NodeKeyHandler = new ADClientAbleGridSourceItemTreeGridNodeKeyHandler();
            _uxMnuSelParentInTree = this.FindResource("uxMnuSelParentInTreeKey") as System.Windows.Controls.MenuItem;
            _emptyItem.SeqText = WrapperForArgXTextRep.CreateARG_XTextRepList("");
            AreFiltersVisible = true;
            AreLeafsInTreeVisible = true;
            _NodeIndex = new Dictionary<ELElement, InoClientTreeNode<ARG_NameAbleSelectDlgNode>>();
            if (_uxMnuSelParentInTree != null)
            {
                _uxMnuSelParentInTree.IsEnabled = false;
            }
            uxSearchedHint.Visibility = Visibility.Collapsed;
        }

        public virtual bool AllowMultiSelect
        {
            get { return (bool)GetValue(AllowMultiSelectProperty); }
            set { SetValue(AllowMultiSelectProperty, value); }
        }
        public virtual bool IsTreeVisible
        {
            get { return (bool)GetValue(IsTreeVisibleProperty); }
            set { SetValue(IsTreeVisibleProperty, value); }
        }
        public virtual bool IsBreadcrumbVisible
        {
            get { return (bool)GetValue(IsBreadcrumbVisibleProperty); }
            set { SetValue(IsBreadcrumbVisibleProperty, value); }
        }

        public virtual bool IsListVisible
        {
            get { return (bool)GetValue(IsListVisibleProperty); }
            set { SetValue(IsListVisibleProperty, value); }
        }

        internal bool HasBreadcrumbRow { get { return IsBreadcrumbVisible || IsSearchVisible; } }

        public virtual bool IsSearchVisible
        {
            get { return (bool)GetValue(IsSearchVisibleProperty); }
            set { SetValue(IsSearchVisibleProperty, value); }
        }

        public bool AreLeafsInTreeVisible
        {
            get { return _AreLeafsInTreeVisible; }
            set { _AreLeafsInTreeVisible = value; }
        }

        public virtual HashSet<ELElement> AddedElements => _AddedElements;

        public virtual bool AllowDrag
        {
            get { return (bool)this.GetValue(AllowDragProperty); }
            set { this.SetValue(AllowDragProperty, value); }
        }

        public object InjectedButtons
        {
            get { return this.GetValue(InjectedButtonsProperty); }
            set { this.SetValue(InjectedButtonsProperty, value); }
        }

        public Dictionary<ELElement, InoClientTreeNode<ARG_NameAbleSelectDlgNode>> NodeIndex => _NodeIndex;

        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [DebuggerNonUserCode]
        public virtual void Init(ARG_TreeArgNameAbleSelectDlgNode srvArg, SelectElementControlForced initialSelection, PurposeBase purpose, SelectElementControlForced forceFocus, bool ignoreOhTreePos = false) {
            oInit(srvArg, initialSelection, purpose, forceFocus, ignoreOhTreePos);
        }

        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [DebuggerNonUserCode]
        public virtual bool BtnNew_Click()
        {
            return oBtnNew_Click();
        }

        public void Init(ARG_TreeArgNameAbleSelectDlgNode srvArg, SelectElementControlForced initialSelection, PurposeBase purpose, SelectElementControlForced forceFocus, bool ignoreOhTreePos, bool dontShowTree, bool showSearch, bool dontSelect) {
            this._dontShowTree = dontShowTree;
            this._dontSelect = dontSelect;
            Init(srvArg, initialSelection, purpose, forceFocus, ignoreOhTreePos);
        }

        private void oInit(ARG_TreeArgNameAbleSelectDlgNode srvArg, SelectElementControlForced initialSelection, PurposeBase purpose, SelectElementControlForced forceFocus, bool ignoreOhTreePos) {
            this._purpose = purpose;
            this._srvArg = srvArg;
            _filterArg = _srvArg;

            _isMany = false;
            _isList = false;
            _isFlat = false;
            _isTree = srvArg.Tree != null;
            if (!_isTree)
            {
                _isList = srvArg.List != null && srvArg.List.Count > 0;
                if (!_isList)
                {
                    _isMany = srvArg.SeqAllItems != null && srvArg.SeqAllItems.Count > 0;
                    if (!_isMany)
                    {
                        _isList = true;
                        // make simple list of empty rows
                        if (srvArg.List == null) srvArg.List = new List<ARG_NameAbleSelectDlgNode>();
                    }
                }
            }
            else
            {
                if (this._dontShowTree)
                {
                    this._isTree = false;
                    this._isFlat = true;
                }
            }

            uxBtnTree.Visibility = _isMany && !_treeForMany ? Visibility.Visible : Visibility.Collapsed;
            uxElems.SelectionMode = AllowMultiSelect ? SelectionMode.Extended : SelectionMode.Single;

            RenmeNia.Windows.Controls.TreeGrid.TreeGridRootNode roo = new RenmeNia.Windows.Controls.TreeGrid.TreeGridRootNode(uxElems);
            uxElems.Root = roo;

            CheckRoot(srvArg);

            if (_isList)
            {
                this.IsBreadcrumbVisible = false;
                this.IsListVisible = true;
                this.IsTreeVisible = false;
                this.IsSearchVisible = false;
                uxRowBreadcrumb.Height = new GridLength(0);
                uxTree.HideRoot = true;
                PurposeNamespacePurpose pur = purpose as PurposeNamespacePurpose;
                if (pur != null && (pur.Purpose == NamespacePurpose.ViewsForAttributes || pur.Purpose == NamespacePurpose.ViewComplete))
                {
                    uxColPath.Visibility = Visibility.Visible;
                }
                else
                {
                    uxColPath.Visibility = Visibility.Collapsed;
                }
            }
            else if (_isMany)
            {
                this.uxBtnSearch.ScreenTipHeader = NlsDlg.NmspFindMany;

                this.IsBreadcrumbVisible = false;
                this.IsListVisible = true;
                this.IsTreeVisible = false;
                this.IsSearchVisible = true;

                this.AreFiltersVisible = false;

                if (this.uxFilterPanel.Children.Contains(uxElemTypes))
                {
                    // without this the TAB after the typechooser goes to the name search, the first combo has IsTabIndex = false while its empty
                    this.uxFilterList.IsTabStop = false;
                    this.uxFilterList.TabIndex = 1;
                    this.uxFilterPanel.Children.Remove(uxElemTypes);
                    this.uxTopPanel.Children.Add(uxElemTypes);
                }

                this.uxColBreadcrumb.MinWidth = 250;

                if (this.InjectedButtons != null)
                {
                    this.ControlButtons.Margin = new Thickness(0, 7, 0, 2);
                }

                this.uxColType.Visibility = Visibility.Collapsed;
                this.uxColPath.Visibility = Visibility.Visible;

                this.uxElems.Visibility = Visibility.Collapsed;

                this.uxFilterList.Margin = new Thickness(0);
                this.uxElemTypesHeader.Margin = new Thickness(0, 0, 7, 0);
                uxTooManyHint.Visibility = Visibility.Visible;

                DispatcherHelper.ApplicationIdle(() =>
                {
                    FocusHelper.SetDelayed(this.uxSearch);
                });
            }
            else if (_isFlat)
            {
                this.IsTreeVisible = false;
                this.uxColPath.Visibility = Visibility.Visible;
                this.uxBreadcrumb.Visibility = Visibility.Collapsed;
            }

            FillFilterList(srvArg);
            _readyToWork = true;


            List<ELElement> forcedSelection = null;
            {   // either ISelectElementControlForcedElements purpose or received result from (obsolete) ISelectElementControlForcedFilter purpose
                ISelectElementControlForcedElements pSEll = initialSelection as ISelectElementControlForcedElements;
                if (pSEll != null)
                {
                    forcedSelection = new List<ELElement>(pSEll.GetElements());
                }
            }

            bool selInTree = (initialSelection != null) && (initialSelection.Area == SelectElementControlArea.Tree);

            if (forcedSelection == null || forcedSelection.Count == 0)
            {
                forcedSelection = null;
                if (_srvArg.SeqOhInit != null && _srvArg.SeqOhInit.Count > 0)
                {
                    forcedSelection = new List<ELElement>();
                    foreach (ADClientAble oh in _srvArg.SeqOhInit)
                    {
                        if (IsInArg(oh, srvArg))
                        {
                            forcedSelection.Add((ELElement)oh);
                            selInTree = false;
                        }
                    }
                    if (forcedSelection.Count == 0)
                    {
                        forcedSelection = null;
                    }
                }
                if (forcedSelection == null)
                {
                    RuntimeConfiguration conf = Remember(purpose);
                    if (conf?.SelectInTree != null)
                    {
                        if (IsInArg(conf.SelectInTree, srvArg))
                        {
                            forcedSelection = new List<ELElement> { conf.SelectInTree };
                            selInTree = true;
                        }
                    }
                }
                if (forcedSelection == null)
                {
                    selInTree = false;
                    if (!ignoreOhTreePos && srvArg.OhTreePos != null)
                    {
                        forcedSelection = new List<ELElement> { (ELElement)srvArg.OhTreePos };
                    }
                    else
                    {
                        forcedSelection = new List<ELElement>();
                    }
                }
            }

            if (_isMany)
            {
                // auto select model from forced selection
                if (forcedSelection.Count == 1)
                {
                    ADClientAble oh = forcedSelection[0] as ADClientAble;
                    if (oh != null)
                    {
                        Type oclClass = oh.GetOclClass();
                        FilterType foundInAnyCase = UnfilteredFilterList.FirstOrDefault(item => item.Ocl == oclClass);
                        if (foundInAnyCase != null)
                        {
                            uxFilterList.SelectedItem = foundInAnyCase;
                            if (!AllowMultiSelect)
                            {
                                ARG_TreeArgNameAbleSelectDlgNode argStruct = ADM2AttrModifyAbleHelper.GetAsTree((SrvContext)this.Model ?? Ino.Model, new List<ADClientAble> { oh }, null, false, false, false);
                                InoClientTreeNode<ARG_NameAbleSelectDlgNode> node = FindNode(argStruct.Tree, oh);
                                if (node != null)
                                {
                                    this.uxSearch.Text = node.Value.Name;
                                    _ignoreIsMany = false;
                                    FilterChanged(forcedSelection);
                                    node = FindNode(_filterArg.Tree, oh);
                                    if (node == null)
                                    {
                                        // strange, filtered out already in the serer -> show all
                                        this.uxSearch.Text = "*";
                                        FilterChanged(forcedSelection);
                                    }
                                }
                            }
                        } // else: no can do
                    }
                }
            }
            else
            {
                if (forcedSelection.Count > 0)
                {
                    FilterTree(forcedSelection, true, selInTree, forceFocus);
                }
                else
                {
                    FilterTree(null, false, false, forceFocus);

                    if (!_dontSelect)
                    {
                        Select(null, false, false, forceFocus);
                    }
                }
                if (_isFlat)
                {
                    FillSearchForFlatMode();
                }
            }

            if (this.IsListVisible && this.IsTreeVisible)
            {
                uxColTree.Width = new GridLength(4, GridUnitType.Star);
                uxColSplit.Width = new GridLength(1, GridUnitType.Auto);
                uxColList.Width = new GridLength(6, GridUnitType.Star);
            }
            else
            {
                if (this.IsListVisible)
                {
                    if (_isMany)
                    {
                        uxColList.Width = new GridLength(4, GridUnitType.Star);
                    }
                    else
                    {
                        uxColList.Width = new GridLength(1, GridUnitType.Star);
                    }
                }
                else
                {
                    uxColList.Width = new GridLength(1, GridUnitType.Auto);
                }
                if (this.IsTreeVisible)
                {
                    uxColTree.Width = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    uxColTree.Width = new GridLength(1, GridUnitType.Auto);
                }
                uxColSplit.Width = new GridLength(1, GridUnitType.Auto);
            }

            _ignoreIsMany = false;

            uxSearch.ItemsSource = SEARCH_HISTORY_LIST;

            CheckEnabled();

            if (!_isMany)
            {
                this.Parent.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new System.Threading.SendOrPostCallback(delegate (object obj)
                {
                    uxTree.ScrollIntoView(uxTree.SelectedItem);
                    if (uxElems.ActualWidth > 0)
                    {
                        ITreeGridNode newnode = null;
                        if (uxElems.SelectedItems.Count > 0)
                        {
                            newnode = (ITreeGridNode)uxElems.SelectedItems[0];
                        }
                        else
                        {
                            List<ITreeGridNode> vis = Tg.GetVisibleNodes(false, true);
                            if (vis.Count > 0)
                            {
                                newnode = vis[0];
                                if (AllowMultiSelect)
                                {
                                    uxElems.SelectedItems.Add(newnode);
                                }
                                else
                                {
                                    uxElems.SelectedItem = newnode;
                                }
                            }
                        }
                        if (newnode != null)
                        {
                            Tg.BeginScrollToItem(newnode, true, null);
                        }
                        else
                        {
                            FocusHelper.SetKeyboard(uxElems);
                        }
                    }
                    else
                    {
                        uxTree.Focus(uxTree.SelectedItem);
                    }
                }), null);
            }
        }

        private void FillFilterList(ARG_TreeArgNameAbleSelectDlgNode srvArg)
        {
            List<FilterType> filterTypes = new List<FilterType>();

            if (_isTree || _isFlat)
            {
                CollectTypes(srvArg.Tree, filterTypes);
            }
            else if (_isList)
            {
                CollectTypes(srvArg.List, filterTypes);
            }
            else if (_isMany)
            {
                CollectTypes(srvArg.SeqAllItems, filterTypes);
            }

            AddElementTypeFilters(filterTypes);

            filterTypes.Sort();
            uxFilterList.ItemsSource = filterTypes;

            if (!_isFlat && filterTypes.Count == 1)
            {
                uxFilterList.SelectedIndex = 0;
            }

            this.UnfilteredFilterList = filterTypes;
            if (uxFilterList.SelectedIndex == -1)
            {
                uxFilterList.Text = "";
            }
        }

        List<FilterType> UnfilteredFilterList { get; set; }

        InoClientTreeNode<ARG_NameAbleSelectDlgNode> FindNode(InoClientTreeNode<ARG_NameAbleSelectDlgNode> node, ADClientAble oh)
        {
            if (node == null) return null;
            if (oh.Equals(node.Value.Oh)) return node;
            foreach (InoClientTreeNode<ARG_NameAbleSelectDlgNode> n in node.Sons)
            {
                InoClientTreeNode<ARG_NameAbleSelectDlgNode> result = FindNode(n, oh);
                if (result != null) return result;
            }
            return null;
        }

        public static readonly DependencyProperty AreFiltersVisibleProperty =
            DependencyProperty.Register("AreFiltersVisible", typeof(bool), typeof(SelectElementControl));
        public bool AreFiltersVisible
        {
            get { return (bool)this.GetValue(AreFiltersVisibleProperty); }
            set { this.SetValue(AreFiltersVisibleProperty, value); }
        }

        private RenmeNia.API.srv.Model Model
        {
            get
            {
                if (_isTree || _isFlat)
                {
                    if (_srvArg.Tree.Value.Oh != null)
                    {
                        return ((ELObject)_srvArg.Tree.Value.Oh).Context as RenmeNia.API.srv.Model;
                    }
                }
                if (_isList && _srvArg.List.Count > 0 && _srvArg.List[0].Oh != null)
                {
                    return ((ELObject)_srvArg.List[0].Oh).Context as RenmeNia.API.srv.Model;
                }
                if (_isMany && _srvArg.SeqAllItems.Count > 0)
                {
                    return ((ELObject)_srvArg.SeqAllItems[0]).Context as RenmeNia.API.srv.Model;
                }
                return null;
            }
        }

        static readonly ObservableCollection<string> SEARCH_HISTORY_LIST = new ObservableCollection<string>();

        private ITreeGrid Tg { get { return uxElems; } }

        private void CheckRoot(ARG_TreeArgNameAbleSelectDlgNode arg)
        {
            NodeIndex.Clear();
            InoClientTreeNode<ARG_NameAbleSelectDlgNode> orgNode = arg.Tree;
            if (orgNode != null)
            {
                _NodeIndex[orgNode.Value.Oh] = orgNode;
                _sameModel.Add(orgNode.Value.Oh);

                if (orgNode.Sons != null)
                {
                    foreach (InoClientTreeNode<ARG_NameAbleSelectDlgNode> sonNode in orgNode.Sons)
                    {
                        CheckSysmodel(sonNode);
                    }
                }
            }
            else if (_isList)
            {
                InoClientTreeNode<ARG_NameAbleSelectDlgNode> dummy = new InoClientTreeNode<ARG_NameAbleSelectDlgNode>();

                foreach (ARG_NameAbleSelectDlgNode itemNode in arg.List)
                {
                    CheckSysmodel(new InoClientTreeNode<ARG_NameAbleSelectDlgNode>(dummy, itemNode));
                }
            }
        }

        bool IsInArg(ELElement elem, ARG_TreeArgNameAbleSelectDlgNode arg)
        {
            if (_isTree)
            {
                return IsInTree(elem, arg.Tree);
            }
            else if (_isList)
            {
                return this.IsInList(elem, arg.List);
            }
            else if (_isMany)
            {
                return this.IsInSeqAllItems(elem, arg.SeqAllItems);
            }
            return false;
        }

        bool IsInSeqAllItems(ELElement elem, List<ADClientAble> list)
        {
            return list.Contains<ELElement>(elem);
        }

        bool IsInList(ELElement elem, List<ARG_NameAbleSelectDlgNode> list)
        {
            foreach (ARG_NameAbleSelectDlgNode item in list)
            {
                if (item.Oh.Equals(elem))
                {
                    return true;
                }
            }
            return false;
        }

        bool IsInTree(ELElement elem, InoClientTreeNode<ARG_NameAbleSelectDlgNode> node)
        {
            if (node != null)
            {
                if (node.Value.Oh.Equals(elem))
                {
                    return true;
                }
                if (node.Sons != null)
                {
                    foreach (InoClientTreeNode<ARG_NameAbleSelectDlgNode> n in node.Sons)
                    {
                        if (IsInTree(elem, n))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        private void CheckSysmodel(InoClientTreeNode<ARG_NameAbleSelectDlgNode> node)
        {
            _NodeIndex[node.Value.Oh] = node;
            if (node.Sons != null)
            {
                foreach (InoClientTreeNode<ARG_NameAbleSelectDlgNode> sonNode in node.Sons)
                {
                    FillNodeIndex(sonNode);
                }
            }
        }

        private void FillNodeIndex(InoClientTreeNode<ARG_NameAbleSelectDlgNode> node)
        {
            if (!node.Value.IsReference)
            {
                _NodeIndex[node.Value.Oh] = node;
                if (node.Sons != null)
                {
                    foreach (InoClientTreeNode<ARG_NameAbleSelectDlgNode> sonNode in node.Sons)
                    {
                        FillNodeIndex(sonNode);
                    }
                }
            }
        }


        HashSet<RenmeNia.API.icw2meta.ADClientAble> _sameModel = new HashSet<RenmeNia.API.icw2meta.ADClientAble>();

        private void CollectTypes(List<ARG_NameAbleSelectDlgNode> list, List<FilterType> filterList)
        {
            InoClientTreeNode<ARG_NameAbleSelectDlgNode> dummy = new InoClientTreeNode<ARG_NameAbleSelectDlgNode>();
            foreach (ARG_NameAbleSelectDlgNode itemNode in list)
            {
                CollectTypes(new InoClientTreeNode<ARG_NameAbleSelectDlgNode>(dummy, itemNode), filterList);
            }
        }

        private void CollectTypes(List<ADClientAble> list, List<FilterType> filterList)
        {
            if (!list.Any()) return;

            SrvContext context = list[0].Context;

            List<MMStereotypeAble> stereotypes = list.OfType<MMStereotypeAble>().ToList();
            List<ADClientAble> others = list.Except(stereotypes.OfType<ADClientAble>()).ToList();

            if (stereotypes.Any())
            {
                Dictionary<ELElement, ElementInfoResult> stVw = ServerUtilities.GetElementViews(context, stereotypes.OfType<ELElement>().ToList(),
                    K_VW2.StereotypeId);

                HashSet<MMStereotype> uniqueStereotypes = new HashSet<MMStereotype>();
                Dictionary<MMStereotype, MMStereotypeAble> representatives = new Dictionary<MMStereotype, MMStereotypeAble>();

                foreach (var item in stVw)
                {
                    if (!item.Value.ContainsKey((long)K_VW2.StereotypeId)) continue;
                    MMStereotype stereotype = item.Value[(long)K_VW2.StereotypeId] as MMStereotype;
                    if (stereotype == null) continue;
                    MMStereotypeAble representative = item.Key as MMStereotypeAble;
                    if (representative == null) continue;

                    uniqueStereotypes.Add(stereotype);

                    representatives[stereotype] = representative;
                }

                Dictionary<ELElement, ElementInfoResult> stInfo = ServerUtilities.GetElementInfos(context, uniqueStereotypes,
                    K_CW2.ConpatName,
                    K_CW2.SuperclassSubwareVocl);

                Dictionary<ELElement, ElementInfoResult> typeInfo = ServerUtilities.GetElementInfos(context, representatives.Values,
                    new List<ARG_InfoIn> { new ARG_InfoIn { CWhat = K_CW2.TypeName, Kind = 33 } }
                    );

                foreach (var item in representatives)
                {
                    if (stInfo.ContainsKey(item.Key) && typeInfo.ContainsKey(item.Value))
                    {
                        int vOcl = (int)stInfo[item.Key][(long)K_CW2.SuperclassSubwareVocl];
                        string gap = typeInfo[item.Value][(long)K_CW2.TypeName].ToString();
                        string name = stInfo[item.Key][(long)K_CW2.ConpatName]?.ToString() ?? "";

                        Type type = M2TypeHelper.GetTypeOf((K_VOCL)vOcl);
                        filterList.Add(new FilterType(context, type, gap, name));
                    }
                }
            }

            if (!others.Any()) return;

            Dictionary<Type, ADClientAble> representativesT = new Dictionary<Type, ADClientAble>();
            foreach (ADClientAble item in others)
            {
                Type type = item.GetOclClass();
                if (!representativesT.ContainsKey(type)) representativesT[type] = item;
            }

            IEnumerable<ADClientAble> others2 = representativesT.Values.Where(x => !(x is MMStereotype));

            Dictionary<ELElement, ElementInfoResult> tbinfo = ServerUtilities.GetElementInfos(context, others2,
        new List<ARG_InfoIn> { new ARG_InfoIn { CWhat = K_CW2.Name } }
        );

            Dictionary<ELElement, ElementInfoResult> typeInfoT = ServerUtilities.GetElementInfos(context, representativesT.Values,
                new List<ARG_InfoIn> { new ARG_InfoIn { CWhat = K_CW2.TypeName, Kind = 33 } }
                );

            foreach (var item in representativesT)
            {
                string gap = item.Value is MMStereotype ? "" : (tbinfo[item.Value][(long)K_CW2.Name]?.ToString() ?? "");
                string name = typeInfoT[item.Value][(long)K_CW2.TypeName].ToString();

                filterList.Add(new FilterType(context, item.Key, name, gap));
            }
        }

        private void CollectTypes(InoClientTreeNode<ARG_NameAbleSelectDlgNode> node, List<FilterType> filterList)
        {
            if (node == null) { return; }
            if (node.Value.IsSelectAble)
            {
                FilterType ft = new FilterType(node.Value);
                if (!filterList.Contains(ft))
                {
                    filterList.Add(ft);
                }
            }
            if (node.Sons != null)
            {
                foreach (InoClientTreeNode<ARG_NameAbleSelectDlgNode> sonNode in node.Sons)
                {
                    if (sonNode != null)
                    {
                        CollectTypes(sonNode, filterList);
                    }
                }
            }
        }

        void AddElementTypeFilters(List<FilterType> filterList)
        {
            foreach (FilterType filter in filterList) filter.Gap = "";
            Dictionary<Type, List<string>> index = new Dictionary<Type, List<string>>();
            foreach (FilterType filter in filterList)
            {
                if (filter.Ocl == null) continue;
                if (!index.ContainsKey(filter.Ocl))
                {
                    index[filter.Ocl] = new List<string> { filter.Name };
                }
                else
                {
                    index[filter.Ocl].Add(filter.Name);
                }
            }
            if (index.Count < 2) return; // filter makes no sense, since there's only one type
            if (index.All(x => x.Value.Count < 2)) return; // filter makes no sense, since there's only one entry per type

            foreach (FilterType filter in filterList) filter.Gap = "    ";
            foreach (Type type in index.Keys)
            {
                filterList.Add(new FilterType(type, Model));
            }
        }

        IList SearchResultSelectedItemsAsList
        {
            get
            {
                return uxElems.SelectedItems;
            }
        }

        IEnumerable SearchResultSelectedItems
        {
            get
            {
                return SearchResultSelectedItemsAsList;
            }
        }

        ITreeGridNode SearchResultSelectedItemsAny
        {
            get
            {
                IList list = SearchResultSelectedItemsAsList;
                if (list.Count == 0) return null;
                return list[0] as ITreeGridNode;
            }
        }

        ITreeGridNode SearchResultSelectedItem
        {
            get { return uxElems.SelectedItem; }
            set
            {
                uxElems.SelectedItem = value;
                bool scroll2beginvoke = (Mouse.LeftButton == MouseButtonState.Pressed);
                if (value != null) Tg.BeginScrollToItem(value, scroll2beginvoke, null);
            }
        }

        private RuntimeConfiguration Remember(PurposeBase purpose)
        {
            if (_remember == null)
            {
                object obj;
                if (CustomData.Instance.TryGetValue(this.GetType(), out obj)) _remember = obj as Dictionary<PurposeBase, RuntimeConfiguration>;
                if (_remember == null)
                {
                    _remember = new Dictionary<PurposeBase, RuntimeConfiguration>();
                    CustomData.Instance[this.GetType()] = _remember;
                }
            }
            RuntimeConfiguration conf = null;
            if (purpose != null && !_remember.TryGetValue(purpose, out conf))
            {
                conf = new RuntimeConfiguration();
                _remember[purpose] = conf;
            }
            return conf;
        }

        private void CheckEnabled()
        {
            SelElemNode node = uxTree.SelectedItem as SelElemNode;
            if (node != null)
            {
                uxSearch.DataContext = node;
            }
            else if (_root != null)
            {
                uxSearch.DataContext = _root;
            }
            else
            {
                uxSearch.DataContext = _emptyItem;
            }

            if (this.IsListVisible)
            {
                if (_isMany)
                {
                    uxSearch.SetValue(ActiproSoftware.Windows.Controls.HintProperties.HintProperty, NlsDlg.NmspFindByName);
                }

                uxColList.MinWidth = 40;
            }
            else
            {
                uxSearch.SetValue(ActiproSoftware.Windows.Controls.HintProperties.HintProperty, NlsDlg.NmspFindByName);
                uxColList.MinWidth = 0;
            }

            if (this.IsTreeVisible && this.IsListVisible)
            {
                uxSplitter.Visibility = Visibility.Visible;
            }
            else
            {
                uxSplitter.Visibility = Visibility.Collapsed;
            }

            if (this.IsTreeVisible)
            {
                uxColTree.MinWidth = 40;
                if (uxColTree.Width.IsAuto) uxColTree.Width = _uxColTreeWidth;
            }
            else
            {
                uxColTree.MinWidth = 0;
                if (!uxColTree.Width.IsAuto)
                {
                    _uxColTreeWidth = uxColTree.Width;
                    uxColTree.Width = GridLength.Auto;
                }
            }

            uxBtnTree.Visibility = _isMany ? Visibility.Visible : Visibility.Collapsed;

            if (this.IsBreadcrumbVisible && this.IsSearchVisible)
            {
                uxColBreadcrumb.Width = new GridLength(6, GridUnitType.Star);
                uxColSearch.Width = new GridLength(4, GridUnitType.Star);
                return;
            }
            else if (this.IsBreadcrumbVisible || _isMany)
            {
                uxColBreadcrumb.Width = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                uxColBreadcrumb.Width = new GridLength(0);

            }
            if (this.IsSearchVisible)
            {
                uxColSearch.Width = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                uxColSearch.Width = new GridLength(1, GridUnitType.Auto);
            }
        }

        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                e.Handled = true; // this is a proper handling of Ctrl+Select
            }
        }

        private void ListViewItem_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                e.Handled = true; // this is a proper handling of Ctrl+Select
            }
        }

        private void uxElems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.IsListVisible)
            {
                DoSelectionChanged();
            }
            CheckEnabled();
        }

        private void DoSelectionChanged()
        {
            _selectedElements.Clear();
            foreach (object treenode in this.SearchResultSelectedItems)
            {
                ADClientAbleGridSourceItem item = (ADClientAbleGridSourceItem)((ITreeGridNode)treenode).Data;
                SelectedElement selected = new SelectedElement();
                selected.Element = item.RenameElement;
                selected.SelectedBitmap = item.NodeSymbol;
                selected.SelectedMetaname = item.Type;
                selected.SelectedName = item.DisplayName;
                selected.SelectedNamespace = item.Path;
                selected.HasTemplate = item.HasTemplate;
                _selectedElements.Add(selected);
            }
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void RefreshSelectedNode()
        {
            if (uxTree.Visibility == Visibility.Visible)
            {
                this.uxElems.Updating(new System.Action(delegate
                {
                    this.uxTree_SelectionChanged(null, null);
                }), new TreeGridUpdatingArgs(this.IsListVisible));
            }
            else
            {
                FilterTree(null, false, false, null);
            }
        }

        private void uxTree_SelectionChanged(object sender, EventArgs e)
        {
            _synchronizing = true;
            try
            {
                this.uxBreadcrumb.SelectedItem = uxTree.SelectedItem;
            }
            finally
            {
                _synchronizing = false;
            }

            if (!_holdElemsSelection)
            {
                if (this.IsListVisible) // else(tree-only-mode) is designed to rapidly be unselected again (when node is selectable, adding it directly and closing dlg)
                {
                    uxColPath.Visibility = Visibility.Collapsed;
                }
                else if (uxTree.SelectionMode == SelectionMode.Single)
                {
                    SetSelectedElements(uxTree.SelectedItem as SelElemNode);
                    SetSelectedPath(uxTree.SelectedItem as SelElemNode);
                }
                else
                {
                    SetSelectedElements(ListUtil.Filter<SelElemNode>(uxTree.SelectedItems));
                }
                this._uxMnuSelParentInTree.IsEnabled = false;
                uxSearchedHint.Visibility = Visibility.Collapsed;

                if (uxTree.SelectedItem != null)
                {
                    SelElemNode node = (SelElemNode)uxTree.SelectedItem;
                    RememberSelectInTree(node.RenameElement);

                    if (System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Control && node.IsSelectable && !IsThisNodeFilteredInTree(node.ArgNode) && this.CloseDialog != null)
                    {
                        this.SetSelectedElements(node);
                        this.SetSelectedPath(node);
                        this.CloseDialog(this, EventArgs.Empty);
                        return;
                    }
                    ShowElems(node.UnfilteredSelectables);
                }
                else
                {
                    ShowElems(null);
                }
            }
            CheckEnabled();
        }

        private void SetSelectedPath(SelElemNode node)
        {
            _selectedPath.Clear();
            if (node != null)
            {
                if (node.IsSelectable)
                {
                    _selectedPath.Add(node.AsADClientAble);
                }
                while (node.Parent != null)
                {
                    node = node.Parent;
                    if (node.IsSelectable)
                    {
                        _selectedPath.Insert(0, node.AsADClientAble);
                    }
                }
            }
        }

        private void SetSelectedElements(SelElemNode node)
        {
            if (node != null)
            {
                _selectedElements.Clear();
                if (node.IsSelectable)
                {
                    SelectedElement selected = new SelectedElement();
                    selected.Element = node.RenameElement;
                    selected.SelectedBitmap = node.SelectedBitmap;
                    selected.SelectedMetaname = node.SelectedMetaname;
                    selected.SelectedName = node.SelectedName;
                    selected.SelectedNamespace = node.SelectedNamespace;
                    _selectedElements.Add(selected);
                }
                SelectionChanged?.Invoke(this, EventArgs.Empty);

                if (node.IsSelectable)
                {
                    RememberSelectInTree(node.RenameElement);
                }
            }
        }

        private void SetSelectedElements(IEnumerable<SelElemNode> nodes)
        {
            _selectedElements.Clear();
            foreach (SelElemNode node in nodes)
            {
                if (node.IsSelectable)
                {
                    SelectedElement selected = new SelectedElement();
                    selected.Element = node.RenameElement;
                    selected.SelectedBitmap = node.SelectedBitmap;
                    selected.SelectedMetaname = node.SelectedMetaname;
                    selected.SelectedName = node.SelectedName;
                    selected.SelectedNamespace = node.SelectedNamespace;
                    _selectedElements.Add(selected);
                }
            }
            SelectionChanged?.Invoke(this, EventArgs.Empty);

            if (_selectedElements.Count > 0)
            {
                RememberSelectInTree(_selectedElements[0].Element);
            }
        }

        private void RememberSelectInTree(ELElement select)
        {
            RuntimeConfiguration conf = Remember(this._purpose);
            if (conf != null)
            {
                conf.SelectInTree = select;
            }
        }

        private void ShowElems(IEnumerable<SelElemNode> nodes)
        {
            ITreeGridRootNode root = new RenmeNia.Windows.Controls.TreeGrid.TreeGridRootNode(uxElems);
            Tg.BeginUpdating(null, null, true);
            try
            {
                List<SelElemNode> srcNodes = null;
                if (nodes != null)
                {
                    srcNodes = nodes.ToList();
                    int order = 1;
                    foreach (SelElemNode node in srcNodes)
                    {
                        if (node.IsSelectable && !IsThisNodeFiltered(node.ArgNode))
                        {
                            ADClientAbleGridSourceItem ele = CreateElemItem(order, node);
                            order++;
                            if (order <= MAX_ENTRY_COUNT + 1) root.CreateChild(ele);
                        }
                    }
                    if (order > MAX_ENTRY_COUNT)
                    {
                        Msg.Warning(string.Format(NlsDlg.SelElemMaxEntriesWarning, MAX_ENTRY_COUNT, order));
                    }
                }

                uxElems.Root = root;

                if (srcNodes != null && srcNodes.Count > 10000)
                {
                    uxElems.SortMulti((List<TreeGridColumn>)null);
                }
            }
            finally
            {
                Tg.EndUpdating(false, true);
            }
            // select the first element if there is no element selected
            IList<ITreeGridNode> newElements = root.AllChildren;
            bool itemSelected = SearchResultSelectedItemsAny != null;
            if (newElements.Count > 0 && !itemSelected && _isTree && Mouse.LeftButton == MouseButtonState.Pressed)
            {
                SearchResultSelectedItem = newElements[0];
            }
        }

        private static ADClientAbleGridSourceItem CreateElemItem(int order, SelElemNode sub)
        {
            return new ADClientAbleGridSourceItem()
            {
                SeqText = sub.SeqText,
                RenameElement = sub.RenameElement,
                HasAccess = ModelLogin.HasAccess(sub.HasAccess),
                KLockStatus = sub.KLockStatus,
                NodeSymbol = sub.NodeSymbol,
                InternalOrder = order,
                Path = sub.SelectedNamespace,
                Type = sub.SelectedMetaname,
                IsReference = sub.IsReference,
                HasTemplate = sub.IsTemplate
            };
        }

        private void uxBreadcrumb_SelectedItemChanged(object sender, ActiproSoftware.Windows.ObjectPropertyChangedRoutedEventArgs e)
        {
            if (!_synchronizing) uxTree.SelectedItem = uxBreadcrumb.SelectedItem as ICustomNode;
        }

        public static System.Collections.IList GetTrail(object rootItem, object item)
        {
            XmlElement element = item as XmlElement;
            if (element == null)
            {
                return null;
            }
            List<XmlElement> trial = new List<XmlElement>();
            do
            {
                trial.Insert(0, element);
                if (element == rootItem)
                {
                    return trial;
                }
                element = element.ParentNode as XmlElement;
            } while (element != null);

            return null;
        }

        public static IList GetTrail(object rootItem, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            XmlElement item = rootItem as XmlElement;
            if (item == null)
            {
                return null;
            }

            string[] parts = path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return null;
            }

            string str = GetPathEntry(item);
            if (string.Compare(str, parts[0], StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                List<XmlElement> result = new List<XmlElement>(parts.Length);
                result.Add(item);
                for (int i = 1; i < parts.Length; i++)
                {
                    XmlNode child1 = item.FirstChild;
                    while (child1 != null)
                    {
                        XmlElement element1 = child1 as XmlElement;
                        if (element1 != null)
                        {
                            str = GetPathEntry(element1);
                            if (string.Compare(str, parts[i], StringComparison.CurrentCultureIgnoreCase) == 0)
                            {
                                break;
                            }
                        }
                        child1 = child1.NextSibling;
                    }
                    item = child1 as XmlElement;
                    if (item != null)
                    {
                        result.Add(item);
                    }
                    else
                    {
                        return null;
                    }
                }
                return result;
            }
            return null;
        }

        public static string GetPath(object item)
        {
            XmlElement eItem = item as XmlElement;
            if (eItem == null)
            {
                return null;
            }
            StringBuilder result = new StringBuilder();
            result.Append(GetPathEntry(eItem));

            XmlNode pItem = eItem.ParentNode;

            while (pItem != null && pItem.NodeType == XmlNodeType.Element)
            {
                result.Insert(0, '\\');
                XmlElement xelem = pItem as XmlElement;
                result.Insert(0, GetPathEntry(xelem));
                pItem = pItem.ParentNode;
            }
            return result.ToString();
        }

        private static string GetPathEntry(XmlElement element)
        {
            if (element == null || element.Attributes.Count == 0)
            {
                return string.Empty;
            }
            XmlAttribute nameAttr = element.Attributes["Name"];
            return nameAttr.Value;
        }

        // needed for fast (manual) coding of elemnt selection
        internal ADClientAble UniqueSelectedElement { get; set; }

        private void uxBreadcrumb_ConvertItem(object sender, BreadcrumbConvertItemEventArgs e)
        {
            if (e.TargetType == BreadcrumbConvertItemTargetType.Path)
            {
                // no State label allowed (we display root to avoid the 'Namespace' title)
                e.Path = "";
            }
            else if (BreadcrumbConvertItemTargetType.Trail == e.TargetType)
            {
                List<SelElemNode> trial = new List<SelElemNode>();
                SelElemNode item = e.Item as SelElemNode;
                if (item != null)
                {
                    trial.Add(item);
                    while (item.Parent != null)
                    {
                        item = item.Parent;
                        trial.Insert(0, item);
                    }
                    e.Trail = trial;
                }
            }
            else
            {
                throw new NotImplementedException("Unsupported Breadcrumb target type");
            }
        }

        public static readonly DependencyProperty AllowMultiSelectProperty =
    DependencyProperty.Register("AllowMultiSelect", typeof(bool), typeof(SelectElementControl));

        public static readonly DependencyProperty IsTreeVisibleProperty =
            DependencyProperty.Register("IsTreeVisible", typeof(bool), typeof(SelectElementControl),
                new PropertyMetadata(true));

        public static readonly DependencyProperty IsBreadcrumbVisibleProperty =
            DependencyProperty.Register("IsBreadcrumbVisible", typeof(bool), typeof(SelectElementControl),
                new PropertyMetadata(true));

        public static readonly DependencyProperty IsListVisibleProperty =
            DependencyProperty.Register("IsListVisible", typeof(bool), typeof(SelectElementControl),
                new PropertyMetadata(true));

        public static readonly DependencyProperty IsSearchVisibleProperty =
            DependencyProperty.Register("IsSearchVisible", typeof(bool), typeof(SelectElementControl),
                new PropertyMetadata(true));

        public static readonly DependencyProperty AllowDragProperty =
    DependencyProperty.Register("AllowDrag", typeof(bool), typeof(SelectElementControl));

        public static readonly DependencyProperty InjectedButtonsProperty =
            DependencyProperty.Register("InjectedButtons", typeof(object), typeof(SelectElementControl));

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == AllowMultiSelectProperty)
            {
                if (AllowMultiSelect)
                {
                    uxElems.SelectionMode = SelectionMode.Extended;
                }
                else
                {
                    uxElems.SelectionMode = SelectionMode.Single;
                }
            }
            else if (e.Property == IsBreadcrumbVisibleProperty ||
                     e.Property == IsTreeVisibleProperty ||
                     e.Property == IsSearchVisibleProperty ||
                     e.Property == IsListVisibleProperty)
            {
                CheckEnabled();
            }
        }

        private void uxFilterList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_isMany)
            {
                FilterChanged();
                return;
            }

            uxElems.Visibility = Visibility.Collapsed;
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                FocusHelper.SetDelayedIfActive(this.uxSearch);
            }
        }

        private void FilterChanged(List<ELElement> toSelect = null, bool force = false)
        {
            if (force || (_readyToWork && !_ignoreIsMany && (uxBtnSearch.IsEnabled || !_isMany)))
            {
                if (_isMany)
                {
                    if (!Ino.Site.Login.HasBulkMode && (FilteredType == null || FilteredType.Ocl == null))
                    {
                        uxTooManyHint.Visibility = Visibility.Visible;
                        uxElems.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        Cursor saveCursor = this.Cursor;
                        this.Cursor = Cursors.Wait;
                        try
                        {
                            List<ADClientAble> elements = FilterElements(_srvArg.SeqAllItems);

                            string pattern = ToSearchPattern(this.uxSearch.Text.Trim());

                            this._filterArg = ADM2AttrModifyAbleHelper.GetAsTree(this.Model ?? RenmeNia.ApplicationFramework.Public.Ino.Model, elements, pattern, false, false, false);
                            _filterArg.List = new List<ARG_NameAbleSelectDlgNode>();
                            if (_filterArg.Tree != null)
                            {
                                TreeToList(_filterArg.Tree, _filterArg.List, "");
                                uxTooManyHint.Visibility = Visibility.Collapsed;
                            }
                            uxElems.Visibility = Visibility.Visible;
                        }
                        finally
                        {
                            this.Cursor = saveCursor;
                        }
                    }
                }
                FilterTree(toSelect, false, false, _treeForMany ? new SelectElementControlForced(SelectElementControlArea.Tree) : null);
                if (_isFlat)
                {
                    FillSearchForFlatMode();
                }

                EnsureSelection();
            }
        }

        private void EnsureSelection()
        {
            if (_isTree && uxElems.SelectedItems.Count == 0)
            {
                ReadOnlyCollection<ITreeGridNode> children = uxElems.Root.UnfilteredChildren;
                if (children.Count > 0)
                {
                    uxElems.SelectedItem = children[0];
                }
            }
        }

        Dictionary<ELElement, string> _isManyOhPath = new Dictionary<ELElement, string>();

        private void TreeToList(InoClientTreeNode<ARG_NameAbleSelectDlgNode> node, List<ARG_NameAbleSelectDlgNode> result, string path)
        {
            result.Add(node.Value);
            this.NodeIndex[node.Value.Oh] = node;
            _isManyOhPath[node.Value.Oh] = path;

            if (!string.IsNullOrEmpty(path))
            {
                path += "::";
            }
            path += node.Value.Name;

            foreach (InoClientTreeNode<ARG_NameAbleSelectDlgNode> item in node.Sons)
            {
                this.TreeToList(item, result, path);
            }
        }

        readonly HashSet<ADClientAble> _unfilteredOnlyInList = new HashSet<ADClientAble>();
        readonly HashSet<ADClientAble> _unfilteredTree = new HashSet<ADClientAble>();

        private void FilterTree(List<ELElement> toSelect, bool selectOnlySelectables, bool selInTree, SelectElementControlForced forceFocus)
        {
            if (_readyToWork)
            {
                ICustomNode preSel = null; // this is a simple solution for filterchanged in many now without listeners
                if (toSelect == null)
                {
                    selInTree = false;
                    toSelect = new List<ELElement>();
                    foreach (SelectedElement elem in this.SelectedElements)
                    {
                        toSelect.Add(elem.Element);
                    }
                    if (!toSelect.Any())
                    {
                        if (uxTree != null)
                        {
                            preSel = uxTree.SelectedItem;
                        }
                    }
                }

                _unfilteredOnlyInList.Clear();
                _unfilteredTree.Clear();

                if (_isTree || _isFlat)
                {
                    FillUnfiltered(_srvArg.Tree);
                }
                else if (_isList)
                {
                    FillUnfiltered(_srvArg.List);
                }
                else if (_isMany)
                {
                    if (_treeForMany)
                    {
                        FillUnfiltered(_filterArg.Tree);
                    }
                    else
                    {
                        FillUnfiltered(_filterArg.List);
                    }
                }

                if (_isTree)
                {
                    _root = new SelElemNode(null, _srvArg.Tree, this, false);
                    if (uxTree != null)
                    {
                        uxTree.Root = _root;
                        uxTree.Refresh();
                        if (preSel != null)
                        {
                            Visibility vis = uxSearchedHint.Visibility;
                            preSel = _root.FindNode(preSel.AsADClientAble);
                            uxTree.SelectedItem = preSel;
                            uxSearchedHint.Visibility = vis;
                        }
                    }
                    uxBreadcrumb.RootItem = _root;
                }
                else if (_isFlat)
                {
                    if (uxTree != null) uxTree.Root = null;
                    uxBreadcrumb.RootItem = null;
                    FillSearchForFlatMode();
                }
                else if (_isList)
                {
                    if (uxTree != null) uxTree.Root = null;
                    uxBreadcrumb.RootItem = null;
                    _root = new SelElemNode(null, null, this, false);
                    InoClientTreeNode<ARG_NameAbleSelectDlgNode> dummy = new InoClientTreeNode<ARG_NameAbleSelectDlgNode>();
                    List<SelElemNode> myList = new List<SelElemNode>();

                    foreach (ARG_NameAbleSelectDlgNode itemNode in _srvArg.List)
                    {
                        SelElemNode elemNode = new SelElemNode(_root, new InoClientTreeNode<ARG_NameAbleSelectDlgNode>(dummy, itemNode), this, uxColPath.Visibility == Visibility.Visible);
                        if (!IsNodeFilteredInTree(elemNode.ArgNode))
                        {
                            _root.Children.Add(elemNode);
                        }
                        myList.Add(elemNode);
                    }

                    ShowElems(myList);
                }
                else if (_isMany)
                {
                    List<SelElemNode> myList = new List<SelElemNode>();
                    if (_treeForMany)
                    {
                        uxBreadcrumb.RootItem = null;
                        _root = new SelElemNode(null, _filterArg.Tree, this, false);
                        if (uxTree != null)
                        {
                            uxTree.Root = _root;
                            uxTree.Refresh();
                        }
                    }
                    else
                    {
                        if (this._filterArg.List != null)
                        {
                            if (uxTree != null) uxTree.Root = null;
                            uxBreadcrumb.RootItem = null;
                            _root = new SelElemNode(null, null, this, false);
                            InoClientTreeNode<ARG_NameAbleSelectDlgNode> dummy = new InoClientTreeNode<ARG_NameAbleSelectDlgNode>();
                            foreach (ARG_NameAbleSelectDlgNode itemNode in this._filterArg.List)
                            {
                                SelElemNode elemNode = new SelElemNode(_root, new InoClientTreeNode<ARG_NameAbleSelectDlgNode>(dummy, itemNode), this, false);
                                if (!IsNodeFilteredInTree(elemNode.ArgNode))
                                {
                                    _root.Children.Add(elemNode);
                                }

                                elemNode.IsManyPath = _isManyOhPath[itemNode.Oh];
                                myList.Add(elemNode);
                            }

                            ShowElems(myList);
                        }
                    }
                }
                else
                {
                    uxBreadcrumb.RootItem = null;
                    if (uxTree != null)
                    {
                        uxTree.Root = null;
                        uxTree.Refresh();
                    }
                }

                if (!_dontSelect)
                {
                    Select(toSelect, selectOnlySelectables, selInTree, forceFocus);
                }
            }
        }

        private void FillSearchForFlatMode()
        {
            _root = new SelElemNode(null, _srvArg.Tree, this, false);
            uxTree.Root = _root;
            SelElemNode root = _root;
            if (root != null)
            {
                string search = uxSearch.Text;
                if (string.IsNullOrEmpty(search)) { search = "*"; }
                List<ELElement> resultList = new List<ELElement>();
                Search(root.InoNode, search, resultList, new HashSet<ELElement>());
                uxColPath.Visibility = Visibility.Visible;
                ShowElems(this.GetNodes<SelElemNode>(resultList, false));
                this._uxMnuSelParentInTree.IsEnabled = false;
                uxSearchedHint.Visibility = Visibility.Collapsed;
                uxSearchedElem.DataContext = uxSearch.DataContext;
            }
        }

        private void Select(List<ELElement> toSelect, bool selectOnlySelectables, bool selInTree, SelectElementControlForced forceFocus)
        {
            // ticket #88277: if element is created with in-place-editing, wait for the end of this session before changing the selection
            if (!IsVisible)
            {
                DispatcherHelper.ApplicationIdle(() =>
                {
                    try
                    {
                        DoSelect(toSelect, selectOnlySelectables, selInTree, forceFocus);
                    }
                    catch (Exception)
                    {
                    }
                });
            }
            else
            {
                DoSelect(toSelect, selectOnlySelectables, selInTree, forceFocus);
            }
        }

        private void DoSelect(List<ELElement> toSelect, bool selectOnlySelectables, bool selInTree, SelectElementControlForced forceFocus)
        {
            if (_root != null)
            {
                SelElemNode foundNode = null;
                bool promised = false;
                bool beginInvoked = false;
                if (toSelect != null && toSelect.Count > 0)
                {
                    if (!this.IsListVisible)
                    {
                        selInTree = true;
                    }
                    else if ((toSelect.Count > 1) || _isList || _isMany)
                    {
                        selInTree = false;
                    }

                    Dictionary<ELElement, SelElemNode> mulSelected = new Dictionary<ELElement, SelElemNode>();
                    SelElemNode firstNode = null;
                    SelElemNode parseUpNode = null;
                    if (selInTree)
                    {
                        uxTree.SelectedItems.Clear();
                    }
                    // preselect data in list
                    if (this.IsListVisible || selInTree)
                    {
                        foreach (ELElement item in toSelect)
                        {
                            SelElemNode node;
                            if ((_isMany && !_treeForMany) || _isList)
                            {
                                node = _root.FindChild(item);
                            }
                            else
                            {
                                node = _root.FindNode(item);
                            }
                            if (node != null)
                            {
                                if (selInTree)
                                {
                                    foundNode = SelectNodeOrParentInTree(node, selectOnlySelectables);
                                }
                                else
                                {
                                    if (!IsThisNodeFiltered(node.ArgNode))
                                    {
                                        if (firstNode == null)
                                        {
                                            firstNode = node;
                                        }
                                        mulSelected[node.RenameElement] = node;
                                    }
                                }
                            }
                            else
                            {
                                InoClientTreeNode<ARG_NameAbleSelectDlgNode> iNode;
                                if ((parseUpNode == null) && NodeIndex.TryGetValue(item, out iNode))
                                {
                                    if (iNode.Parent?.Value != null)
                                    {
                                        parseUpNode = _root.FindNode(iNode.Parent.Value.Oh);
                                        if (parseUpNode != null && IsThisNodeFilteredInTree(parseUpNode.ArgNode)) parseUpNode = null; // das ist in einem Namespace, das null selektiert und wegen des Search-Feldes muss die Liste gelöscht werden
                                    }
                                }
                            }
                        }
                    }
                    if ((firstNode != null) || _isList || _isMany)
                    {
                        if (!_isList && !(_isMany && _treeForMany == false))
                        {
                            if (firstNode != null)
                            {
                                if (firstNode.IsSelectable)
                                {
                                    uxTree.SelectedItem = firstNode.Parent;
                                }
                                else
                                {
                                    uxTree.SelectedItem = firstNode;
                                    SelElemNode node = firstNode.Parent;
                                    while (uxTree.SelectedItem == null)
                                    {
                                        uxTree.SelectedItem = node;
                                        node = node.Parent;
                                        if (node == null) break;
                                    }
                                }
                                promised = true;
                            }
                        }
                        ITreeGridNode fn = null;
                        if (uxElems.Root?.AllChildren != null)
                        {
                            SearchResultSelectedItem = null;
                            foreach (ITreeGridNode item in uxElems.Root.AllChildren)
                            {
                                ADClientAbleGridSourceItem node = (ADClientAbleGridSourceItem)item.Data;
                                if (mulSelected.ContainsKey(node.RenameElement))
                                {
                                    fn = item;
                                    if (AllowMultiSelect)
                                    {
                                        promised = true;
                                        uxElems.SelectedItems.Add(item);
                                    }
                                    else
                                    {
                                        promised = true;
                                        SearchResultSelectedItem = item;
                                        break;
                                    }
                                }
                            }
                        }
                        if (fn != null)
                        {
                            bool scroll2beginvoke = (
                                (forceFocus == null || forceFocus.Area == SelectElementControlArea.List) &&
                                Mouse.LeftButton == MouseButtonState.Pressed);
                            Tg.BeginScrollToItem(fn, scroll2beginvoke, null);
                            if (scroll2beginvoke) beginInvoked = true;
                        }
                    }
                    else if (parseUpNode != null) // das ist nur nötig, wenn das node selektieren hinter dem Filter versteckt wurde
                    {
                        uxTree.SelectedItem = parseUpNode;
                        promised = true;
                    }
                }

                if (uxTree.SelectedItem == null && !_isList && !(_isMany && _treeForMany == false) && !promised)
                {
                    SelElemNode selNode = _root.FindSelectableParent();
                    if (selNode != null)
                    {
                        if (IsListVisible)
                        {
                            // only fallback selection when breadcrump is visible
                            // otherwise the click coordinate is invalid since elemen selection changes while dialog is closed
                            if (uxSearchedHint.Visibility.Equals(Visibility.Visible))
                            {
                                StartSearch();
                            }
                            else
                            {
                                uxTree.SelectedItem = selNode;
                            }
                        }
                        else
                        {
                            foreach (SelElemNode aSel in selNode.Children)
                            {
                                if (aSel.IsSelectable)
                                {
                                    uxTree.SelectedItem = aSel;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (uxSearchedHint.Visibility.Equals(Visibility.Visible))
                    {
                        StartSearch();
                    }
                }

                if (!beginInvoked && forceFocus != null)
                {
                    if (!_isList)
                    {
                        if (!(_isMany && _treeForMany == false) && forceFocus.Area == SelectElementControlArea.Tree)
                        {
                            if (uxTree.SelectedItem != null)
                            {
                                uxTree.Focus(uxTree.SelectedItem);
                            }
                        }
                    }

                    if (forceFocus.Area == SelectElementControlArea.List)
                    {
                        ITreeGridNode node = SearchResultSelectedItemsAny;
                        if (node != null)
                        {
                            Tg.BeginScrollToItem(node, true, null);
                        }
                    }
                }
                else if (foundNode != null)
                {
                    uxTree.ScrollIntoView(foundNode);
                }
            }
        }

        private SelElemNode SelectNodeOrParentInTree(SelElemNode selnode, bool selectOnlySelectables)
        {
            while (selnode != null)
            {
                if (!IsNodeFilteredInTree(selnode.ArgNode))
                {
                    SelElemNode possibleSelection = selnode;
                    if (selectOnlySelectables)
                    {
                        possibleSelection = this.FindSelectable(selnode) ?? selnode;
                    }

                    if (uxTree.SelectionMode == SelectionMode.Single)
                    {
                        uxTree.SelectedItem = possibleSelection;
                    }
                    else
                    {
                        List<ICustomNode> ns = uxTree.SelectedItems;
                        ns.Add(possibleSelection);
                        uxTree.SelectedItems = ns;
                    }

                    return selnode;
                }

                selnode = selnode.Parent;
            }

            return null;
        }

        private SelElemNode FindSelectable(SelElemNode selnode)
        {
            if (selnode.ArgNode.IsSelectAble)
            {
                return selnode;
            }
            foreach (SelElemNode child in selnode.Children)
            {
                SelElemNode child2 = FindSelectable(child);
                if (child2 != null)
                {
                    return child2;
                }
            }
            return null;
        }

        private void uxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    // ignore, let kvm do hide this dialog
                }
                else
                {
                    StartSearch();
                }
            }
        }

        private void StartSearch()
        {
            string filter = this.uxSearch.Text.Trim();
            if (!string.IsNullOrEmpty(filter))
            {
                SEARCH_HISTORY_LIST.Remove(filter);
                SEARCH_HISTORY_LIST.Insert(0, filter);
                uxSearch.SelectedIndex = 0;
            }

            if (_isMany)
            {
                this._treeForMany = false;
                this.IsTreeVisible = false;
                uxTree.Visibility = Visibility.Collapsed;
                this.IsListVisible = true;
                uxElemPanel.Visibility = Visibility.Visible;
                this.uxColPath.Visibility = Visibility.Visible;
                this.uxColType.Visibility = Visibility.Collapsed;
                this.FilterChanged();
                return;
            }

            if (this.IsListVisible)
            {
                SelElemNode node = uxSearch.DataContext as SelElemNode;
                if (node != null)
                {
                    List<ELElement> resultList = new List<ELElement>();
                    Search(node.InoNode, uxSearch.Text.Trim(), resultList, new HashSet<ELElement>());
                    uxColPath.Visibility = Visibility.Visible;
                    ShowElems(this.GetNodes<SelElemNode>(resultList, false));
                    this._uxMnuSelParentInTree.IsEnabled = resultList.Count > 0;
                    if (!_isFlat)
                    {
                        uxSearchedHint.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        uxSearchedHint.Visibility = Visibility.Collapsed;
                    }
                    uxSearchedElem.DataContext = uxSearch.DataContext;
                    return;
                }
            }
            else
            {
                InoClientTreeNode<ARG_NameAbleSelectDlgNode> sonNode = null;
                SelElemNode selNode = uxSearch.DataContext as SelElemNode;
                if (selNode != null)
                {
                    sonNode = selNode.InoNode;
                }
                bool searchStart = sonNode == null;
                bool cont = true;
                while (cont)
                {
                    cont = false;
                    InoClientTreeNode<ARG_NameAbleSelectDlgNode> found = this.Search(_root.InoNode, sonNode, uxSearch.Text.Trim(), ref searchStart);
                    if (found != null)
                    {
                        SelElemNode sth = this._root.FindNode(found.Value.Oh);
                        if (sth != null && this.IsThisNodeFilteredInTree(sth.ArgNode)) sth = null; // If the element is in Path of a Namespace, the node gets selected and made the search field unusable
                        uxTree.SelectedItem = sth;
                    }
                    else
                    {
                        if (RenmeNia.Windows.StandardDialog.AskBox.Show(Ino.Window, NlsDlg.SelElemSearchEndTitle, NlsDlg.SelElemSearchEndAsk,
                              RenmeNia.Windows.StandardDialog.AskBoxType.Question, RenmeNia.Windows.StandardDialog.AskBoxButtons.OkCancel) == RenmeNia.Windows.StandardDialog.AskBoxResult.Yes)
                        {
                            cont = true;
                            searchStart = true;
                        }
                    }
                }
            }
        }

        bool Match(InoClientTreeNode<ARG_NameAbleSelectDlgNode> node, string pattern)
        {
            return node.Value.IsSelectAble && Util.Extensions.Globber.Glob(node.Value.Name, ToSearchPattern(pattern)) && !IsThisNodeFiltered(node.Value);
        }

        string ToSearchPattern(string inputString)
        {
            if (string.IsNullOrEmpty(inputString))
            {
                inputString = "*";
            }
            else if (inputString.IndexOf('*') == -1)
            {
                if (inputString[0] != '*')
                {
                    inputString = '*' + inputString;
                }
                if (inputString.Last() != '*')
                {
                    inputString += '*';
                }
            }
            return inputString;
        }

        private InoClientTreeNode<ARG_NameAbleSelectDlgNode> Search(InoClientTreeNode<ARG_NameAbleSelectDlgNode> node, InoClientTreeNode<ARG_NameAbleSelectDlgNode> searchStart, string pattern, ref bool searchRunning)
        {
            if (searchRunning)
            {
                if (Match(node, pattern))
                {
                    return node;
                }
            }
            else
            {
                if (node == searchStart)
                {
                    searchRunning = true;
                }
            }
            if (node.Sons != null)
            {
                foreach (InoClientTreeNode<ARG_NameAbleSelectDlgNode> sonNode in node.Sons)
                {
                    InoClientTreeNode<ARG_NameAbleSelectDlgNode> found = this.Search(sonNode, searchStart, pattern, ref searchRunning);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        private List<T> GetNodes<T>(List<ELElement> elems, bool forTree) where T : ICustomNode
        {
            List<T> result = new List<T>();
            foreach (ELElement elem in elems)
            {
                SelElemNode node = _root.FindNode(elem);
                if (node != null && ((forTree && !this.IsNodeFilteredInTree(node.ArgNode)) || (!forTree && !IsNodeFiltered(node.ArgNode))))
                {
                    result.Add((T)(object)node);
                }
            }
            return result;
        }

        private void Search(InoClientTreeNode<ARG_NameAbleSelectDlgNode> node, string pattern, List<ELElement> result, HashSet<ELElement> resultHash)
        {
            if (node.Sons != null)
            {
                foreach (InoClientTreeNode<ARG_NameAbleSelectDlgNode> sonNode in node.Sons)
                {
                    if (Match(sonNode, pattern))
                    {
                        if (!resultHash.Contains(sonNode.Value.Oh))
                        {
                            result.Add(sonNode.Value.Oh);
                            resultHash.Add(sonNode.Value.Oh);
                        }
                    }
                    Search(sonNode, pattern, result, resultHash);
                }
            }
        }

        private void uxSearchHint_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FocusHelper.Set(uxSearch);
        }

        private void InoButton_Click(object sender, RoutedEventArgs e)
        {
            ADClientAbleGridSourceItem selected = SearchResultSelectedItem.Data as ADClientAbleGridSourceItem;
            if (selected != null)
            {
                try
                {
                    _holdElemsSelection = true;
                    Select(new System.Collections.Generic.List<ELElement> { selected.Element }, false, false, null);
                }
                finally
                {
                    _holdElemsSelection = false;
                }
            }
        }

        private void FillUnfiltered(List<ARG_NameAbleSelectDlgNode> list)
        {
            if (list == null || !list.Any()) return;

            if (FilteredType == null || FilteredType.Ocl == null)
            {
                list.ForEach(x => _unfilteredTree.Add(x.Oh));
            }
            else
            {
                List<ARG_NameAbleSelectDlgNode> filteredNodes = list.Where(x => FilteredType.Ocl == x.Oh.GetOclClass()).ToList();
                if (!filteredNodes.Any()) return;
                if (!FilteredType.IsStereotype)
                {
                    filteredNodes.ForEach(x => _unfilteredTree.Add(x.Oh));
                }
                else
                {
                    List<ARG_NameAbleSelectDlgNode> filteredStereotypes = filteredNodes.Where(x => x.Oh is MMStereotypeAble).ToList();
                    List<MMStereotype> types = ServerUtilities.GetElementView<MMStereotypeAble, MMStereotype>(filteredNodes[0].Oh.Context, filteredStereotypes.Select(x => (ELElement)x.Oh).ToList(), K_VW2.StereotypeId);

                    Dictionary<MMStereotype, List<ADClientAble>> map = new Dictionary<MMStereotype, List<ADClientAble>>();
                    for (int i = 0; i < types.Count; i++)
                    {
                        MMStereotype st = types[i];
                        ADClientAble item = filteredStereotypes[i].Oh;
                        if (!map.ContainsKey(st)) map[st] = new List<ADClientAble>();
                        map[st].Add(item);
                    }

                    foreach (var kvp in map)
                    {
                        MMStereotypeAble firstItem = kvp.Value.FirstOrDefault() as MMStereotypeAble;
                        if (firstItem != null && FilteredType.Name.Equals(firstItem.GetDisplayType(K_CLIENT_LOCATION.CForGrid)))
                        {
                            _unfilteredTree.AddRange(kvp.Value);
                            break;
                        }
                    }
                }
            }
        }

        private bool FillUnfiltered(InoClientTreeNode<ARG_NameAbleSelectDlgNode> node)
        {
            if (node?.Sons == null) return false;

            bool wasAccepted = false;
            foreach (InoClientTreeNode<ARG_NameAbleSelectDlgNode> inode in node.Sons)
            {
                if (FillUnfiltered(inode))
                {
                    wasAccepted = true;
                }
            }

            if (wasAccepted)
            {
                _unfilteredTree.Add(node.Value.Oh);
                return true;
            }

            if (IsThisNodeFiltered(node.Value))
            {
                return false;
            }
            else if (!IsThisNodeFilteredInTree(node.Value))
            {
                _unfilteredTree.Add(node.Value.Oh);
                return true;
            }
            else if (node.Value.IsSelectAble)
            {
                _unfilteredOnlyInList.Add(node.Value.Oh);
                return true;
            }
            return false;
        }

        public bool IsNodeFiltered(ARG_NameAbleSelectDlgNode node)
        {
            return !_unfilteredOnlyInList.Contains(node.Oh) && !_unfilteredTree.Contains(node.Oh);
        }

        public bool IsNodeFilteredInTree(ARG_NameAbleSelectDlgNode node)
        {
            return !_unfilteredTree.Contains(node.Oh);
        }

        public bool IsThisNodeFiltered(ARG_NameAbleSelectDlgNode node)
        {
            if (this.FilteredType == null) return false;
            if (this.FilteredType.Ocl == null) return false;
            return !this.FilteredType.IsAssignableFrom(new FilterType(node));
        }

        bool IsThisNodeFiltered(ADClientAble oh)
        {
            if (this.FilteredType == null) return false;
            if (this.FilteredType.Ocl == null) return false;
            return !this.FilteredType.IsAssignableFrom(new FilterType(oh));
        }

        List<ADClientAble> FilterElements(List<ADClientAble> elements)
        {
            if (FilteredType == null) return elements;
            if (FilteredType.Ocl == null) return elements;
            List<ADClientAble> result = new List<ADClientAble>();
            List<ADClientAble> elementsF = elements.Where(x => FilteredType.Ocl == x.GetOclClass()).ToList();
            if (!elementsF.Any()) return elementsF;
            if (!FilteredType.IsStereotype)
            {
                result.AddRange(elementsF);
            }
            else
            {
                List<MMStereotypeAble> stereotypes = elementsF.OfType<MMStereotypeAble>().ToList();
                List<MMStereotype> types = ServerUtilities.GetElementView<MMStereotypeAble, MMStereotype>(elementsF[0].Context, stereotypes.OfType<ELElement>().ToList(), K_VW2.StereotypeId);

                Dictionary<MMStereotype, List<ADClientAble>> map = new Dictionary<MMStereotype, List<ADClientAble>>();
                for (int i = 0; i < types.Count; i++)
                {
                    MMStereotype st = types[i];
                    ADClientAble item = stereotypes[i] as ADClientAble;
                    if (!map.ContainsKey(st)) map[st] = new List<ADClientAble>();
                    map[st].Add(item);
                }

                foreach (var kvp in map)
                {
                    MMStereotypeAble firstItem = kvp.Value.FirstOrDefault() as MMStereotypeAble;
                    if (firstItem != null && FilteredType.Name.Equals(firstItem.GetDisplayType(K_CLIENT_LOCATION.CForGrid)))
                    {
                        result.AddRange(kvp.Value);
                        break;
                    }
                }

                if (stereotypes.Count == 0)
                {
                    result.AddRange(elementsF);
                }
            }

            return result;
        }

        FilterType FilteredType { get { return uxFilterList.SelectedItem as FilterType; } }

        public bool IsThisNodeFilteredInTree(ARG_NameAbleSelectDlgNode node)
        {
            if (this.IsThisNodeFiltered(node)) return true;
            if (this.AreLeafsInTreeVisible) return false;
            InoClientTreeNode<ARG_NameAbleSelectDlgNode> sel;
            if (!this.NodeIndex.TryGetValue(node.Oh, out sel))
            {
                return true;
            }
            if (sel.Sons == null)
            {
                return false;
            }
            return sel.Sons.All(x => this.IsNodeFiltered(x.Value));
        }



        private void ModalDialog_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F && System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Control)
            {
                FocusHelper.Set(this.uxSearch);
                e.Handled = true;
            }
        }

        private void SearchButton_Clicked(object sender, ActiproSoftware.Windows.Controls.Ribbon.Controls.ExecuteRoutedEventArgs e)
        {
            StartSearch();
            e.Handled = true;
        }


        internal delegate void NewWizardClosedWithOkay();

        internal event NewWizardClosedWithOkay NewWizardClosedWithOkayEvent;

        bool oBtnNew_Click()
        {
            if (_srvArg.CreateImpl == K_NAMEABLE_CREATE.NO_DIRECT_CREATE)
            {
                return false;
            }

            if ((this.uxTree.SelectedItem?.AsADClientAble) != null)
            {
                _srvArg.OhTreePos = this.uxTree.SelectedItem.AsADClientAble;
            }

            try
            {
                ELContAsgnAble createdElement = null;

                ARG_NameAbleSelectCreateUniqueSelection msgAndUnique =
                    ADM2AttrModifyAbleHelper.GetNameAbleSelectCreateUniqueSelection(this.Model ?? Ino.Model,
                    _srvArg.CreateImpl,
                    _srvArg.SeqCbCreate,
                    new List<ARG_PropVal>());
                if (!string.IsNullOrEmpty(msgAndUnique.Msg))
                {
                    Msg.Error(msgAndUnique.Msg);
                }
                else if (msgAndUnique.OhTemplate != null && msgAndUnique.OhSelection != null)
                {
                    string text = _purpose is PurposeRequirementForCreate ? NlsDlg.NmspReqTextRequired : NlsDlg.NmspReqTextCreate;
                    DlgCreateRequirement dlgcr = new DlgCreateRequirement(msgAndUnique, text);

                    bool? result = dlgcr.DialogResult;
                    if (result.GetValueOrDefault())
                    {
                        createdElement = (ELContAsgnAble)dlgcr.NewElement;
                    }
                    else
                    {
                        return false;
                    }

                    CloseIt = true;
                    AddedElements.Add(createdElement);
                    FrameworkAccess.RefreshModelAdd(new ElementSet(createdElement));

                    if (_isTree || (_isMany && _treeForMany))
                    {
                        InoClientTreeNode<ARG_NameAbleSelectDlgNode> parentNode = EnshureNode(createdElement.Owner);
                        if (parentNode != null)
                        {
                            CreateNode(parentNode, createdElement);
                        }
                    }
                    else if (_isList || _isMany)
                    {
                        if (_isList)
                        {
                            _srvArg.List.Add(CreateEntry(createdElement as ADClientAble, createdElement.DisplayNSName, createdElement.DisplayBitmap));
                        }
                        else
                        {
                            _srvArg.SeqAllItems.Add(createdElement as ADClientAble);
                        }
                        CheckRoot(_srvArg);
                    }
                    if (IsThisNodeFiltered((ADClientAble)createdElement)) uxFilterList.SelectedItem = null;
                    FilterTree(new System.Collections.Generic.List<ELElement> { createdElement }, false, false, null);
                    if (!AllowMultiSelect) return true;
                }
                else
                {
                    DlgCreateElementWizard dlgceu = new DlgCreateElementWizard(_srvArg, this.Model ?? Ino.Model, _purpose);
                    bool? result = dlgceu.ShowDialog();
                    if (result.GetValueOrDefault())
                    {
                        try
                        {
                            RenmeNia.ApplicationFramework.Public.Ino.Model.BeginCommandSequence(RenmeNia.Nls.NlsDlg.CreateWizardTitle, null);
                            bool multiCreateSelection = false;

                            List<ADClientAble> selectedElements = ListUtil.Filter<ADClientAble>(dlgceu.SelectedElements);

                            PurposePropertyValue pp = _purpose as PurposePropertyValue;
                            if (pp != null && UniqueSelectedElement != null)
                            {
                                // note: in this case the user is free to select multiple select element without template. \
                                // for exmaple for namespace select in method form, select arguments in reqs, ... In those cases this multi-item will be applied as parameters to the template
                                // however, for codeword, graphical representation there are only direct class hints and only one can be allowed as additional selectionn alongside any kind of template
                                if ((int)pp.VAttr == 14341 || (int)pp.VAttr == 14342) // K_IMAGE CODEWORDS
                                {
                                    multiCreateSelection = true;
                                    selectedElements.Add(UniqueSelectedElement);
                                }
                            }
                            Point dummy = new Point();
                            string preferedName = dlgceu.PreferedName;
                            if (!string.IsNullOrEmpty(preferedName))
                            {
                                createdElement = dlgceu.SelectedTemplate.EvaluateTemplateWithName(selectedElements, null, dummy, dummy, dummy, null, null, preferedName, true) as ELContAsgnAble;
                            }
                            else
                            {
                                createdElement = dlgceu.SelectedTemplate.EvaluateTemplateDlg(selectedElements.Cast<ELElement>().ToList()) as ELContAsgnAble;
                            }
                            if (multiCreateSelection)
                            {
                                createdElement = dlgceu.SelectedElements[0] as ELContAsgnAble;
                            }
                            AddedElements.Add(createdElement);
                            FrameworkAccess.RefreshModelAdd(new ElementSet(createdElement));
                        }
                        catch (Exception ex)
                        {
                            Msg.Error(ex.Message);
                        }
                        finally
                        {
                            RenmeNia.ApplicationFramework.Public.Ino.Model.EndCommandSequence();
                        }

                        if (createdElement != null)
                        {
                            if (_isTree || (_isMany && _treeForMany))
                            {
                                InoClientTreeNode<ARG_NameAbleSelectDlgNode> parentNode = EnshureNode(createdElement.Owner);
                                if (parentNode != null)
                                {
                                    CreateNode(parentNode, createdElement);
                                }
                            }
                            else if (_isList || _isMany)
                            {
                                if (_isList)
                                {
                                    _srvArg.List.Add(CreateEntry(createdElement as ADClientAble, createdElement.DisplayNSName, createdElement.DisplayBitmap));
                                }
                                else
                                {
                                    _srvArg.SeqAllItems.Add(createdElement as ADClientAble);
                                    FilterChanged(new List<ELElement> { createdElement }, true);
                                }
                                CheckRoot(_srvArg);
                            }
                            List<ELElement> select = new List<ELElement> { createdElement };
                            if (AllowMultiSelect)
                            {
                                foreach (SelectedElement element in this.SelectedElements)
                                {
                                    select.Add(element.Element);
                                }
                            }
                            if (!_isMany || _treeForMany)
                            {
                                if (IsThisNodeFiltered((ADClientAble)createdElement)) uxFilterList.SelectedItem = null;
                                FilterTree(select, false, false, null);
                            }
                            if (!AllowMultiSelect)
                            {
                                return true;
                            }
                        }
                    }
                    if (createdElement != null)
                    {
                        NewWizardClosedWithOkayEvent?.Invoke();
                    }
                }
            }
            catch (Exception ex)
            {
                Msg.Error(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// call from outside in Oh command context, that does not call OhBtn_Click method
        /// </summary>
        public bool CallTemplateWizard()
        {
            try
            {
                GenericsSelectDlg sed = new GenericsSelectDlg((CLTemplateAbleElement)SelectedElements[0].Element);
                if (sed.ShowDialog().GetValueOrDefault())
                {
                    AddedElements.Add(sed.SelectedMappingClass);
                    FrameworkAccess.RefreshModelAdd(new ElementSet(sed.SelectedMappingClass));

                    if (_isTree)
                    {
                        InoClientTreeNode<ARG_NameAbleSelectDlgNode> parentNode = EnshureNode(((ELContAsgnAble)sed.SelectedMappingClass).Owner);
                        if (parentNode != null)
                        {
                            CreateNode(parentNode, (ELContAsgnAble)sed.SelectedMappingClass);
                        }
                    }
                    else if (_isList || _isMany)
                    {
                        if (_isList)
                        {
                            _srvArg.List.Add(CreateEntry(sed.SelectedMappingClass as ADClientAble, sed.SelectedMappingClass.DisplayNSName, sed.SelectedMappingClass.DisplayBitmap));
                        }
                        else
                        {
                            _srvArg.SeqAllItems.Add(sed.SelectedMappingClass as ADClientAble);
                            FilterChanged(new List<ELElement> { sed.SelectedMappingClass }, true);
                        }
                        CheckRoot(_srvArg);
                    }
                    List<ELElement> select = new List<ELElement> { sed.SelectedMappingClass };
                    if (!_isMany) FilterTree(select, false, false, null);
                    if (!AllowMultiSelect)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Msg.Error(ex.Message);
            }
            return false;
        }

        private ARG_NameAbleSelectDlgNode CreateEntry(ADClientAble adClientAble, string name, string bitmap)
        {
            Type oclClass = adClientAble.GetOclClass();
            MMStereotypeAble asStereotype = adClientAble as MMStereotypeAble;
            string gap;
            if (asStereotype == null)
            {
                gap = ServerUtil.GetEnumName(K_ENUM.K_VOCL, (int)oclClass.GetVOclOf(), adClientAble.Context);
            }
            else
            {
                gap = asStereotype.GetDisplayType(K_CLIENT_LOCATION.CForGrid);
            }
            ARG_NameAbleSelectDlgNode ret = new ARG_NameAbleSelectDlgNode(adClientAble, name, bitmap, true, false, null, "", gap, true, false, false);
            return ret;
        }

        private InoClientTreeNode<ARG_NameAbleSelectDlgNode> CreateNode(InoClientTreeNode<ARG_NameAbleSelectDlgNode> parentNode, ELContAsgnAble elem)
        {
            ARG_NameAbleSelectDlgNode node = CreateEntry(elem as ADClientAble, elem.DisplayName, elem.DisplayBitmap);
            if (parentNode == null)
            {
                parentNode = new InoClientTreeNode<ARG_NameAbleSelectDlgNode>();
            }
            InoClientTreeNode<ARG_NameAbleSelectDlgNode> result = new InoClientTreeNode<ARG_NameAbleSelectDlgNode>(parentNode, node);
            this.NodeIndex[elem] = result;
            return result;
        }

        private InoClientTreeNode<ARG_NameAbleSelectDlgNode> EnshureNode(ELContainerAble parent)
        {
            if (parent == null)
            {
                return null;
            }
            if (this.NodeIndex.TryGetValue(parent, out InoClientTreeNode<ARG_NameAbleSelectDlgNode> node))
            {
                return node;
            }
            ELContAsgnAble cont = parent as ELContAsgnAble;
            if (cont == null)
            {
                return null;
            }
            InoClientTreeNode<ARG_NameAbleSelectDlgNode> parentNode = this.EnshureNode(cont.Owner);
            if (parentNode == null)
            {
                return null;
            }
            node = this.CreateNode(parentNode, cont);
            return node;
        }

        List<SelectedElement> _selectedElements = new List<SelectedElement>();
        List<ELElement> _selectedPath = new List<ELElement>();

        private ReadOnlyCollection<SelectedElement> getSelectedElements()
        {
            return new ReadOnlyCollection<SelectedElement>(_selectedElements);
        }

        private ReadOnlyCollection<ELElement> getSelectedPath()
        {
            return new ReadOnlyCollection<ELElement>(_selectedPath);
        }

        public void Unbind()
        {
            this.uxTree.DataContext = null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [DebuggerNonUserCode]
        internal virtual void UnbindFromConfiguration()
        {
            oUnbindFromConfiguration();
        }

        private void oUnbindFromConfiguration()
        {
            // just break the many binding, to end memory leak

            foreach (ColumnDefinition cd in uxTreeSplitterList.ColumnDefinitions)
            {
                BindingOperations.ClearAllBindings(cd);
            }
        }

        class TreeDragSource
        {
        }

        void IDragDropStarter.StartDragDrop()
        {
            if (AllowDrag)
            {
                // #74241 use tree grid node, since it works for both list or tree mode (cast to ADCAG source item)
                List<object> dragElements = new List<object>();
                foreach (object item in SearchResultSelectedItems)
                {
                    ADClientAbleGridSourceItem sourceItem = (ADClientAbleGridSourceItem)((ITreeGridNode)item).Data;
                    dragElements.Add(sourceItem.RenameElement);
                }
                System.Windows.DataObject dragData = DragDropUtils.GetElementDragDataObject(this, dragElements, null);
                System.Windows.DragDrop.DoDragDrop(uxElems, dragData,
                    System.Windows.DragDropEffects.Copy | System.Windows.DragDropEffects.Move | System.Windows.DragDropEffects.Link | System.Windows.DragDropEffects.Scroll
                    );
            }
        }

        private void uxElems_RowDoubleClick(object sender, TreeGridNodeEventArgs args)
        {
            this.ElemDoubleClick?.Invoke(this, EventArgs.Empty);
            this.CloseDialog?.Invoke(this, EventArgs.Empty);
        }

        public event System.EventHandler ElemDoubleClick;

        private void uxElems_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                if (this._isMany && AllowMultiSelect)
                {
                    if (uxElems.SelectedItems.Count > 0)
                    {
                        TreeGridNode primary = uxElems.SelectedItems[0] as TreeGridNode;
                        ITreeGridCheckHandlerData data = primary.CheckData;
                        data.IsChecked = !primary.CheckData.IsChecked;
                        foreach (TreeGridNode node in this.uxElems.SelectedItems)
                        {
                            node.CheckData.IsChecked = primary.CheckData.IsChecked;
                        }
                        e.Handled = true;
                    }
                }
            }

            if (AllowMultiSelect && e.Key == Key.A)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    uxElems.SelectAll();
                    e.Handled = true;
                }
            }
        }

        private void TreeButton_Clicked(object sender, ActiproSoftware.Windows.Controls.Ribbon.Controls.ExecuteRoutedEventArgs e)
        {
            this._treeForMany = true;
            List<ELElement> toSelect = null;
            if (SelectedElements.Count > 0 && !IsThisNodeFiltered((ADClientAble)SelectedElements[0].Element))
            {
                toSelect = new List<ELElement> { SelectedElements[0].Element };
            }
            this.IsTreeVisible = true;
            uxTree.Visibility = Visibility.Visible;
            uxElems.Visibility = Visibility.Collapsed;
            uxElems.Root.Clear();
            if (AreLeafsInTreeVisible)
            {
                this.IsListVisible = false;
            }
            else
            {
                uxSearchedHint.Visibility = Visibility.Collapsed;
                this.uxColType.Visibility = Visibility.Visible;
                if (AllowMultiSelect)
                {
                    uxElems.CheckHandler = null;
                    uxElems.TreeColumn = null;
                }
            }
            this.FilterChanged(toSelect, true);
            CheckEnabled();
        }

        public void Apply()
        {
            bool removeFilter = false;
            foreach (object treenode in this.SearchResultSelectedItems)
            {
                ADClientAbleGridSourceItem item = (ADClientAbleGridSourceItem)((ITreeGridNode)treenode).Data;
                SelElemNode node = _root.FindNode(item.Element);
                if (node != null)
                {
                    node.ArgNode.IsSelectAble = false;
                    removeFilter = true;
                }
            }
            if (removeFilter)
            {
                if (uxSearchedHint.Visibility == Visibility.Visible)
                {
                    this.StartSearch();
                }
                else if (uxTree.Visibility == Visibility.Visible)
                {
                    this.uxTree_SelectionChanged(null, null);
                }
            }
        }
    }
}
