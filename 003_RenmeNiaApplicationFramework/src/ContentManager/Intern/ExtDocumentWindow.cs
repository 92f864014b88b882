namespace RenmeNia.ApplicationFramework.ContentManager.Intern;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Primitives;
using ActiproSoftware.Windows.DocumentManagement;

using RenmeNia.ApplicationFramework.ModelConfiguration;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.IconLibrary;
using RenmeNia.Nls;
using RenmeNia.Theme;
using RenmeNia.Util;
using RenmeNia.Util.Public;
using RenmeNia.Util.Sys;
using RenmeNia.Windows.ScreenTip;
using RenmeNia.Windows.StandardDialog;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

/// <summary>
/// Window, die ein DocWorkArea enthält.
/// </summary>
public class ExtDocumentWindow : DocumentWindow, INotifyPropertyChanged, IExtWindow
{
  private DocumentReference _docRef;
  private DependencyPropertyChangedEventHandler _isVisibleChangedHandler;

  /// <summary>
  /// Gets or sets a flag indicating if the window is closed.
  /// </summary>
  /// <value><see langword="true"/> if this instance is closed; otherwise, <see langword="false"/>.</value>
  public bool IsClosed { get; set; }

  /// <summary>
  /// Initializes a new instance of class <see cref="ExtDocumentWindow"/>.
  /// </summary>
  /// <param name="docksite">The docksite the new window should be added to.</param>
  /// <param name="title">The title of the new window.</param>
  /// <param name="docWork">The DocWorkArea to show.</param>
  public ExtDocumentWindow
  (
    ModelDockSite docksite,
    string title,
    IDocWorkArea docWork
  )
  : base(Ino.DockingManager)
  {
    MakeExtDocumentWindow(docksite, title, docWork, true, false);
  }

  /// <summary>
  /// Initializes a new instance of class <see cref="ExtDocumentWindow"/>.
  /// </summary>
  /// <param name="docksite">The docksite the new window should be added to.</param>
  /// <param name="title">The title of the new window.</param>
  /// <param name="docWork">The DocWorkArea to show.</param>
  /// <param name="isRecentEntry"><see langword="true"/> to include this document in the recently
  /// opened documents list; otherwise, <see langword="false"/>.</param>
  public ExtDocumentWindow
    (ModelDockSite docksite,
    string title,
    IDocWorkArea docWork,
    bool isRecentEntry)
    : base(Ino.DockingManager)
  {
    MakeExtDocumentWindow(docksite, title, docWork, isRecentEntry, false);
  }

  /// <summary>
  /// Initializes a new instance of class <see cref="ExtDocumentWindow"/>.
  /// </summary>
  /// <param name="docksite">The docksite the new window should be added to.</param>
  /// <param name="title">The title of the new window.</param>
  /// <param name="docWork">The DocWorkArea to show.</param>
  /// <param name="isRecentEntry"><see langword="true"/> to include this document in the recently opened
  /// documents list; otherwise, <see langword="false"/>.</param>
  /// <param name="canRaft"><see langword="true"/> to include this document in the flying raft; otherwise,
  /// <see langword="false"/>.</param>
  public ExtDocumentWindow
    (ModelDockSite docksite,
    string title,
    IDocWorkArea docWork,
    bool isRecentEntry,
    bool canRaft)
    : base(Ino.DockingManager)
  {
    MakeExtDocumentWindow(docksite, title, docWork, isRecentEntry, canRaft);
  }

   /// <summary>
   /// Creates the view area part of this instance.
   /// </summary>
   /// <param name="docksite">The docksite the new window should be added to.</param>
   /// <param name="title">The title of the new window.</param>
   /// <param name="docWork">The DocWorkArea to show.</param>
   /// <param name="isRecentEntry"><see langword="true"/> to include this document in the recently
   /// opened documents list; otherwise, <see langword="false"/>.</param>
   /// <param name="canRaft"><see langword="true"/> to include this document in the flying raft; otherwise,
   /// <see langword="false"/>.</param>
   public void MakeExtDocumentWindow
   (
      ModelDockSite docksite,
      string title,
      IDocWorkArea docWork,
      bool isRecentEntry,
      bool canRaft
   )
  {
    // set docWork as the content of this instance.
    Content = docWork;

    AllowDrop = false;

    CanFloat = canRaft;

    CanStandardMdiMaximize = false;

    // set the title of this instance.
    SetTitle(title);

    CommandPool.InstallBindings(this);

    // set bitmap creation mode to high quality
    SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.HighQuality);

    // add document to the recently used documents list where useful
    if (!Ino.PrintDiagramSvgOnly)
    {
      if (docWork is IElemWorkArea w && isRecentEntry)
      {
        var reference =
          FrameworkUtilities.
            GetDocumentReference
            (
              w.GetComponentIdentifier(),
              w.GetDocumentIdentifier()
            );

        if (reference == null)
        {
          var bmp = w.GetInfo().DisplayBitmap;

          this._docRef
            = new DocumentReference
              {
                Location
                = FrameworkUtilities.
                  GetDocumentLocation
                  (
                    w.GetComponentIdentifier(),
                    w.GetDocumentIdentifier()
                  ),

                Name
                = NlsText.
                  Get
                  (
                    w.GetTitle(),
                    title
                  ),

                LastOpenedDateTime
                = DateTime.Now,
                ImageSourceLarge
                = IconLoader.Instance.GetLargeIcon(bmp),
                ImageSourceSmall
                = IconLoader.Instance.GetSmallIcon(bmp),
                Tag
                = new DocRefData
                  (
                    w.GetComponentIdentifier(),
                    w.GetDocumentIdentifier(),
                    bmp
                  ),

                Description
                = $"{NlsDlg.LastOpened}: " +
                  $"{InoDateTime.GetDateTimeDisplayString(DateTime.Now)}"
              };

          Ino.Ribbon.RecentDocMenu.Manager.Documents.Add(this._docRef);

          ((InternalModelDockSite)Ino.Site).SaveRecentlyUsedDocuments();
        }
        else
        {
          reference.Name
            = NlsText.
              Get
              (
                w.GetTitle(),
                title
              );

          reference.LastOpenedDateTime
            = DateTime.Now;

          reference.Description
            = $"{NlsDlg.LastOpened}: " +
              $"{InoDateTime.GetDateTimeDisplayString(reference.LastOpenedDateTime)}";
        }

        Ino.Ribbon.RecentDocMenu.Manager.RebindFilteredDocuments();
      }
    }

    // Add event handler for IsVisible changes
    this._isVisibleChangedHandler = this.WorkIsVisibleChangedCb;

    ((UIElement)docWork).IsVisibleChanged += this._isVisibleChangedHandler;

    // Add event handler to hook the tab double click
    Loaded += this.LoadedCb;
  }

  private void LoadedCb(object sender, RoutedEventArgs e)
  {
    Loaded -= this.LoadedCb;

    var item = Ino.DockingManager.GetTabItem(this);

    if (item != null)
    {
      item.MouseDoubleClick -= this.TabItemMouseDoubleClickCb;
      item.MouseDoubleClick += this.TabItemMouseDoubleClickCb;
    }
  }

  private void TabItemMouseDoubleClickCb(object sender, MouseButtonEventArgs e)
  {
    this.EditTitle();
  }

  /// <summary>
  /// If the current element has clutches, edit it's name
  /// </summary>
  public void EditTitle()
  {
    if (Content is IElemWorkArea content 
    &&  ModelConfig.CurrentDisplayLocale == null)
    {
      var element
      = content.Element as ELNamedElement 
      ?? content.Info.LockUnit;
        
      if (element is ADLockAble ela 
      &&  ela.HasClutch() == true)
      {
        // Create the dialog box
        var dlg
        = new EditDialog
          {
            Title = NlsMenu.Rename,
            HeaderText = NlsDlg.HdrRenameElement,
            LabelText = NlsDlg.Name,
            BitmapName = "Rename_32",
            InputText = this.Title,
            Width = 400
          };

        // Open the dialog box modally
        if (dlg.ShowDialog() == true)
        {
          var name = dlg.InputText.Trim();

          // Did the user edit the name?
          if (!string.Equals(this.Title, name))
          {
            try
            {
              var value = new List<ARG_VAttrStringValue>();

              value.Add
              (
                new ARG_VAttrStringValue
                (
                  K_VATTR._name,
                  name,
                  throwOnWrongName: false,
                  pContainingElement: null,
                  unlockThisAttr: true,
                  desiredAccess: K_LOCKSTATUS._RDWLOCK
                )
              );

              ((ADM2AttrModifyAble)element).F2ModifyByM2Attr(value);

              // send the changed object
              WindowMessage.RefreshModel
              (
                RefreshMode.ChangeName,
                new ElementSet
                    (
                      content.GetElement()
                    ),
                content                      
              );
            }
            catch (Exception exc)
            {
              Msg.Error
              (
                Ino.Window,
                NlsMenu.Rename,
                exc.Message
              );
            }
          }
        }
      }
    }
  }

  #region overrides

  protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
  {
    base.OnPropertyChanged(e);

    if (e.Property == DockingWindow.IsFloatingProperty)
    {
      HandlePropertyChanged(!(bool)e.NewValue);
    }
    else if (e.Property == IsKeyboardFocusWithinProperty)
    {
      HandlePropertyChanged(!IsFloating);
    }
  }

  private void HandlePropertyChanged(bool enableRibbon)
  {
    Ino.Ribbon.IsEnabled = enableRibbon;

    var item = Ino.DockingManager.GetTabItem(this);

    if (item is not null)
    {
      item.MouseDoubleClick
      -= this.TabItemMouseDoubleClickCb;

      item.MouseDoubleClick
      += this.TabItemMouseDoubleClickCb;
    }
  }

  #endregion

  #region INotifyPropertyChanged Member

  public event PropertyChangedEventHandler PropertyChanged;

  /// <summary>
  /// Gets the tool tip text.
  /// </summary>
  /// <value>The tool tip text.</value>
  public string ToolTipText
  {
    get
    {
      var work = Content as IElemWorkArea;

      string name = null;

      if (work != null && WorkArea.GetElement(work) is ADFindAble f)
      {
        try
        {
          name = f.FindDlgName;
        }
        catch
        {
          // ignored
        }
      }

      return name;
    }
  }

  public void ToolTipTextChanged()
  {
    if (this.PropertyChanged != null)
    {
      var evArg = new PropertyChangedEventArgs("ToolTipText");

      this.PropertyChanged(this, evArg);
    }
  }

  #endregion

  private void WorkIsVisibleChangedCb(object sender, DependencyPropertyChangedEventArgs e)
  {
    // Check the new value
    if (e.NewValue is true)
    {
      WorkArea.HandleInvalidContent(sender as IWorkArea);
    }
  }

  #region IExtWindow

  bool IExtWindow.IsPendingRefreshMessage { get; set; }

  bool IExtWindow.IsPendingSelectionMessage { get; set; }

  public bool IsContentInvalid {get;set;}

  IWorkArea IExtWindow.WorkArea
  {
    get => Content as IWorkArea;
    set => Content = value;
  }

  IToolWorkArea IExtWindow.ToolWorkArea => Content as IToolWorkArea;

  IDocWorkArea IExtWindow.DocWorkArea => Content as IDocWorkArea;

  IElemWorkArea IExtWindow.ElemWorkArea => Content as IElemWorkArea;

  ModelDockSite IExtWindow.Site => ((ExtDockSite)DockSite)?.Data;

  #endregion IExtWindow

  [GeneratedCode("Innovator", "10.1")]
  [DebuggerNonUserCode]
  internal virtual void Show() => oShow();

  string IExtWindow.Title => Title;

  void IExtWindow.Free()
  {
    if (Content is UIElement j)
    {
      j.IsVisibleChanged -= this._isVisibleChangedHandler;
    }

    ((IExtWindow)this).WorkArea = null;
    Content = null;
  }

  internal void SetTitle(string title)
  {
    Title = title;
    TabToolTip = ExtScreenTip.GetTip(title,this.ToolTipText);
  }

  protected override void OnDragEnter(DragEventArgs e)
  {
      // DO NOT REMOVE THIS
  }

  protected override void OnDragOver(DragEventArgs e)
  {
      // DO NOT REMOVE THIS
  }

  protected override void OnDragLeave(DragEventArgs e)
  {
      // DO NOT REMOVE THIS
  }

  #region Membervariables
  internal bool FatalErrorFlag;

  internal string FatalErrorMessage;
  #endregion Membervariables

  #region Private methods

  private void oShow()
  {
    Activate();
  }
  #endregion Private methods
}
