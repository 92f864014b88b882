namespace RenmeNia.ApplicationFramework.ContentManager.Intern
{
  using ActiproSoftware.Windows.Controls.Docking;
  using ActiproSoftware.Windows.Controls.Docking.Primitives;
  using ActiproSoftware.Windows.Controls.Docking.Serialization;
  using RenmeNia.ApplicationFramework.Public;
  using RenmeNia.Util.InternalDebug;
  using RenmeNia.Util;
  using System;
  using System.Linq;
  using System.Reflection;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Interop;
  using Controls=Windows.Controls;

  /// <summary>
  /// Provides an <see cref="ActiproSoftware.Windows.Controls.Docking.DockSite"/> that includes
  /// handling for document windows.
  /// </summary>
  public class ExtDockSite: DockSite
  {
    /// <summary>
    /// Each new instance overwrites this, so it refers to the most recently constructed dock site.
    /// </summary>
    public static ExtDockSite Instance;
    private string CurrentPerspective;
    private bool IsRibbonMinimized;

    /// <summary>
    /// Indicates an element work area role switch is be done, but postponed to the end of the
    /// application menu open state.
    /// </summary>
    public bool IsPendingSwitchRole { get; set; } = false;

    /// <summary>
    /// Gets or sets the initial perspective.
    /// </summary>
    public string InitialPerspective { get; set; }


    #region Member Fields
    private InternalModelDockSite _Data;
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ExtDockSite"/>class.
    /// </summary>
    public ExtDockSite()
    {
      #region Code Trace VMIS Startup
      /// VMIS Code Trace : begin - foundation
      InternalTracer.Startup.CurrentEntry.Print("ExtDockSite", true);
      /// VMIS Code Trace : end
      #endregion Code Trace VMIS Startup

      Instance= this;

      /// refer to comment in method ExtDockSite_PrimaryDocumentChanged
      AreNewTabsInsertedBeforeExistingTabs= false;

      /// Workaround for ActiproSoftware issue
      /// Before the window event FloatingWindowOpening was raised, the ribbon is still enabled
      /// (see OnWindowActivated for the Ribbon state during OnWindowActivated)
      FloatingWindowOpening+= ExtDockSite_FloatingWindowOpening;


      _Data= new InternalModelDockSite(this);

      // In diagram-only printing mode, no mouse, document or ribbon handlers are attached.
      if(Ino.PrintDiagramSvgOnly)
        return;

      PreviewMouseLeftButtonDown+= new MouseButtonEventHandler(PreviewMouseLeftButtonDownCb);
      PrimaryDocumentChanged+= new EventHandler<ActiproSoftware.Windows.Controls.Docking.DockingWindowEventArgs>(ExtDockSite_PrimaryDocumentChanged);

      ((Windows.Controls.Ribbon.ExtRibbon)Controls.Ribbon.ExtRibbon.Instance).IsApplicationMenuOpenChanged+= IsApplicationMenuOpenChangedCb;
    }

    private void IsApplicationMenuOpenChangedCb(object sender, ActiproSoftware.Windows.BooleanPropertyChangedRoutedEventArgs e)
    {
      // The postponed role switch and refresh are handled only when the application menu closes,
      // never while it is opening.
      if(e.NewValue)
        return;

      if(IsPendingSwitchRole)
      {
        WindowMessage msg= new WindowMessage(WindowMessageType.SwitchRole, false);
        ((InternalModelDockSite)Ino.Site).SendModelMessage(msg);
        // The flag is cleared after sending, so one postponed switch is sent once per menu close.
        IsPendingSwitchRole= false;
      }

      WindowMessage.HandlePendingRefreshMessage();
    }

    private void ExtDockSite_FloatingWindowOpening(object sender, FloatingWindowOpeningEventArgs e)
    {
      ///Disable the ribbon while the floating window is opened
      Ino.Ribbon.IsEnabled= false;
    }

    private void ExtDockSite_PrimaryDocumentChanged(object sender, ActiproSoftware.Windows.Controls.Docking.DockingWindowEventArgs e)
    {
      // The AreNewTabsInsertedBeforeExistingTabs is set to false in the constructor.
      // It will be removed, if the issue with the primary document problem that we can't use true:

      ///1) open a core window
      ///2) open a temp window
      ///3) close the core window
      ///Primary document is not given (Telerik example, see http://blogs.telerik.com/blogs/posts/11-11-11/new-windowdocked-states-in-the-r3-2011-release-of-telerik-rad-controls-for-wpf-silverlight.aspx point 6)
      ///The core window will be primary document and the temp window will be under all core windows.

      IExtWindow win= e.Window as IExtWindow;
      // A window without a work area info clears the contextual tab group, so no stale contextual
      // tabs stay visible.
      if(win == null || (win.WorkArea as IWorkAreaInfo)==null)
      {
        RibbonManager.ActivateContextualTabGroup(null);
        return;
      }
      // With no selected ribbon tab there is nothing to reselect, so the assigned tab is left
      // alone.
      if(Ino.Ribbon.SelectedTab == null)
        return;		//root app has already clesed the tabs.

      WorkArea.SelectAssignedTab(win.WorkArea);
    }

    private void PreviewMouseLeftButtonDownCb(object sender, MouseButtonEventArgs e)
    {
      DependencyObject dep= e.OriginalSource as DependencyObject;
      if(dep == null)
        return;
      DependencyObject closeButtonParent= dep.TryFindVisualParent<Button>();
      Button closeButton= closeButtonParent as Button;
      // Only a button named "CloseButton" inside a tab is treated as a document close; every other
      // click passes through untouched.
      if(closeButton == null || closeButton.Name != "CloseButton")
        return;

      ExtDocumentWindow dw= (closeButtonParent.TryFindVisualParent<DockingWindowContainerTabItem>() as ContentControl)?.Content as ExtDocumentWindow;

      if(dw != null)
      {
        // Closing the document directly and marking the click handled keeps the default tab close
        // handling from also running for the same click.
        dw.Close();
        e.Handled= true;
      }
    }

    protected override void OnWindowActivated(DockingWindowEventArgs e)
    {
      base.OnWindowActivated(e);
      // A floating window disables the ribbon; this also re-enables it after the floating-window
      // opening handler turned it off.
      Ino.Ribbon.IsEnabled= !e.Window.IsFloating;		//Ribbon Enable/Disable handling (to ensure that ribbon is disbaled if no document window is active)
      Data.ActivateWorkArea(WorkArea.GetWorkArea((IExtWindow)e.Window));
    }

    protected override void OnWindowDeactivated(DockingWindowEventArgs e)
    {
      base.OnWindowDeactivated(e);
      Data.DeactivateWorkArea(WorkArea.GetWorkArea((IExtWindow)e.Window));
    }

    /// <summary>
    /// Raises the WindowsClosing event.
    /// </summary>
    protected override void OnWindowsClosing(ActiproSoftware.Windows.Controls.Docking.DockingWindowsEventArgs e)
    {
      base.OnWindowsClosing(e);

      // send closing message to all document windows
      foreach(DockingWindow win in e.Windows)
      {
        IExtWindow jvxWin= win as IExtWindow;
        if(jvxWin != null)
        {
          IWorkArea wkArea= WorkArea.GetWorkArea(jvxWin);
          ExtDocumentWindow jvxDocWin= jvxWin as ExtDocumentWindow;
          // Documents already marked closed are not asked again, which keeps a second closing pass
          // over the same window from raising another prompt.
          if(jvxDocWin != null && !jvxDocWin.IsClosed)
          {
            WindowMessage doCloseMsg= new WindowMessage(WindowMessageType.Closing, true);
            WorkArea.SendMessage(wkArea, doCloseMsg);
            if(doCloseMsg.IsCancelled)
            {
              e.Cancel= true;
              return;
            }
          }
        }
      }
      //all windows indicated close -> send hide message to all windows
      foreach(DockingWindow win in e.Windows)
      {
        IExtWindow jvxWin= win as IExtWindow;
        if(jvxWin != null)
        {
          IWorkArea wkArea= WorkArea.GetWorkArea(jvxWin);
          ExtDocumentWindow jvxDocWin= jvxWin as ExtDocumentWindow;
          if(jvxDocWin != null)
            jvxDocWin.IsClosed= true;
          else
            WorkArea.SendMessage(wkArea, new WindowMessage(WindowMessageType.Hiding, false));
        }
      }
    }


    /// <summary>
    /// Raises the WindowsClosed event.
    /// </summary>
    protected override void OnWindowsClosed(ActiproSoftware.Windows.Controls.Docking.DockingWindowsEventArgs e)
    {
      base.OnWindowsClosed(e);
      foreach(DockingWindow win in e.Windows)
      {
        if(win is ExtDocumentWindow)
        {
          WorkArea.SendMessage(WorkArea.GetWorkArea((IExtWindow)win), new WindowMessage(WindowMessageType.Closed, false));
          MemoryTracer.Print(MemoryTracer.Location.WindowClosed);
        }
      }
      // Leaving full screen once the last docked document is gone keeps the closed tool windows
      // from staying hidden with nothing left to show.
      if(DocumentsContainer != null && DocumentsContainer.Windows.Count == 0)
        FullScreen= false;
    }

    internal DockingWindowContainerTabItem GetTabItem(DockingWindow docWin)
    {
      TabbedMdiHost docHost= PrimaryDockHost?.MdiHost as TabbedMdiHost;
      DockingWindowContainerTabItem doc= GetTabItem(docHost?.Child, docWin);
      if(doc != null)
        return doc;

      // When the primary MDI host has no matching tab, the floating hosts are searched in order.
      foreach(DockHost dh in FloatingDockHosts)
      {
        docHost= dh.MdiHost as TabbedMdiHost;
        doc= GetTabItem(docHost?.Child, docWin);
        if(doc != null)
          return doc;
      }
      return null;
    }

    private DockingWindowContainerTabItem GetTabItem(FrameworkElement el, DockingWindow docWin)
    {
      TabbedMdiContainer container= el as TabbedMdiContainer;
      if(container != null)
      {
        // The tab control and its items panel are not public, so they are reached through
        // reflection by property name; if a name cannot be found, no tab item is returned.
        AdvancedTabControl tabControl= GetNonPublicProperty(typeof(TabbedMdiContainer), container, "TabControl") as AdvancedTabControl;
        AdvancedTabPanel panel= tabControl is AdvancedTabControl ? GetNonPublicProperty(typeof(AdvancedTabControl), tabControl, "ItemsHost") as AdvancedTabPanel : null;
        if(panel != null)
          foreach(DockingWindowContainerTabItem item in panel.Children)
          {
            // Tab items are matched to their docking window through DataContext.
            if(docWin.Equals(item.DataContext))
              return item;
          }
        return null;
      }

      SplitContainer split= el as SplitContainer;
      if(split != null)
      {
        // Split containers are searched depth first, and the first matching tab wins.
        foreach(FrameworkElement child in split.Children)
        {
          DockingWindowContainerTabItem item= GetTabItem(child, docWin);
          if(item != null)
            return item;
        }
        return null;
      }
      return null;
    }

    public object GetNonPublicProperty(Type t, object o, string name)
    {
      if(o == null)
        return null;

      // Only the properties declared on or inherited by the given type are searched, and the first
      // one with an exactly matching name is read.
      foreach(PropertyInfo info in t.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic))
      {
        if(info.Name == name)
          return info.GetValue(o, null);
      }
      return null;
    }


    public TabbedMdiContainer DocumentsContainer
    {
      get
      {
        TabbedMdiHost documentsCon= PrimaryDockHost?.MdiHost as TabbedMdiHost;
        if(documentsCon == null)
          return null;
        return documentsCon.Child as TabbedMdiContainer;
      }
    }

    public bool CanExeFullScreen
    {
      get
      {
        // Full screen can be entered only while at least one document is docked, but it can always
        // be left once active.
        return FullScreen || Ino.DockingManager.DocumentWindows.Where(w => !w.IsFloating).ToList().Count > 0;
      }
    }

    public bool FullScreen
    {
      get
      {
        return CurrentPerspective != null;
      }
      set
      {
        if(value)
        {
          if(!FullScreen)
          {
            // The layout is captured before any tool window is closed, so restoring it brings
            // those tool windows back in their former places.
            string currentPerspective= new DockSiteLayoutSerializer().SaveToString(Ino.DockingManager);
            foreach(ToolWindow toolWin in Ino.DockingManager.ToolWindows)
              toolWin.Close();
            IsRibbonMinimized= Ino.Ribbon.IsMinimized;
            Ino.Ribbon.IsMinimized= true;
            // CurrentPerspective is set last because FullScreen reads its non-null value as the
            // full-screen state; setting it earlier would make the flag true before the layout
            // change and ribbon minimizing are done.
            CurrentPerspective= currentPerspective;
          }
        }
        else
        {
          if(FullScreen)
          {
            try
            {
              // A layout that fails to load is ignored so that leaving full screen still clears
              // the saved perspective and restores the ribbon.
              new DockSiteLayoutSerializer().LoadFromString(CurrentPerspective, this);
            }
            catch
            { }
            // Clearing the saved perspective is what makes FullScreen read false again, so the
            // ribbon state saved on entry is restored exactly once.
            CurrentPerspective= null;
            Ino.Ribbon.IsMinimized= IsRibbonMinimized;
          }
        }
      }
    }

    public IElemWorkArea PrimaryWorkArea
    {
      get
      {
        var ew= PrimaryDocument as IExtWindow;
        return ew?.ElemWorkArea;
      }
    }

    public virtual InternalModelDockSite Data
    {
      get
      {
        return _Data;
      }
    }
  };
}
