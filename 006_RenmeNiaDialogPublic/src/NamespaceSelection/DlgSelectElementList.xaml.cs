/*
 * A modal WPF dialog for editing an ordered list of elements. The grid uxElems holds the current
 * list, which the user can reorder or delete from. When adding is allowed, the list can also be
 * extended from the picker uxSelect inside an expander. The constructor fills the grid, numbers
 * the items through InternalOrder and marks nodes already listed in _srvArg as not selectable; the
 * picker's data is loaded lazily the first time the expander opens. Apply, delete and move all
 * change the grid and then call CheckEnabled, which recomputes button visibility, enabled state
 * and the expander row layout. OK copies the grid items into SelectedElements.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Util;
using RenmeNia.Util.Server;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls;
using RenmeNia.Windows.StandardDialog;
using RenmeNia.Nls;
using RenmeNia.Util.Help;
using System.Windows.Markup;
using System.Windows.Controls.Ribbon;
using RenmeNia.API.srv;
using RenmeNia.Controls.ADClientAbleGrid;


namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    /// <summary>
    /// Interaction logic for DlgSelectElementList.xaml
    /// </summary>
    public partial class DlgSelectElementList : ModalDialog
	{
		/// <summary>
		/// Defaults to false; Apply, delete and move set it to true.
		/// </summary>
		public static readonly DependencyProperty OkIsEnabledProperty = DependencyProperty.Register("OkIsEnabled", typeof(bool), typeof(DlgSelectElementList));
		/// <summary>
		/// Defaults to true; OnLoaded binds it onto uxSelect's AllowMultiSelect property.
		/// </summary>
		public static readonly DependencyProperty AllowMultiSelectProperty = DependencyProperty.Register("AllowMultiSelect", typeof(bool), typeof(DlgSelectElementList), new PropertyMetadata(true));
		#region Fields

		private readonly PurposeBase _purpose;
		/// <summary>
		/// Static, so the star height saved when the expander collapses is shared by every instance
		/// of the dialog and reused on the next expansion; the initial value 2 is used as a star
		/// weight.
		/// </summary>
		private static double _lastExpanderRowHeight = 2;
        private readonly SelectElementControlForced _forceFocus;
        /// <summary>
        /// Source of the picker's nodes; may be null at construction and built in
        /// UxAddExpander_OnExpanded. The IsSelectAble flags of its nodes are changed here to hide
        /// elements that are already listed.
        /// </summary>
        private ARG_TreeArgNameAbleSelectDlgNode _srvArg;
		private readonly ADModel _adModel;
		/// <summary>
		/// Must not be null, because the constructor reads Count; a single entry becomes uxSelect's
		/// UniqueSelectedElement.
		/// </summary>
		private readonly List<ADM2AttrModifyAble> _seqSel;
		/// <summary>
		/// Filled only by uxOK_Click and exposed read-only through SelectedElements.
		/// </summary>
		private readonly List<SelectedElement> _selectedElements = new List<SelectedElement>();
		/// <summary>
		/// Accumulates the elements created by the new-element wizard across repeated wizard runs.
		/// </summary>
		private HashSet<ELElement> _AddedElements { get; set; } = new HashSet<ELElement>();

		#endregion
		#region Constructors
		public DlgSelectElementList(
            ADModel adModel, string caption, bool canAdd, bool canSort, ARG_TreeArgNameAbleSelectDlgNode srvArg,
            List<ADM2AttrModifyAble> seqSel, HashSet<ELElement> elems, PurposeBase purpose,
            SelectElementControlForced forceFocus, bool isNull, bool respectProfileElements = false)
        {
			InitializeComponent();
			// UxButtons is taken out of the expander panel and handed to uxSelect to host;
			// CheckEnabled later moves uxBtnNew between UxButtons and uxGrdBtnSwitch.
			UxExpanderPanel.Children.Remove(UxButtons);
			uxSelect.InjectedButtons = UxButtons;

			CanAdd = canAdd;
			IsNull = isNull;
			_adModel = adModel;
			_seqSel = seqSel;
			if (_seqSel.Count == 1)
			{
				uxSelect.UniqueSelectedElement = _seqSel[0];
			}
            _forceFocus = forceFocus;
            _purpose = purpose;
			HelpStarter.CreateHelpStarter(this, "DLG_NAMESPACE_MULT");
			if (canAdd)
			{
				// Only a dialog that can add reacts to picker selection changes, which is what
				// refreshes the Apply button.
				uxSelect.SelectionChanged += UxSelect_SelectionChanged;
			}
			uxSelect.NewWizardClosedWithOkayEvent += UxSelect_NewWizardClosedWithOkayEvent;

			Title = caption;
			uxElems.Columns.ChangedColumn.Visibility = Visibility.Collapsed;
			uxElems.Columns.CreatedColumn.Visibility = Visibility.Collapsed;
			uxElems.Columns.ContextColumn.Visibility = Visibility.Collapsed;
			uxElems.Columns.AttachmentColumn.Visibility = Visibility.Collapsed;
			uxElems.Columns.TextColumn.Visibility = Visibility.Collapsed;
			_srvArg = srvArg;

			if (_srvArg != null)
			{
				_srvArg.SeqOhInit = null;
			}


			if (elems == null)
			{
				uxElems.ItemsSource = new List<ADClientAbleGridSourceItem>();
			}
			else
			{
				var flags = new ADClientAbleGridSourceItemFlags
				{
					ClientLocation = K_CLIENT_LOCATION.IwClientLocationDllDatabase
			};
				var itemSource = ADClientAbleGridSourceItem.CreateADClientAbleGridSourceItemList(
					ListUtil.Filter<ELElement>(elems), flags);
				// When profile elements are requested and the list built from elems is shorter
				// than elems, the elements contained in a profile are fetched separately and
				// appended after the others.
				if (respectProfileElements && elems.Count > itemSource.Count)
				{
					var idList = new List<ADClientAble>();
					foreach (var elem in elems)
					{
						if (elem.IsContainedInProfile)
						{
							idList.Add((ADClientAble)elem);
						}
					}
					if (idList.Count > 0)
					{
						itemSource = itemSource.Concat(GetProfileElementInfos(idList)).ToList();
					}
				}

				// Positions start at 1, so three items get 1, 2 and 3; CheckEnabled compares
				// InternalOrder with 1 and with the item count to decide whether up and down are
				// enabled.
				int pos = 1;
				foreach (var item in itemSource)
				{
					item.InternalOrder = pos++;
				}

				// With allowReferences set to true, only nodes whose element is already in the
				// grid become unselectable; reference nodes stay selectable.
				ClearIsSelectable(itemSource, true);
				uxElems.ItemsSource = itemSource;
				if (itemSource.Count > 0)
				{
					uxElems.SelectedItem = itemSource[0];
				}
			}

			if (!canSort)
			{
				uxBtnUp.Visibility = Visibility.Collapsed;
				uxBtnDown.Visibility = Visibility.Collapsed;
			}

			uxExpanderRow.MinHeight = 0;
			// Without adding, the expander row sizes to its content and the splitter is hidden.
			if (CanAdd)
			{
				uxAddExpander.Visibility = Visibility.Visible;
			}
			else
			{
				uxAddExpander.Visibility = Visibility.Collapsed;
				uxExpanderRow.Height = GridLength.Auto;
				uxGridSplitter.Visibility = Visibility.Collapsed;
			}

			CheckEnabled();
			Loaded += OnLoaded;
		}
		#endregion
		public bool OkIsEnabled
		{
			get { return (bool)GetValue(OkIsEnabledProperty); }
			set { SetValue(OkIsEnabledProperty, value); }
		}

		public bool CanAdd { get; }

		public bool IsNull { get; }

		public virtual HashSet<ELElement> AddedElements
		{
			get { return _AddedElements; }
		}

		public virtual ReadOnlyCollection<SelectedElement> SelectedElements
		{
			get { return getSelectedElements(); }
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
        {
			// Unsubscribed at once so this setup runs only once.
			Loaded -= OnLoaded;
			var b = new Binding("AllowMultiSelect")
			{
				Source = this,
				Path = new PropertyPath(AllowMultiSelectProperty)
			};
			BindingOperations.SetBinding(uxSelect, SelectElementControl.AllowMultiSelectProperty, b);
			uxSelect.AreLeafsInTreeVisible = false;
			// With an empty list the picker is opened straight away, so the user can start adding.
			if (uxElems.Items.Count == 0)
			{
				uxAddExpander.IsExpanded = true;
			}
			FocusHelper.SetDelayed(uxAddExpander);
		}

		protected override void OnClosed(EventArgs e)
        {
			base.OnClosed(e);
			uxSelect.Unbind();
            uxSelect?.UnbindFromConfiguration();
		}

		/// <summary>
		/// Loads profile data for the given elements and builds one grid item per returned node.
		/// StrValue is split on newlines: part 0 is the type and part 1 the display name. Up to two
		/// leading "::" segments are cut from the namespace; for example, "A::B::C::D" becomes
		/// "B::C::D" and then "C::D". On an exception the error is passed to HandleException and
		/// the items built so far are returned.
		/// </summary>
		private IEnumerable<ADClientAbleGridSourceItem> GetProfileElementInfos(List<ADClientAble> profiList)
        {
			var list = new List<ADClientAbleGridSourceItem>();
			try
            {
				var snap = ADClientAbleHelper.GetConfigClient(
						Ino.Model, K_CLIENT_LOCATION.IwClientLocationProfile,
						K_TREE_FILLMODE.IwTreeFillModeListLeafs,
						K_CTREE.IwCTreeFillAll, true, true, null, null,
						null, profiList);

				foreach (var node in snap.SeqNode)
				{
					var nameAndType = node.StrValue.Split('\n');
					var ns = ((ELElement)node.OhThis).QualifiedNamespaceName;
					if (ns.Contains("::"))
                    {
						ns = ns.Substring(ns.IndexOf("::") + 2);
                    }

					if (ns.Contains("::"))
					{
						ns = ns.Substring(ns.IndexOf("::") + 2);
					}

					ADClientAbleGridSourceItem element = new ADClientAbleGridSourceItem
					{
						Element = node.OhThis,
						DisplayName = nameAndType[1],
						NodeSymbol = snap.SeqBitmap[node.IdxBitmap],
						Type = nameAndType[0],
						Path = ns
					};
					list.Add(element);
				}
			}
			catch (Exception e)
            {
				FrameworkManager.HandleException(e);
			}
			return list;
		}

		#region OKIsEnabled-Checks
		/// <summary>
		/// True when _srvArg offers any entry in SeqAllItems or List, or any son of the tree root;
		/// false when _srvArg is null.
		/// </summary>
		internal bool ExistsAnyElement
        {
			get
            {
				if (_srvArg == null)
				{
					return false;
				}
				if ((_srvArg.SeqAllItems != null && _srvArg.SeqAllItems.Count > 0) || (_srvArg.List != null && _srvArg.List.Count > 0) || (_srvArg.Tree != null && _srvArg.Tree.Sons != null && _srvArg.Tree.Sons.Count > 0))
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Any entry in SeqAllItems counts as selectable without its flag being checked. Otherwise
		/// the tree is scanned, or the list when there is no tree, for a node with IsSelectAble
		/// set; a null node ends the scan.
		/// </summary>
		internal bool ExistsSelectableElement
		{
			get
            {
				if (_srvArg != null)
				{
					if (_srvArg.SeqAllItems != null && _srvArg.SeqAllItems.Count > 0)
					{
						return true;
					}
					if (_srvArg.Tree != null)
					{
						IEnumerator<IClientTreeNode<ARG_NameAbleSelectDlgNode>> walker = _srvArg.Tree.Walker();
						while (walker.MoveNext())
						{
							IClientTreeNode<ARG_NameAbleSelectDlgNode> enumerator = walker.Current;
							if (enumerator == null)
							{
								break;
							}
							if (enumerator.Value.IsSelectAble)
							{
								return true;
							}
						}
					}
					else if (_srvArg.List != null && _srvArg.List.Count > 0)
					{
						foreach (ARG_NameAbleSelectDlgNode node in _srvArg.List)
						{
							if (node == null)
							{
								break;
							}
							if (node.IsSelectAble)
							{
								return true;
							}
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Creation is possible whenever CreateImpl is anything other than IwNameAbleCreateImplNA.
		/// </summary>
		internal bool CanCreateElement
		{
			get
			{
				if (_srvArg != null && _srvArg.CreateImpl != K_NAMEABLE_CREATE.IwNameAbleCreateImplNA)
				{
					return true;
				}
				return false;
			}
		}
		#endregion

        private void CheckEnabled()
		{
			// The larger minimum height leaves room for the picker area.
			MinHeight = CanAdd ? 400 : 200;
			if (CanAdd)
			{
                uxBtnNew.Visibility = CanCreateElement ? Visibility.Visible : Visibility.Collapsed;
				var existsAnyElement = ExistsAnyElement;

				uxSelect.Visibility = existsAnyElement ? Visibility.Visible : Visibility.Collapsed;
				uxBtnApply.Visibility = existsAnyElement ? Visibility.Visible : Visibility.Collapsed;
				uxBtnApply.IsEnabled = uxSelect.SelectedElements.Count > 0;

				uxNoSelectionPossible.Visibility = existsAnyElement ? Visibility.Collapsed : Visibility.Visible;

				// uxBtnNew sits among the picker buttons while the picker is visible; otherwise it
				// sits in uxGrdBtnSwitch beside the "no selection possible" note. The Contains
				// checks make repeated calls harmless.
				if (uxBtnNew.Visibility != Visibility.Collapsed)
				{
					if (uxSelect.Visibility == Visibility.Visible)
					{
						if (uxGrdBtnSwitch.Children.Contains(uxBtnNew))
						{
							uxGrdBtnSwitch.Children.Remove(uxBtnNew);
							UxButtons.Children.Insert(0, uxBtnNew);
						}
					}
					else if (UxButtons.Children.Contains(uxBtnNew))
					{
						UxButtons.Children.Remove(uxBtnNew);
						uxGrdBtnSwitch.Children.Insert(0, uxBtnNew);
					}
				}

				// The splitter and star row are shown only when the expander is open and there is
				// content. The saved height is applied only when the row is not already
				// star-sized, so a height the user has dragged is not reset on every call.
				if (uxAddExpander.IsExpanded & existsAnyElement)
				{
					uxGridSplitter.Visibility = Visibility.Visible;
					if (!(uxExpanderRow.Height.IsStar))
					{
						uxExpanderRow.Height = new GridLength(_lastExpanderRowHeight, GridUnitType.Star);
						uxExpanderRow.MinHeight = 190;
					}
				}
				else
				{
					uxGridSplitter.Visibility = Visibility.Collapsed;
					uxExpanderRow.Height = GridLength.Auto;
					uxExpanderRow.MinHeight = 0;
				}
			}

			// True when every grid item is selected; for example, 3 items with 3 selected gives 0
			// < 1. Delete is then enabled only if IsNull, so a non-null value cannot be emptied.
			var isLastElement = uxElems.ItemsSource.Count - uxElems.SelectedItems.Count < 1;
			if (uxElems.SelectedItems.Count < 1)
			{
				uxBtnUp.IsEnabled = false;
				uxBtnDown.IsEnabled = false;
				uxBtnDelete.IsEnabled = false;
			}
			else
			{
				// Moving needs exactly one selected item in a list of at least two. For 4 items, a
				// selected item with InternalOrder 4 enables only up, and one with InternalOrder 1
				// enables only down.
				if (uxElems.SelectedItems.Count == 1 && uxElems.ItemsSource.Count > 1)
				{
					if (uxElems.SelectedItems[0] is ADClientAbleGridSourceItem enumerator)
					{
						uxBtnDelete.IsEnabled = !isLastElement || IsNull;
						if (enumerator.InternalOrder == 1)
						{
							uxBtnUp.IsEnabled = false;
							uxBtnDown.IsEnabled = true;
						}
						else if (enumerator.InternalOrder == uxElems.ItemsSource.Count)
						{
							uxBtnUp.IsEnabled = true;
							uxBtnDown.IsEnabled = false;
						}
						else
						{
							uxBtnUp.IsEnabled = true;
							uxBtnDown.IsEnabled = true;
						}

						return;
					}
				}
				// With several items selected, or a single-item list, moving is disabled.
				uxBtnUp.IsEnabled = false;
				uxBtnDown.IsEnabled = false;
				uxBtnDelete.IsEnabled = !isLastElement || IsNull;
			}

		}

		/// <summary>
		/// Sets IsSelectAble to false on every node whose element matches an item of list, and also
		/// on reference nodes when allowReferences is false; it never sets the flag to true. The
		/// tree takes precedence over List, a null node stops the walk, and uxSelect is refreshed
		/// afterwards.
		/// </summary>
		private void ClearIsSelectable(List<ADClientAbleGridSourceItem> list, bool allowReferences)
        {
			if (_srvArg != null)
			{
				if (_srvArg.Tree != null)
				{
					IEnumerator<IClientTreeNode<ARG_NameAbleSelectDlgNode>> walker = _srvArg.Tree.Walker();
					while (walker.MoveNext())
					{
						IClientTreeNode<ARG_NameAbleSelectDlgNode> node = walker.Current;
						if (node == null)
						{
							break;
						}

						if(!allowReferences && node.Value.IsReference || list.Exists(x => x.Element.Equals(node.Value.Oh)))
                        {
							node.Value.IsSelectAble = false;
						}
					}
				}
				else if (_srvArg.List != null && _srvArg.List.Count > 0)
				{
					foreach (ARG_NameAbleSelectDlgNode node in _srvArg.List)
					{
						if (node == null)
						{
							break;
						}
						if (!allowReferences && node.IsReference || list.Exists(x => x.Element.Equals(node.Oh)))
						{
							node.IsSelectAble = false;
						}
					}
				}
				uxSelect.RefreshSelectedNode();
			}
		}

		private ReadOnlyCollection<SelectedElement> getSelectedElements()
		{
			return new ReadOnlyCollection<SelectedElement>(_selectedElements);
		}

		/// <summary>
		/// Linear search by RenameElement; returns null when no item matches.
		/// </summary>
		private ADClientAbleGridSourceItem Find(ELElement elem)
		{
			foreach (var obj in uxElems.ItemsSource)
			{
				if (elem.Equals(obj.RenameElement))
				{
					return obj;
				}
			}
			return null;
		}

		#region Dialog-Buttons
		/// <summary>
		/// Rebuilt on each OK, keeping grid order and skipping items without a RenameElement.
		/// </summary>
		private void uxOK_Click(object sender, RoutedEventArgs e)
        {
			_selectedElements.Clear();
			foreach (var sourceItem in uxElems.ItemsSource)
			{
				if (sourceItem.RenameElement != null)
				{
					_selectedElements.Add(new SelectedElement(sourceItem));
				}

			}
			DialogResult = true;
			Close();
		}

		private void uxCancel_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}
		#endregion
		#region List-Controls
		/// <summary>
		/// Elements already in the grid are not added twice but are selected; new ones are
		/// appended, renumbered and refreshed, and the last new one is scrolled into view. The
		/// focus state is read before the grid changes.
		/// </summary>
		private void AddElems(List<ADClientAbleGridSourceItem> list)
        {
			var isSelected = IsKeyboardFocusWithin;
			ADClientAbleGridSourceItem item = null;
			var newItems = new List<ADClientAbleGridSourceItem>();
			var newElems = new List<ADClientAbleGridSourceItem>();
			foreach (var source in list)
			{
				if (source.RenameElement != null)
				{
					var item2 = Find(source.RenameElement);
					if (item2 == null)
					{
						newElems.Add(source);
					}
					else
					{
						newItems.Add(item2);
					}
				}
			}
			if (newElems.Count > 0)
			{
				var items2 = newElems;
				var items = uxElems.ItemsSource;
				items.AddRange(items2);
				newItems.AddRange(items2);
				RefreshOrder(items);
				uxElems.AfterChange(null, true);
				item = items2[items2.Count - 1];
			}
			uxElems.SelectedItems.Clear();
			foreach (var no in newItems)
			{
				uxElems.SelectedItems.Add(no);
			}
			if (item != null)
			{
				uxElems.BeginScrollToItem(item, isSelected);
			}
			CheckEnabled();
		}

		private void uxBtnDelete_Click(object sender, RoutedEventArgs e)
		{
			if (uxElems.SelectedItems.Count > 0)
			{
				var isSelected = IsKeyboardFocusWithin;
				// After the loop, index holds the former position of the last removed item. The
				// item now at that position is selected, or the last item if the position is past
				// the end; for example, removing index 4 of 5 items leaves 4 items, so index
				// becomes 3.
				var index = 0;
				var selected = ListUtil.Filter<ADClientAbleGridSourceItem>(uxElems.SelectedItems);
				var items = uxElems.ItemsSource;
				foreach (var item in selected)
				{
					index = items.IndexOf(item);
					items.Remove(item);
				}

				RefreshOrder(items);
				uxElems.AfterChange(null, true);
				if (index >= uxElems.ItemsSource.Count)
				{
					index = uxElems.ItemsSource.Count - 1;
				}
				if (index >= 0)
				{
					var item = uxElems.ItemsSource[index];
					uxElems.SelectedItems.Add(item);
					uxElems.BeginScrollToItem(item, isSelected);
				}
				// Removed non-reference elements become pickable again. ClearIsSelectable then
				// disables the nodes still listed, and every reference node.
				if (_srvArg != null)
				{
					if (_srvArg.Tree != null)
					{
						IEnumerator<IClientTreeNode<ARG_NameAbleSelectDlgNode>> walker = _srvArg.Tree.Walker();
						while (walker.MoveNext())
						{
							IClientTreeNode<ARG_NameAbleSelectDlgNode> node = walker.Current;
							if (node == null)
							{
								break;
							}
							if (selected.Exists(x => x.Element.Equals(node.Value.Oh) && !node.Value.IsReference))
							{
								node.Value.IsSelectAble = true;
							}
						}
					}
					else if (_srvArg.List != null && _srvArg.List.Count > 0)
					{
						foreach (ARG_NameAbleSelectDlgNode node in _srvArg.List)
						{
							if (node == null)
							{
								break;
							}
							if (selected.Exists(x => x.Element.Equals(node.Oh) && !node.IsReference))
							{
								node.IsSelectAble = true;
							}
						}
					}
				}
				ClearIsSelectable(uxElems.ItemsSource, false);
				OkIsEnabled = true;
				CheckEnabled();
			}
		}

		private void RefreshOrder(List<ADClientAbleGridSourceItem> list)
		{
			int position = 1;
			foreach (var item in list)
			{
				item.InternalOrder = position;
				position++;
			}
		}

		private void uxBtnUp_Click(object sender, RoutedEventArgs e)
		{
			MoveItem(-1);
		}

		private void uxBtnDown_Click(object sender, RoutedEventArgs e)
		{
			MoveItem(1);
		}

		/// <summary>
		/// Reordering is allowed only when the grid is unsorted or sorted just by
		/// InternalOrderColumn; otherwise a hint is shown. CheckEnabled disables up at the first
		/// position and down at the last, which keeps index + offset in range.
		/// </summary>
		private void MoveItem(int offset)
        {
			var sortedColumns = uxElems.SortedColumns;
			if (sortedColumns.Count > 0 && (sortedColumns.Count != 1 || sortedColumns[0] != uxElems.Columns.InternalOrderColumn))
			{
				Msg.Info(NlsDlg.SelElemsChangerOrderHint);
			}
			else
			{
				var item = uxElems.SelectedItems[0] as ADClientAbleGridSourceItem;
				var index = uxElems.ItemsSource.IndexOf(item);

				uxElems.ItemsSource.RemoveAt(index);
				uxElems.ItemsSource.Insert(index + offset, item);

				RefreshOrder(uxElems.ItemsSource);
				uxElems.AfterChange(null, true);
				OkIsEnabled = true;
				CheckEnabled();
			}
		}

		/// <summary>
		/// With Ctrl held, the click or key is swallowed before it reaches the list item.
		/// </summary>
		private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
			{
				e.Handled = true;
			}
		}

		private void ListViewItem_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
			{
				e.Handled = true;
			}
		}

		private void uxElems_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			CheckEnabled();
		}

		private void uxElems_RowOrderChanged(object sender, RoutedEventArgs e)
		{
			CheckEnabled();
		}
		#endregion //End List-Controls

		#region ExpanderRow

		/// <summary>
		/// The picker is loaded only once; the wizard handler resets this flag to force a reload.
		/// </summary>
		private bool _isInitialized;

		private void UxAddExpander_OnExpanded(object sender, RoutedEventArgs e)
        {
			if (!_isInitialized)
			{
				_isInitialized = true;
				var oldCursor = Cursor;
				Cursor = Cursors.Wait;
				try
				{
					// For a PurposePropertyValue without an argument, the argument is fetched from
					// the model: a VAttr of IwVATTRMMbasedOnElem uses the typed-element query, and
					// any other VAttr uses the attribute query. Other purposes keep a null
					// argument.
					if (_srvArg == null)
                    {
						var context = _adModel.Context;
						if (_purpose is PurposePropertyValue purpose)
						{
							_srvArg = purpose.VAttr == K_VATTR.IwVATTRMMbasedOnElem
								? ADM2AttrModifyAbleHelper.GetModifyByM2TypedElementDlgMoreOhValues(context, _seqSel, purpose.Mm2TypedElement)
								: ADM2AttrModifyAbleHelper.GetModifyByM2AttrDlgMoreOhValues(context, _seqSel, purpose.VAttr);
							_srvArg.SeqOhInit = null;
						}
					}
					SelectElementControlForcedElement forceFocusAlways = null;
					// A single selected grid item is focused in the picker.
					if (uxElems.Selected.Count == 1)
					{
						forceFocusAlways = new SelectElementControlForcedElement(uxElems.Selected[0]);
					}

					uxSelect.IsTreeVisible = true;
					uxSelect.Init(_srvArg, forceFocusAlways, _purpose, _forceFocus, false);
					// Unlike the constructor, this call also makes reference nodes unselectable
					// once the picker is loaded.
					ClearIsSelectable(uxElems.ItemsSource, false);
				}
				finally
				{
					Cursor = oldCursor;
				}
			}
			CheckEnabled();
		}

		public bool AllowMultiSelect
		{
			get { return (bool)GetValue(AllowMultiSelectProperty); }

			set { SetValue(AllowMultiSelectProperty, value); }
		}

		private void UxAddExpander_OnCollapsed(object sender, RoutedEventArgs e)
        {
			// The height is saved only when there is content, because only then was the row
			// star-sized.
			if (ExistsAnyElement)
			{
				_lastExpanderRowHeight = uxExpanderRow.Height.Value;
			}
			CheckEnabled();
		}

		#endregion

		private void UxSelect_SelectionChanged(object sender, EventArgs e)
		{
			CheckEnabled();
		}

		private void UxBtnApply_OnClick(object sender, RoutedEventArgs e)
		{
			Apply();
		}

		/// <summary>
		/// Only picked elements that are ADM2AttrModifyAble become grid items; others are ignored.
		/// The added entries are then made unselectable in the picker.
		/// </summary>
		private void Apply ()
        {
			var list = new List<ADClientAbleGridSourceItem>();

			foreach (var elem in uxSelect.SelectedElements)
			{
				if (elem.Element is ADM2AttrModifyAble adm2Attr)
				{
					var item = new ADClientAbleGridSourceItem
					{
						RenameElement = adm2Attr,
						DisplayName = elem.SelectedName,
						Path = elem.SelectedNamespace,
						NodeSymbol = elem.SelectedBitmap,
						Type = elem.SelectedMetaname
					};
					list.Add(item);
				}

			}
			AddElems(list);
			ClearIsSelectable(list, true);
			OkIsEnabled = true;
			CheckEnabled();
		}

		private void UxBtnNew_OnClick(object sender, RoutedEventArgs e)
		{
			uxSelect.BtnNew_Click();
		}
		
		private void UxSelect_NewWizardClosedWithOkayEvent()
		{
			// If uxBtnNew sits in uxGrdBtnSwitch, the picker was hidden because it had no entries.
			// It is rebuilt: the flag is reset, and a PurposePropertyValue argument is dropped so
			// it is fetched again.
			AddedElements.UnionWith(uxSelect.AddedElements);
			if (uxGrdBtnSwitch.Children.Contains(uxBtnNew))
            {
				_isInitialized = false;
				if (_purpose is PurposePropertyValue)
				{
					_srvArg = null;
				}
				UxAddExpander_OnExpanded(null, null);
			}
			CheckEnabled();
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
		}

		/// <summary>
		/// A double-click applies only under the same conditions that allow clicking Apply.
		/// </summary>
		private void UxSelect_OnElemDoubleClick(object sender, EventArgs item)
        {
			if (uxBtnApply.IsVisible && uxBtnApply.IsEnabled)
			{
				Apply();
			}
		}
	}
}
