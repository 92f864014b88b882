// Stand-in for the Actipro docking library for WPF (ActiproSoftware.Docking.Wpf): a dock site with tool windows docked at
// its sides and document windows in tabs in the middle.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking.Primitives;

namespace ActiproSoftware.Windows.Controls.Docking
{
	public class DockingWindowEventArgs : RoutedEventArgs
	{
		public DockingWindowEventArgs(DockingWindow window) { Window = window; }
		public DockingWindow Window { get; }
	}

	public class DockingWindowsEventArgs : RoutedEventArgs
	{
		public DockingWindowsEventArgs(IList<DockingWindow> windows) { Windows = new ReadOnlyCollection<DockingWindow>(windows); }
		public ReadOnlyCollection<DockingWindow> Windows { get; }
		public bool Cancel { get; set; }
	}

	public class FloatingWindowOpeningEventArgs : CancelEventArgs
	{
		public FloatingWindowOpeningEventArgs(Window window) { Window = window; }
		public Window Window { get; }
	}

	/// <summary>
	/// Holds the docking windows. Its child is the root split container: tool window containers docked at its sides,
	/// the workspace with the tabbed documents filling the rest.
	/// </summary>
	public class DockSite : Decorator
	{
		DockingWindow primaryDocument;

		public DockSite()
		{
			var mdiHost = new TabbedMdiHost(this);
			PrimaryDockHost = new DockHost(mdiHost);
			Workspace = new Workspace { Content = mdiHost };
			var root = new SplitContainer();
			root.Children.Add(Workspace);
			Child = root;
		}

		public ObservableCollection<DocumentWindow> DocumentWindows { get; } = new ObservableCollection<DocumentWindow>();
		public ObservableCollection<ToolWindow> ToolWindows { get; } = new ObservableCollection<ToolWindow>();
		public DockHost PrimaryDockHost { get; }
		public ObservableCollection<DockHost> FloatingDockHosts { get; } = new ObservableCollection<DockHost>();
		internal Workspace Workspace { get; }
		public bool AreNewTabsInsertedBeforeExistingTabs { get; set; }
		public DockingWindow ActiveWindow { get; private set; }

		public DockingWindow PrimaryDocument
		{
			get => primaryDocument;
			set
			{
				if (primaryDocument == value) return;
				primaryDocument = value;
				PrimaryDocumentChanged?.Invoke(this, new DockingWindowEventArgs(value));
			}
		}

		public event EventHandler<DockingWindowEventArgs> PrimaryDocumentChanged;
		public event EventHandler<FloatingWindowOpeningEventArgs> FloatingWindowOpening;

		internal TabbedMdiContainer DocumentContainer => ((TabbedMdiHost)PrimaryDockHost.MdiHost).Container;

		internal void Register(DockingWindow window)
		{
			if (window is ToolWindow tool && !ToolWindows.Contains(tool)) ToolWindows.Add(tool);
			if (window is DocumentWindow doc && !DocumentWindows.Contains(doc)) DocumentWindows.Add(doc);
		}

		internal void SetActive(DockingWindow window)
		{
			if (ActiveWindow == window) return;
			var old = ActiveWindow;
			ActiveWindow = window;
			if (old != null) OnWindowDeactivated(new DockingWindowEventArgs(old));
			if (window is DocumentWindow) PrimaryDocument = window;
			if (window != null) OnWindowActivated(new DockingWindowEventArgs(window));
		}

		/// <summary>Closes the windows unless a handler of the closing event cancels; closed documents leave the site.</summary>
		internal bool CloseWindows(IList<DockingWindow> windows)
		{
			var closing = new DockingWindowsEventArgs(windows);
			OnWindowsClosing(closing);
			if (closing.Cancel) return false;
			foreach (var window in windows)
			{
				window.Container?.Remove(window);
				window.IsOpen = false;
				if (window is DocumentWindow doc) DocumentWindows.Remove(doc);
				if (ActiveWindow == window) SetActive(null);
				if (PrimaryDocument == window) PrimaryDocument = DocumentWindows.LastOrDefault(d => d.IsOpen);
			}
			OnWindowsClosed(new DockingWindowsEventArgs(windows));
			return true;
		}


		protected virtual void OnWindowActivated(DockingWindowEventArgs e) { }
		protected virtual void OnWindowDeactivated(DockingWindowEventArgs e) { }
		protected virtual void OnWindowsClosing(DockingWindowsEventArgs e) { }
		protected virtual void OnWindowsClosed(DockingWindowsEventArgs e) { }
	}

	/// <summary>The middle area of a dock site.</summary>
	internal class Workspace : ContentControl { }

	/// <summary>A host of docked windows; the primary one holds the documents' MDI host.</summary>
	public class DockHost : Control
	{
		internal DockHost(FrameworkElement mdiHost) { MdiHost = mdiHost; }
		public FrameworkElement MdiHost { get; }
	}

	/// <summary>Lays out its children docked at their sides; the last child fills the rest.</summary>
	public class SplitContainer : DockPanel
	{
		public Orientation Orientation { get; set; }
	}

	/// <summary>A window of a dock site: a tool window or a document.</summary>
	public abstract class DockingWindow : ContentControl
	{
		public static readonly DependencyProperty IsFloatingProperty = DependencyProperty.Register("IsFloating", typeof(bool), typeof(DockingWindow));
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(DockingWindow));
		public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(DockingWindow));

		protected DockingWindow(DockSite dockSite) { DockSite = dockSite; dockSite?.Register(this); }

		public DockSite DockSite { get; }
		public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
		public ImageSource ImageSource { get => (ImageSource)GetValue(ImageSourceProperty); set => SetValue(ImageSourceProperty, value); }
		public bool IsFloating { get => (bool)GetValue(IsFloatingProperty); protected set => SetValue(IsFloatingProperty, value); }
		public bool IsOpen { get; internal set; }
		public bool CanFloat { get; set; } = true;
		public object TabToolTip { get; set; }
		internal IDockingWindowContainer Container { get; set; }

		/// <summary>Opens the window in its default place and makes it the active one.</summary>
		public void Activate() => Activate(true);
		public void Activate(bool focus)
		{
			Open();
			Container?.Select(this);
			DockSite?.SetActive(this);
			if (focus) Focus();
		}

		public void Open()
		{
			if (Container == null) OpenDefault();
			IsOpen = true;
		}

		protected abstract void OpenDefault();

		/// <summary>Closes the window unless a closing handler of the dock site cancels.</summary>
		public bool Close() => DockSite == null || DockSite.CloseWindows(new List<DockingWindow> { this });

		/// <summary>Moves the window into the documents' tabs.</summary>
		public void MoveToMdi()
		{
			Container?.Remove(this);
			DockSite.DocumentContainer.Add(this);
			IsOpen = true;
		}
	}

	internal interface IDockingWindowContainer
	{
		void Add(DockingWindow window);
		void Remove(DockingWindow window);
		void Select(DockingWindow window);
	}

	public class ToolWindow : DockingWindow
	{
		public ToolWindow(DockSite dockSite) : base(dockSite) { }

		protected override void OpenDefault() => Dock(DockSite, Side.Right);

		/// <summary>Docks the window in a new container at the side of the dock site.</summary>
		public void Dock(DockSite dockSite, Side side)
		{
			Container?.Remove(this);
			var container = new ToolWindowContainer();
			System.Windows.Controls.DockPanel.SetDock(container, side == Side.Left ? System.Windows.Controls.Dock.Left
				: side == Side.Top ? System.Windows.Controls.Dock.Top : side == Side.Bottom ? System.Windows.Controls.Dock.Bottom : System.Windows.Controls.Dock.Right);
			var root = (SplitContainer)dockSite.Child;
			root.Children.Insert(Math.Max(0, root.Children.Count - 1), container);
			container.Windows.Add(this);
			IsOpen = true;
		}
	}

	public class DocumentWindow : DockingWindow
	{
		public DocumentWindow(DockSite dockSite) : base(dockSite) { }

		public bool CanStandardMdiMaximize { get; set; } = true;

		protected override void OpenDefault() => MoveToMdi();
	}

	/// <summary>Tabs of docking windows; adding a window to Windows shows it in a tab (the container is its parent).</summary>
	public abstract class DockingWindowTabContainer : AdvancedTabControl, IDockingWindowContainer
	{
		protected DockingWindowTabContainer()
		{
			Windows.CollectionChanged += (s, e) =>
			{
				if (e.OldItems != null)
					foreach (DockingWindow w in e.OldItems)
					{
						Items.Remove(w);
						if (w.Container == this) w.Container = null;
					}
				if (e.NewItems != null)
					foreach (DockingWindow w in e.NewItems)
					{
						if (w.Container != null && w.Container != this) w.Container.Remove(w);
						w.Container = this;
						if (InsertBefore) Items.Insert(0, w); else Items.Add(w);
					}
			};
		}

		protected virtual bool InsertBefore => false;
		public ObservableCollection<DockingWindow> Windows { get; } = new ObservableCollection<DockingWindow>();

		void IDockingWindowContainer.Add(DockingWindow window) { if (!Windows.Contains(window)) Windows.Add(window); }
		void IDockingWindowContainer.Remove(DockingWindow window) => Windows.Remove(window);
		void IDockingWindowContainer.Select(DockingWindow window) => SelectedItem = window;
		internal void Add(DockingWindow window) => ((IDockingWindowContainer)this).Add(window);
	}

	public class ToolWindowContainer : DockingWindowTabContainer { }

	/// <summary>The documents' tabs.</summary>
	public class TabbedMdiContainer : DockingWindowTabContainer
	{
		readonly DockSite site;
		internal TabbedMdiContainer(DockSite site) { this.site = site; }
		protected override bool InsertBefore => site.AreNewTabsInsertedBeforeExistingTabs;
		internal AdvancedTabControl TabControl => this;
	}

	/// <summary>The MDI host of the documents; its child is the tabbed container.</summary>
	public class TabbedMdiHost : Decorator
	{
		internal TabbedMdiHost(DockSite site) { Container = new TabbedMdiContainer(site); Child = Container; }
		internal TabbedMdiContainer Container { get; }
		public new FrameworkElement Child { get => (FrameworkElement)base.Child; set => base.Child = value; }
	}
}

namespace ActiproSoftware.Windows.Controls.Docking.Primitives
{
	/// <summary>The tab of a docking window; its data context is the window.</summary>
	public class DockingWindowContainerTabItem : TabItem { }

	/// <summary>The tab strip; its items panel is an AdvancedTabPanel, and each item gets a DockingWindowContainerTabItem.</summary>
	public class AdvancedTabControl : TabControl
	{
		protected override DependencyObject GetContainerForItemOverride() => new DockingWindowContainerTabItem();
		protected override bool IsItemItsOwnContainerOverride(object item) => item is DockingWindowContainerTabItem;
		protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
			base.PrepareContainerForItemOverride(element, item);
			var tab = (DockingWindowContainerTabItem)element;
			tab.DataContext = item;
			if (item is DockingWindow window)
				tab.SetBinding(HeaderedContentControl.HeaderProperty, new System.Windows.Data.Binding(nameof(DockingWindow.Title)) { Source = window });
		}

		public AdvancedTabControl()
		{
			var dock = new FrameworkElementFactory(typeof(DockPanel));
			var panel = new FrameworkElementFactory(typeof(AdvancedTabPanel));
			panel.SetValue(Panel.IsItemsHostProperty, true);
			panel.SetValue(DockPanel.DockProperty, Dock.Top);
			dock.AppendChild(panel);
			var content = new FrameworkElementFactory(typeof(ContentPresenter));
			content.SetValue(ContentPresenter.ContentSourceProperty, "SelectedContent");
			dock.AppendChild(content);
			Template = new ControlTemplate(typeof(AdvancedTabControl)) { VisualTree = dock };
		}

		internal AdvancedTabPanel ItemsHost => FindHost(this);

		static AdvancedTabPanel FindHost(DependencyObject parent)
		{
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
			{
				var child = VisualTreeHelper.GetChild(parent, i);
				if (child is AdvancedTabPanel panel) return panel;
				var found = FindHost(child);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class AdvancedTabPanel : WrapPanel { }
}

namespace ActiproSoftware.Windows.Controls.Docking.Serialization
{
	using System.Xml.Linq;

	/// <summary>Saves which tool windows are open, where they are docked and in which container, and restores it.</summary>
	public class DockSiteLayoutSerializer
	{
		public string SaveToString(DockSite dockSite)
		{
			var root = new XElement("DockSiteLayout");
			foreach (var tool in dockSite.ToolWindows)
			{
				var container = tool.Container as FrameworkElement;
				root.Add(new XElement("ToolWindow",
					new XAttribute("Name", tool.Name ?? ""),
					new XAttribute("IsOpen", tool.IsOpen),
					new XAttribute("Container", container?.Name ?? ""),
					new XAttribute("InMdi", container is TabbedMdiContainer),
					new XAttribute("Side", container == null ? Side.Right : ToSide(DockPanel.GetDock(container)))));
			}
			return root.ToString();
		}

		public void SaveToFile(string path, DockSite dockSite) => System.IO.File.WriteAllText(path, SaveToString(dockSite));
		public void LoadFromFile(string path, DockSite dockSite) => LoadFromString(System.IO.File.ReadAllText(path), dockSite);

		public void LoadFromString(string layout, DockSite dockSite)
		{
			var root = XElement.Parse(layout);
			var containers = new Dictionary<string, ToolWindowContainer>();
			foreach (var element in root.Elements("ToolWindow"))
			{
				var tool = dockSite.ToolWindows.FirstOrDefault(t => t.Name == (string)element.Attribute("Name"));
				if (tool == null) continue;
				if (!(bool)element.Attribute("IsOpen")) { if (tool.IsOpen) tool.Close(); continue; }
				string containerName = (string)element.Attribute("Container");
				if ((bool)element.Attribute("InMdi")) tool.MoveToMdi();
				else if (containerName.Length > 0 && containers.TryGetValue(containerName, out var container)) container.Windows.Add(tool);
				else
				{
					tool.Dock(dockSite, (Side)Enum.Parse(typeof(Side), (string)element.Attribute("Side")));
					if (tool.Container is ToolWindowContainer created && containerName.Length > 0) { created.Name = containerName; containers[containerName] = created; }
				}
			}
		}

		static Side ToSide(Dock dock) => dock == Dock.Left ? Side.Left : dock == Dock.Top ? Side.Top : dock == Dock.Bottom ? Side.Bottom : Side.Right;
	}
}
