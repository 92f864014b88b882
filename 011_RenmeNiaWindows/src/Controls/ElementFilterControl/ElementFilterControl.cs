/*
 * Lets the user move filter elements between a show list and a hide list, each narrowed by its own
 * filter box. The refresh methods copy the DataContext view model's lists through the filters into
 * collections bound once as item sources, sort them, keep selections still present, and update
 * move buttons and filter counts. Move buttons call HideItems or ShowItems, refresh both lists and
 * reselect moved nodes by Identifier. The _keepFocus and _node2Focus flags carry focus intent to
 * the next keyboard-focus event on a list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using RenmeNia.Util;
using RenmeNia.Util.Extensions;
using WinMouse = System.Windows.Input.Mouse;
using RenmeNia.Util.ScreenTip;

namespace RenmeNia.Windows.Controls.ElementFilterControl {
	/// <summary>
	/// Interaction logic for ElementFilterControl.xaml
	/// </summary>
	public partial class ElementFilterControl : IFilterControl {
		public ElementFilterControl() {
			InitializeComponent();

			IsVisibleChanged += this.OnIsVisibleChanged;
			DataContextChanged+=OnDataContextChanged;

			// The lists are bound once here; later refreshes only refill these same collection
			// instances.
			uxShowList.ItemsSource = FilteredShowList;
			uxHideList.ItemsSource = FilteredHideList;
			Loaded += OnLoaded;

		}

		private void OnLoaded(object sender, RoutedEventArgs e) {
			// Unsubscribes so this runs only on the first load; HasCountColumn must therefore be
			// set before then, for example from markup, to drop the Count column.
			Loaded-=OnLoaded;
			uxFilterShow.SetFocus();
			if(!HasCountColumn){
				uxShowGrid.Columns.Remove(ColumnCount);
			}
		}

		#region member variables
		public bool HasCountColumn { get; set; } = true;
		
		public static readonly DependencyProperty LeftOfConfigButtonTemplateProperty 
			= DependencyProperty.Register("LeftOfConfigButtonTemplate",typeof(DataTemplate),typeof(ElementFilterControl),new PropertyMetadata(null));
		private IElementFilterNode _node2Focus;
		private bool _keepFocus;
		private IElementFilterControl _vm;
		private List<IElementFilterNode> FilteredHideList { get; set; } = new List<IElementFilterNode>();
		private System.Collections.ObjectModel.ObservableCollection<IElementFilterNode> FilteredShowList { get; set; } = new System.Collections.ObjectModel.ObservableCollection<IElementFilterNode>();
		#endregion
		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
			// Refreshes are skipped while hidden; OnIsVisibleChanged rebuilds both lists when the
			// control is shown again.
			if (!IsVisible) return;

			RefreshHideList();
			RefreshShowList();
		}

		public void Refresh()
		{
			if (!IsVisible) return;

			RefreshHideList();
			RefreshShowList();
		}

		private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
			if((bool)e.NewValue){
				RefreshShowList();
				RefreshHideList();
			}
		}

		private void RefreshShowList() {
			var vm = DataContext as IElementFilterControl;
			if (vm == null) return;
			_vm = vm;

			var filteredShowList = new List<IElementFilterNode>();
			foreach (var item in vm.ShowList) {
				if(uxFilterShow.Matches(item.Name))
					filteredShowList.Add(item);
			}
			// With the count column, order is by Count descending (counts 3, 7, 1 become 7, 3, 1);
			// otherwise by name, case-insensitive in the current culture.
			if (HasCountColumn)
			filteredShowList.Sort((x, y) => y.Count.CompareTo(x.Count));
			else
				filteredShowList.Sort((x, y) => StringComparer.CurrentCultureIgnoreCase.Compare(x.Name, y.Name));

			// The observable collection is refilled in place so the bound list keeps its source; a
			// sort description set by a header click still overrides this order in the view.
			FilteredShowList.Clear();
			FilteredShowList.AddRange(filteredShowList);
			uxShowList.Items.Refresh();

			//restore selected ones
			if(uxShowList.SelectedItems.Count>0){
				// Selected items that were filtered out are dropped; the others are re-added.
				var selected = new List<IElementFilterNode>();
				foreach (var selItem in uxShowList.SelectedItems) {
					if (uxShowList.Items.Contains(selItem))
						selected.Add(selItem as IElementFilterNode);
				}
				uxShowList.SelectedItems.Clear();
				selected.ForEach(x => uxShowList.SelectedItems.Add(x));
				//scroll to item
				if (uxShowList.SelectedItems.Count > 0 && uxShowList.SelectedItems[0] != null) 
					uxShowList.ScrollIntoView(uxShowList.SelectedItems[0]);
			}

			SetIsEnabledMoveButtons();
			uxFilterShow.Update(FilteredShowList.Count, vm.ShowList.Count, 0);
		}



		private void RefreshHideList() {
			var vm = DataContext as IElementFilterControl;
			if (vm == null) return;
			_vm = vm;

			// FilteredHideList is a plain List, so the bound list only shows its new contents
			// after the Items.Refresh below.
			FilteredHideList.Clear();
			foreach (var item in vm.HideList) {
				if (uxFilterHide.Matches(item.Name))
					FilteredHideList.Add(item);
			}

			// The hide list is always ordered by name, case-insensitive in the current culture,
			// regardless of HasCountColumn.
			FilteredHideList.Sort((x,y)=>StringComparer.CurrentCultureIgnoreCase.Compare(x.Name,y.Name));


			//restore selected ones
			if (uxHideList.SelectedItems.Count > 0){
				var selected = new List<IElementFilterNode>();
				foreach (var selItem in uxHideList.SelectedItems) {
					if (uxHideList.Items.Contains(selItem))
						selected.Add(selItem as IElementFilterNode);
				}
				uxHideList.SelectedItems.Clear();
				selected.ForEach(x => uxHideList.SelectedItems.Add(x));
				//scroll to item
				if (uxHideList.SelectedItems.Count > 0)
					uxHideList.ScrollIntoView(uxHideList.SelectedItems[0]);
			}
			
			uxHideList.Items.Refresh();
			SetIsEnabledMoveButtons();
			uxFilterHide.Update(FilteredHideList.Count, vm.HideList.Count, 0);
		}

		private void SetIsEnabledMoveButtons(){
			// Reads _vm, which only the refresh methods assign, so a refresh with a valid
			// DataContext must run first. A read-only view model disables both buttons; otherwise
			// each is enabled when its source list has a selection.
			if(_vm.IsReadOnly){
				uxMoveToHidelistButton.IsEnabled = false;
				uxMoveToShowlistButton.IsEnabled = false;
			}else{
				uxMoveToHidelistButton.IsEnabled = uxShowList.SelectedItems.Count>0;
				uxMoveToShowlistButton.IsEnabled = uxHideList.SelectedItems.Count>0;
			}
		}

		/// <summary>
		/// The show filter counts as active only while it holds keyboard focus, so FilterText,
		/// FilterTextChanged and FocusFilter otherwise work on the hide side.
		/// </summary>
		private FilterControl ActiveFilter => uxFilterShow.IsKeyboardFocusWithin ? uxFilterShow : uxFilterHide;
		string _showFilterText;
		string _hideFilterText;
		public string FilterText {
			get {
				if(ActiveFilter == uxFilterShow)
					return _showFilterText;
				return _hideFilterText;
			}
			set {
				if(ActiveFilter == uxFilterShow)
					_showFilterText = value;
				else
					_hideFilterText = value;
			}
		}
		public DataTemplate LeftOfConfigButtonTemplate {
			get { return (DataTemplate)GetValue(LeftOfConfigButtonTemplateProperty); }
			set { SetValue(LeftOfConfigButtonTemplateProperty, value); }
		}

		/// <summary>
		/// Refreshes only the list whose filter is active; the other keeps its current filtered
		/// contents.
		/// </summary>
		public void FilterTextChanged(string name) {
			if (ActiveFilter == uxFilterHide)
				RefreshHideList();
			else
				RefreshShowList();
		}

		public void FocusFilter() {
			FocusHelper.SetDelayed(ActiveFilter);
		}

		#region event handlings
		private void HideListSelectionChanged(object sender, SelectionChangedEventArgs e) {
			// A selection in one list clears any selection in the other, so the move buttons act
			// on one list.
			if (uxHideList.SelectedItems.Count > 0 && uxShowList.SelectedItems.Count > 0)
				uxShowList.SelectedItems.Clear();
			SetIsEnabledMoveButtons();
		}

		private void ShowListSelectionChanged(object sender, SelectionChangedEventArgs e) {
			if (uxHideList.SelectedItems.Count > 0 && uxShowList.SelectedItems.Count > 0)
				uxHideList.SelectedItems.Clear();
			SetIsEnabledMoveButtons();
		}

		private void UxRightButton_OnClick(object sender, RoutedEventArgs e) {
			var vm = DataContext as IElementFilterControl;
			if (vm == null) return;
			var selected = new List<IElementFilterNode>();
			foreach (var selItem in uxShowList.SelectedItems) {
				selected.Add(selItem as IElementFilterNode);
			}
			vm.HideItems(selected);
			RefreshHideList();
			RefreshShowList();

			// Moved nodes are found again by matching Identifier; nodes with a null Identifier are
			// not reselected.
			var itmsToSelect = new List<IElementFilterNode>();
			foreach (var item in selected) {
				foreach (var selItem in uxHideList.Items) {
					var node = selItem as IElementFilterNode;
					if (item.Identifier != null && item.Identifier.Equals(node.Identifier)){
						uxHideList.SelectedItems.Add(node);
						uxHideList.ScrollIntoView(node);
						itmsToSelect.Add(node);
					}
				}
			}
			// With _node2Focus null, this makes the next list focus event leave the new selection
			// alone.
			_keepFocus = true;
			FocusHelper.SetDelayed(uxHideList);
			// The dialog opens automatically only when exactly one moved node was found;
			// _node2Focus then steers focus back to that node's item.
			if(vm.ShowDialogOnHide && itmsToSelect.Count==1){
				var item = itmsToSelect.FirstOrDefault();
				if (item!=null){
					_node2Focus = item;
					var result = vm.ShowPropertiesDialog(item);
					if(result){
						vm.ConditionsChanged();
						uxHideList.Items.Refresh();
						FocusHelper.SetDelayed(uxHideList);
					}	
				}
			}
		}

		private void UxLeftButton_OnClick(object sender, RoutedEventArgs e) {
			var vm = DataContext as IElementFilterControl;
			if (vm == null) return;
			var selected = new List<IElementFilterNode>();
			foreach (var selItem in uxHideList.SelectedItems) {
				selected.Add(selItem as IElementFilterNode);
			}
			vm.ShowItems(selected);
			RefreshHideList();
			RefreshShowList();
			foreach (var item in selected) {
				foreach (var selItem in uxShowList.Items) {
					var node = selItem as IElementFilterNode; 
					if (item.Identifier != null && item.Identifier.Equals(node.Identifier)){
						uxShowList.SelectedItems.Add(item);
						uxShowList.ScrollIntoView(item);
					}
				}
			}
			_keepFocus = true;
			FocusHelper.SetDelayed(uxShowList);
		}
		
		private void PropertiesButtonClicked(object sender, RoutedEventArgs e) {
			var vm = DataContext as IElementFilterControl;
			if (vm == null) return;
			var node = (IElementFilterNode)(sender as Button).Tag;
			_node2Focus = node;
			var result = vm.ShowPropertiesDialog(node);
			// A true result means the node was edited: the view model is told conditions changed,
			// the hide list redraws, and focus returns to it later, where _node2Focus picks out
			// this node.
			if (result){
				vm.ConditionsChanged();
				uxHideList.Items.Refresh();
				FocusHelper.SetDelayed(uxHideList);
			}
		}

		#endregion



		private void List_OnGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
			// Focus handling is skipped, and both flags cleared, after a move without a target
			// node, when focus passes from a list item to a button, or while the left mouse
			// button, Ctrl or Shift is down.
			if (
				(_keepFocus && _node2Focus==null)
				|| (e.OldFocus is System.Windows.Controls.ListBoxItem && e.NewFocus is Button)
				|| WinMouse.LeftButton==System.Windows.Input.MouseButtonState.Pressed 
				|| KeyboardHelper.IsCtrlKeyDown || KeyboardHelper.IsShiftKeyDown){
				_keepFocus = false;
				_node2Focus = null;
				return;
			}
			var list = (ListBox)sender;
			// Focus goes to the pending _node2Focus item, else the selected item, else the first
			// item (also selecting it); an empty list takes focus itself. Items without a
			// generated container yield null and are skipped.
			if(_node2Focus!=null){
				var c = (ListBoxItem)list.ItemContainerGenerator.ContainerFromItem(_node2Focus);
				if (c != null)
					FocusHelper.SetKeyboard(c);
				_node2Focus = null;
			} else if (list.SelectedItem != null) {
				var c = (ListBoxItem)list.ItemContainerGenerator.ContainerFromItem(list.SelectedItem);
				if (c != null)
					FocusHelper.SetKeyboard(c);
			}	else {
				if (list.Items.Count > 0){
					var c = (ListBoxItem)list.ItemContainerGenerator.ContainerFromIndex(0);
					if (c != null) {
						c.IsSelected = true;
						FocusHelper.SetKeyboard(c);
					}
				} else {
					FocusHelper.SetKeyboard(list);
				}
			}
		}

		public void Select(List<IElementFilterNode> itemsToSelect){
			// Null or empty input leaves both selections untouched; otherwise both are cleared and
			// each item is selected in whichever list contains it, show list first.
			if (itemsToSelect == null || ! itemsToSelect.Any())
				return;
			uxShowList.SelectedItems.Clear();
			uxShowList.Items.Refresh();
			uxHideList.SelectedItems.Clear();
			uxHideList.Items.Refresh();

			foreach (var i in itemsToSelect) {
				// search show list and preselect
				if (uxShowList.Items.Contains(i))
				{
					uxShowList.SelectedItems.Add(i);
					uxShowList.Items.Refresh();
					// A failing ScrollIntoView is ignored so the remaining items are still
					// selected.
					try {
						uxShowList.ScrollIntoView(i);
					} catch (Exception) {
					}
				} else if (uxHideList.Items.Contains(i))
				{
					uxHideList.SelectedItems.Add(i);
					try {
						uxHideList.ScrollIntoView(i);
					} catch (Exception) {
					}
				}
			}
		}

		private void UxHideList_OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
			var vm = DataContext as IElementFilterControl;
			if(vm == null) return;
			// Space on the hide list opens the properties dialog for the selected node, as the row
			// button does.
			if(e.Key==System.Windows.Input.Key.Space){
				var node = (IElementFilterNode)uxHideList.SelectedItem;
				if (node == null) return;
				_node2Focus = node;
				var result = vm.ShowPropertiesDialog(node);
				if (result){
					vm.ConditionsChanged();
					uxHideList.Items.Refresh();
					FocusHelper.SetDelayed(uxHideList);
				}
			}
		}

		#region Listview Headers Sorting
		private GridViewColumnHeader _listViewSortCol = null;
		private SortAdorner _listViewSortAdorner = null;
		private void ColumnHeader_Click(object sender, RoutedEventArgs e) {
			var column = sender as GridViewColumnHeader;
			if(column == null) return;
			string sortBy = column.Tag.ToString();
			if (_listViewSortCol != null){
				var temp = AdornerLayer.GetAdornerLayer(_listViewSortCol);
				if(temp!=null)
					temp.Remove(_listViewSortAdorner);
				// Only one sort description is active at a time; the previous column's arrow is
				// removed first.
				uxShowList.Items.SortDescriptions.Clear();
			}

			// Clicking the sorted column again flips ascending to descending; any other click
			// sorts ascending, so three clicks on Count give ascending, descending, ascending.
			var newDir = ListSortDirection.Ascending;
			if (_listViewSortCol == column && _listViewSortAdorner.Direction == newDir)
				newDir = ListSortDirection.Descending;

			_listViewSortCol = column;
			_listViewSortAdorner = new SortAdorner(_listViewSortCol, newDir);
			var tmp = AdornerLayer.GetAdornerLayer(_listViewSortCol);
			if(tmp!=null)
				tmp.Add(_listViewSortAdorner);
			uxShowList.Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));
		}


		#endregion
	}

	internal class SortAdorner : Adorner {
		private static readonly Geometry ASC_GEOMETRY =
				Geometry.Parse("M 0 4 L 3.5 0 L 7 4 Z");

		private static readonly Geometry DESC_GEOMETRY =
			Geometry.Parse("M 0 0 L 3.5 4 L 7 0 Z");

		public ListSortDirection Direction { get; private set; }


		public SortAdorner(UIElement element, ListSortDirection dir)
			: base(element) {
			Direction = dir;
		}

		protected override void OnRender(DrawingContext drawingContext) {

			base.OnRender(drawingContext);

			// Headers under 20 pixels wide get no arrow. The 7 by 4 triangle sits 15 pixels from
			// the right edge, roughly centered vertically: a 100 by 25 header places it at (85,
			// 10).
			if (AdornedElement.RenderSize.Width < 20) return;

			var transform = new TranslateTransform(
				AdornedElement.RenderSize.Width - 15,
				(AdornedElement.RenderSize.Height - 5) / 2);
			drawingContext.PushTransform(transform);
			var geometry = ASC_GEOMETRY;
			if (Direction == ListSortDirection.Descending)
				geometry = DESC_GEOMETRY;
			drawingContext.DrawGeometry(Brushes.Black, null, geometry);
			drawingContext.Pop();
		}
	}
	#region value converter
	/// <summary>
	/// One-way converter turning a node into formatted tooltip text; a null node is passed through
	/// unchanged and ConvertBack is unsupported.
	/// </summary>
	class ToolTipConverter : IValueConverter{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var value2 = (IElementFilterNode)value;
			if(value2==null) return value;
			return ScreenTipFormatter.GetText(value2.ConvertTooltip());
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
	#endregion
}
