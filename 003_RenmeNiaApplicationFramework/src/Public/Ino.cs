/*
 * Gives the rest of the application one static access point to the main window, the ribbon, the
 * docking manager, the current model and its dock site, debug and performance-test switches, and
 * strings that identify the display and the model. The site and the model are stored once: while
 * either already holds a non-null value, further assignments are ignored, and the model is also
 * copied into FrameworkAccess.InoModel. The performance-test level is read from the registry on
 * first use and cached after that. DisableApplication and EnableApplication are meant to be called
 * as a pair around long operations, and ShowDebugLevelInfo only builds and shows a reference text.
 */
using ActiproSoftware.Windows.Controls.Ribbon;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;
using RenmeNia.API.util;
using RenmeNia.ApplicationFramework.ContentManager;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.ApplicationFramework.Hint;
using RenmeNia.ApplicationFramework.StatusBar;
using RenmeNia.Core.Registry;
using RenmeNia.IconLibrary;
using RenmeNia.Nls;
using RenmeNia.RestServices;
using RenmeNia.Util;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Util.ConfigurationFile.LogIniFile;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.Public;
using RenmeNia.Util.RegistryManager;
using RenmeNia.Util.Server;
using RenmeNia.Util.Windows;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls.Ribbon;
using RenmeNia.Windows.StandardDialog;
using Microsoft.Win32;
using System;
using System.Configuration;
using System.Diagnostics;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.IO;
using System.Net.Http.Headers;
using System.Runtime;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Window = System.Windows.Window;
using LOC = RenmeNia.Nls.NlsWin;
using ERR = RenmeNia.Nls.NlsErr;
using WIN = RenmeNia.Nls.NlsWin;
using MDLG = RenmeNia.Nls.NlsDlg;
using MENU = RenmeNia.Nls.NlsMenu;
using RenmeNia.Windows.Utilities;
using System.Runtime.CompilerServices;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;

namespace RenmeNia.ApplicationFramework.Public
{
  /// <summary>
  /// All members are static, so this state is shared by every caller in the process.
  /// </summary>
  public static class Ino
  {
    /// <summary>
    /// Null means the registry has not been read yet. Once the registry has been read or the setter
    /// has been used, the cached value is returned from then on.
    /// </summary>
    private static int? _performanceTestLevel;
    /// <summary>
    /// Written only through SetSite, so the first non-null dock site stays in place.
    /// </summary>
    private static ModelDockSite _site;
    /// <summary>
    /// Written only through SetModel, which also passes the value on to FrameworkAccess.
    /// </summary>
    private static RenmeNia.API.srv.Model _model;
    public static string TestSVGDirectory;
    public static string TestSVGDiagram;

    public static bool AllowRecentSelection { get; set; }

    /// <summary>
    /// Only a positive level counts. Zero and negative registry values both mean no test is
    /// running.
    /// </summary>
    public static bool PerformanceTestIsRunning
    {
      get => Ino.PerformanceTestLevel > 0;
    }

    public static int PerformanceTestLevel
    {
      get
      {
        // The registry is read only on the first get. For example, a stored 97 is cached as 97,
        // and any later change in the registry is not seen unless the setter is called.
        int? testLevel = Ino._performanceTestLevel;
        if (!testLevel.HasValue)
        {
          testLevel = new int?(RegistryManager.GetIntValue(RegistryEntry.PerformanceTestLevel));
          Ino._performanceTestLevel = testLevel;
        }
        return testLevel.Value;
      }
      set => Ino._performanceTestLevel = new int?(value);
    }

    public static int DebugLevel => RegMan.DebugLevel;

    public static bool Debug => RegMan.Debug;

    public static bool ShowUndoRedoInfo
    {
      get
      {
        // Only the exact level 92 turns this on; any other debug level returns false at once.
        if (Ino.DebugLevel != 92)
          return false;
        // The null-conditional chain gives null when there is no model, server, license server or
        // host, and the property then returns false.
        string name = Ino.Model?.Server?.LicenseServer?.InoHost?.Name;
        // Compares the host name with one fixed name, ignoring case.
        return name != null && name.Equals("dev-host.example", StringComparison.OrdinalIgnoreCase);
      }
    }

    public static bool IsAnimationTabSelected
    {
      get
      {
        // Ribbon is cast to the Actipro base type to read SelectedTab, and that tab is compared by
        // reference with the extended ribbon's AnimationTab.
        return ((ActiproSoftware.Windows.Controls.Ribbon.Ribbon) Ino.Ribbon).SelectedTab == ((ExtRibbon) Ino.Ribbon).AnimationTab;
      }
    }

    public static string ModelIdentifier
    {
      // Returns null when no model is set. Otherwise the identifier is built from the server name
      // and the model name through the two-part overload.
      get => !(Ino.Model != (RenmeNia.API.srv.Model) null) ? (string) null : Ino.GetModelIdentifier(Ino.Model.Server.Name, Ino.Model.Name);
    }

    /// <summary>
    /// Returns null, which callers can pass as the value for an omitted parameter.
    /// </summary>
    public static object MissingParameter => (object) null;

    /// <summary>
    /// Each access creates a new empty set, so a caller that changes it does not affect other
    /// callers.
    /// </summary>
    public static ElementSet MissingElementSet => new ElementSet();

    internal static string DisplayIdentifier
    {
      get
      {
        // Joins host, user, program type and assembly version with hyphens, for example
        // "hostA-userB-typeC-1.0".
        return string.Format("{0}-{1}-{2}-{3}", (object) SystemUtils.FQHostName, (object) SystemUtils.SystemUser, (object) InoProgram.InoProgramType, (object) AssemblyVersionInfo.Info);
      }
    }

    /// <summary>
    /// Identifies a model loaded from a file as two lines: the display identifier, then the file
    /// name.
    /// </summary>
    internal static string GetModelIdentifier(string fileName)
    {
      return Ino.DisplayIdentifier + "\n" + fileName;
    }

    /// <summary>
    /// Identifies a repository model as three lines: display identifier, repository name, then
    /// model name. The extra line keeps it distinct from the file form.
    /// </summary>
    internal static string GetModelIdentifier(string repName, string mdlName)
    {
      return Ino.DisplayIdentifier + "\n" + repName + "\n" + mdlName;
    }

    public static string HintText
    {
      // Write-only, and it forwards straight to HintRegion, so HintRegion has to be assigned
      // before any hint text is set.
      set => Ino.HintRegion.HintText = value;
    }

    public static HintControl HintRegion { get; set; }

    public static ExtRibbonWindow Window => ExtRibbonWindow.Instance;

    public static ExtRibbon Ribbon => ExtRibbon.Instance;

    public static ExtDockSite DockingManager => ExtDockSite.Instance;

    /// <summary>
    /// Once a site is set, later assignments are silently dropped. Assigning null while no site is
    /// set leaves it unset.
    /// </summary>
    private static void SetSite(ModelDockSite value)
    {
      if (Ino._site != null)
        return;
      Ino._site = value;
    }

    public static ModelDockSite Site
    {
      get => Ino._site;
      set => Ino.SetSite(value);
    }

    private static void SetModel(RenmeNia.API.srv.Model value)
    {
      if (Ino._model != (RenmeNia.API.srv.Model) null)
        return;
      // On the first assignment only, both the local field and FrameworkAccess.InoModel receive
      // the same model.
      FrameworkAccess.InoModel = Ino._model = value;
    }

    public static RenmeNia.API.srv.Model Model { get => Ino._model; set => Ino.SetModel(value); }

    public static bool HasModelLogin
    {
      // Returns false when no model is set, so HasLogin is read only on an existing model.
      get => Ino.Model != (RenmeNia.API.srv.Model) null && Ino.Model.HasLogin;
    }

    public static bool PrintDiagramSvgOnly { get; set; }

    public static K_LOCALE? SVGLocale { get; set; }

    public static void DisableApplication(bool setWaitCrsr = true)
    {
      // Disabling the window blocks user input until EnableApplication is called.
      Ino.Window.IsEnabled = false;
      if (!setWaitCrsr)
        return;
      // The window is registered as an untimed busy object, so the busy cursor stays until it is
      // cleared explicitly.
      MouseCursor.RegisterUntimedBusyObject((object) Ino.Window);
    }

    public static void EnableApplication()
    {
      Ino.Window.IsEnabled = true;
      // Clears all registered busy objects, including any registered outside DisableApplication,
      // not only the window.
      MouseCursor.ClearAllBusyObjects(false);
    }

    /// <summary>
    /// Builds a German reference text that explains the INODEBUG values, grouped by administration,
    /// main application, API and REST calls, and shows it in an InfoDialog. Nothing in this method
    /// reads or changes any setting.
    /// </summary>
    public static void ShowDebugLevelInfo()
    {
      StringBuilder msg = new StringBuilder();
      msg.AppendLine("========== InnoAdministration ==========");
      msg.AppendLine();
      msg.AppendLine("!= 0:");
      msg.AppendLine("\tDas Kommando 'Anwendung beim Lizenzserver entfernen' wird angeboten");
      msg.AppendLine("\tZusätzliche Info bei selektierten Knoten (in roter Schrift)");
      msg.AppendLine("\tAusführlichere Protokollierung bei der LDAP-Synchronisation");
      msg.AppendLine("\tZusätzliche Information beim Log-File Button auf der Service-Backstage");
      msg.AppendLine("\tBei Installation eines Busses wird der httpPort angegeben");
      msg.AppendLine("\tBei Installation von Agent/Bus wird mehr Info bei den Eigenschaften angezeigt");
      msg.AppendLine("\tBei Installation eines Agents wird RegsitryEntry.INOJVM_DLL ausgewertet");
      msg.AppendLine("33:");
      msg.AppendLine("\tbei LDAP die alte Version verwenden");
      msg.AppendLine("98:");
      msg.AppendLine("\tim Versionsbaum wird nur das aktuelle Projekt angezeigt");
      msg.AppendLine("99:");
      msg.AppendLine("\tauf der ServiceBackstage gibt’s die Kommandos Start All / Stop All");
      msg.AppendLine("\tDebug-Ribbon wird anzeigt");
      msg.AppendLine("\tBenutzerverwaltung wird auch dann aktiviert, wenn diese von einem anderen Bentzer gesperrt ist");
      msg.AppendLine("\tAgent und AgentService tracen in die gleiche Datei (Agent)");
      msg.AppendLine("\tHub und HubService tracen in die gleiche Datei (Hub)");
      msg.AppendLine("\tVersionsbaum zeigt zusätzlich an");
      msg.AppendLine("\t    - Lizenzserver");
      msg.AppendLine("\t    - UNKOWN Repositories (Status des Modells konnte nicht bestimmt werden)");
      msg.AppendLine("\t    - leere runtergefahrene Repositories unterhalb ivm");
      msg.AppendLine("100:");
      msg.AppendLine("\tStatt parallel werden die Daten sequentiell von den Agents geholt");
      msg.AppendLine("101:");
      msg.AppendLine("\tes wird keine Busverbindung hergestellt");
      msg.AppendLine();
      msg.AppendLine();
      msg.AppendLine("========== im Innovator ==========");
      msg.AppendLine();
      msg.AppendLine("!= 0:");
      msg.AppendLine("\tStartPage.DiagramOrganizerLoaded: Debug-Menu wird anzeigt");
      msg.AppendLine("\tLocalServerProcess.Start wird mit Option –x aufgerufen");
      msg.AppendLine("\tAccountNode: ToolTip auf den SubscriptionAccounts bei der Accountauswahl");
      msg.AppendLine("\tSubscriptionService: RefreshTimeInterval zum Testen auf 30 Sekunden setzen");
      msg.AppendLine("\tUserConfiguration: Benutzerkonfiguration wird auf %TEMP%/userconf.xml geschrieben");
      msg.AppendLine("92:");
      msg.AppendLine("\tUndo-/Redo-Kommandos im InfoFenster ausgeben");
      msg.AppendLine(">= 97:");
      msg.AppendLine("\tPerformanceTest");
      msg.AppendLine("98:");
      msg.AppendLine("\tfalls Diagramm nicht gesperrt, wird es erst gesperrt und geladen danach wird es entsperrt,und geladen und dann geschlossen");
      msg.AppendLine("99:");
      msg.AppendLine("\tToolPanel für Zauberbeziehung wird angezeigt");
      msg.AppendLine("\tKantenlayout ändern in allen Diagrammen");
      msg.AppendLine("\tKnoten von Kante aus Kante anzeigen");
      msg.AppendLine("\tDefaultpositionierer für Sequenzfluss aktivieren");
      msg.AppendLine("\tBrücken bei Kantenkreuzungen aktivieren");
      msg.AppendLine("\tKommandos, die nicht in der Gallery zu finden ist, trotzdem in die uxPropertyGroup hängen");
      msg.AppendLine("101:");
      msg.AppendLine("\tes wird keine Busverbindung hergestellt");
      msg.AppendLine("123:");
      msg.AppendLine("\tzum Testen, dass der SubscriptionClientService nicht erreichbar");
      msg.AppendLine("999:");
      msg.AppendLine("\tDer DiagramLayouter gibt das Diagramm vor und nach der Positionierung aus");
      msg.AppendLine();
      msg.AppendLine();
      msg.AppendLine("========== API ==========");
      msg.AppendLine();
      msg.AppendLine("100:");
      msg.AppendLine("\tfolgende Telegramme stellen eine eigene Verbindung zum Lizenzserver her");
      msg.AppendLine("\t    - LIC_GET_LICSRV_VERSION");
      msg.AppendLine("\t    - LIC_IS_REGISTERED");
      msg.AppendLine("\t    - LIC_GET_SERIALNUMBER");
      msg.AppendLine("\t    - LIC_GET_UPDATE_INTERVAL");
      msg.AppendLine("\t    - LIC_GET_HOSTID");
      msg.AppendLine("\t    - LIC_GET_IPADR");
      msg.AppendLine("\t    - LIC_GET_MAIN_INOHOST");
      msg.AppendLine("\t    - LIC_GET_USER_ADDRESS");
      msg.AppendLine("\t    - LIC_CHK_USER_AUTHENTICATION");
      msg.AppendLine("> 12345:");
      msg.AppendLine("\tTracen vor der Funktion");
      msg.AppendLine(">=12345:");
      msg.AppendLine("\tTracen nach der Funktion");
      msg.AppendLine("123456:");
      msg.AppendLine("\tNach jedem SendAndReceive die Verbindung beenden");
      msg.AppendLine();
      msg.AppendLine();
      msg.AppendLine("========== Rest-Calls ==========");
      msg.AppendLine();
      msg.AppendLine("> 1000:");
      // Describes the formula as text only. For example, with a value of 1005 the divisor is 5, so
      // every fifth REST call times out.
      msg.AppendLine("\tjeder n.te Rest-Call liefert ein Timeout:  n = (++CallCnt % (INODEBUG_WERT-1000) == 0)");
      new InfoDialog("Information", "Der Wert von INODEBUG hat folgende Auswirkung", msg.ToString()).Show();
    }
  }
}
