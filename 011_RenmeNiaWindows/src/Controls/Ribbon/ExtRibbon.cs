using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives;
using RenmeNia.Util;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Util.InternalDebug;
using RenmeNia.Util.RegistryManager;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Windows;

namespace RenmeNia.Windows.Controls.Ribbon
{
  public class ExtRibbon : ActiproSoftware.Windows.Controls.Ribbon.Ribbon
  {
    #region Declarations

    private static ExtRibbon _instance;

    public bool IsLoadingQAT;
    private static RibbonGallery _dynItemGallery;
    private static PopupGallery _dynItemPopupGallery;
    private static RibbonGallery _dynLargeItemGallery;
    private static PopupGallery _dynLargeItemPopupGallery;
    private static ExtMenuButton _dynCreateElementMenu;
    private static ExtMenuButton _dynCreateDiaMenu;
    private static RibbonSplitButton _dynCreatePkgMenu;
    private static Group _dynVerifyMenu;
    #endregion
    #region Properties

    private long _ModelId;

    private RecentDocumentMenu _RecentDocMenu;
    private Tab _StartTab;
    private Tab _ReviewTab;
    private Tab _ViewTab;
    private Tab _ReadonlyTab;
    private Tab _DiagramTab;
    private Tab _DiagramLayoutTab;
    private Tab _ChangeSetTab;
    private Tab _TextTab;
    private Tab _TableTab;
    private Tab _AddOnTab;
    private Tab _ImportExportTab;
    private Tab _AnimationTab;
    private Tab _MappingTab;
    private Tab _ConnectionTab;
    private Tab _DifferencesTab;

    private ExtRibbonGalleryCreationMode _GalleryCreationMode;
    private BackstageTab _CustomBackstageTab;

    #endregion

    public ExtRibbon()
    {
      InternalTracer.Startup.CurrentEntry.Print(nameof(ExtRibbon), true);
      _instance = this;
      _GalleryCreationMode = ExtRibbonGalleryCreationMode.DragDrop;
      QuickAccessToolBarItems.CollectionChanged += QuickAccessToolBarItemsCollectionChangedCb;
    }

    protected override void OnIsApplicationMenuOpenChanged(ActiproSoftware.Windows.BooleanPropertyChangedRoutedEventArgs e)
    {
      base.OnIsApplicationMenuOpenChanged(e);

      InternalTracer.Framework.Print("ApplicationMenuOpenChanged --> " + e.NewValue, true);
    }

    private void QuickAccessToolBarItemsCollectionChangedCb(object sender, NotifyCollectionChangedEventArgs e)
    {
      foreach (var child in QuickAccessToolBarItems)
      {
        ActiproSoftware.Windows.Controls.Ribbon.UI.ScreenTipService.SetScreenTipIsEnabled(child, true);
      }
    }

    #region Private Methods

    private static ExtRibbon getInstance()
    {
      return _instance;
    }

    private GalleryBase getActiveGallery()
    {
      if (getDynItemGallery().Visibility == Visibility.Visible)
      {
        if (!getDynItemPopupGallery().IsVisible) return getDynItemGallery();
        return getDynItemPopupGallery();
      }
      else
      {
        if (!getDynLargeItemPopupGallery().IsVisible) return getDynLargeItemGallery();
        return getDynLargeItemPopupGallery();
      }
    }

    private RibbonGallery getActiveRibbonGallery()
    {
      if (getDynItemGallery().Visibility != Visibility.Visible)
      {
        return getDynLargeItemGallery();
      }
      else
      {
        return getDynItemGallery();
      }
    }

    private RibbonGallery getDynItemGallery()
    {
      return _dynItemGallery ?? (_dynItemGallery = ((FrameworkElement)DiagramTab).FindName("InsertTemplateGallery") as RibbonGallery);
    }

    private PopupGallery getDynItemPopupGallery()
    {
      return _dynItemPopupGallery ?? (_dynItemPopupGallery = ((FrameworkElement)DiagramTab).FindName("InsertTemplatePopupGallery") as PopupGallery);
    }

    private RibbonGallery getDynLargeItemGallery()
    {
      return _dynLargeItemGallery ?? (_dynLargeItemGallery = ((FrameworkElement)DiagramTab).FindName("InsertLargeTemplateGallery") as RibbonGallery);
    }

    private PopupGallery getDynLargeItemPopupGallery()
    {
      return _dynLargeItemPopupGallery ?? (_dynLargeItemPopupGallery = ((FrameworkElement)DiagramTab).FindName("InsertLargeTemplatePopupGallery") as PopupGallery);
    }

    private ExtMenuButton getDynCreateDiaMenu()
    {
      return _dynCreateDiaMenu ?? (_dynCreateDiaMenu = ((FrameworkElement)StartTab).FindName("DynMenu_CreateDia") as ExtMenuButton);
    }

    private ExtMenuButton getDynCreateElementMenu()
    {
      return _dynCreateElementMenu ?? (_dynCreateElementMenu = ((FrameworkElement)StartTab).FindName("DynMenu_CreateElement") as ExtMenuButton);
    }

    private RibbonSplitButton getDynCreatePkgMenu()
    {
      return _dynCreatePkgMenu ?? (_dynCreatePkgMenu = ((FrameworkElement)StartTab).FindName("DynMenu_CreatePackage") as RibbonSplitButton);
    }

    private Group getDynVerifyMenu()
    {
      return _dynVerifyMenu ?? (_dynVerifyMenu = ((FrameworkElement)ReviewTab).FindName("ReviewVerifyModelRibbonGroup") as Group);
    }

    private Object getEngineeringActionGroup()
    {
      return ((FrameworkElement)AddOnTab).FindName("ExtrasEngineeringActionsRibbonGroup");
    }

    private ExtMenu getColorLabelMenu()
    {
      return ((FrameworkElement)ViewTab).FindName("DynMenu_ColorLabels") as ExtMenu;
    }

    private string GetConfigFileNme()
    {
      return Path.GetFileNameWithoutExtension("QuickAccessToolbar.xml") + (RegistryManager.IsLanguageGerman ? "De" : "En") + ".xml";
    }

    private void oSaveQAT()
    {
      string fullQatName =  ConfigFile.GetPath(GetConfigFileNme());

      try
      {
        var xmlStr = SerializeQuickAccessToolBarItems();

        if (File.Exists(fullQatName)) File.Delete(fullQatName);

        FileInfo fileInfo = new FileInfo(fullQatName);

        var itemWriter = new StreamWriter(fileInfo.OpenWrite(), Encoding.GetEncoding("utf-8"));
        itemWriter.Write(xmlStr);
        itemWriter.Close();
      }
      catch (Exception e)
      {
        Log.WritingIniFileErrorOut(fullQatName, e);
      }
    }

    private void oLoadQAT()
    {
      IsLoadingQAT = true;

      string fullQatName = ConfigFile.GetPath(GetConfigFileNme());
      if(!File.Exists(fullQatName))
        fullQatName = ConfigFile.GetPath("QuickAccessToolbar.xml");

      try
      {
        if (File.Exists(fullQatName) && new FileInfo(fullQatName).Length > 0)
        {
          StreamReader rootReader = new StreamReader(fullQatName, Encoding.GetEncoding("utf-8"));
          string xmlOld = rootReader.ReadToEnd();
          rootReader.Close();

          string xmlNew = SerializeQuickAccessToolBarItems();

          if(xmlOld != xmlNew)
            DeserializeQuickAccessToolBarItems(xmlOld);
        }
      }
      catch (Exception e)
      {
        Log.ReadingIniFileErrorOut(fullQatName, e);
      }

      IsLoadingQAT = false;
    }

    public void oSetCreationMode(ExtRibbonGalleryCreationMode mode)
    {
      if (mode == ExtRibbonGalleryCreationMode.PointClick || mode == ExtRibbonGalleryCreationMode.RepeatedPointClick)
      {
        _GalleryCreationMode = mode;
        ActiveRibbonGallery.SelectedItem = ActiveGallery.ActiveItem;
        ActiveRibbonGallery.IsSelectionHighlightVisible = true;
      }
      else
      {
        oResetCreationMode();
      }
    }

    public void oResetCreationMode()
    {
      _GalleryCreationMode = ExtRibbonGalleryCreationMode.DragDrop;
      ActiveRibbonGallery.SelectedItem = null;
      ActiveRibbonGallery.IsSelectionHighlightVisible = false;
    }

    public bool OpenBackstage(string selectedItem = null)
    {
      Backstage appMenu = ApplicationMenu as Backstage;
      BackstageTab backstageTab = this.GetBackstageTab(selectedItem);

      if (appMenu != null && backstageTab != null)
      {
        appMenu.SelectedItem = backstageTab;
        IsApplicationMenuOpen = true;
      }

      return true;
    }

    public BackstageTab GetBackstageTab(string name)
    {
      foreach (object ribbonItem in ((Backstage)ApplicationMenu).Items)
      {
        BackstageTab backstageTab = ribbonItem as BackstageTab;
        if (backstageTab != null && backstageTab.Name == name)
          return backstageTab;
      }

      return null;
    }

    public System.Windows.Controls.UserControl GetBackstageContent(string name)
    {
      foreach (object ribbonItem in ((Backstage)ApplicationMenu).Items)
      {
        BackstageTab backstageTab = ribbonItem as BackstageTab;
        if (backstageTab != null)
        {
          System.Windows.Controls.UserControl content = backstageTab.Content as System.Windows.Controls.UserControl;
          if (content != null)
            if (content.Name == name)
              return content;
        }
      }

      return null;
    }

    public RibbonButton GetBackstageRibbonButton(string name)
    {
      foreach (object ribbonItem in ((Backstage)ApplicationMenu).Items)
      {
        RibbonButton ribbonButton = ribbonItem as RibbonButton;
        if (ribbonButton != null && ribbonButton.Name == name)
          return ribbonButton;
      }

      return null;
    }

    #endregion

    #region properties

    public static ExtRibbon Instance { get { return getInstance(); } }

    public virtual long ModelId
    {
      get
      {
        return _ModelId;
      }

      set
      {
        _ModelId = value;
      }
    }

    public virtual RecentDocumentMenu RecentDocMenu
    {
      get
      {
        return _RecentDocMenu;
      }

      set
      {
        _RecentDocMenu = value;
      }
    }
    public virtual Tab StartTab
    {
      get
      {
        return _StartTab;
      }

      set
      {
        _StartTab = value;
      }
    }
    public virtual Tab ReviewTab
    {
      get
      {
        return _ReviewTab;
      }

      set
      {
        _ReviewTab = value;
      }
    }
    public virtual Tab ViewTab
    {
      get
      {
        return _ViewTab;
      }

      set
      {
        _ViewTab = value;
      }
    }
    public virtual Tab ReadonlyTab
    {
      get
      {
        return _ReadonlyTab;
      }

      set
      {
        _ReadonlyTab = value;
      }
    }
    public virtual Tab DiagramTab
    {
      get
      {
        return _DiagramTab;
      }

      set
      {
        _DiagramTab = value;
      }
    }
    public virtual Tab DiagramLayoutTab
    {
      get
      {
        return _DiagramLayoutTab;
      }

      set
      {
        _DiagramLayoutTab = value;
      }
    }

    public Tab BoxExpDesignTab { get; set; }

    public Tab BoxExpLayoutTab { get; set; }

    public virtual Tab ChangeSetTab
    {
      get
      {
        return _ChangeSetTab;
      }

      set
      {
        _ChangeSetTab = value;
      }
    }
    public virtual Tab TextTab
    {
      get
      {
        return _TextTab;
      }

      set
      {
        _TextTab = value;
      }
    }
    public virtual Tab TableTab
    {
      get
      {
        return _TableTab;
      }

      set
      {
        _TableTab = value;
      }
    }
    public virtual Tab AddOnTab
    {
      get
      {
        return _AddOnTab;
      }

      set
      {
        _AddOnTab = value;
      }
    }
    public virtual Tab ImportExportTab
    {
      get
      {
        return _ImportExportTab;
      }

      set
      {
        _ImportExportTab = value;
      }
    }
    public virtual Tab AnimationTab
    {
      get
      {
        return _AnimationTab;
      }

      set
      {
        _AnimationTab = value;
      }
    }
    public virtual Tab MappingTab
    {
      get
      {
        return _MappingTab;
      }

      set
      {
        _MappingTab = value;
      }
    }
    public virtual Tab ConnectionTab
    {
      get
      {
        return _ConnectionTab;
      }

      set
      {
        _ConnectionTab = value;
      }
    }
    public virtual Tab DifferencesTab
    {
      get
      {
        return _DifferencesTab;
      }

      set
      {
        _DifferencesTab = value;
      }
    }

    public Tab AnalysisDesignTab { get; set; }

    public virtual GalleryBase ActiveGallery
    {
      get
      {
        return getActiveGallery();
      }
    }
    public virtual RibbonGallery ActiveRibbonGallery
    {
      get
      {
        return getActiveRibbonGallery();
      }
    }
    public virtual RibbonGallery DynItemGallery
    {
      get
      {
        return getDynItemGallery();
      }
    }

    public virtual RibbonGallery DynLargeItemGallery
    {
      get
      {
        return getDynLargeItemGallery();
      }
    }

    public virtual PopupGallery DynItemPopupGallery
    {
      get
      {
        return getDynItemPopupGallery();
      }
    }

    public virtual RibbonSplitButton DynCreatePkgMenu
    {
      get
      {
        return getDynCreatePkgMenu();
      }
    }

    public virtual ExtMenuButton DynCreateDiaMenu
    {
      get
      {
        return getDynCreateDiaMenu();
      }
    }
    public virtual ExtMenuButton DynCreateElementMenu
    {
      get
      {
        return getDynCreateElementMenu();
      }
    }

    public virtual Group DynVerifyMenu
    {
      get
      {
        return getDynVerifyMenu();
      }
    }

    public virtual PopupGallery DynLargeItemPopupGallery
    {
      get
      {
        return getDynLargeItemPopupGallery();
      }
    }

    public virtual Object EngineeringActionGroup
    {
      get
      {
        return getEngineeringActionGroup();
      }
    }

    public virtual ExtMenu ColorLabelMenu
    {
      get
      {
        return getColorLabelMenu();
      }
    }

    public virtual ExtRibbonGalleryCreationMode GalleryCreationMode
    {
      get
      {
        return _GalleryCreationMode;
      }
    }

    public virtual BackstageTab CustomBackstageTab
    {
      get
      {
        return _CustomBackstageTab;
      }

      set
      {
        _CustomBackstageTab = value;
      }
    }

    [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
    public virtual void SaveQAT()
    {
      this.oSaveQAT();
    }

    [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
    public virtual void LoadQAT()
    {
      this.oLoadQAT();
    }

    [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
    public virtual void SetCreationMode(ExtRibbonGalleryCreationMode mode)
    {
      this.oSetCreationMode(mode);
    }

    [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
    public virtual void ResetCreationMode()
    {
      this.oResetCreationMode();
    }

    #endregion
  }
}
