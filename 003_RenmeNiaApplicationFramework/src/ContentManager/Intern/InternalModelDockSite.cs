/*
 * Coordinates the application's pluggable components and docking work areas around one model.
 * Requests go to the components in `Components`, which `SendOpenModelRequest` fills. Window
 * messages go first to tool and document work areas and then to registered handlers. Selection
 * changes are filtered, turned into a selection mask, and delivered through a 200 ms dispatcher
 * timer, so quick successive changes yield one SelectionChanged broadcast. `Initialize` sets
 * `Model`, which the XML settings paths are derived from, so it has to run before `InitSettings`
 * and `SaveSettings`. Those two persist dock layout, tool window configuration, recently used
 * documents and changeset table settings.
 */
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using ActiproSoftware.Windows.DocumentManagement;
using RenmeNia.API.icw2dg;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.ModelConfiguration;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.ApplicationFramework.StatusBar;
using RenmeNia.Core.Logging;
using RenmeNia.Core.Registry;
using RenmeNia.IconLibrary;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Command;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.Public;
using RenmeNia.Util.RegistryManager;
using RenmeNia.Util.Server;
using RenmeNia.Util.Sys;
using RenmeNia.Util.Url;
using RenmeNia.Windows.StandardDialog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml;

namespace RenmeNia.ApplicationFramework.ContentManager.Intern
{
  public class InternalModelDockSite : ModelDockSite
  {
    private static readonly string NL = Environment.NewLine;

    /// <summary>
    /// Dialogs registered here are closed by `CloseNonModalDialogs`, which runs at the start of
    /// `Exit`.
    /// </summary>
    private List<System.Windows.Window> _OpenNonModalDialogs = new List<System.Windows.Window>();
    private bool _SuppressRefresh = false;
    /// <summary>
    /// Holds every component that received an OpenModel request. Broadcast and targeted requests
    /// and `CallRegisteredMessageHandlers` iterate it in insertion order.
    /// </summary>
    private ObservableCollection<IApplicationComponent> _Components = new ObservableCollection<IApplicationComponent>();
    /// <summary>
    /// While true, both internal `SendRequest` overloads drop every request without sending it.
    /// </summary>
    private bool _IsInvalid = false;
    /// <summary>
    /// Pending delayed selection. Its `Tag` carries the element set and the context flag. It is
    /// null after an immediate selection and after `ForceSelection`.
    /// </summary>
    private DispatcherTimer _selectionTimer;
    /// <summary>
    /// Last set for which SelectionChanged was actually broadcast. `SelectData` compares against
    /// it, not against `_Selection`, so an already applied `_Selection` still triggers the delayed
    /// message.
    /// </summary>
    private ElementSet _lastSelectionChangedElementSet;
    /// <summary>
    /// Active work area at the end of the previous `SelectData`. A change of active work area
    /// forces a ContextElementChanged message even when the element is the same.
    /// </summary>
    private IWorkArea _lastActiveWorkArea;

    public virtual bool PrintFitToPageIsActive { get; set; } = false;

    internal virtual bool SuppressRefresh
    { 
      get { return (this._SuppressRefresh); }
      set { this._SuppressRefresh = value; }
    }

    public virtual List<System.Windows.Window> OpenNonModalDialogs
    { 
      get { return (this._OpenNonModalDialogs); }
      set { this._OpenNonModalDialogs = value; }
    }

    public virtual ObservableCollection<IApplicationComponent> Components
    {
      get { return (this._Components); }
    }

    public virtual bool IsInvalid
    { 
      get { return (this._IsInvalid); }
      set { this._IsInvalid = value; }
    }

    public RenmeNia.ApplicationFramework.Local.Server LocalServer { get; set; }

    public bool IsLocalServer => this.getIsLocalServer();

    public ExtCommand LastExecutedCommand { get; set; }

    /// <summary>
    /// True only when the last command's identifier is exactly "Undo" or "Redo". It is false when
    /// no command is recorded.
    /// </summary>
    public bool LastExecutedCommandIsUndoRedo => this.getLastExecutedCommandIsUndoRedo();

    /// <summary>
    /// True for a local server or a single-user license. Otherwise it is true unless the test
    /// setting "Test_NoMultiUserUndo" is on.
    /// </summary>
    public bool IsSrvUndoAble => this.getIsSrvUndoAble();

    public bool IsTextMovingToNewVerticalContainer { get; set; } = false;

    /// <summary>
    /// Internal, so only framework code can create the site. The wrapped dock site control is
    /// handed to the base class.
    /// </summary>
    internal InternalModelDockSite(ExtDockSite control)
      : base(control)
    {
    }

    public virtual void Initialize(API.srv.Model model) => this.oInitialize(model);

    public virtual void CloseNonModalDialogs() => this.oCloseNonModalDialogs();

    public virtual void InitSettings() => this.oInitSettings();

    public virtual void SaveSettings() => this.oSaveSettings();

    public virtual bool Exit(bool isCancelAllowd) => this.oExit(isCancelAllowd);

    internal virtual void SetSelectionChangedLock(bool state) => this.oSetSelectionChangedLock(state);

    internal virtual void SetSelection(ElementSet elementSet, bool ctxtFlag, bool immediately) => this.oSetSelection(elementSet, ctxtFlag, immediately);

    internal virtual List<IWorkArea> GetWorkAreas() => this.oGetWorkAreas();

    internal virtual void SendRequest(string target, RequestType type) => this.oSendRequest(target, type);

    public virtual bool SendRequest(IApplicationComponent component, Request req) => this.oSendRequest(component, req);

    public static bool SendRequest(ModelDockSite site, IApplicationComponent component, Request req) => InternalModelDockSite.sSendRequest(site, component, req);

    public virtual void SendModelMessage(WindowMessage msg) => this.oSendModelMessage(msg);

    public virtual IApplicationComponent GetComponent(string identifier) => this.oGetComponent(identifier);

    public virtual bool CheckSelection(CheckSelectionMask mask) => this.oCheckSelection(mask);

    public virtual void SetLogin(API.srv.Model mdl) => this.oSetLogin(mdl);

    public virtual void SendOpenModelRequest(
      IEnumerable<IApplicationComponent> components,
      bool isPlugin)
    {
      this.oSendOpenModelRequest(components, isPlugin);
    }

    internal virtual void ForceSelection() => this.oForceSelection();

    public static string GetChangesetTableSettings(int idx)
    {
      // The settings are reloaded from storage on every read, so a value set elsewhere is seen on
      // the next call.
      CSDetailsTableSettings.Load();
      return CSDetailsTableSettings.Get(idx);
    }

    public static void SetChangesetTableSettings(int idx, string value) => CSDetailsTableSettings.Set(idx, value);

    private void SaveConfiguration()
    {
      // In SVG print-only or SVG test mode the dock layout is neither saved nor loaded. In that
      // mode `LoadConfiguration` closes the start page instead.
      if (!Ino.PrintDiagramSvgOnly && Ino.TestSVGDirectory == null)
        this.SaveDockSiteLayout();
      this.SaveToolWindowsLayout();
      this.SaveRecentlyUsedDocuments();
      CSDetailsTableSettings.Save();
      // Runs last so components save their own configuration after the framework files are
      // written. The request goes to every component in order.
      this.SendRequest(new Request(RequestType.SaveConfiguration));
    }

    private void LoadConfiguration()
    {
      // With this registry flag set, no layout, tool window, recent document, table or
      // skipped-dialog settings are loaded at all.
      if (RegistryManager.GetBoolValue(RegistryEntry.ClientAvoidRecentFileManagement_RO))
        return;
      if (!Ino.PrintDiagramSvgOnly && Ino.TestSVGDirectory == null)
      {
        this.LoadDockSiteLayout();
      }
      else
      {
        WorkArea.Close(Ino.Site.GetToolWorkArea("InoStartPageWindow"));
      }
      // The recently used list is loaded after the tool window layout file.
      this.LoadToolWindowsLayout();
      this.LoadRecentlyUsedDocuments();
      CSDetailsTableSettings.Load();
      SkippedDialogs.Instance.Load();
    }

    private void SaveDockSiteLayout()
    {
      // The path depends on `Model`, so `Initialize` must have run first. Write errors are logged
      // and not rethrown.
      string path = ConfigFile.GetPath("DockSiteLayout.xml", Model);
      try
      {
        DockSiteLayoutSerializer layoutSerializer = new DockSiteLayoutSerializer();
        // Creates the settings directory on first save, because the serializer does not create
        // missing folders.
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
        layoutSerializer.SaveToFile(path, (DockSite)Ino.DockingManager);
      }
      catch (Exception ex)
      {
        RenmeNia.Util.Log.WritingIniFileErrorOut(path, ex);
      }
    }

    private void LoadDockSiteLayout()
    {
      string path = ConfigFile.GetPath("DockSiteLayout.xml", Model);
      try
      {
        DockSiteLayoutSerializer layoutSerializer = new DockSiteLayoutSerializer();
        if (System.IO.File.Exists(path))
        {
          layoutSerializer.LoadFromFile(path, (DockSite)Ino.DockingManager);
        }
        else if (Environment.GetCommandLineArgs().Length > 1)
        {
          layoutSerializer.LoadFromString(ExtDockSite.Instance.InitialPerspective, (DockSite)Ino.DockingManager);
        }
      }
      catch (Exception ex)
      {
        RenmeNia.Util.Log.ReadingIniFileErrorOut(path, ex);
      }
      // The ribbon is enabled whether the layout loaded, fell back or failed.
      Ino.Ribbon.IsEnabled = true;
    }

    private void SaveToolWindowsLayout()
    {
      string path = ConfigFile.GetPath("ToolWindowsLayout.xml", Model);
      try
      {
        ConfigFile configFile = new ConfigFile();
        ARG_M2LocaleDetails displayLanguage = ModelConfig.CurrentDisplayLanguage;
        // A MainWindow element holding DisplayLanguage is written only when a display language is
        // set. `LoadToolWindowsLayout` reads it back.
        if (displayLanguage != null)
          XmlHelper.CreateXmlAttribute((XmlNode) XmlHelper.CreateXmlElement((XmlNode) configFile.Root, "MainWindow"), "DisplayLanguage", displayLanguage.Name);
        foreach (IExtWindow toolWindow in (Collection<ToolWindow>) Ino.DockingManager.ToolWindows)
        {
          // Only tool windows whose work area implements `IConfigurable` are saved. Each gets a
          // ToolWindow element keyed by its ToolWindowType, which loading uses to find the window
          // again.
          if (toolWindow.WorkArea is IConfigurable workArea)
          {
            XmlElement node = XmlHelper.CreateXmlElement((XmlNode) configFile.Root, "ToolWindow");
            XmlHelper.CreateXmlAttribute((XmlNode) node, "ToolWindowType", toolWindow.ToolWorkArea.ToolWindowType);
            workArea.WriteConfigurationToXmlElement(node);
          }
        }
        configFile.Write(path);
      }
      catch (Exception ex)
      {
        RenmeNia.Util.Log.WritingIniFileErrorOut(path, ex);
      }
    }

    private bool LoadToolWindowsLayout()
    {
      // The return value tells whether a DisplayLanguage was found and applied. With several
      // MainWindow elements, the last one with the attribute wins.
      bool languageLoaded = false;
      string path = ConfigFile.GetPath("ToolWindowsLayout.xml", Model);
      try
      {
        ConfigFile configFile = new ConfigFile(path);
        if (configFile.Root != null)
        {
          foreach (XmlNode elementsByTagName in configFile.Root.GetElementsByTagName("MainWindow"))
          {
            if (elementsByTagName is XmlElement xmlNode)
            {
              XmlAttribute xmlAttribute = XmlHelper.GetXmlAttribute((XmlNode) xmlNode, "DisplayLanguage");
              if (xmlAttribute != null)
              {
                ModelConfig.SetCurrentDisplayLanguage(xmlAttribute.Value);
                languageLoaded = true;
              }
            }
          }
          foreach (XmlNode elementsByTagName in configFile.Root.GetElementsByTagName("ToolWindow"))
          {
            if (elementsByTagName is XmlElement node)
            {
              XmlAttribute attrNode = XmlHelper.GetXmlAttribute((XmlNode) node, "ToolWindowType");
              if (attrNode != null)
              {
                // Only the first open tool window whose ToolWindowType matches gets the element.
                // The loop breaks after it, whether or not that work area is configurable.
                foreach (IExtWindow extWindow in ((IEnumerable) Ino.DockingManager.ToolWindows).Cast<IExtWindow>().Where<IExtWindow>((Func<IExtWindow, bool>) (wnd => wnd.ToolWorkArea.ToolWindowType.Equals(attrNode.Value))))
                {
                  if (!(extWindow.WorkArea is IConfigurable))
                    break;
                  (extWindow.WorkArea as IConfigurable).ReadConfigurationFromXmlElement(node);
                  break;
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        RenmeNia.Util.Log.ReadingIniFileErrorOut(path, ex);
      }
      return languageLoaded;
    }

    public void SaveRecentlyUsedDocuments()
    {
      string path = ConfigFile.GetPath("RecentlyUsedDocuments.xml", Model);
      try
      {
        ConfigFile configFile = new ConfigFile();
        // Each entry keeps name, pin state, last-opened time as ticks, and the component, document
        // and icon values from the `DocRefData` tag. `LoadRecentlyUsedDocuments` rebuilds
        // references from these.
        foreach (IDocumentReference documentReference in Ino.Ribbon.RecentDocMenu.Manager.FilteredDocuments as ReadOnlyCollection<IDocumentReference>)
        {
          XmlElement node = XmlHelper.CreateXmlElement((XmlNode) configFile.Root, "DocumentReference");
          XmlHelper.CreateXmlAttribute((XmlNode) node, "Name", documentReference.Name);
          XmlHelper.CreateXmlAttribute((XmlNode) node, "IsPinned", documentReference.IsPinnedRecentDocument);
          XmlHelper.CreateXmlAttribute((XmlNode) node, "LastOpened", documentReference.LastOpenedDateTime.Ticks);
          XmlHelper.CreateXmlAttribute((XmlNode) node, "ComponentIdentifier", ((DocRefData) documentReference.Tag).ComponentIdentifier);
          XmlHelper.CreateXmlAttribute((XmlNode) node, "DocumentIdentifier", ((DocRefData) documentReference.Tag).DocumentURL);
          XmlHelper.CreateXmlAttribute((XmlNode) node, "Icon", ((DocRefData) documentReference.Tag).DisplayBitmap);
        }
        configFile.Write(path);
      }
      catch (Exception ex)
      {
        RenmeNia.Util.Log.WritingIniFileErrorOut(path, ex);
      }
    }

    public void LoadRecentlyUsedDocuments()
    {
      List<DocumentReference> source = new List<DocumentReference>();
      string path = ConfigFile.GetPath("RecentlyUsedDocuments.xml", Model);
      try
      {
        ConfigFile configFile = new ConfigFile(path);
        if (configFile.Root != null)
        {
          // The menu list is cleared and refilled only when the file has a root. Without a file
          // the existing entries stay.
          Ino.Ribbon.RecentDocMenu.Manager.Documents.BeginUpdate();
          Ino.Ribbon.RecentDocMenu.Manager.Documents.Clear();
          List<string> stringList = new List<string>();
          Dictionary<DocumentReference, string> dictionary = new Dictionary<DocumentReference, string>();
          foreach (XmlNode elementsByTagName in configFile.Root.GetElementsByTagName("DocumentReference"))
          {
            if (elementsByTagName is XmlElement documentReference)
            {
              DocRefData docRefData = new DocRefData(XmlHelper.GetXmlAttributeValue(documentReference, "ComponentIdentifier", ""), XmlHelper.GetXmlAttributeValue(documentReference, "DocumentIdentifier", ""), XmlHelper.GetXmlAttributeValue(documentReference, "Icon", ""));
              // Entries are de-duplicated by DocumentID and the first occurrence wins. For
              // example, two saved entries with the same document ID produce one menu item that
              // uses the earlier entry's name and pin state.
              if (!stringList.Contains(docRefData.DocumentID))
              {
                stringList.Add(docRefData.DocumentID);
                DocumentReference key = new DocumentReference()
                {
                  Name = XmlHelper.GetXmlAttributeValue(documentReference, "Name", ""),
                  IsPinnedRecentDocument = Convert.ToBoolean(XmlHelper.GetXmlAttributeValue(documentReference, "IsPinned", (object) false))
                };
                dictionary.Add(key, docRefData.DocumentURL);
                // A missing LastOpened attribute gives 0 ticks, which is `DateTime.MinValue`.
                long ticks = Convert.ToInt64(XmlHelper.GetXmlAttributeValue(documentReference, "LastOpened", (object) 0L));
                key.LastOpenedDateTime = new DateTime(ticks);
                key.Location = FrameworkUtilities.GetDocumentLocation(XmlHelper.GetXmlAttributeValue(documentReference, "ComponentIdentifier", ""), XmlHelper.GetXmlAttributeValue(documentReference, "DocumentIdentifier", ""));
                key.Tag = docRefData;
                BitmapImage largeIcon = IconLoader.Instance.GetLargeIcon((key.Tag as DocRefData).DisplayBitmap);
                // The large icon is preferred. The small icon is set only when no large one
                // resolves for the saved icon value.
                if (largeIcon == null)
                {
                  key.ImageSourceSmall = IconLoader.Instance.GetSmallIcon((key.Tag as DocRefData).DisplayBitmap);
                }
                else
                  key.ImageSourceLarge = largeIcon;
                key.Description = string.Format("{0}: {1}", (object) NlsDlg.LastOpened, (object) InoDateTime.GetDateTimeDisplayString(new DateTime?(key.LastOpenedDateTime)));
                source.Add(key);
              }
            }
          }
          // The dictionary's key order is insertion order, so the UUID list follows the order of
          // the de-duplicated entries.
          if (dictionary.Keys.Count > 0)
          {
            List<string> uuidList = new List<string>();
            foreach (DocumentReference key in dictionary.Keys)
            {
              InnoUrl innoUrl = new InnoUrl(dictionary[key]);
              uuidList.Add(innoUrl.Uuid);
            }
            // Resolves all stored UUIDs in one server call, then asks the browser service for the
            // hierarchical names of those elements.
            List<ARG_ElementUUID> elementUuids = ELUUIDAbleHelper.GetElementOfUUIDList((SrvContext) Ino.Site.Model, (IList<string>) uuidList);
            List<ELElement> elements = new List<ELElement>();
            foreach (ARG_ElementUUID elementUuid in elementUuids)
              elements.Add((ELElement) elementUuid.OhElem);
            ARG_XBrowserOut xBrowser = ADClientAbleHelper.GetXBrowser((SrvContext) Ino.Site.Model, K_CLIENT_LOCATION.EXTERN_LIST, K_TREE_FILLMODE.TREE_FILLMODE_EXPANDED, true, false, false, false, false, false, false, false, false, GlobalOptions.ColourLabel, Ino.Site.Login.Role, (ADClientAble) Ino.Site.Model.AsExcellenceModel.ModelRoot, (ADClientAble) null, (IList<ELElement>) elements, (ARG_XBrowserFilter) null);
            List<DocumentReference> list = ((IEnumerable<DocumentReference>) dictionary.Keys).ToList<DocumentReference>();
            // Browser node i is paired with the i-th key, so the nodes are expected to come back
            // in the order of the elements passed in. Entries without a HIERABSNAME text keep
            // their saved name.
            for (int index = 0; index < xBrowser.SeqNode.Count; ++index)
            {
              string hierAbsName = xBrowser.SeqNode[index].SeqText.FirstOrDefault<ARG_XTextRep>((Func<ARG_XTextRep, bool>) (textRep => textRep.KText == K_TEXT_REP.TEXT_REP_HIERABSNAME))?.StrText;
              if (hierAbsName != null)
                list[index].Name = hierAbsName;
            }
          }
          // The entries are added inside the Begin/EndUpdate pair so the menu is rebound once for
          // the whole list.
          Ino.Ribbon.RecentDocMenu.Manager.Documents.AddRange((IEnumerable<IDocumentReference>) source);
          Ino.Ribbon.RecentDocMenu.Manager.RebindFilteredDocuments();
          Ino.Ribbon.RecentDocMenu.Manager.Documents.EndUpdate();
        }
      }
      catch (Exception ex)
      {
        RenmeNia.Util.Log.ReadingIniFileErrorOut(path, ex);
      }
    }

    private bool getIsLocalServer() => this.LocalServer != null;

    private bool getLastExecutedCommandIsUndoRedo() => this.LastExecutedCommand != null && (this.LastExecutedCommand.Identifier == "Undo" || this.LastExecutedCommand.Identifier == "Redo");

    private bool getIsSrvUndoAble() => this.IsLocalServer || LicenseManager.IsSingleUser() || !RenmeNia.Util.InternalDebug.Settings.TestSettingsTable.GetBoolValue("Test_NoMultiUserUndo");

    private void oInitialize(API.srv.Model mdl)
    {
      try
      {
        // Runs in order: model, then login from that model, then model configuration for this
        // site, then server info. A failure shows a message box and is not rethrown, so later
        // steps are skipped.
        this.Model = mdl;
        this.Login = new ModelLogin();
        this.Login.Set(mdl);
        ModelConfig.Create(this);
        ServerInfos.Initialize(mdl);
      }
      catch (Exception ex)
      {
        RenmeNia.Util.InternalDebug.ExtMessageBox.Error(ex.Message);
      }
    }

    private void oCloseNonModalDialogs()
    {
      try
      {
        if (this.OpenNonModalDialogs == null)
          return;
        // Closing backwards keeps the remaining indices valid if closing a window removes it from
        // this list. An exception skips the `Clear` and is swallowed.
        for (int index = this.OpenNonModalDialogs.Count - 1; index >= 0; --index)
          this.OpenNonModalDialogs[index].Close();
        this.OpenNonModalDialogs.Clear();
      }
      catch
      {
      }
    }

    private void oInitSettings() => this.LoadConfiguration();

    private void oSaveSettings() => this.SaveConfiguration();

    private bool oExit(bool isCancelAllowd)
    {
      // The flag makes repeated calls return true without work. It is reset only when a document
      // work area cancels closing, so exit can be tried again.
      if (this._exitDone)
        return true;
      this._exitDone = true;
      try
      {
        this.CloseNonModalDialogs();
        // On a local server, closing checks, configuration saving and the LoggingOut message are
        // skipped. CloseModel is still sent to every component.
        if (!this.IsLocalServer)
        {
          if (!((InternalModelDockSite) Ino.Site).DoClosing())
          {
            this._exitDone = false;
            return false;
          }
          this.SaveConfiguration();
          this.SendModelMessage(new WindowMessage(WindowMessageType.LoggingOut));
        }
        this.SendRequest(new Request(RequestType.CloseModel));
      }
      catch
      {
      }
      return true;
    }

    private void oSetSelectionChangedLock(bool state)
    {
      // Locking only sets the flag, and `oSetSelection` then stores the latest set. Unlocking
      // replays that stored set immediately and clears it. Unlocking when not locked does nothing.
      if (state)
      {
        this.IsSelectionChangedLock = true;
      }
      else
      {
        if (!this.IsSelectionChangedLock)
          return;
        this.IsSelectionChangedLock = false;
        this.SetSelection(this.CurrentElementSet, this.CurrentContextFlag, true);
        this.CurrentElementSet = (ElementSet) null;
        this.CurrentContextFlag = false;
      }
    }

    private ElementSet RemoveConfigurationsElements(ElementSet els)
    {
      // A null input gives null, not an empty set. The result is always a new set without model
      // users, user roles and stereotypes.
      if (els == null)
        return (ElementSet) null;
      ElementSet elementSet = new ElementSet();
      foreach (ADClientAble adClientAble in els)
      {
        if (!(adClientAble is ADMdlUser) && !(adClientAble is ADUsrRole) && !(adClientAble is MMStereotype))
          elementSet.Add(adClientAble);
      }
      return elementSet;
    }

    private void oSetSelection(ElementSet elSetIn, bool ctxtFlag, bool immediately)
    {
      // During a refresh lock the selection request is dropped, not deferred.
      if (this.IsRefreshLock)
        return;
      ElementSet filteredSel = this.RemoveConfigurationsElements(elSetIn);
      if (this.IsSelectionChangedLock)
      {
        // While selection changes are locked, only the latest filtered set and context flag are
        // kept, as a copy. They are applied when the lock is released.
        this.CurrentElementSet = filteredSel?.Copy();
        this.CurrentContextFlag = ctxtFlag;
      }
      else
      {
        ElementSet newSel = new ElementSet();
        if (filteredSel != null)
        {
          foreach (ADClientAble adClientAble in filteredSel)
          {
            try
            {
              // Class and chapter elements are never placed in the selection. An element whose
              // type check throws is skipped.
              if (!(adClientAble is MM2Class) && !(adClientAble is DGChapter))
                newSel.Add(adClientAble);
            }
            catch (Exception)
            {
            }
          }
        }
        // `_Selection` and the mask are updated at once when the set differs, so `CheckSelection`
        // is current before the delayed SelectionChanged message goes out.
        if (!ElementSet.IsEqual(this._Selection, newSel))
        {
          this._Selection = newSel;
          this.SetSelectionMask();
        }
        this.StartSelectionTimer(newSel, ctxtFlag, immediately);
      }
    }

    private void oSendRequest(string target, RequestType type)
    {
      Request r = new Request(type);
      this.SendRequest(r, target);
    }

    /// <summary>
    /// Both the instance and static overloads end in `sSendRequest`, which calls the component's
    /// `RequestHandler` inside a try.
    /// </summary>
    private bool oSendRequest(IApplicationComponent component, Request req) => InternalModelDockSite.SendRequest((ModelDockSite) this, component, req);

    private static bool sSendRequest(ModelDockSite site, IApplicationComponent component, Request req)
    {
      string componentName = component.GetType().ToString();
      string requestName = req.Type.ToString();
      try
      {
        // The component is set for tracing before and after the handler, because the handler may
        // send nested requests that change the tracer's current component.
        Tracer.SetComponent(requestName, componentName);
        RenmeNia.Util.InternalDebug.InternalTracer.Framework.SetStartTime();
        component.RequestHandler(site, req);
        Tracer.SetComponent(requestName, componentName);
        if (RenmeNia.Util.InternalDebug.InternalTracer.Framework.IsEnabled)
        {
          string eventName = requestName + "-Request - " + componentName;
          RenmeNia.Util.InternalDebug.InternalTracer.Framework.PrintTime(eventName);
        }
      }
      catch (Exception ex)
      {
        try
        {
          // A handler exception is logged with the component type and request name, and the method
          // returns false instead of rethrowing.
          RenmeNia.Util.Public.Logger.Error(FrameworkManager.GetAssemblyMethodErrorMessage(component.GetType(), "IApplicationComponent.RequestHandler", requestName, ex.Message), false);
          return false;
        }
        catch
        {
        }
      }
      Tracer.ResetComponent();
      return true;
    }

    private void oSendModelMessage(WindowMessage msg)
    {
      // Every tool work area gets the message. Document work areas can cancel it, and a cancel
      // also skips the registered handlers.
      foreach (IToolWorkArea toolWorkArea in this.ToolWorkAreas)
        WorkArea.SendMessage((IWorkArea) toolWorkArea, msg);
      foreach (IDocWorkArea documentWorkArea in this.DocumentWorkAreas)
      {
        WorkArea.SendMessage((IWorkArea) documentWorkArea, msg);
        if (msg.IsCancelled)
          return;
      }
      this.CallRegisteredMessageHandlers(msg);
    }

    public bool DoClosing()
    {
      // When a document work area cancels, the document windows of work areas that had already
      // accepted are closed, and false stops the exit.
      WindowMessage windowMessage = new WindowMessage(WindowMessageType.Closing, true);
      List<IDocWorkArea> documentWorkAreas = this.SendClosingMessage(windowMessage);
      if (windowMessage.IsCancelled)
      {
        foreach (IDocWorkArea workArea in documentWorkAreas)
        {
          if (WorkArea.GetWindow((IWorkArea) workArea) is ExtDocumentWindow window)
            ((DockingWindow) window).Close();
        }
        return false;
      }
      return true;
    }

    public List<IDocWorkArea> SendClosingMessage(WindowMessage msg)
    {
      List<IDocWorkArea> workAreaList = new List<IDocWorkArea>();
      // Document work areas are asked in order and the method returns at the first cancel, before
      // any tool work area or handler is called. Each accepting document window is marked closed
      // and listed in the result.
      foreach (IDocWorkArea documentWorkArea in this.DocumentWorkAreas)
      {
        WorkArea.SendMessage((IWorkArea) documentWorkArea, msg);
        if (msg.IsCancelled)
          return workAreaList;
        if (((FrameworkElement) documentWorkArea).Parent is ExtDocumentWindow dockWindow)
          dockWindow.IsClosed = true;
        workAreaList.Add(documentWorkArea);
      }
      foreach (IToolWorkArea toolWorkArea in this.ToolWorkAreas)
        WorkArea.SendMessage((IWorkArea) toolWorkArea, msg);
      this.CallRegisteredMessageHandlers(msg);
      return workAreaList;
    }

    /// <summary>
    /// Tool work areas are asked first, then document work areas. The first one that sets `Cancel`
    /// ends the loop and the method returns true.
    /// </summary>
    internal bool SendCancelMessage(CancelWindowMessage msg)
    {
      foreach (IToolWorkArea toolWorkArea in this.ToolWorkAreas)
      {
        WorkArea.SendMessage((IWorkArea) toolWorkArea, (WindowMessage) msg);
        if (msg.Cancel)
          return true;
      }
      foreach (IDocWorkArea documentWorkArea in this.DocumentWorkAreas)
      {
        WorkArea.SendMessage((IWorkArea) documentWorkArea, (WindowMessage) msg);
        if (msg.Cancel)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Returns the first component whose framework identifier equals the argument, or null when
    /// none matches.
    /// </summary>
    private IApplicationComponent oGetComponent(string identifier) => ((IEnumerable<IApplicationComponent>) this._Components).FirstOrDefault<IApplicationComponent>((Func<IApplicationComponent, bool>) (c => FrameworkManager.GetIdentifier(c) == identifier));

    /// <summary>
    /// True only when every bit of the mask is set in `SelMask`. For example, OneSelected|NoRoot
    /// fails if only OneSelected is set. A zero mask always gives true.
    /// </summary>
    private bool oCheckSelection(CheckSelectionMask mask) => (long) mask == ((long) this.SelMask & (long) mask);

    private void oSetLogin(API.srv.Model mdl)
    {
      this.Login.Set(mdl);
      FrameworkAccess.RefreshModelConfiguration();
    }

    private void oSendOpenModelRequest(
      IEnumerable<IApplicationComponent> components,
      bool isPlugin)
    {
      foreach (IApplicationComponent component in components)
        this.SendOpenModelRequest(component, isPlugin);
    }

    private bool _exitDone = false;

    public void SendOpenModelRequest(IApplicationComponent component, bool isPlugin = false)
    {
      // The component is added before the request, because the targeted `SendRequest` finds its
      // receiver by searching `Components`.
      this.Components.Add(component);
      long startTicks = DateTime.Now.Ticks;
      string identifier = FrameworkManager.GetIdentifier(component);
      TracerEntry tracerEntry = RenmeNia.Util.InternalDebug.InternalTracer.Startup.StartSection("OpenModel-Request an " + identifier);
      this.SendRequest(identifier, RequestType.OpenModel);
      tracerEntry.Close();
      // Ticks are 100 ns, so dividing by 10000 gives milliseconds. For example, 25,000,000 ticks
      // give 2500 ms. That exceeds 2000 ms, so a plugin is logged as slow to initialise, while
      // built-in components are never logged.
      long elapsedMs = (DateTime.Now.Ticks - startTicks) / 10000L;
      if (!isPlugin || elapsedMs <= 2000L)
        return;
      RenmeNia.Util.Public.Logger.Warning(string.Format(NlsErr.LogAssemblyWarningSlowInitialisation, (object) identifier, (object) elapsedMs), false);
    }

    private void oForceSelection()
    {
      // Only a pending timer is flushed. After an immediate selection the field is already null
      // and nothing happens.
      if (this._selectionTimer == null)
        return;
      this._selectionTimer.Stop();
      Tuple<ElementSet, bool> tag = this._selectionTimer.Tag as Tuple<ElementSet, bool>;
      this.SelectData(tag);
      this._selectionTimer = (DispatcherTimer) null;
    }

    internal void ActivateWorkArea(IWorkArea work)
    {
      WorkArea.PropagateActivation(work);
      this.SetSelectionMask();
    }

    internal void DeactivateWorkArea(IWorkArea work)
    {
      WorkArea.PropagateDeactivation(work);
      // Clearing the mask makes any `CheckSelection` with a non-zero mask false until a work area
      // is activated again.
      this.SelMask = (CheckSelectionMask) 0;
    }

    internal void SendHyperlinkRequest(string linkType, InnoUrl url, bool isCmdLinePar)
    {
      // Only non-built-in components that handle hyperlinks are tried, in order. The first one
      // returning true ends the search, and a throwing handler is logged before the next one is
      // tried.
      foreach (IApplicationComponent component in this.Components)
      {
        if (!FrameworkAccess.IsBuiltinComponent((object) component) && component is IHyperlinkHandable hyperlinkHandable)
        {
          try
          {
            if (hyperlinkHandable.LinkHandler(linkType, url, isCmdLinePar))
              break;
          }
          catch (Exception ex)
          {
            RenmeNia.Util.Public.Logger.ExceptionOut(component.GetType().ToString(), ex, false);
          }
        }
      }
    }

    internal void SendHyperlinkRequest(string target, InnoUrl url)
    {
      List<ELUUIDAble> findByUuid = ELUUIDAbleHelper.GetFindByUUID((SrvContext) Ino.Model, url.Uuid, (ELElement) Ino.Model.AsExcellenceModel.ModelRoot);
      // Nothing is sent when the URL's UUID matches no element under the model root.
      if (findByUuid == null || findByUuid.Count == 0)
        return;
      Request r = (Request) DocumentOpenRequest.CreateOpenDocumentRequest(ElementSet.FromList<ELUUIDAble>(findByUuid), true, url);
      // The targeted overload sends the open-document request straight to that component, without
      // the per-element fan-out of `SendOpenDocumentRequest`.
      this.SendRequest(r, target);
    }

    internal void SendOpenSpecificationRequest(Request req, string trgId)
    {
      SpecOpenRequest specOpenRequest = (SpecOpenRequest) req;
      if (specOpenRequest.ElSet == null || specOpenRequest.ElSet.Count == 0)
        return;
      // More than 10 elements require a Yes from the user. For example, 11 elements ask first and
      // 10 open directly.
      if (specOpenRequest.ElSet.Count > 10)
      {
        string question = NlsText.Get(NlsWin.SpecOpenQuestion, (object) specOpenRequest.ElSet.Count);
        if (AskBox.Show(InoCommands.Specification.LabelTitle, question, AskBoxButtons.YesNo) == AskBoxResult.No)
          return;
      }
      try
      {
        // With three or more elements and implicit unlocked opening off, the elements are locked
        // in one call and a lock refresh is broadcast. Any failure there is ignored and opening
        // goes on.
        if (!GlobalOptions.ImplicitOpenUnlocked && specOpenRequest.ElSet.Count >= 3)
        {
          List<ELElement> list = specOpenRequest.ElSet.ToList<ELElement>();
          ELElementHelper.LockUnit((SrvContext) Ino.Model, (IList<ELElement>) list);
          WindowMessage.RefreshModel(RefreshMode.ChangeLock, ServerUtilities.GetElementSet<ELElement>((SrvContext) Ino.Model, specOpenRequest.ElSet, K_VW2.VW2_EL | K_VW2.VW2_LOCK));
        }
      }
      catch
      {
      }
      bool anyHandled = false;
      foreach (ELElement el in specOpenRequest.ElSet)
      {
        IApplicationComponent handlingComponent = (IApplicationComponent) null;
        // One request is built per element. Non-built-in components see it first, and the first
        // one that flips `IsHandled` is remembered for the warning.
        Request elementRequest = SpecOpenRequest.CreateOpenSpecificationRequest(new ElementSet((ADClientAble) el), specOpenRequest.TextValue, specOpenRequest.Locale, specOpenRequest.TabID);
        foreach (IApplicationComponent component in this.Components)
        {
          if (!FrameworkAccess.IsBuiltinComponent((object) component))
          {
            bool isHandled = elementRequest.IsHandled;
            this.SendRequest(component, elementRequest);
            if (!isHandled && elementRequest.IsHandled)
              handlingComponent = component;
            if (elementRequest.IsHandled)
              anyHandled = true;
          }
        }
        // When no plugin handled the element, the request goes to the target component. When one
        // did, a warning records which plugin took over.
        if (!elementRequest.IsHandled)
        {
          this.SendRequest(elementRequest, trgId);
          if (elementRequest.IsHandled)
            anyHandled = true;
        }
        else
          RenmeNia.Util.Public.Logger.Warning(string.Format(NlsErr.LogAssemblyWarningSuppressedRequest, (object) req.Type, (object) ((object) el).GetType(), (object) FrameworkManager.GetIdentifier(handlingComponent)), true);
      }
      MemoryTracer.Print(MemoryTracer.Location.CommandDone);
      if (anyHandled)
        return;
      // The info message appears only when no element was handled by any plugin or by the target.
      Msg.Info(NlsWin.SpecNoText);
    }

    internal void SendRequest(Request req)
    {
      if (this.IsInvalid)
        return;
      // OpenDocument requests go through the per-element open logic. Every other type is broadcast
      // to all components in order.
      if (req.Type == RequestType.OpenDocument)
      {
        this.SendOpenDocumentRequest(req);
      }
      else
      {
        foreach (IApplicationComponent component in this.Components)
          this.SendRequest(component, req);
      }
    }

    internal void SendRequest(Request req, string targetId)
    {
      if (this.IsInvalid)
        return;
      // Every component with this identifier receives the request. If none matches, nothing
      // happens.
      foreach (IApplicationComponent component in this.Components)
      {
        if (targetId == FrameworkManager.GetIdentifier(component))
          this.SendRequest(component, req);
      }
    }

    internal static void CallMessageHandler(
      InternalModelDockSite.MessageHandlerDelegate action,
      Type t,
      WindowMessage msg)
    {
      DateTime now = DateTime.Now;
      long startTicks = now.Ticks;
      // The handler runs unguarded, so its exceptions reach the caller. Only SelectionChanged and
      // Refresh are timed afterwards.
      action(msg);
      bool isTimedMessage;
      switch (msg.Type)
      {
        case WindowMessageType.SelectionChanged:
        case WindowMessageType.Refresh:
          isTimedMessage = true;
          break;
        default:
          isTimedMessage = false;
          break;
      }
      // Only handlers from plugin assemblies are checked, and `IsPlugin` treats assemblies that
      // belong to no component as plugins.
      if (!isTimedMessage || !((InternalModelDockSite) Ino.Site).IsPlugin(t.Assembly))
        return;
      now = DateTime.Now;
      long elapsedMs = (now.Ticks - startTicks) / 10000L;
      // The limit comes from the registry and defaults to 1000 ms. A 1500 ms handler then logs a
      // warning naming its module, while a 999 ms one does not.
      int limit = RegMan.CurrentVersion.GetIntValue(RegistryEntry.RuntimeInfoLimit, 1000);
      if (elapsedMs < (long) limit)
        return;
      RenmeNia.Util.Public.Logger.Warning(string.Format(msg.Type == WindowMessageType.SelectionChanged ? NlsErr.RuntimeSelectionChanged : NlsErr.RuntimeRefresh, (object)elapsedMs, (object)t.Assembly.ManifestModule), false);
    }

    internal void CallRegisteredMessageHandlers(WindowMessage msg)
    {
      string messageName = msg.Type.ToString();
      // Components that handle messages run first, then the registered handlers. Each call has its
      // own try, so one failing handler does not stop the rest.
      foreach (IApplicationComponent component in this.Components)
      {
        try
        {
          if (component is IMessageHandable messageHandable)
          {
            string id = component.GetType().ToString();
            Tracer.SetComponent(messageName, id);
            RenmeNia.Util.InternalDebug.InternalTracer.Framework.SetStartTime();
            InternalModelDockSite.CallMessageHandler(new InternalModelDockSite.MessageHandlerDelegate(messageHandable.MessageHandler), component.GetType(), msg);
            if (RenmeNia.Util.InternalDebug.InternalTracer.Framework.IsEnabled)
            {
              string eventName = messageName + "-Message - " + id;
              RenmeNia.Util.InternalDebug.InternalTracer.Framework.PrintTime(eventName);
            }
          }
        }
        catch (Exception ex)
        {
          FrameworkManager.HandleMessageHandlerException(ex, component.GetType(), msg, (string) null);
        }
      }
      Tracer.ResetComponent();
      foreach (IMessageHandable handable in WindowMessage.RegisteredMessageHandlers)
      {
        Type t = handable.GetType();
        try
        {
          RenmeNia.Util.InternalDebug.InternalTracer.Framework.SetStartTime();
          InternalModelDockSite.CallMessageHandler(new InternalModelDockSite.MessageHandlerDelegate(handable.MessageHandler), t, msg);
          if (RenmeNia.Util.InternalDebug.InternalTracer.Framework.IsEnabled)
          {
            string eventName = string.Format("{0}-Message - Registered Control {1}", (object) messageName, (object) t);
            RenmeNia.Util.InternalDebug.InternalTracer.Framework.PrintTime(eventName);
          }
        }
        catch (Exception ex)
        {
          FrameworkManager.HandleMessageHandlerException(ex, t, msg, t.ToString());
        }
      }
    }

    internal void CleanUpFatalErrors()
    {
      // Cleanup is queued at ApplicationIdle, so windows that failed during the current operation
      // are handled after the dispatcher has finished its pending work.
      Ino.DockingManager.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Delegate) new SendOrPostCallback(a => this.CleanUpFatalErrorsCallback()), (object) null);
    }

    private void StartSelectionTimer(ElementSet newSel, bool ctxtFlag, bool immediately)
    {
      // Stopping the previous timer drops its pending set. Calls less than 200 ms apart therefore
      // end in one `SelectData` with the latest selection.
      if (this._selectionTimer != null)
        this._selectionTimer.Stop();
      Tuple<ElementSet, bool> data = new Tuple<ElementSet, bool>(newSel, ctxtFlag);
      if (!immediately)
      {
        this._selectionTimer = new DispatcherTimer()
        {
          Interval = TimeSpan.FromMilliseconds(200.0),
          Tag = (object) data
        };
        this._selectionTimer.Tick += new EventHandler(this.SetSelectionTimerCb);
        this._selectionTimer.Start();
      }
      else
      {
        this._selectionTimer = (DispatcherTimer) null;
        this.SelectData(data);
      }
    }

    private void SetSelectionTimerCb(object sender, EventArgs e)
    {
      if (!(sender is DispatcherTimer dispatcherTimer))
        return;
      // The timer is stopped so it fires only once per selection change.
      dispatcherTimer.Stop();
      Tuple<ElementSet, bool> tag = dispatcherTimer.Tag as Tuple<ElementSet, bool>;
      this.SelectData(tag);
    }

    private void SelectData(Tuple<ElementSet, bool> data)
    {
      ElementSet item1 = data.Item1;
      bool item2 = data.Item2;
      List<IWorkArea> workAreas = this.GetWorkAreas();
      // The SelectionChanged broadcast runs only when the set differs from the last broadcast one.
      // The context flag is still handled when the set is unchanged.
      if (!ElementSet.IsEqual(item1, this._lastSelectionChangedElementSet))
      {
        this._Selection = item1;
        this.SetSelectionMask();
        ExtStatusBar.Self.RefreshSelection(this.Selection);
        WindowMessage msg = new WindowMessage(WindowMessageType.SelectionChanged);
        foreach (IWorkArea work in workAreas)
        {
          // Hidden work areas get no message. Instead their window is flagged with a pending
          // selection message.
          if (((UIElement) work).IsVisible)
            WorkArea.SendMessage(work, msg);
          else
          {
            IExtWindow window = WorkArea.GetWindow(work);
            if (window != null)
              window.IsPendingSelectionMessage = true;
          }
        }
        this.CallRegisteredMessageHandlers(msg);
        this._lastSelectionChangedElementSet = item1;
      }
      if (item2)
      {
        ADClientAble singleElement = this.Selection.GetSingleElement();
        // ContextElementChanged is sent when there is no single element, when the single element
        // differs, or when the active work area changed since the last call.
        if (singleElement == null || this._ContextElement != singleElement || this._lastActiveWorkArea != Ino.Site.ActiveWorkArea)
        {
          this._ContextElement = singleElement;
          WindowMessage msg = new WindowMessage(WindowMessageType.ContextElementChanged);
          foreach (IWorkArea work in workAreas)
          {
            if (!((UIElement) work).IsVisible)
            {
              IExtWindow window = WorkArea.GetWindow(work);
              if (window != null)
                window.IsPendingSelectionMessage = true;
            }
            else
              WorkArea.SendMessage(work, msg);
          }
          this.CallRegisteredMessageHandlers(msg);
        }
      }
      this._lastActiveWorkArea = Ino.Site.ActiveWorkArea;
    }

    private List<IWorkArea> oGetWorkAreas()
    {
      // Document work areas come first, then tool work areas.
      List<IWorkArea> list = ((IEnumerable) Ino.DockingManager.DocumentWindows).Cast<IExtWindow>().Select<IExtWindow, IWorkArea>((Func<IExtWindow, IWorkArea>) (c => c.WorkArea)).ToList<IWorkArea>();
      list.AddRange(((IEnumerable) Ino.DockingManager.ToolWindows).Cast<IExtWindow>().Select<IExtWindow, IWorkArea>((Func<IExtWindow, IWorkArea>) (c => c.WorkArea)));
      return list;
    }

    private void SetSelectionMask()
    {
      try
      {
        this.SelMask = (CheckSelectionMask) 0;
        // An empty selection sets only NoRoot. Otherwise every bit is derived from the elements in
        // the selection.
        if (this._Selection.Count == 0)
        {
          this.SelMask |= CheckSelectionMask.NoRoot;
        }
        else
        {
          bool hasRoot = false;
          bool hasNonChapter = false;
          foreach (ADClientAble adClientAble in this._Selection)
          {
            // Chapters do not count as a selection. For example, a single chapter alone sets
            // neither OneOrMoreSelected nor OneSelected.
            if (!hasNonChapter && !(adClientAble is DGChapter))
              hasNonChapter = true;
            if (!hasRoot && adClientAble is ADModel)
              hasRoot = true;
          }
          if (hasNonChapter)
          {
            this.SelMask |= CheckSelectionMask.OneOrMoreSelected;
            if (this._Selection.Count == 1)
              this.SelMask |= CheckSelectionMask.OneSelected;
          }
          if (!hasRoot)
            this.SelMask |= CheckSelectionMask.NoRoot;
          // UUID is set only if every element is UUID-able. An element that is not an `ELElement`
          // makes the cast throw, and the catch keeps the bits set up to that point.
          if (((IEnumerable) this._Selection).Cast<ELElement>().All<ELElement>((Func<ELElement, bool>) (el => el is ELUUIDAble)))
            this.SelMask |= CheckSelectionMask.UUID;
        }
      }
      catch (Exception)
      {
      }
    }

    private void SendOpenDocumentRequest(Request req)
    {
      DocumentOpenRequest documentOpenRequest = (DocumentOpenRequest) req;
      if (documentOpenRequest.ElSet == null)
        return;
      // More than 10 elements need a Yes, except when a performance test runs silently. Closing
      // the box or answering No cancels the whole request.
      if (documentOpenRequest.ElSet.Count > 10 && !PerformanceTest.RunningSilent && AskBox.Show((System.Windows.Window) Ino.Window, InoCommands.Open.LabelTitle, NlsText.Get(NlsWin.FrameworkOpenQuestion, (object) documentOpenRequest.ElSet.Count), AskBoxType.Info, AskBoxButtons.YesNo) != AskBoxResult.Yes)
        return;
      foreach (ADClientAble adClientAble in documentOpenRequest.ElSet)
      {
        IApplicationComponent handlingComponent = (IApplicationComponent) null;
        Request elementRequest = DocumentOpenRequest.CreateOpenDocumentRequest((ELElement) adClientAble, documentOpenRequest.SelectedElements, documentOpenRequest.Lock, documentOpenRequest.VerifyItem, documentOpenRequest.UserData);
        foreach (IApplicationComponent component in this.Components)
        {
          if (!FrameworkAccess.IsBuiltinComponent((object) component))
          {
            bool isHandled = elementRequest.IsHandled;
            this.SendRequest(component, elementRequest);
            if (!isHandled && elementRequest.IsHandled)
              handlingComponent = component;
          }
        }
        if (!elementRequest.IsHandled)
        {
          // Built-in components receive the element only when no plugin handled it. Otherwise a
          // warning names the plugin that took over.
          foreach (IApplicationComponent builtinComponent in this.Components.Where<IApplicationComponent>(new Func<IApplicationComponent, bool>(FrameworkAccess.IsBuiltinComponent)))
            this.SendRequest(builtinComponent, elementRequest);
        }
        else
          RenmeNia.Util.Public.Logger.Warning(string.Format(NlsErr.LogAssemblyWarningSuppressedRequest, (object) req.Type, (object) ((object) adClientAble).GetType(), (object) FrameworkManager.GetIdentifier(handlingComponent)), true);
      }
      MemoryTracer.Print(MemoryTracer.Location.CommandDone);
    }

    private void CleanUpFatalErrorsCallback()
    {
      string message = string.Empty;
      List<IWorkArea> workAreas = this.GetWorkAreas();
      foreach (IWorkArea work in workAreas)
      {
        if (work is IDocWorkArea docWorkArea && WorkArea.IsFatalError(docWorkArea) && WorkArea.GetWindow((IWorkArea) docWorkArea) is ExtDocumentWindow window && !string.IsNullOrEmpty(window.FatalErrorMessage))
        {
          // Each entry is the window title, formatted through the work area's title pattern for
          // element work areas, then a newline and the error text. Entries are separated by a
          // blank line.
          string entry = (!(docWorkArea is IElemWorkArea elemWorkArea) ? window.Title : NlsText.Get(WorkArea.GetTitle(elemWorkArea), (object) window.Title)) + NL + window.FatalErrorMessage;
          message = message + (string.IsNullOrEmpty(message) ? "" : NL + NL) + entry;
        }
      }
      if (!string.IsNullOrEmpty(message))
        Msg.Error(NlsWin.FrameworkErrorClosingWindows + NL + NL + message);
      // Every document work area in fatal error is closed, including those whose window had no
      // error message to show.
      foreach (IWorkArea work in workAreas)
      {
        if (work is IDocWorkArea workArea && WorkArea.IsFatalError(workArea))
          WorkArea.Close(workArea);
      }
    }

    public AskBoxResult? CheckDemoLimits()
    {
      // Null means no prompt was shown. That happens without a model, without a demo limit, when a
      // remote server has more than one logged-in user, or when the server query fails.
      if (this.Model == null)
        return new AskBoxResult?();
      try
      {
        ARG_ShutdownInfo shutdownInfo = ADRepositoryHelper.GetShutdown((SrvContext) this.Model.Server);
        string demoLimit = shutdownInfo.DemoLimit;
        int count = shutdownInfo.SeqLoggedIn.Count;
        if (!string.IsNullOrEmpty(demoLimit))
        {
          if (this.IsLocalServer || count == 1)
          {
            string text = NlsText.Get(NlsErr.DemoLimitsExceeded0, (object) demoLimit);
            return new AskBoxResult?(AskBox.Show((System.Windows.Window) Ino.Window, NlsDlg.TitleAttention, text, AskBoxType.Info, AskBoxButtons.OkCancel));
          }
        }
      }
      catch
      {
      }
      return new AskBoxResult?();
    }

    public bool IsOpenWindow<T>()
    {
      foreach (IWorkArea documentWorkArea in this.DocumentWorkAreas)
      {
        // Only document work areas are checked. Tool windows of type T are ignored.
        if (documentWorkArea is T)
          return true;
      }
      return false;
    }

    public void CloseWindows<T>()
    {
      foreach (IWorkArea documentWorkArea in this.DocumentWorkAreas)
      {
        if (documentWorkArea is T)
        {
          // Only work areas whose direct parent is a docking window are closed.
          DockingWindow parent = ((FrameworkElement) documentWorkArea).Parent as DockingWindow;
          parent?.Close();
        }
      }
    }

    public void WaitForClosedWindows<T>(Action<object> a, object actionData)
    {
      // Polls once a second. Each tick stops its own timer and either starts a new wait or runs
      // the action once. There is no timeout, so the action waits as long as a T window stays
      // open.
      DispatcherTimer timer = new DispatcherTimer()
      {
        Interval = TimeSpan.FromMilliseconds(1000.0)
      };
      timer.Tick += new EventHandler(this.WaitForClosedWindowsTimerCb<T>);
      timer.Tag = (object) new Tuple<Action<object>, object>(a, actionData);
      timer.Start();
    }

    private void WaitForClosedWindowsTimerCb<T>(object sender, EventArgs e)
    {
      DispatcherTimer dispatcherTimer = (DispatcherTimer) sender;
      Tuple<Action<object>, object> tag = (Tuple<Action<object>, object>) dispatcherTimer.Tag;
      dispatcherTimer.Stop();
      if (this.IsOpenWindow<T>())
        this.WaitForClosedWindows<T>(tag.Item1, tag.Item2);
      else
        tag.Item1(tag.Item2);
    }

    public static bool CallCanExeCmd(
      InternalModelDockSite.CanExeCmdDelegate action,
      Type t,
      object sender,
      CanExecuteRoutedEventArgs e)
    {
      // The server telegram counter is compared before and after the can-execute handler. Any
      // increase means the handler hit the server, and a warning naming the command and module is
      // logged.
      int telegramCount = RenmeNia.Util.InternalDebug.InternalTracer.Framework.GetServerTelegramCount();
      bool canExecute = action(sender, e);
      if (RenmeNia.Util.InternalDebug.InternalTracer.Framework.GetServerTelegramCount() > telegramCount)
      {
        ExtCommand command = (ExtCommand) e.Command;
        string manifestModule = t.Assembly.ManifestModule.ToString();
        RenmeNia.Util.Public.Logger.Warning(string.Format(NlsErr.ServerAccessInCanExe, (object)command.LabelTitle, (object)manifestModule), true);
      }
      return canExecute;
    }

    public bool IsPlugin(Assembly asm)
    {
      foreach (IApplicationComponent component in this.Components)
      {
        Assembly assembly = component.GetType().Assembly;
        // The first component from the same assembly decides: a built-in component makes the
        // assembly count as non-plugin. Assemblies without any component count as plugins.
        if (asm.Equals((object) assembly))
          return !FrameworkAccess.IsBuiltinComponent((object) component);
      }
      return true;
    }

    public delegate bool CanExeCmdDelegate(object sender, CanExecuteRoutedEventArgs e);

    public delegate void MessageHandlerDelegate(WindowMessage msg);
  }
}
