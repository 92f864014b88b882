/*
 * A docking tool window that hosts a tool work area as its content, installs command bindings and
 * watches the work area's visibility. It is built either with the site-based constructors or with
 * the parameterless one followed by AssignWork. Both paths attach the same visibility handler,
 * which Free later detaches before clearing the content. The Show overloads put the window into
 * the document area, into a named container found by a recursive search of the docking manager's
 * split containers, or dock it on a side.
 */
using System.Windows;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Docking;
using RenmeNia.ApplicationFramework.Public;
using System.Windows.Media;
using RenmeNia.Windows.ScreenTip;
using RenmeNia.Util.InternalDebug;
using ControlsSide = ActiproSoftware.Windows.Controls.Side;

namespace RenmeNia.ApplicationFramework.ContentManager.Intern
{
	public class ExtToolWindow : ToolWindow, IExtWindow
	{
		public ExtScreenTip CmdScreenTip { set; get; }

		private bool _isViewMenuEntry = true;
		/// <summary>
		/// Stored so Free can detach the handler that AssignWork or the constructor added.
		/// </summary>
		private DependencyPropertyChangedEventHandler _isVisibleChangedHandler;

		/// <summary>
		/// Leaves the content empty, so AssignWork must be called to attach a work area and its
		/// visibility handler.
		/// </summary>
		public ExtToolWindow() : base(Ino.DockingManager)
		{
		}

		public void AssignWork(string title, ImageSource image, IToolWorkArea work)
		{
			InternalTracer.Startup.CurrentEntry.Print($"AssignWork {title}", true);

			Title = title;
			ImageSource = image;
			Content = work;
			AllowDrop = false;
			this.SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.HighQuality);

			CommandPool.InstallBindings(this);

			// The work area must be a UIElement, or the cast throws.
			_isVisibleChangedHandler = new DependencyPropertyChangedEventHandler(WorkIsVisibleChangedCb);
			((UIElement)work).IsVisibleChanged += _isVisibleChangedHandler;
		}

		public ExtToolWindow(ModelDockSite site, string title, string toolTip, IToolWorkArea work) : this(site, title, work)
		{
			// A null toolTip leaves no screen tip.
			CmdScreenTip = (toolTip != null) ? ExtScreenTip.GetTip(title, toolTip) : null;
		}

		public ExtToolWindow(ModelDockSite site, string title, IToolWorkArea work) : base(Ino.DockingManager)
		{
			InternalTracer.Startup.CurrentEntry.Print($"ExtToolWindow {title}", true);

			Title = title;
			// Unlike AssignWork, this path takes its Name from the work area and sets no image.
			Name = work.ToolWindowType;
			Content = work;
			AllowDrop = false;
			SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.HighQuality);

			CommandPool.InstallBindings(this);

			_isVisibleChangedHandler = new DependencyPropertyChangedEventHandler(WorkIsVisibleChangedCb);
			((UIElement)work).IsVisibleChanged += _isVisibleChangedHandler;
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			if (e.Property == IsFloatingProperty)
			{
				// Floating the window disables the ribbon, and docking it back enables it again.
				Ino.Ribbon.IsEnabled = !(bool)e.NewValue;
			}
		}

		public bool IsViewMenuEntry
		{
			get
			{
				return _isViewMenuEntry;
			}
			set
			{
				_isViewMenuEntry = value;
			}
		}

		private void WorkIsVisibleChangedCb(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Only a change to visible matters; the sender is the work area, and a sender that is
			// not an IWorkArea passes null.
			if ((bool)e.NewValue)
			{
				WorkArea.HandleInvalidContent(sender as IWorkArea);
			}
		}

		internal void Show()
		{
			// The window is docked at the bottom and then closed, so it joins the layout without
			// being shown.
			Dock(DockSite, ControlsSide.Bottom);
			Close();
		}

		internal void Show(string containerName, ControlsSide defaultPosition)
		{
			Show(containerName, defaultPosition, false);
		}

		internal void Show(string containerName, ControlsSide defaultPosition, bool hidden)
		{
			// This name selects the document area instead of a tool window container.
			if (containerName == "DocumentContainer")
			{
				MoveToMdi();
				if (!hidden)
				{
					Activate(true);
				}
				else
				{
					Close();
				}
			}
			else
			{
				ToolWindowContainer container = GetToolWindowContainer(containerName);
				if (container != null)
				{
					container.Windows.Add(this);
					if (!hidden)
					{
						Activate(true);
					}
					else
					{
						Close();
					}
				}
				else
				{
					// No container has that name, so docking creates one; it is renamed so that
					// later lookups by the same name find it.
					Dock(DockSite, defaultPosition);
					if (containerName != null)
					{
						((ToolWindowContainer)Parent).Name = containerName;
					}
					if (hidden)
					{
						Close();
					}
				}
			}
		}

		IWorkArea IExtWindow.WorkArea
		{
			get
			{
				return Content as IWorkArea;
			}
			set
			{
				Content = value;
			}
		}

		IToolWorkArea IExtWindow.ToolWorkArea
		{
			get
			{
				return Content as IToolWorkArea;
			}
		}

		IDocWorkArea IExtWindow.DocWorkArea
		{
			get
			{
				return Content as IDocWorkArea;
			}
		}

		IElemWorkArea IExtWindow.ElemWorkArea
		{
			get
			{
				return Content as IElemWorkArea;
			}
		}

		ModelDockSite IExtWindow.Site
		{
			get
			{
				// DockSite must be an ExtDockSite; otherwise this dereferences null.
				return (DockSite as ExtDockSite).Data;
			}
		}

		void IExtWindow.Free()
		{
			if (Content is UIElement element)
			{
				element.IsVisibleChanged -= _isVisibleChangedHandler;
			}

			((IExtWindow)this).WorkArea = null;
		}

		string IExtWindow.Title => Title;

		bool IExtWindow.IsPendingRefreshMessage { get; set; }

		bool IExtWindow.IsPendingSelectionMessage { get; set; }

		internal ToolWindowContainer GetToolWindowContainer(string name)
		{
			if (name == null) 
				return null;

			// The search runs only when the manager's root child is a SplitContainer.
			SplitContainer sc = Ino.DockingManager.Child as SplitContainer;
			return (sc != null) ? GetToolWindowContainer(sc, name) : null;
		}

		private ToolWindowContainer GetToolWindowContainer(SplitContainer sc, string name)
		{
			// The search is depth-first, so the first match in child order wins.
			foreach (FrameworkElement element in sc.Children)
			{
				if (element is SplitContainer)
				{
					ToolWindowContainer twContainer = GetToolWindowContainer(element as SplitContainer, name);
					if (twContainer != null)
					{
						return twContainer;
					}
				}
				else if (element is ToolWindowContainer && element.Name == name)
				{
					return (ToolWindowContainer)element;
				}
			}

			return null;
		}

        public bool IsContentInvalid 
		{
			get
			{
				return _IsContentInvalid;
			}
			set
			{
				_IsContentInvalid = value;
			}
		}
        private bool _IsContentInvalid;
    }
}
