namespace RenmeNia.Util.Help
{
    /// <summary>
    /// Definitionen für Helpstarts
    /// </summary>
    public static class HelpDefine
    {
        /// <summary>
        /// Key für Handbuch Allgemein
        /// </summary>
        public const string DIAGRAM_HANDLING = "DIAGRAM_HANDLING";

        /// <summary>
        /// Key für Help DbConnect
        /// </summary>
        public const string DLG_DB_CONNECT_WIZARD = "DLG_DB_CONNECT_WIZARD";

        /// <summary>
        /// Key für Help DLG_Delete
        /// </summary>
        public const string DLG_DELETE = "DLG_DELETE";

        /// <summary>
        /// Key für Help DLG_DOCU_PREVIEW
        /// </summary>
        public const string DLG_DOCU_PREVIEW = "DLG_DOCU_PREVIEW";

        /// <summary>
        /// Key für Help DLG_Docu_Wizard
        /// </summary>
        public const string DLG_DOCU_WIZARD = "DLG_DOCU_WIZARD";

        /// <summary>
        /// Key für Help DLG_ElementList
        /// </summary>
        public const string DLG_ELEMENT_LIST = "DLG_ELEMENT_LIST";

        /// <summary>
        /// Key für Help DLG_Find,
        /// </summary>
        public const string DLG_FIND = "DLG_FIND";

        /// <summary>
        /// Key für Help DLG_JumpRef
        /// </summary>
        public const string DLG_JUMP_REF = "DLG_JUMP_REF";

        /// <summary>
        /// Key für Help DLG_LoginAdmin
        /// </summary>
        public const string DLG_LOGIN_ADMIN = "DLG_LOGIN_ADMIN";

        /// <summary>
        /// Key für Help DLG_LoginModel
        /// </summary>
        public const string DLG_LOGIN_MODEL = "DLG_LOGIN_MODEL";

        /// <summary>
        /// Key für Help DLG_NamespaceMult
        /// </summary>
        public const string DLG_NAMESPACE_MULT = "DLG_NAMESPACE_MULT";

        /// <summary>
        /// Key für Help DLG_NamespaceOne
        /// </summary>
        public const string DLG_NAMESPACE_ONE = "DLG_NAMESPACE_ONE";

        /// <summary>
        /// Key für Help DLG_NewModelEnterprise
        /// </summary>
        public const string DLG_NEW_MODEL_ENTERPRISE = "DLG_NEW_MODEL_ENTERPRISE";

        /// <summary>
        /// Key für Help DLG_Options
        /// </summary>
        public const string DLG_OPTIONS = "DLG_OPTIONS";

        /// <summary>
        /// Key für Help DLG_PageLayout
        /// </summary>
        public const string DLG_PAGE_LAYOUT = "DLG_PAGE_LAYOUT";

        /// <summary>
        /// Key für Help DLG_PwChange
        /// </summary>
        public const string DLG_PASSWORD_CHANGE = "DLG_PASSWORD_CHANGE";

        /// <summary>
        /// Key für Help DLG_PasswordLogin
        /// </summary>
        public const string DLG_PASSWORD_LOGIN = "DLG_PASSWORD_LOGIN";

        /// <summary>
        /// Key für Help DLG_RoleSwitch
        /// </summary>
        public const string DLG_ROLE_SWITCH = "DLG_ROLE_SWITCH";

        /// <summary>
        /// Key für Handbuch DocuModels
        /// </summary>
        public const string DOCU_MODELS = "DOCU_MODELS";

        /// <summary>
        /// Key für Handbuch InnoCommon
        /// </summary>
        public const string INNO_COMMON = "INNO_COMMON";

        /// <summary>
        /// Key für Handbuch Innovator
        /// </summary>
        public const string INNOVATOR = "INNOVATOR";

        /// <summary>
        /// Key für Handbuch ModelBasics
        /// </summary>
        public const string MODEL_BASICS = "MODEL_BASICS";

        /// <summary>
        /// Key für Handbuch Reference
        /// </summary>
        public const string REFERENCE = "REFERENCE";

        /// <summary>
        /// Key für Handbuch SpecHandling
        /// </summary>
        public const string SPEC_HANDLING = "SPEC_HANDLING";

        /// <summary>
        /// Key für Help DbManager
        /// </summary>
        public const string TOOL_DB_MANAGER = "TOOL_DB_MANAGER";

        /// <summary>
        /// Key für Help ToolProjAbhaengigkeiten
        /// </summary>
        public const string TOOL_DEPENDENCIES = "TOOL_DEPENDENCIES";

        /// <summary>
        /// Key für Help ToolDetailBereich
        /// </summary>
        public const string TOOL_DETAILAREA = "TOOL_DETAILAREA";

        /// <summary>
        /// Key für Help ToolDiagrammUebersicht 
        /// </summary>
        public const string TOOL_DIAGRAM_OVIEW = "TOOL_DIAGRAM_OVIEW";

        /// <summary>
        /// Key für Help ToolModellInfos
        /// </summary>
        public const string TOOL_INFO = "TOOL_INFO";

        /// <summary>
        /// Key für Help ToolEigenschaften
        /// </summary>
        public const string TOOL_PROPERTIES = "TOOL_PROPERTIES";

        /// <summary>
        /// Key für Help TOOL_RESULT_REGION
        /// </summary>
        public const string TOOL_RESULT_REGION = "TOOL_RESULT_REGION";

        /// <summary>
        /// Key für Handbuch DiagrammHandlingUseCaseDiagramm
        /// </summary>
        public const string DIAGRAM_HANDLING_USECASE_DIA = "DIAGRAM_HANDLING_USECASE_DIA";

        /// <summary>
        /// Key für Handbuch DiagrammHandlingKlassenDiagramm
        /// </summary>
        public const string DIAGRAM_HANDLING_CLASS_DIA = "DIAGRAM_HANDLING_CLASS_DIA";

        /// <summary>
        /// Key für Handbuch DiagrammHandlingZustandsDiagramm
        /// </summary>
        public const string DIAGRAM_HANDLING_STATE_DIA = "DIAGRAM_HANDLING_STATE_DIA";

        /// <summary>
        /// Key für Handbuch DiagrammHandlingKomponentenDiagramm
        /// </summary>
        public const string DIAGRAM_HANDLING_COMP_DIA = "DIAGRAM_HANDLING_COMP_DIA";

        /// <summary>
        /// Key für Handbuch DiagrammHandlingAktivitätsdiagramm
        /// </summary>
        public const string DIAGRAM_HANDLING_ACTIVITY_DIA = "DIAGRAM_HANDLING_ACTIVITY_DIA";

        /// <summary>
        /// Key für Handbuch DiagrammHandlingGeschaeftsprozessdiagramm
        /// </summary>
        public const string DIAGRAM_HANDLING_BP_DIA = "DIAGRAM_HANDLING_BP_DIA";

        /// <summary>
        /// Key für Handbuch DiagrammHandlingAnwendungslandschaftsdiagramm
        /// </summary>
        public const string DIAGRAM_HANDLING_BR_DIA = "DIAGRAM_HANDLING_BR_DIA";

        /// <summary>
        /// Key für Handbuch DiagrammHandlingStrukturdiagramm
        /// </summary>
        public const string DIAGRAM_HANDLING_STRUCT_DIA = "DIAGRAM_HANDLING_STRUCT_DIA";

        /// <summary>
        /// Key für Handbuch DiagrammHandlingETDiagramm
        /// </summary>
        public const string DIAGRAM_HANDLING_ER_DIA = "DIAGRAM_HANDLING_ER_DIA";

        /// <summary>
        /// Key für Handbuch DiagrammHandlingDatenbankenDiagramm
        /// </summary>
        public const string DIAGRAM_HANDLING_DB_DIA = "DIAGRAM_HANDLING_DB_DIA";

        /// <summary>
        /// Key für Handbuch DiagrammHandlingBlockstrukturDiagramme
        /// </summary>
        public const string DIAGRAM_HANDLING_BS_DIA = "DIAGRAM_HANDLING_BS_DIA";

        /// <summary>
        /// Key für Help MENU_BACKSTAGE_ADMIN
        /// </summary>
        public const string MENU_BACKSTAGE_ADMIN = "MENU_BACKSTAGE_ADMIN";

        /// <summary>
        /// Key für Help DLG_EVENTVIEWER
        /// </summary>
        public const string DLG_EVENTVIEWER = "DLG_EVENTVIEWER";

        /// <summary>
        /// Key für Help MENU_BACKSTAGE_DOCU
        /// </summary>
        public const string MENU_BACKSTAGE_DOCU = "MENU_BACKSTAGE_DOCU";

        /// <summary>
        /// Key für Help MENU_BACKSTAGE_HELP
        /// </summary>
        public const string MENU_BACKSTAGE_HELP = "MENU_BACKSTAGE_HELP";

        /// <summary>
        /// Key für Help MENU_BACKSTAGE_INFO
        /// </summary>
        public const string MENU_BACKSTAGE_INFO = "MENU_BACKSTAGE_INFO";

        /// <summary>
        /// Key für Help MENU_BACKSTAGE_RECENT
        /// </summary>
        public const string MENU_BACKSTAGE_RECENT = "MENU_BACKSTAGE_RECENT";

        /// <summary>
        /// Key für Help BPMN_ELEMENTS
        /// </summary>
        public const string BPMN_ELEMENTS = "BPMN_ELEMENTS";

        #region Tooltipps

        /// <summary>
        /// Key für Help ToolVERIFY
        /// </summary>
        public const string TOOL_VERIFY = "TOOL_VERIFY";

        /// <summary>
        /// Key für Help TOOL_SPEC_VIEWER
        /// </summary>
        public const string TOOL_SPEC_VIEWER = "TOOL_SPEC_VIEWER";

        /// <summary>
        /// Key für Help TOOL_NAVIGATION_DIAGRAMS
        /// </summary>
        public const string TOOL_NAVIGATION_DIAGRAMS = "TOOL_NAVIGATION_DIAGRAMS";

        /// <summary>
        /// Key für Help TOOL_NAVIGATION_MODELTREE
        /// </summary>
        public const string TOOL_NAVIGATION_MODELTREE = "TOOL_NAVIGATION_MODELTREE";

        /// <summary>
        /// Key für Help TOOL_DIFFERENCES
        /// </summary>
        public const string TOOL_DIFFERENCES = "TOOL_DIFFERENCES";

        /// <summary>
        /// Key für Help TOOL_NAVIGATION_BOOKMARKS
        /// </summary>
        public const string TOOL_NAVIGATION_BOOKMARKS = "TOOL_NAVIGATION_BOOKMARKS";

        /// <summary>
        /// Key für Help DLG_EXPORT_TEMPLATE
        /// </summary>
        public const string DLG_EXPORT_TEMPLATE = "DLG_EXPORT_TEMPLATE";

        /// <summary>
        /// Key für Help DLG_IMPORT_FILE
        /// </summary>
        public const string DLG_IMPORT_FILE = "DLG_IMPORT_FILE";

        /// <summary>
        /// Key für Help DLG_IMPORT_TEMPLATE
        /// </summary>
        public const string DLG_IMPORT_TEMPLATE = "DLG_IMPORT_TEMPLATE";

        /// <summary>
        /// Key für Help DLG_INTELLISENSE
        /// </summary>
        public const string DLG_INTELLISENSE = "DLG_INTELLISENSE";

        /// <summary>
        /// Key für Help ANIMATION_HANDLING
        /// </summary>
        public const string ANIMATION_HANDLING = "ANIMATION_HANDLING";

        /// <summary>
        /// Key für Help TOOL_NAVIGATION_ACCESS
        /// </summary>
        public const string TOOL_NAVIGATION_ACCESS = "TOOL_NAVIGATION_ACCESS";

        /// <summary>
        /// Key für Help DLG_DIFF_FILTER_ETYPE
        /// </summary>
        public const string DLG_DIFF_FILTER_ETYPE = "DLG_DIFF_FILTER_ETYPE";

        /// <summary>
        /// Key für Help DEPEND_MATRIX
        /// </summary>
        public const string DEPEND_MATRIX = "DEPEND_MATRIX";

        /// <summary>
        /// Key für Help DLG_DIFF_CONNECT
        /// </summary>
        public const string DLG_DIFF_CONNECT = "DLG_DIFF_CONNECT";

        /// <summary>
        /// Key für Help START_PAGE
        /// </summary>
        public const string START_PAGE = "START_PAGE";

        /// <summary>
        /// Key für Help DIAGRAM_HANDLING_WHITEBOARD_DIA
        /// </summary>
        public const string DIAGRAM_HANDLING_WHITEBOARD_DIA = "DIAGRAM_HANDLING_WHITEBOARD_DIA";

        /// <summary>
        /// Key für Help DLG_LOCK_RECURSIVE
        /// </summary>
        public const string DLG_LOCK_RECURSIVE = "DLG_LOCK_RECURSIVE";

        /// <summary>
        /// Key für Help DLG_REFACTOR
        /// </summary>
        public const string DLG_REFACTOR = "DLG_REFACTOR";

        /// <summary>
        /// Key für Help DLG_NEW_ELEMENT
        /// </summary>
        public const string DLG_NEW_ELEMENT = "DLG_NEW_ELEMENT";

        /// <summary>
        /// Key für Help TOOL_SAPSOLMAN
        /// </summary>
        public const string TOOL_SAPSOLMAN = "TOOL_SAPSOLMAN";

        /// <summary>
        /// Key für Help DLG_CONF_COMPARTMENT
        /// </summary>
        public const string DLG_CONF_COMPARTMENT = "DLG_CONF_COMPARTMENT";

        /// <summary>
        /// Key für Help DIMENSION_TABLE_EDITOR
        /// </summary>
        public const string DIMENSION_TABLE_EDITOR = "DIMENSION_TABLE_EDITOR";

        /// <summary>
        /// Key für Help TOOL_ABC_ALL
        /// </summary>
        public const string TOOL_ABC_ALL = "TOOL_ABC_ALL";

        /// <summary>
        /// Key für Help TOOL_ABC_SINGLE
        /// </summary>
        public const string TOOL_ABC_SINGLE = "TOOL_ABC_SINGLE";

        /// <summary>
        /// Key für Help DiagramHandlingComponentDiagram
        ///</summary>
        public const string DIAGRAM_HANDLING_COMPSTRUCT_DIA = "DIAGRAM_HANDLING_COMPSTRUCT_DIA";

        /// <summary>
        /// Key für Help DiagramHandlingDeploymentDiagram
        ///</summary>
        public const string DIAGRAM_HANDLING_DEPLOYMENT_DIA = "DIAGRAM_HANDLING_DEPLOYMENT_DIA";

        /// <summary>
        /// Key für Help DIAGRAM_HANDLING_SQ_DIA
        ///</summary>
        public const string DIAGRAM_HANDLING_SQ_DIA = "DIAGRAM_HANDLING_SQ_DIA";

        /// <summary>
        /// Key für Help DiagramHandlingGCPRCMapDiagram
        ///</summary>
        public const string DIAGRAM_HANDLING_GCPRCMAP_DIA = "DIAGRAM_HANDLING_GCPRCMAP_DIA";

        /// <summary>
        /// Key für Help TOOL_TEXT2ELEMENT
        ///</summary>
        public const string TOOL_TEXT2ELEMENT = "TOOL_TEXT2ELEMENT";

        /// <summary>
        /// Key für Help MENU_BACKSTAGE_LOGIN
        /// </summary>
        public const string MENU_BACKSTAGE_LOGIN = "MENU_BACKSTAGE_LOGIN";

        /// <summary>
        /// Key für Help MENU_BACKSTAGE_NEW
        /// </summary>
        public const string MENU_BACKSTAGE_NEW = "MENU_BACKSTAGE_NEW";

        /// <summary>
        /// Key für Help MENU_BACKSTAGE_PRINT
        /// </summary>
        public const string MENU_BACKSTAGE_PRINT = "MENU_BACKSTAGE_PRINT";

        /// <summary>
        /// Key für Help MAPPING
        /// </summary>
        public const string MAPPING = "MAPPING";

        /// <summary>
        /// Key für Help DLG_RENAME_MODEL
        /// </summary>
        public const string DLG_RENAME_MODEL = "DLG_RENAME_MODEL";

        /// <summary>
        /// Key für Help TOOL_TRANSLATION
        /// </summary>
        public const string TOOL_TRANSLATION = "TOOL_TRANSLATION";

        /// <summary>
        /// Key für Help TOOL_ATTACH_PREVIEW
        /// </summary>
        public const string TOOL_ATTACH_PREVIEW = "TOOL_ATTACH_PREVIEW";

        /// <summary>
        /// Key für Help TOOL_NAVIGATION_HIERARCHY
        /// </summary>
        public const string TOOL_NAVIGATION_HIERARCHY = "TOOL_NAVIGATION_HIERARCHY";

        /// <summary>
        /// Key für Help GetstartI4U
        /// </summary>
        public const string GETSTART_I4U = "GETSTART_I4U";

        /// <summary>
        /// Key für Help GetstartI4EA
        /// </summary>
        public const string GETSTART_I4EA = "GETSTART_I4EA";

        /// <summary>
        /// Key für Help GetstartI4IA
        /// </summary>
        public const string GETSTART_I4IA = "GETSTART_I4IA";

        /// <summary>
        /// Key für Help GetstartI4SA
        /// </summary>
        public const string GETSTART_I4SA = "GETSTART_I4SA";

        /// <summary>
        /// Key für Help DLG_EDITION
        /// </summary>
        public const string DLG_EDITION = "DLG_EDITION";

        /// <summary>
        /// Key für Help DLG_DISPLAY_OPTIONS
        /// </summary>
        public const string DLG_DISPLAY_OPTIONS = "DLG_DISPLAY_OPTIONS";

        /// <summary>
        /// Key für Help DLG_LOGIN_ONLY
        /// </summary>
        public const string DLG_LOGIN_ONLY = "DLG_LOGIN_ONLY";

        /// <summary>
        /// Key für Help DLG_MAPPING_PRESETS
        /// </summary>
        public const string DLG_MAPPING_PRESETS = "DLG_MAPPING_PRESETS";

        /// <summary>
        /// Key für Help DLG_MAPPING_SOURCE_ELE
        /// </summary>
        public const string DLG_MAPPING_SOURCE_ELE = "DLG_MAPPING_SOURCE_ELE";

        /// <summary>
        /// Key für Help DLG_VERIFY_WIZARD
        /// </summary>
        public const string DLG_VERIFY_WIZARD = "DLG_VERIFY_WIZARD";

        /// <summary>
        /// Key für Help DLG_NLS_WIZARD
        /// </summary>
        public const string DLG_NLS_WIZARD = "DLG_NLS_WIZARD";

        /// <summary>
        /// Key für Help DLG_DEFAULT_REFERENCE
        /// </summary>
        public const string DLG_DEFAULT_REFERENCE = "DLG_DEFAULT_REFERENCE";

        /// <summary>
        /// Key für Help DiagramHandlingArchiMateDiagram
        /// </summary>
        public const string DIAGRAM_HANDLING_ARCHIMATE_DIA = "DIAGRAM_HANDLING_ARCHIMATE_DIA";

        /// <summary>
        /// Key für Help DLG_Diff_ManageConf
        /// </summary>
        public const string DLG_DIFF_MANAGE_CONF = "DLG_DIFF_MANAGE_CONF";

        /// <summary>
        /// Key für Help DLG_EA_PARAMETER
        /// </summary>
        public const string DLG_EA_PARAMETER = "DLG_EA_PARAMETER";

        /// <summary>
        /// Key für Help TOOL_MODEL_ELEMENT_LIST
        /// </summary>
        public const string TOOL_MODEL_ELEMENT_LIST = "TOOL_MODEL_ELEMENT_LIST";

        /// <summary>
        /// Key for the help start TOOL_FIRSTSTEPS. As with every key in this class, the string
        /// equals the constant's name, and that string is what opens the help. Changing it breaks
        /// any lookup that expects this text. Being a const, the value is compiled into every
        /// calling assembly, so a changed value only takes effect there after those assemblies are
        /// rebuilt.
        /// </summary>
        public const string TOOL_FIRSTSTEPS = "TOOL_FIRSTSTEPS";

        #endregion

        #region Ausrichtung zu einen gemeinsamen Aufbau

        /// <summary>
        /// Key für Help Infocentersys (Handbuch->Systemadmin) startet mit dem Thema Systemadmin_lizenzierung
        /// </summary>
        public const string INNO_INFO = "INNO_INFO";

        /// <summary>
        /// Key für Help zu Innovator Server-Infocentersys (Handbuch->Systemadmin->ServerInstallation) startet mit dem Thema Systemadmin_serverinstallation
        /// </summary>
        public const string INNO_SERVICES = "INNO_SERVICES";

        /// <summary>
        /// Key für Help zu Innovator Client-Infocentersys (Handbuch->Systemadmin->ClientInstallation) startet mit dem Thema Systemadmin_clientinstallation
        /// </summary>
        public const string INNO_ADMIN = "INNO_ADMIN";

        /// <summary>
        /// Key für Innovator Client-Infocentersys (Handbuch->Systemadmin->ClientInstallation) Konfiguration-Basis
        /// </summary>
        public const string INNO_CONF = "INNO_CONF";

        /// <summary>
        /// Key für Innovator Client-Infocentersys (Handbuch->Systemadmin->ClientInstallation) Benutzerkonfiguration-Basis
        /// </summary>
        public const string INNO_USER_ADMIN = "INNO_USER_ADMIN";

        /// <summary>
        /// Key für Innovator Client-Infocentersys (Handbuch->Systemadmin->ClientInstallation) Userprofil aus der Umgebung erstellen
        /// </summary>
        public const string INNO_ENV_INSTALL = "INNO_ENV_INSTALL";

        /// <summary>
        /// Key für Help zum Dialog DLG_USERCONF_LOAD
        /// </summary>
        public const string DLG_USERCONF_LOAD = "DLG_USERCONF_LOAD";

        #endregion

        #region Handbuch Systemadmin

        /// <summary>
        /// Key für Innovator Admin (Handbuch->Systemadmin->ServerInstallation) SERVER STARTENMITMODELLEN
        /// </summary>
        public const string ADMIN_SRV_MDL = "ADMIN_SRV_MDL";

        /// <summary>
        /// Key für Innovator Admin (Handbuch->Systemadmin->ServerInstallation) 
        /// </summary>
        public const string ADMIN_SRV_REP = "ADMIN_SRV_REP";

        /// <summary>
        /// Key für Innovator UserPflege (Handbuch->Systemadmin->ClientInstallation>>Client machen) 
        /// </summary>
        public const string DLG_USERCONF_SYNC = "DLG_USERCONF_SYNC";

        /// <summary>
        /// Key für Innovator UserPflege Basis
        /// </summary>
        public const string INNO_CONF_BASIC = "INNO_CONF_BASIC";

        /// <summary>
        /// Key für Innovator UserPflege Editor
        /// </summary>
        public const string INNO_CONF_EDITOR = "INNO_CONF_EDITOR";

        /// <summary>
        /// Key für Innovator UserPflege Profil
        /// </summary>
        public const string INNO_CONF_PRFL = "INNO_CONF_PRFL";

        /// <summary>
        /// Key für Innovator UserPflege Modelle
        /// </summary>
        public const string INNO_CONF_MDL = "INNO_CONF_MDL";

        /// <summary>
        /// Key für Innovator UserPflege FAQ
        /// </summary>
        public const string INNO_CONF_FAQ = "INNO_CONF_FAQ";

        /// <summary>
        /// Key für Innovator DLG_NAMESPACE_TYPEPARA
        /// </summary>
        public const string DLG_NAMESPACE_TYPEPARA = "DLG_NAMESPACE_TYPEPARA";

        /// <summary>
        /// Key für Help ToolABCmigration
        /// </summary>
        public const string TOOL_ABC_MIGRATION = "TOOL_ABC_MIGRATION";

        /// <summary>
        /// Key für Backstage-Eintrag für die Changesets
        /// </summary>
        public const string MENU_BACKSTAGE_CHANGESETS = "MENU_BACKSTAGE_CHANGESETS";

        /// <summary>
        /// Key für DLG_SORT_CONTENT
        /// </summary>
        public const string DLG_SORT_CONTENT = "DLG_SORT_CONTENT";

        /// <summary>
        /// Key für TABLE_CHANGE_SET_ELEMENT
        /// </summary>
        public const string TABLE_CHANGE_SET_ELEMENT = "TABLE_CHANGE_SET_ELEMENT";

        /// <summary>
        /// Key für DLG_CHANGESET_NEW
        /// </summary>
        public const string DLG_CHANGESET_NEW = "DLG_CHANGESET_NEW";

        /// <summary>
        /// Key für DLG_CHANGESET_CONF
        /// </summary>
        public const string DLG_CHANGESET_CONF = "DLG_CHANGESET_CONF";

        /// <summary>
        /// Key für DLG_CHANGESET_PROPERTIES
        /// </summary>
        public const string DLG_CHANGESET_PROPERTIES = "DLG_CHANGESET_PROPERTIES";

        /// <summary>
        /// Key für DLG_CHANGESET_ENTRY
        /// </summary>
        public const string DLG_CHANGESET_ENTRY = "DLG_CHANGESET_ENTRY";

        /// <summary>
        /// Key für SDK Bibliothek
        /// </summary>
        public const string SDK_LIBRARY = "SDK_LIBRARY";

        /// <summary>
        /// Key für Dialog Beamer Konfiguration
        /// </summary>
        public const string DLG_BEAMER_CFG = "DLG_BEAMER_CFG";

        /// <summary>
        /// Key für Dialog Beamer Ziel auswählen
        /// </summary>
        public const string DLG_BEAMER_SEL_TARGET = "DLG_BEAMER_SEL_TARGET";

        /// <summary>
        /// Key für ToolBeamer
        /// </summary>
        public const string TOOL_BEAMER = "TOOL_BEAMER";

        /// <summary>
        /// Key für ImpactAnalysis
        /// </summary>
        public const string IMPACT_ANALYSIS = "IMPACT_ANALYSIS";

        /// <summary>
        /// Key für HierarchieEditor
        /// </summary>
        public const string HIERARCHIE_EDITOR = "HIERARCHIE_EDITOR";

        /// <summary>
        /// Export
        /// </summary>
        public const string DLG_EXPORT_DIMENSION = "DLG_EXPORT_DIMENSION";

        /// <summary>
        /// Export
        /// </summary>
        public const string DLG_EXPORT_HIERARCHIE = "DLG_EXPORT_HIERARCHIE";

        /// <summary>
        /// Key für Dialog HarvesterWizard
        /// </summary>
        public const string DLG_HARVESTER_WIZARD = "DLG_HARVESTER_WIZARD";

        /// <summary>
        /// Key für Diagramm-Definitionen
        /// </summary>
        public const string DIAGRAM_REQ_DIA = "DIAGRAM_REQ_DIA";

        /// <summary>
        /// Key für Dialog HarvesterKonfiguration
        /// </summary>
        public const string DLG_HARVESTER_CONF = "DLG_HARVESTER_CONF";

        /// <summary>
        /// Key für Dialog beamer
        /// </summary>
        public const string DLG_BEAMER_CREATE_CFG = "DLG_BEAMER_CREATE_CFG";

        /// <summary>
        /// Key für Dialog DLG_CONV_MDL2REP
        /// </summary>
        public const string DLG_CONV_MDL2REP = "DLG_CONV_MDL2REP";

        /// <summary>
        /// Key für den Anzeigen-Sprachwechsel
        /// </summary>
        public const string DLG_DISPLAYLANGUAGE = "DLG_DISPLAYLANGUAGE";

        /// <summary>
        /// Key für den Editor-Sprachwechsel
        /// </summary>
        public const string DLG_MODELLANGUAGE = "DLG_MODELLANGUAGE";

        /// <summary>
        /// Key für den DLG_REQUIRED_ELEMENT
        /// </summary>
        public const string DLG_REQUIRED_ELEMENT = "DLG_REQUIRED_ELEMENT";

        /// <summary>
        /// Cube
        /// </summary>
        public const string DIAGRAM_HANDLING_CUBE_DIA = "DIAGRAM_HANDLING_CUBE_DIA";

        /// <summary>
        /// DataVault
        /// </summary>
        public const string DIAGRAM_HANDLING_DATAVAULT_DIA = "DIAGRAM_HANDLING_DATAVAULT_DIA";

        /// <summary>
        /// Dimension
        /// </summary>
        public const string DIAGRAM_HANDLING_DIMENSION_DIA = "DIAGRAM_HANDLING_DIMENSION_DIA";

        /// <summary>
        /// Key für den DLG_SELECT_MODEL
        /// </summary>
        public const string DLG_SELECT_MODEL = "DLG_SELECT_MODEL";

        /// <summary>
        /// Key für TABLE_CHANGE_SET
        /// </summary>
        public const string TABLE_CHANGE_SET = "TABLE_CHANGE_SET";

        /// <summary>
        /// Key für DiagrammHandlingMeasureDiagramm
        /// </summary>
        public const string DIAGRAM_HANDLING_MEASURE_DIA = "DIAGRAM_HANDLING_MEASURE_DIA";

        /// <summary>
        /// Key für DLG_BPMN_IMPORT_WIZARD
        /// </summary>
        public const string DLG_BPMN_IMPORT_WIZARD = "DLG_BPMN_IMPORT_WIZARD";

        #region Tabellen

        /// <summary>
        /// Datenbank
        /// </summary>
        public const string TABLE_HANDLING_DB = "TABLE_HANDLING_DB";

        /// <summary>
        /// ER-Modell
        /// </summary>
        public const string TABLE_HANDLING_ER = "TABLE_HANDLING_ER";

        /// <summary>
        /// Inhaltstabelle
        /// </summary>
        public const string TABLE_HANDLING_CONTENTS = "TABLE_HANDLING_CONTENTS";

        /// <summary>
        /// Klassenmodell
        /// </summary>
        public const string TABLE_HANDLING_CLASS = "TABLE_HANDLING_CLASS";

        /// <summary>
        /// Key für DLG_SLOT_VALUE
        /// </summary>
        public const string DLG_SLOT_VALUE = "DLG_SLOT_VALUE";

        /// <summary>
        /// Key für DLG_DMN_IO_VALUES
        /// </summary>
        public const string DLG_DMN_IO_VALUES = "DLG_DMN_IO_VALUES";

        /// <summary>
        /// Key für DLG_DMN_IMPORT_WIZARD
        /// </summary>
        public const string DLG_DMN_IMPORT_WIZARD = "DLG_DMN_IMPORT_WIZARD";

        /// <summary>
        /// Entscheidungstabelle
        /// </summary>
        public const string TABLE_HANDLING_DECISION_TABLE = "TABLE_HANDLING_DECISION_TABLE";

        /// <summary>
        /// Wertetabelle
        /// </summary>
        public const string TABLE_HANDLING_BOXED_INVOCATION = "TABLE_HANDLING_BOXED_INVOCATION";
        #endregion

        /// <summary>
        /// Key für Help Spezifikationsbearbeitung: Auszeichnen von Datenein- und -ausgabe
        /// </summary>
        public const string SPEC_IO_HANDLING = "SPEC_IO_HANDLING";

        /// <summary>
        /// Mit dem Relational-Schema lässt sich ein Datenbankschema beschreiben
        /// </summary>
        public const string DIAGRAM_DR_DIA = "DIAGRAM_DR_DIA";

        /// <summary>
        /// DDL Export
        /// </summary>
        public const string DLG_DDL_EXPORT = "DLG_DDL_EXPORT";

        /// <summary>
        /// Key für Help Dialog Ergebnis
        /// </summary>
        public const string DLG_RESULT = "DLG_RESULT";

        /// <summary>
        /// Key für Help Dialog Gruppenadministration
        /// </summary>
        public const string LS_USERADM_DLG_GROUPS = "LS_USERADM_DLG_GROUPS";

        /// <summary>
        /// Key für Help Systemadmin in Hover-buch Lernserver Extern Lernserver anlegen
        /// </summary>
        public const string ADMIN_SRV_LSEXT = "ADMIN_SRV_LSEXT";

        /// <summary>
        /// Key für Help Dialog Rollenadministration
        /// </summary>
        public const string LS_USERADM_DLG_ROLES = "LS_USERADM_DLG_ROLES";

        /// <summary>
        /// Key für Help Dialog Dienst-Regeln
        /// </summary>
        public const string LS_USERADM_DLG_RULESSRV = "LS_USERADM_DLG_RULESSRV";

        /// <summary>
        /// Key für Help Systemadmin in Hover-buch Lernserver Intern Lernserver anlegen
        /// </summary>
        public const string ADMIN_SRV_LSINT = "ADMIN_SRV_LSINT";

        /// <summary>
        /// Key für Help Dialog Nutzerverwaltung (lokal)
        /// </summary>
        public const string LS_USERADM_DLG_USERS = "LS_USERADM_DLG_USERS";

        /// <summary>
        /// Key für Userpflege
        /// </summary>
        public const string LS_USERADM = "LS_USERADM";

        /// <summary>
        /// Key für DLG_AUTHORIZED_USERS
        /// </summary>
        public const string DLG_AUTHORIZED_USERS = "DLG_AUTHORIZED_USERS";

        /// <summary>
        /// Key für Nuterpflege
        /// DLG_USERCONF_DLG_GROUP
        /// </summary>
        public const string DLG_USERCONF_DLG_GROUP = "DLG_USERCONF_DLG_GROUP";

        /// <summary>
        /// Key für Nuterpflege
        /// DLG_USERCONF_DLG_GROUPS
        /// </summary>
        public const string DLG_USERCONF_DLG_GROUPS = "DLG_USERCONF_DLG_GROUPS";

        /// <summary>
        /// Key für Nuterpflege
        /// DLG_USERCONF_DLG_MEMBERS
        /// </summary>
        public const string DLG_USERCONF_DLG_MEMBERS = "DLG_USERCONF_DLG_MEMBERS";

        /// <summary>
        /// Key für Nuterpflege
        /// DLG_USERCONF_DLG_ROLE
        /// </summary>
        public const string DLG_USERCONF_DLG_ROLE = "DLG_USERCONF_DLG_ROLE";

        /// <summary>
        /// Key für Nuterpflege
        /// DLG_USERCONF_DLG_RULELOG
        /// </summary>
        public const string DLG_USERCONF_DLG_RULELOG = "DLG_USERCONF_DLG_RULELOG";

        /// <summary>
        /// Key für Nuterpflege
        /// DLG_USERCONF_DLG_RULESRV
        /// </summary>
        public const string DLG_USERCONF_DLG_RULESRV = "DLG_USERCONF_DLG_RULESRV";

        /// <summary>
        /// Key für Nuterpflege
        /// DLG_USERCONF_DLG_USER
        /// </summary>
        public const string DLG_USERCONF_DLG_USER = "DLG_USERCONF_DLG_USER";

        /// <summary>
        /// Key für LS_USERADM_DLG_RULESLOG
        /// </summary>
        public const string LS_USERADM_DLG_RULESLOG = "LS_USERADM_DLG_RULESLOG";

        /// <summary>
        /// Key für DLG_USERCONF_DLG_RULEADM
        /// </summary>
        public const string DLG_USERCONF_DLG_RULEADM = "DLG_USERCONF_DLG_RULEADM";

        /// <summary>
        /// Key für LS_USERADM_DLG_RULEADM
        /// </summary>
        public const string LS_USERADM_DLG_RULEADM = "LS_USERADM_DLG_RULEADM";

        #endregion

        #region Navigation

        /// <summary>
        /// Key für die Auswahl um Navigation zu passen
        /// </summary>
        public const string DLG_ADJUSTCOMBINEDVIEW = "DLG_ADJUSTCOMBINEDVIEW";

        #endregion

        #region VERGLEICH / NEUER VERGLEICH

        /// <summary>
        /// Key für den Vergleich von Diagrammen
        /// </summary>
        public const string TOOL_DIFF_DIA = "TOOL_DIFF_DIA";

        /// <summary>
        /// Key für den Vergleich von Texten
        /// </summary>
        public const string TOOL_DIFF_TXT = "TOOL_DIFF_TXT";

        /// <summary>
        /// Key für den Vergleich von Aufzählungen
        /// </summary>
        public const string TOOL_DIFF_ENUM = "TOOL_DIFF_ENUM";

        #endregion

        #region VERIFY / Leinwand

        /// <summary>
        /// Key zum Dialog zur Auswahl einer Nutzereinstellung
        /// </summary>
        public const string DLG_PROPERTY = "DLG_PROPERTY";

        #endregion

        #region Handbuch Systemadmin 

        #region Inno Server

        /// <summary>
        /// Key für den Dialog um eine Anmeldung an einem Repository herzustellen,
        /// z.B. beim Löschen eines Repositories
        /// </summary>
        public const string DLG_ADMIN_REPLOGIN = "DLG_ADMIN_REPLOGIN";

        /// <summary>
        /// USERVERWALTUNG
        /// </summary>
        public const string ADMIN_USR_ROLES = "ADMIN_USR_ROLES";

        /// <summary>
        /// Neuer Lizenzschlüssel
        /// </summary>
        public const string DLG_ADMIN_LICKEY = "DLG_ADMIN_LICKEY";

        /// <summary>
        /// Passwort
        /// </summary>
        public const string DLG_ADMIN_LICPWD = "DLG_ADMIN_LICPWD";

        /// <summary>
        /// Lizenzinformationen anfordern
        /// </summary>
        public const string DLG_ADMIN_LICLOGIN = "DLG_ADMIN_LICLOGIN";

        /// <summary>
        /// Benutzerkennwort ändern
        /// </summary>
        public const string DLG_ADMIN_LICPWDCHANGE = "DLG_ADMIN_LICPWDCHANGE";

        /// <summary>
        /// Modell exportieren
        /// </summary>
        public const string DLG_ADMIN_EXPORTMODELS = "DLG_ADMIN_EXPORTMODELS";
        
        /// <summary>
        /// Verknüpfung über Repository-Kennwort
        /// </summary>
        public const string DLG_ADMIN_REPPWD = "DLG_ADMIN_REPPWD";
        
        /// <summary>
        /// Modell umbenennen
        /// </summary>
        public const string DLG_ADMIN_MODELRENAME = "DLG_ADMIN_MODELRENAME";

        /// <summary>
        /// Pozess-Lizenz erstellen
        /// </summary>
        public const string DLG_ADMIN_CREATE_PROCLIC = "DLG_ADMIN_CREATE_PROCLIC";

        /// <summary>
        /// Pozess-Lizenz erstellen mit Fortschrittsanzeige
        /// </summary>
        public const string DLG_ADMIN_CREATE_PROCLIC_WIZARD = "DLG_ADMIN_CREATE_PROCLIC_WIZARD";

        /// <summary>
        /// Key für den Unvollständige Grupen Hinweis Dialog
        /// </summary>
        public const string ADMIN_USR_GROUPS = "ADMIN_USR_GROUPS";

        /// <summary>
        /// DLG_ADMIN_IDENT_HOST
        /// </summary>
        public const string DLG_ADMIN_IDENT_HOST = "DLG_ADMIN_IDENT_HOST";

        /// <summary>
        /// ADMIN_IDENT_PROJ
        /// </summary>
        public const string DLG_ADMIN_IDENT_PROJ = "DLG_ADMIN_IDENT_PROJ";
        #endregion

        #region Prozesstabelleneinträge

        /// <summary>
        /// ADMIN_PROC_USR
        /// </summary>
        public const string ADMIN_PROC_USR = "ADMIN_PROC_USR";

        /// <summary>
        /// ADMIN_PROC_SRV
        /// </summary>
        public const string ADMIN_PROC_SRV = "ADMIN_PROC_SRV";

        /// <summary>
        /// ADMIN_PROC_REP
        /// </summary>
        public const string ADMIN_PROC_REP = "ADMIN_PROC_REP";

        /// <summary>
        /// ADMIN_PROC_PRG
        /// </summary>
        public const string ADMIN_PROC_PRG = "ADMIN_PROC_PRG";


        /// <summary>
        /// Key für die Dialog Version Migration 
        /// </summary>
        public const string TOOL_VW2 = "TOOL_VW2";

        #endregion

        /// <summary>
        /// RULESADM
        /// </summary>
        public const string ADMIN_USR_RULESADM = "ADMIN_USR_RULESADM";

        /// <summary>
        /// RULESLOG
        /// </summary>
        public const string ADMIN_USR_RULESLOG = "ADMIN_USR_RULESLOG";

        /// <summary>
        /// RULESSSRV
        /// </summary>
        public const string ADMIN_USR_RULESSRV = "ADMIN_USR_RULESSRV";

        /// <summary>
        /// USERLOKAL
        /// </summary>
        public const string ADMIN_USR_USERS = "ADMIN_USR_USERS";


        /// <summary>
        /// DLG_DIFF_SET_REF_TIME
        /// </summary>
        public const string DLG_DIFF_SET_REF_TIME = "DLG_DIFF_SET_REF_TIME";

        /// <summary>
        /// DLG_ADMIN_SERVICE_ADD
        /// </summary>
        public const string DLG_ADMIN_SERVICE_ADD = "DLG_ADMIN_SERVICE_ADD";

        /// <summary>
        /// DLG_ADMIN_SERVICE_PROPS
        /// </summary>
        public const string DLG_ADMIN_SERVICE_PROPS = "DLG_ADMIN_SERVICE_PROPS";

        /// <summary>
        /// DLG_DIFF_SEL_CHANGESETS
        /// </summary>
        public const string DLG_DIFF_SEL_CHANGESETS = "DLG_DIFF_SEL_CHANGESETS";


        /// <summary>
        /// DLG_DB_TABLE_SPLIT
        /// </summary>
        public const string DLG_DB_TABLE_SPLIT = "DLG_DB_TABLE_SPLIT";

        #region Handbuch Versionierung

        /// <summary>
        /// DLG_VERSION_WIZARD
        /// </summary>
        public const string DLG_VERSION_WIZARD = "DLG_VERSION_WIZARD";

        /// <summary>
        /// DLG_VERSION_MOVE
        /// </summary>
        public const string DLG_VERSION_MOVE = "DLG_VERSION_MOVE";

        /// <summary>
        /// ADMIN_VERSION
        /// </summary>
        public const string ADMIN_VERSION = "ADMIN_VERSION";

        /// <summary>
        /// DLG_DB_CHANGE
        /// </summary>
        public const string DLG_DB_CHANGE = "DLG_DB_CHANGE";

        /// <summary>
        /// RULESVERSION
        /// </summary>
        public const string LS_USERADM_DLG_RULESVERSION = "LS_USERADM_DLG_RULESVERSION";

        /// <summary>
        /// ADMIN_VERSION_MDLVRS
        /// </summary>
        public const string ADMIN_VERSION_MDLVRS = "ADMIN_VERSION_MDLVRS";

        /// <summary>
        /// ADMIN_VERSION_AGENT
        /// </summary>
        public const string ADMIN_VERSION_AGENT = "ADMIN_VERSION_AGENT";

        /// <summary>
        /// DLG_CREATE_CONNECTION
        /// </summary>
        public const string DLG_CREATE_CONNECTION = "DLG_CREATE_CONNECTION";

        #endregion

        /// <summary>
        /// MIGRATION_REWORK
        /// </summary>
        public const string MIGRATION_REWORK = "MIGRATION_REWORK";

        /// <summary>
        /// DLG_IMPORT_EXCEL
        /// </summary>
        public const string DLG_IMPORT_EXCEL = "DLG_IMPORT_EXCEL";

        /// <summary>
        /// DLG_IMPORT_EXCEL_ASSIGN
        /// </summary>
        public const string DLG_IMPORT_EXCEL_ASSIGN = "DLG_IMPORT_EXCEL_ASSIGN";

        /// <summary>
        /// DLG_IMPORT_EXCEL_OPTIONS
        /// </summary>
        public const string DLG_IMPORT_EXCEL_OPTIONS = "DLG_IMPORT_EXCEL_OPTIONS";

        /// <summary>
        /// Key für DLG_ARCH_IMPORT_WIZARD
        /// </summary>
        public const string DLG_ARCH_IMPORT_WIZARD = "DLG_ARCH_IMPORT_WIZARD";

        /// <summary>
        /// DLG_ADMIN_SERVICE_COPY
        /// </summary>
        public const string DLG_ADMIN_SERVICE_COPY = "DLG_ADMIN_SERVICE_COPY";

        /// <summary>
        /// USRRULESVERSION
        /// </summary>
        public const string ADMIN_USR_RULESVERSION = "ADMIN_USR_RULESVERSION";

        /// <summary>
        /// Key für die DLG_USERCONF_DLG_RULEVERSION Regelvergabe Versionierung
        /// </summary>
        public const string DLG_USERCONF_DLG_RULEVERSION = "DLG_USERCONF_DLG_RULEVERSION";

        /// <summary>
        /// Key für den Dialog DLG_DMN_SIMULATION
        /// </summary>
        public const string DLG_DMN_SIMULATION = "DLG_DMN_SIMULATION";

        /// <summary>
        /// Key für den Dialog DLG_VERSION_BACKUP
        /// </summary>
        public const string DLG_VERSION_BACKUP = "DLG_VERSION_BACKUP";

        /// <summary>
        /// Key für den Dialog DLG_VERSION_NEW
        /// </summary>
        public const string DLG_VERSION_NEW = "DLG_VERSION_NEW";

        /// <summary>
        /// Key für den Dialog DLG_NEW_MODEL_MANAGED
        /// </summary>
        public const string DLG_NEW_MODEL_MANAGED = "DLG_NEW_MODEL_MANAGED";

        /// <summary>
        /// Key für den Help-Start zum Dialog DLG_DMN_FUNC_PAR
        /// </summary>
        public const string DLG_DMN_FUNC_PAR = "DLG_DMN_FUNC_PAR";

        /// <summary>
        /// SysML Activity Diagram
        /// </summary>
        public const string DIAGRAM_HANDLING_ACTIVITY_DIA_SYSML = "DIAGRAM_HANDLING_ACTIVITY_DIA_SYSML";

        /// <summary>
        /// SysML Internal Block Diagram
        /// </summary>
        public const string DIAGRAM_HANDLING_INTERNAL_BLOCK_DIA = "DIAGRAM_HANDLING_INTERNAL_BLOCK_DIA";

        /// <summary>
        /// SysML Block Definition Diagram
        /// </summary>
        public const string DIAGRAM_HANDLING_BLOCK_DEFINITION_DIA = "DIAGRAM_HANDLING_BLOCK_DEFINITION_DIA";

        /// <summary>
        /// ADMIN_VERSION_MDL
        /// </summary>
        public const string ADMIN_VERSION_MDL = "ADMIN_VERSION_MDL";

        /// <summary>
        /// DLG_IMPACT_ANALYSIS_DISPLAY
        /// </summary>
        public const string DLG_IMPACT_ANALYSIS_DISPLAY = "DLG_IMPACT_ANALYSIS_DISPLAY";

        /// <summary>
        /// TOOL_IMPACT_ANALYSIS_CONTENT
        /// </summary>
        public const string TOOL_IMPACT_ANALYSIS_CONTENT = "TOOL_IMPACT_ANALYSIS_CONTENT";

        /// <summary>
        /// TOOL_IMPACT_ANALYSIS_DISPLAY
        /// </summary>
        public const string TOOL_IMPACT_ANALYSIS_DISPLAY = "TOOL_IMPACT_ANALYSIS_DISPLAY";

        /// <summary>
        /// DLG_IMPACT_ANALYSIS_CONDITIONS
        /// </summary>
        public const string DLG_IMPACT_ANALYSIS_CONDITIONS = "DLG_IMPACT_ANALYSIS_CONDITIONS";

        /// <summary>
        /// DLG_IMPACT_ANALYSIS_ENDELEMENTS
        /// </summary>
        public const string DLG_IMPACT_ANALYSIS_ENDELEMENTS = "DLG_IMPACT_ANALYSIS_ENDELEMENTS";

        /// <summary>
        /// DLG_IMPACT_ANALYSIS_MANAGE_CONF
        /// </summary>
        public const string DLG_IMPACT_ANALYSIS_MANAGE_CONF = "DLG_IMPACT_ANALYSIS_MANAGE_CONF";

        /// <summary>
        /// MENU_BACKSTAGE_LANG
        /// </summary>
        public const string MENU_BACKSTAGE_LANG = "MENU_BACKSTAGE_LANG";

        /// <summary>
        /// TOOL_NAVIGATION_ADMINCONTENTS
        /// </summary>
        public const string TOOL_NAVIGATION_ADMINCONTENTS = "TOOL_NAVIGATION_ADMINCONTENTS";

        /// <summary>
        /// Key für DLG_SELECT_VERSION
        /// </summary>
        public const string DLG_SELECT_VERSION = "DLG_SELECT_VERSION";

        /// <summary>
        /// Key für DLG_DIFF_SEL_SEARCHES
        /// </summary>
        public const string DLG_DIFF_SEL_SEARCHES = "DLG_DIFF_SEL_SEARCHES";

        /// <summary>
        /// Key für DLG_CONTENTS_TBL_MANAGE_CONF
        /// </summary>
        public const string DLG_CONTENTS_TBL_MANAGE_CONF = "DLG_CONTENTS_TBL_MANAGE_CONF";

        /// <summary>
        /// Key für DLG_LAYOUT_MANAGE_CONF
        /// </summary>
        public const string DLG_LAYOUT_MANAGE_CONF = "DLG_LAYOUT_MANAGE_CONF";

        /// <summary>
        /// Key für die Vorgaben der Explorer-Ansicht
        /// </summary>
        public const string DLG_DIFF_PRESETS = "DLG_DIFF_PRESETS";

        /// <summary>
        /// Key für Help DLG_LOGIN_ACCOUNT
        /// </summary>
        public const string DLG_LOGIN_ACCOUNT = "DLG_LOGIN_ACCOUNT";

        /// <summary>
        /// Key für Help PROC_VMN
        /// </summary>
        public const string ADMIN_PROC_VMN = "ADMIN_PROC_VMN";

        /// <summary>
        /// Key für TOOL_BPANDA_CONNECTOR
        /// </summary>
        public const string TOOL_BPANDA_CONNECTOR = "TOOL_BPANDA_CONNECTOR";

        /// <summary>
        /// Key für TOOL_CHANGESETS_DEL_ELEMENTS
        /// </summary>
        public const string TOOL_CHANGESETS_DEL_ELEMENTS = "TOOL_CHANGESETS_DEL_ELEMENTS";

        #region Tabellen

        /// <summary>
        /// Prozessverwaltung
        /// </summary>
        public const string TABLE_PROCESS = "TABLE_PROCESS";

        #endregion

        /// <summary>
        /// DLG_DIFF_ASSIGNFILETYPE
        /// </summary>
        public const string DLG_DIFF_ASSIGNFILETYPE = "DLG_DIFF_ASSIGNFILETYPE";

        /// <summary>
        /// Key für den Anmeldebildschirm der SAP-Anbindung
        /// </summary>
        public const string DLG_SAP_LOGIN = "DLG_SAP_LOGIN";

        /// <summary>
        /// Key für den aktuell verwendeten SAP-Branch
        /// </summary>
        public const string DLG_SAP_SOL_BRANCH = "DLG_SAP_SOL_BRANCH";

        /// <summary>
        /// Key für TOOL_OPENAPI_EXPORT
        /// </summary>
        public const string TOOL_OPENAPI_EXPORT = "TOOL_OPENAPI_EXPORT";

        /// <summary>
        /// DDL_IMPORT
        /// </summary>
        public const string DLG_DDL_IMPORT_WIZARD = "DLG_DDL_IMPORT_WIZARD";

        /// <summary>
        /// DLG_CREATE_TARGET
        /// </summary>
        public const string DLG_CREATE_TARGET = "DLG_CREATE_TARGET";

        /// <summary>
        /// DLG_CONFIG_EDIT_CONTENT
        /// </summary>
        public const string DLG_CONFIG_EDIT_CONTENT = "DLG_CONFIG_EDIT_CONTENT";

        /// <summary>
        /// DLG_PRC_TBL_FILTER_CONTENT
        /// </summary>
        public const string DLG_PRC_TBL_FILTER_CONTENT = "DLG_PRC_TBL_FILTER_CONTENT";

        /// <summary>
        /// TOOL_CONF_IMP_ARCHIMATE
        /// </summary>
        public const string TOOL_CONF_IMP_ARCHIMATE = "TOOL_CONF_IMP_ARCHIMATE";

        /// <summary>
        /// TOOL_CONF_IMP_BPMN
        /// </summary>
        public const string TOOL_CONF_IMP_BPMN = "TOOL_CONF_IMP_BPMN";

        /// <summary>
        /// TOOL_CONF_IMP_DMN
        /// </summary>
        public const string TOOL_CONF_IMP_DMN = "TOOL_CONF_IMP_DMN";

        /// <summary>
        /// DLG_NAMESPACE_ADD_ELEMENT
        /// </summary>
        public const string DLG_NAMESPACE_ADD_ELEMENT = "DLG_NAMESPACE_ADD_ELEMENT";

        /// <summary>
        /// DLG_SAVE_APP_CONF
        /// </summary>
        public const string DLG_SAVE_APP_CONF = "DLG_SAVE_APP_CONF";

        /// <summary>
        /// DLG_HYPHENATION
        /// </summary>
        public const string DLG_HYPHENATION = "DLG_HYPHENATION";

        /// <summary>
        /// DLG_COMPL_ADD
        /// </summary>
        public const string DLG_COMPL_ADD = "DLG_COMPL_ADD";

        /// <summary>
        /// DLG_COMPL_REMOVE
        /// </summary>
        public const string DLG_COMPL_REMOVE = "DLG_COMPL_REMOVE";

        /// <summary>
        /// DLG_NEW_LABEL
        /// </summary>
        public const string DLG_NEW_LABEL = "DLG_NEW_LABEL";

        /// <summary>
        /// DLG_NEW_STEREOPROP
        /// </summary>
        public const string DLG_NEW_STEREOPROP = "DLG_NEW_STEREOPROP";

        /// <summary>
        /// DLG_NEW_TEXTDEFINITION
        /// </summary>
        public const string DLG_NEW_TEXTDEFINITION = "DLG_NEW_TEXTDEFINITION";

        /// <summary>
        /// DLG_EXPORT_OPTIONS
        /// </summary>
        public const string DLG_EXPORT_OPTIONS = "DLG_EXPORT_OPTIONS";

        /// <summary>
        /// DLG_PROFILES_UPDATE
        /// </summary>
        public const string DLG_PROFILES_UPDATE = "DLG_PROFILES_UPDATE";

        /// <summary>
        /// GetstartI4BA
        /// </summary>
        public const string GETSTART_I4BA = "GETSTART_I4BA";

        /// <summary>
        /// DLG_SELECT_ICON
        /// </summary>
        public const string DLG_SELECT_ICON = "DLG_SELECT_ICON";

        /// <summary>
        /// SpecReplacer
        /// </summary>
        public const string TOOL_SPEC_REPLACER = "TOOL_SPEC_REPLACER";

        /// <summary>
        /// Hitlist
        /// </summary>
        public const string TOOL_HITLIST = "TOOL_HITLIST";

        /// <summary>
        /// OpenAPI Export
        /// </summary>
        public const string TOOL_OPENAPI_EXPORT_PREVIEW = "TOOL_OPENAPI_EXPORT_PREVIEW";
        /// <summary>
        /// OpenAPI Import
        /// </summary>
        public const string TOOL_OPENAPI_IMPORT_PREVIEW = "TOOL_OPENAPI_IMPORT_PREVIEW";

        /// <summary>
        /// OpenAPI Import
        /// </summary>
        public const string TOOL_OPENAPI_IMPORT = "TOOL_OPENAPI_IMPORT";

        /// <summary>
        /// Nachrichtenzentrale
        /// </summary>
        public const string TOOL_NAVIGATION_NOTIFY = "TOOL_NAVIGATION_NOTIFY";

        /// <summary>
        /// DLG_MIGRATIONFILES_MANAGE
        /// </summary>
        public const string DLG_MIGRATIONFILES_MANAGE = "DLG_MIGRATIONFILES_MANAGE";

        /// <summary>
        /// DLG_PRFLS_MIGRFILE
        /// </summary>
        public const string DLG_PRFLS_MIGRFILE = "DLG_PRFLS_MIGRFILE";

        /// <summary>
        /// DLG_PREDECESSORS_MANAGE
        /// </summary>
        public const string DLG_PREDECESSORS_MANAGE = "DLG_PREDECESSORS_MANAGE";

        /// <summary>
        /// DLG_NOTIFY_CONDITION
        /// </summary>
        public const string DLG_NOTIFY_CONDITION = "DLG_NOTIFY_CONDITION";

        /// <summary>
        /// Innovator Rest Services Installation
        /// </summary>
        public const string ADMIN_SRV_REST = "ADMIN_SRV_REST";

        /// <summary>
        /// Archimate Import / Export
        /// </summary>
        public const string TOOL_CONF_EXP_ARCHIMATE = "TOOL_CONF_EXP_ARCHIMATE";
        #endregion
        #region Xml 2.0 
        /// <summary>
        /// Neue Konfiguration anlegen Page_1..
        /// </summary>
        public const string NEU = "NEU";

        /// <summary>
        /// Page_01 ADMIN_PROC_LIC
        /// </summary>
        public const string ADMIN_PROC_LIC = "ADMIN_PROC_LIC";
        #endregion
    }
}
