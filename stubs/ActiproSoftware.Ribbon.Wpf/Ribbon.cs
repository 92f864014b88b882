// Stand-in for the Actipro ribbon library for WPF (ActiproSoftware.Ribbon.Wpf): the ribbon and the ribbon window.
// The ribbon shows its tabs (and those of the active contextual tab groups) in a tab strip, the quick access
// toolbar above it, and the application menu (backstage) in place of the tabs while it is open.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using ActiproSoftware.Products.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives;
using ActiproSoftware.Windows.Controls.Ribbon.UI;

namespace ActiproSoftware.Windows.Controls.Ribbon
{
	[System.Windows.Markup.ContentProperty(nameof(Tabs))]
	public class Ribbon : Control
	{
		public static readonly DependencyProperty IsMinimizedProperty = DependencyProperty.Register("IsMinimized", typeof(bool), typeof(Ribbon),
			new PropertyMetadata(false, (d, e) => ((Ribbon)d).UpdateLayoutState()));
		public static readonly DependencyProperty IsApplicationMenuOpenProperty = DependencyProperty.Register("IsApplicationMenuOpen", typeof(bool), typeof(Ribbon),
			new PropertyMetadata(false, (d, e) => ((Ribbon)d).OnIsApplicationMenuOpenChanged(new BooleanPropertyChangedRoutedEventArgs(IsApplicationMenuOpenChangedEvent, d, (bool)e.OldValue, (bool)e.NewValue))));
		public static readonly DependencyProperty ApplicationMenuProperty = DependencyProperty.Register("ApplicationMenu", typeof(object), typeof(Ribbon),
			new PropertyMetadata(null, (d, e) => ((Ribbon)d).backstageHost.Content = e.NewValue));
		public static readonly RoutedEvent IsApplicationMenuOpenChangedEvent = EventManager.RegisterRoutedEvent("IsApplicationMenuOpenChanged", RoutingStrategy.Bubble, typeof(BooleanPropertyChangedRoutedEventHandler), typeof(Ribbon));

		readonly DockPanel root = new DockPanel();
		readonly TabControl strip = new TabControl();
		readonly ContentControl backstageHost = new ContentControl();
		readonly QuickAccessToolBar qat = new QuickAccessToolBar { Name = "PART_QATAbove" };
		bool rebuilding;

		public Ribbon()
		{
			var top = new System.Windows.Controls.StackPanel { Orientation = Orientation.Horizontal };
			var appButton = new Controls.Button { Label = SR.GetString(SRName.UIApplicationButtonLabelText) };
			appButton.Click += (s, e) => IsApplicationMenuOpen = !IsApplicationMenuOpen;
			top.Children.Add(appButton);
			top.Children.Add(qat);
			// The overflow button stays collapsed and no item ever moves into it, whereas the
			// library shows it when the toolbar items do not fit.
			top.Children.Add(new QuickAccessToolBarOverflowButton { Visibility = Visibility.Collapsed });
			top.Children.Add(new QuickAccessToolBarCustomizeButton { Label = "\u25BE", ToolTip = SR.GetString(SRName.UIQuickAccessToolBarCustomizeButtonToolTip) });
			DockPanel.SetDock(top, Dock.Top);
			root.Children.Add(top);
			root.Children.Add(backstageHost);
			root.Children.Add(strip);
			AddVisualChild(root);
			AddLogicalChild(root);

			Tabs.CollectionChanged += (s, e) => RebuildStrip();
			ContextualTabGroups.CollectionChanged += ContextualTabGroups_CollectionChanged;
			QuickAccessToolBarItems.CollectionChanged += (s, e) => RebuildQat();
			strip.SelectionChanged += (s, e) => { if (!rebuilding && e.OriginalSource == strip) SelectedTab = (strip.SelectedItem as TabItem)?.Content as Tab; };
			UpdateLayoutState();
		}

		public ObservableCollection<Tab> Tabs { get; } = new ObservableCollection<Tab>();
		public ObservableCollection<ContextualTabGroup> ContextualTabGroups { get; } = new ObservableCollection<ContextualTabGroup>();
		public ObservableCollection<DependencyObject> QuickAccessToolBarItems { get; } = new ObservableCollection<DependencyObject>();

		Tab selectedTab;
		public Tab SelectedTab
		{
			get => selectedTab;
			set
			{
				selectedTab = value;
				var item = strip.Items.OfType<TabItem>().FirstOrDefault(i => i.Content == value);
				if (item != null && strip.SelectedItem != item) strip.SelectedItem = item;
			}
		}

		public bool IsMinimized { get => (bool)GetValue(IsMinimizedProperty); set => SetValue(IsMinimizedProperty, value); }
		public bool IsApplicationMenuOpen { get => (bool)GetValue(IsApplicationMenuOpenProperty); set => SetValue(IsApplicationMenuOpenProperty, value); }
		public object ApplicationMenu { get => GetValue(ApplicationMenuProperty); set => SetValue(ApplicationMenuProperty, value); }

		public event BooleanPropertyChangedRoutedEventHandler IsApplicationMenuOpenChanged
		{
			add => AddHandler(IsApplicationMenuOpenChangedEvent, value);
			remove => RemoveHandler(IsApplicationMenuOpenChangedEvent, value);
		}

		protected virtual void OnIsApplicationMenuOpenChanged(BooleanPropertyChangedRoutedEventArgs e)
		{
			UpdateLayoutState();
			RaiseEvent(e);
		}

		void UpdateLayoutState()
		{
			backstageHost.Visibility = IsApplicationMenuOpen ? Visibility.Visible : Visibility.Collapsed;
			strip.Visibility = IsApplicationMenuOpen ? Visibility.Collapsed : Visibility.Visible;
			// Minimizing here only caps the tab strip at 26 pixels high, which clips the tab
			// contents. The library instead hides the tab panels and opens a tab's contents in a
			// popup when its header is clicked.
			strip.MaxHeight = IsMinimized ? 26 : double.PositiveInfinity;
		}

		void ContextualTabGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
				foreach (ContextualTabGroup group in e.NewItems)
				{
					group.IsActiveChanged += (s, a) => RebuildStrip();
					group.Items.CollectionChanged += (s, a) => RebuildStrip();
				}
			RebuildStrip();
		}

		/// <summary>Shows the tabs, then the tabs of each active contextual group.</summary>
		void RebuildStrip()
		{
			rebuilding = true;
			try
			{
				foreach (TabItem item in strip.Items) item.Content = null;
				strip.Items.Clear();
				var shown = Tabs.Concat(ContextualTabGroups.Where(g => g.IsActive).SelectMany(g => g.Items.OfType<Tab>())).ToList();
				foreach (var tab in shown)
				{
					var item = new TabItem { Content = tab };
					item.SetBinding(HeaderedContentControl.HeaderProperty, new Binding(nameof(Tab.Label)) { Source = tab });
					strip.Items.Add(item);
				}
				if (selectedTab == null || !shown.Contains(selectedTab)) selectedTab = shown.FirstOrDefault();
				strip.SelectedItem = strip.Items.OfType<TabItem>().FirstOrDefault(i => i.Content == selectedTab);
			}
			finally { rebuilding = false; }
		}

		/// <summary>The toolbar shows a clone (same command, label and image) of each control put on it.</summary>
		void RebuildQat()
		{
			qat.Items.Clear();
			foreach (var item in QuickAccessToolBarItems.OfType<ControlBase>())
			{
				if (!CloneService.GetCanCloneToQuickAccessToolBar(item)) continue;
				// Each clone is a plain Button that copies only the command, its parameter, the
				// small image and the label (as a tooltip). A checkable, split or menu control put
				// on the toolbar therefore loses its kind and its checked state, unlike the
				// library's clones.
				var clone = new Controls.Button { Command = item.Command, CommandParameter = item.CommandParameter, ImageSourceSmall = item.ImageSourceSmall, ToolTip = item.Label };
				ScreenTipService.SetScreenTipIsEnabled(clone, ScreenTipService.GetScreenTipIsEnabled(item));
				qat.Items.Add(clone);
			}
		}

		/// <summary>The quick access toolbar items as XML: the name of each control on it.</summary>
		public string SerializeQuickAccessToolBarItems() =>
			new XElement("QuickAccessToolBarItems", QuickAccessToolBarItems.OfType<FrameworkElement>().Select(i => new XElement("Item", new XAttribute("Name", i.Name ?? "")))).ToString();

		/// <summary>Puts the named controls of the tabs back on the quick access toolbar.</summary>
		public void DeserializeQuickAccessToolBarItems(string xml)
		{
			var names = XElement.Parse(xml).Elements("Item").Select(e => (string)e.Attribute("Name")).Where(n => !string.IsNullOrEmpty(n)).ToList();
			QuickAccessToolBarItems.Clear();
			var allTabs = Tabs.Concat(ContextualTabGroups.SelectMany(g => g.Items.OfType<Tab>())).ToList();
			foreach (var name in names)
			{
				var element = allTabs.Select(t => LogicalTreeHelper.FindLogicalNode(t, name)).FirstOrDefault(e => e != null);
				if (element != null) QuickAccessToolBarItems.Add(element);
			}
		}

		protected override int VisualChildrenCount => 1;
		protected override System.Windows.Media.Visual GetVisualChild(int index) => root;
		protected override Size MeasureOverride(Size constraint) { root.Measure(constraint); return root.DesiredSize; }
		protected override Size ArrangeOverride(Size arrangeBounds) { root.Arrange(new Rect(arrangeBounds)); return arrangeBounds; }
	}

	/// <summary>A window meant to hold a ribbon; its title is "document - application".</summary>
	public class RibbonWindow : Window
	{
		public static readonly DependencyProperty ApplicationNameProperty = DependencyProperty.Register("ApplicationName", typeof(string), typeof(RibbonWindow),
			new PropertyMetadata(null, (d, e) => ((RibbonWindow)d).UpdateTitle()));
		public static readonly DependencyProperty DocumentNameProperty = DependencyProperty.Register("DocumentName", typeof(string), typeof(RibbonWindow),
			new PropertyMetadata(null, (d, e) => ((RibbonWindow)d).UpdateTitle()));

		public string ApplicationName { get => (string)GetValue(ApplicationNameProperty); set => SetValue(ApplicationNameProperty, value); }
		public string DocumentName { get => (string)GetValue(DocumentNameProperty); set => SetValue(DocumentNameProperty, value); }

		void UpdateTitle() => Title = string.IsNullOrEmpty(DocumentName) ? ApplicationName : string.IsNullOrEmpty(ApplicationName) ? DocumentName : DocumentName + " - " + ApplicationName;
	}
}
