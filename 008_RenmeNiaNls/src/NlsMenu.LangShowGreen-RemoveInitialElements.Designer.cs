namespace RenmeNia.Nls {
    public partial class NlsMenu {
        
        public static string LangShowGreen {
            get {
                return ResourceManager.GetString("LangShowGreen", resourceCulture);
            }
        }
        
        public static string LangShowRed {
            get {
                return ResourceManager.GetString("LangShowRed", resourceCulture);
            }
        }
        
        public static string LangShowYellow {
            get {
                return ResourceManager.GetString("LangShowYellow", resourceCulture);
            }
        }
        
        public static string LastUsedDirsDelete {
            get {
                return ResourceManager.GetString("LastUsedDirsDelete", resourceCulture);
            }
        }
        
        public static string LastUsedDirsDeleteTT {
            get {
                return ResourceManager.GetString("LastUsedDirsDeleteTT", resourceCulture);
            }
        }
        
        public static string LicenseAdminChangePwd {
            get {
                return ResourceManager.GetString("LicenseAdminChangePwd", resourceCulture);
            }
        }
        
        public static string LicenseAdminChangePwdTT {
            get {
                return ResourceManager.GetString("LicenseAdminChangePwdTT", resourceCulture);
            }
        }
        
        public static string LicenseAdminLoginTT {
            get {
                return ResourceManager.GetString("LicenseAdminLoginTT", resourceCulture);
            }
        }
        
        public static string LicenseAdminLogoutTT {
            get {
                return ResourceManager.GetString("LicenseAdminLogoutTT", resourceCulture);
            }
        }
        
        public static string LicSrvChangePasswordDialogTitle {
            get {
                return ResourceManager.GetString("LicSrvChangePasswordDialogTitle", resourceCulture);
            }
        }
        
        public static string LicSrvLoginDialogTitle {
            get {
                return ResourceManager.GetString("LicSrvLoginDialogTitle", resourceCulture);
            }
        }
        
        public static string LoadLicenseFile {
            get {
                return ResourceManager.GetString("LoadLicenseFile", resourceCulture);
            }
        }
        
        public static string LoadLicenseFileTT {
            get {
                return ResourceManager.GetString("LoadLicenseFileTT", resourceCulture);
            }
        }
        
        public static string Lock {
            get {
                return ResourceManager.GetString("Lock", resourceCulture);
            }
        }
        
        public static string LockRecursive {
            get {
                return ResourceManager.GetString("LockRecursive", resourceCulture);
            }
        }
        
        public static string LockRecursiveTT {
            get {
                return ResourceManager.GetString("LockRecursiveTT", resourceCulture);
            }
        }
        
        public static string LockTT {
            get {
                return ResourceManager.GetString("LockTT", resourceCulture);
            }
        }
        
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        public static string LoginOtherModel {
            get {
                return ResourceManager.GetString("LoginOtherModel", resourceCulture);
            }
        }
        
        public static string LoginOtherModelTT {
            get {
                return ResourceManager.GetString("LoginOtherModelTT", resourceCulture);
            }
        }
        
        public static string Logout {
            get {
                return ResourceManager.GetString("Logout", resourceCulture);
            }
        }
        
        public static string LogoutTT {
            get {
                return ResourceManager.GetString("LogoutTT", resourceCulture);
            }
        }
        
        public static string MainLicenseServer {
            get {
                return ResourceManager.GetString("MainLicenseServer", resourceCulture);
            }
        }
        
        public static string ManageConfigurationPredecessors {
            get {
                return ResourceManager.GetString("ManageConfigurationPredecessors", resourceCulture);
            }
        }
        
        public static string ManageConfigurationPredecessorsTT {
            get {
                return ResourceManager.GetString("ManageConfigurationPredecessorsTT", resourceCulture);
            }
        }
        
        public static string ManageDisplayLanguage {
            get {
                return ResourceManager.GetString("ManageDisplayLanguage", resourceCulture);
            }
        }
        
        public static string ManageDisplayLanguageTTHeader {
            get {
                return ResourceManager.GetString("ManageDisplayLanguageTTHeader", resourceCulture);
            }
        }
        
        public static string ManageDisplayLanguageTTText {
            get {
                return ResourceManager.GetString("ManageDisplayLanguageTTText", resourceCulture);
            }
        }
        
        public static string MapCalcSource {
            get {
                return ResourceManager.GetString("MapCalcSource", resourceCulture);
            }
        }
        
        public static string MapCalcSourceTT {
            get {
                return ResourceManager.GetString("MapCalcSourceTT", resourceCulture);
            }
        }
        
        public static string MapConfiguration {
            get {
                return ResourceManager.GetString("MapConfiguration", resourceCulture);
            }
        }
        
        public static string MapConfigurationTT {
            get {
                return ResourceManager.GetString("MapConfigurationTT", resourceCulture);
            }
        }
        
        public static string MapInterconnect {
            get {
                return ResourceManager.GetString("MapInterconnect", resourceCulture);
            }
        }
        
        public static string MapInterconnectTT {
            get {
                return ResourceManager.GetString("MapInterconnectTT", resourceCulture);
            }
        }
        
        public static string MapLoadPreset {
            get {
                return ResourceManager.GetString("MapLoadPreset", resourceCulture);
            }
        }
        
        public static string MapLoadPresetTT {
            get {
                return ResourceManager.GetString("MapLoadPresetTT", resourceCulture);
            }
        }
        
        public static string MapPreview {
            get {
                return ResourceManager.GetString("MapPreview", resourceCulture);
            }
        }
        
        public static string MapPreviewTT {
            get {
                return ResourceManager.GetString("MapPreviewTT", resourceCulture);
            }
        }
        
        public static string MapShowAll {
            get {
                return ResourceManager.GetString("MapShowAll", resourceCulture);
            }
        }
        
        public static string MapShowAllTT {
            get {
                return ResourceManager.GetString("MapShowAllTT", resourceCulture);
            }
        }
        
        public static string MapUpdate {
            get {
                return ResourceManager.GetString("MapUpdate", resourceCulture);
            }
        }
        
        public static string MapUpdateChangedElements {
            get {
                return ResourceManager.GetString("MapUpdateChangedElements", resourceCulture);
            }
        }
        
        public static string MapUpdateChangedElementsTT {
            get {
                return ResourceManager.GetString("MapUpdateChangedElementsTT", resourceCulture);
            }
        }
        
        public static string MapUpdateTT {
            get {
                return ResourceManager.GetString("MapUpdateTT", resourceCulture);
            }
        }
        
        public static string MapWorkingExtend {
            get {
                return ResourceManager.GetString("MapWorkingExtend", resourceCulture);
            }
        }
        
        public static string MapWorkingInterconnect {
            get {
                return ResourceManager.GetString("MapWorkingInterconnect", resourceCulture);
            }
        }
        
        public static string MapWorkingPreview {
            get {
                return ResourceManager.GetString("MapWorkingPreview", resourceCulture);
            }
        }
        
        public static string MapWorkingUpdate {
            get {
                return ResourceManager.GetString("MapWorkingUpdate", resourceCulture);
            }
        }
        
        public static string MergedTableSplit {
            get {
                return ResourceManager.GetString("MergedTableSplit", resourceCulture);
            }
        }
        
        public static string MergedTableSplitTT {
            get {
                return ResourceManager.GetString("MergedTableSplitTT", resourceCulture);
            }
        }
        
        public static string MigrateUserSettings {
            get {
                return ResourceManager.GetString("MigrateUserSettings", resourceCulture);
            }
        }
        
        public static string MigrateUserSettingsTT {
            get {
                return ResourceManager.GetString("MigrateUserSettingsTT", resourceCulture);
            }
        }
        
        public static string MigrationHeader {
            get {
                return ResourceManager.GetString("MigrationHeader", resourceCulture);
            }
        }
        
        public static string MigrationHeaderTT {
            get {
                return ResourceManager.GetString("MigrationHeaderTT", resourceCulture);
            }
        }
        
        public static string MiniSpec {
            get {
                return ResourceManager.GetString("MiniSpec", resourceCulture);
            }
        }
        
        public static string ModeEdit {
            get {
                return ResourceManager.GetString("ModeEdit", resourceCulture);
            }
        }
        
        public static string ModeEditTT {
            get {
                return ResourceManager.GetString("ModeEditTT", resourceCulture);
            }
        }
        
        public static string ModelClose {
            get {
                return ResourceManager.GetString("ModelClose", resourceCulture);
            }
        }
        
        public static string ModelCopyTT {
            get {
                return ResourceManager.GetString("ModelCopyTT", resourceCulture);
            }
        }
        
        public static string ModelCreateInitialVersion {
            get {
                return ResourceManager.GetString("ModelCreateInitialVersion", resourceCulture);
            }
        }
        
        public static string ModelCreateInitialVersionTT {
            get {
                return ResourceManager.GetString("ModelCreateInitialVersionTT", resourceCulture);
            }
        }
        
        public static string ModelCreateLocal {
            get {
                return ResourceManager.GetString("ModelCreateLocal", resourceCulture);
            }
        }
        
        public static string ModelDeleteTT {
            get {
                return ResourceManager.GetString("ModelDeleteTT", resourceCulture);
            }
        }
        
        public static string ModelLoginDialogTitle {
            get {
                return ResourceManager.GetString("ModelLoginDialogTitle", resourceCulture);
            }
        }
        
        public static string ModelLogOffAllUsers {
            get {
                return ResourceManager.GetString("ModelLogOffAllUsers", resourceCulture);
            }
        }
        
        public static string ModelLogOffAllUsersTT {
            get {
                return ResourceManager.GetString("ModelLogOffAllUsersTT", resourceCulture);
            }
        }
        
        public static string ModelLogOffInactiveUsers {
            get {
                return ResourceManager.GetString("ModelLogOffInactiveUsers", resourceCulture);
            }
        }
        
        public static string ModelLogOffInactiveUsersTT {
            get {
                return ResourceManager.GetString("ModelLogOffInactiveUsersTT", resourceCulture);
            }
        }
        
        public static string ModelOpen {
            get {
                return ResourceManager.GetString("ModelOpen", resourceCulture);
            }
        }
        
        public static string ModelOpenLocal {
            get {
                return ResourceManager.GetString("ModelOpenLocal", resourceCulture);
            }
        }
        
        public static string ModelPasteTT {
            get {
                return ResourceManager.GetString("ModelPasteTT", resourceCulture);
            }
        }
        
        public static string ModelRenameTT {
            get {
                return ResourceManager.GetString("ModelRenameTT", resourceCulture);
            }
        }
        
        public static string ModelSaveAsLocal {
            get {
                return ResourceManager.GetString("ModelSaveAsLocal", resourceCulture);
            }
        }
        
        public static string ModelSaveAsLocalTT {
            get {
                return ResourceManager.GetString("ModelSaveAsLocalTT", resourceCulture);
            }
        }
        
        public static string ModelSaveLocal {
            get {
                return ResourceManager.GetString("ModelSaveLocal", resourceCulture);
            }
        }
        
        public static string ModelSaveLocalTT {
            get {
                return ResourceManager.GetString("ModelSaveLocalTT", resourceCulture);
            }
        }
        
        public static string ModeView {
            get {
                return ResourceManager.GetString("ModeView", resourceCulture);
            }
        }
        
        public static string ModeViewTT {
            get {
                return ResourceManager.GetString("ModeViewTT", resourceCulture);
            }
        }
        
        public static string ModifyChangeSet {
            get {
                return ResourceManager.GetString("ModifyChangeSet", resourceCulture);
            }
        }
        
        public static string ModifyChangeSetTT {
            get {
                return ResourceManager.GetString("ModifyChangeSetTT", resourceCulture);
            }
        }
        
        public static string MoreDefinitions {
            get {
                return ResourceManager.GetString("MoreDefinitions", resourceCulture);
            }
        }
        
        public static string MoreDefinitionsTT {
            get {
                return ResourceManager.GetString("MoreDefinitionsTT", resourceCulture);
            }
        }
        
        public static string MoreTargets {
            get {
                return ResourceManager.GetString("MoreTargets", resourceCulture);
            }
        }
        
        public static string MoreTargetsTT {
            get {
                return ResourceManager.GetString("MoreTargetsTT", resourceCulture);
            }
        }
        
        public static string MoreTypes {
            get {
                return ResourceManager.GetString("MoreTypes", resourceCulture);
            }
        }
        
        public static string MoreTypesTT {
            get {
                return ResourceManager.GetString("MoreTypesTT", resourceCulture);
            }
        }
        
        public static string Move {
            get {
                return ResourceManager.GetString("Move", resourceCulture);
            }
        }
        
        public static string MoveTT {
            get {
                return ResourceManager.GetString("MoveTT", resourceCulture);
            }
        }
        
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        public static string NewDiagram {
            get {
                return ResourceManager.GetString("NewDiagram", resourceCulture);
            }
        }
        
        public static string NewDiagramTT {
            get {
                return ResourceManager.GetString("NewDiagramTT", resourceCulture);
            }
        }
        
        public static string NewExternalProjectLicense {
            get {
                return ResourceManager.GetString("NewExternalProjectLicense", resourceCulture);
            }
        }
        
        public static string NewExternalProjectLicenseTT {
            get {
                return ResourceManager.GetString("NewExternalProjectLicenseTT", resourceCulture);
            }
        }
        
        public static string NewHdr {
            get {
                return ResourceManager.GetString("NewHdr", resourceCulture);
            }
        }
        
        public static string NewModel {
            get {
                return ResourceManager.GetString("NewModel", resourceCulture);
            }
        }
        
        public static string NewModelTT {
            get {
                return ResourceManager.GetString("NewModelTT", resourceCulture);
            }
        }
        
        public static string NewPackage {
            get {
                return ResourceManager.GetString("NewPackage", resourceCulture);
            }
        }
        
        public static string NewPackageTT {
            get {
                return ResourceManager.GetString("NewPackageTT", resourceCulture);
            }
        }
        
        public static string NewProjectLicense {
            get {
                return ResourceManager.GetString("NewProjectLicense", resourceCulture);
            }
        }
        
        public static string NewProjectLicenseHeader {
            get {
                return ResourceManager.GetString("NewProjectLicenseHeader", resourceCulture);
            }
        }
        
        public static string NewProjectLicenseTT {
            get {
                return ResourceManager.GetString("NewProjectLicenseTT", resourceCulture);
            }
        }
        
        public static string NewTT {
            get {
                return ResourceManager.GetString("NewTT", resourceCulture);
            }
        }
        
        public static string NewVersionModelTT {
            get {
                return ResourceManager.GetString("NewVersionModelTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlign {
            get {
                return ResourceManager.GetString("NodeTextAlign", resourceCulture);
            }
        }
        
        public static string NodeTextAlignBottom {
            get {
                return ResourceManager.GetString("NodeTextAlignBottom", resourceCulture);
            }
        }
        
        public static string NodeTextAlignBottomTT {
            get {
                return ResourceManager.GetString("NodeTextAlignBottomTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignCenterBottom {
            get {
                return ResourceManager.GetString("NodeTextAlignCenterBottom", resourceCulture);
            }
        }
        
        public static string NodeTextAlignCenterBottomTT {
            get {
                return ResourceManager.GetString("NodeTextAlignCenterBottomTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignCenterCenter {
            get {
                return ResourceManager.GetString("NodeTextAlignCenterCenter", resourceCulture);
            }
        }
        
        public static string NodeTextAlignCenterCenterTT {
            get {
                return ResourceManager.GetString("NodeTextAlignCenterCenterTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignCenterTop {
            get {
                return ResourceManager.GetString("NodeTextAlignCenterTop", resourceCulture);
            }
        }
        
        public static string NodeTextAlignCenterTopTT {
            get {
                return ResourceManager.GetString("NodeTextAlignCenterTopTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignHorCenter {
            get {
                return ResourceManager.GetString("NodeTextAlignHorCenter", resourceCulture);
            }
        }
        
        public static string NodeTextAlignHorCenterTT {
            get {
                return ResourceManager.GetString("NodeTextAlignHorCenterTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignLeft {
            get {
                return ResourceManager.GetString("NodeTextAlignLeft", resourceCulture);
            }
        }
        
        public static string NodeTextAlignLeftBottom {
            get {
                return ResourceManager.GetString("NodeTextAlignLeftBottom", resourceCulture);
            }
        }
        
        public static string NodeTextAlignLeftBottomTT {
            get {
                return ResourceManager.GetString("NodeTextAlignLeftBottomTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignLeftCenter {
            get {
                return ResourceManager.GetString("NodeTextAlignLeftCenter", resourceCulture);
            }
        }
        
        public static string NodeTextAlignLeftCenterTT {
            get {
                return ResourceManager.GetString("NodeTextAlignLeftCenterTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignLeftTop {
            get {
                return ResourceManager.GetString("NodeTextAlignLeftTop", resourceCulture);
            }
        }
        
        public static string NodeTextAlignLeftTopTT {
            get {
                return ResourceManager.GetString("NodeTextAlignLeftTopTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignLeftTT {
            get {
                return ResourceManager.GetString("NodeTextAlignLeftTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignRight {
            get {
                return ResourceManager.GetString("NodeTextAlignRight", resourceCulture);
            }
        }
        
        public static string NodeTextAlignRightBottom {
            get {
                return ResourceManager.GetString("NodeTextAlignRightBottom", resourceCulture);
            }
        }
        
        public static string NodeTextAlignRightBottomTT {
            get {
                return ResourceManager.GetString("NodeTextAlignRightBottomTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignRightCenter {
            get {
                return ResourceManager.GetString("NodeTextAlignRightCenter", resourceCulture);
            }
        }
        
        public static string NodeTextAlignRightCenterTT {
            get {
                return ResourceManager.GetString("NodeTextAlignRightCenterTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignRightTop {
            get {
                return ResourceManager.GetString("NodeTextAlignRightTop", resourceCulture);
            }
        }
        
        public static string NodeTextAlignRightTopTT {
            get {
                return ResourceManager.GetString("NodeTextAlignRightTopTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignRightTT {
            get {
                return ResourceManager.GetString("NodeTextAlignRightTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignTop {
            get {
                return ResourceManager.GetString("NodeTextAlignTop", resourceCulture);
            }
        }
        
        public static string NodeTextAlignTopTT {
            get {
                return ResourceManager.GetString("NodeTextAlignTopTT", resourceCulture);
            }
        }
        
        public static string NodeTextAlignVerCenter {
            get {
                return ResourceManager.GetString("NodeTextAlignVerCenter", resourceCulture);
            }
        }
        
        public static string NodeTextAlignVerCenterTT {
            get {
                return ResourceManager.GetString("NodeTextAlignVerCenterTT", resourceCulture);
            }
        }
        
        public static string NotificationConditions {
            get {
                return ResourceManager.GetString("NotificationConditions", resourceCulture);
            }
        }
        
        public static string NotificationConditionsTT {
            get {
                return ResourceManager.GetString("NotificationConditionsTT", resourceCulture);
            }
        }
        
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        public static string OpenAdministration {
            get {
                return ResourceManager.GetString("OpenAdministration", resourceCulture);
            }
        }
        
        public static string OpenAdministrationTT {
            get {
                return ResourceManager.GetString("OpenAdministrationTT", resourceCulture);
            }
        }
        
        public static string OpenChangeSetDetails {
            get {
                return ResourceManager.GetString("OpenChangeSetDetails", resourceCulture);
            }
        }
        
        public static string OpenChangeSetDetails2 {
            get {
                return ResourceManager.GetString("OpenChangeSetDetails2", resourceCulture);
            }
        }
        
        public static string OpenChangeSetDetailsTT {
            get {
                return ResourceManager.GetString("OpenChangeSetDetailsTT", resourceCulture);
            }
        }
        
        public static string OpenChangeSetHistory {
            get {
                return ResourceManager.GetString("OpenChangeSetHistory", resourceCulture);
            }
        }
        
        public static string OpenChangeSetHistoryTT {
            get {
                return ResourceManager.GetString("OpenChangeSetHistoryTT", resourceCulture);
            }
        }
        
        public static string OpenConfiguration {
            get {
                return ResourceManager.GetString("OpenConfiguration", resourceCulture);
            }
        }
        
        public static string OpenConfigurationTT {
            get {
                return ResourceManager.GetString("OpenConfigurationTT", resourceCulture);
            }
        }
        
        public static string OpenModel {
            get {
                return ResourceManager.GetString("OpenModel", resourceCulture);
            }
        }
        
        public static string OpenModelTT {
            get {
                return ResourceManager.GetString("OpenModelTT", resourceCulture);
            }
        }
        
        public static string OpenProcessTable {
            get {
                return ResourceManager.GetString("OpenProcessTable", resourceCulture);
            }
        }
        
        public static string OpenProcessTableTT {
            get {
                return ResourceManager.GetString("OpenProcessTableTT", resourceCulture);
            }
        }
        
        public static string OpenReadOnly {
            get {
                return ResourceManager.GetString("OpenReadOnly", resourceCulture);
            }
        }
        
        public static string OpenReadOnlyTT {
            get {
                return ResourceManager.GetString("OpenReadOnlyTT", resourceCulture);
            }
        }
        
        public static string OpenTestSettings {
            get {
                return ResourceManager.GetString("OpenTestSettings", resourceCulture);
            }
        }
        
        public static string OpenTT {
            get {
                return ResourceManager.GetString("OpenTT", resourceCulture);
            }
        }
        
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        public static string OptionsTT {
            get {
                return ResourceManager.GetString("OptionsTT", resourceCulture);
            }
        }
        
        public static string ParenthesesRemove {
            get {
                return ResourceManager.GetString("ParenthesesRemove", resourceCulture);
            }
        }
        
        public static string ParenthesesRemoveTT {
            get {
                return ResourceManager.GetString("ParenthesesRemoveTT", resourceCulture);
            }
        }
        
        public static string ParenthesesSet {
            get {
                return ResourceManager.GetString("ParenthesesSet", resourceCulture);
            }
        }
        
        public static string ParenthesesSetTT {
            get {
                return ResourceManager.GetString("ParenthesesSetTT", resourceCulture);
            }
        }
        
        public static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }
        
        public static string PasteDiagramRepesentation {
            get {
                return ResourceManager.GetString("PasteDiagramRepesentation", resourceCulture);
            }
        }
        
        public static string PasteDiagramRepesentationTT {
            get {
                return ResourceManager.GetString("PasteDiagramRepesentationTT", resourceCulture);
            }
        }
        
        public static string PasteRef {
            get {
                return ResourceManager.GetString("PasteRef", resourceCulture);
            }
        }
        
        public static string PasteRefTT {
            get {
                return ResourceManager.GetString("PasteRefTT", resourceCulture);
            }
        }
        
        public static string PasteSingle {
            get {
                return ResourceManager.GetString("PasteSingle", resourceCulture);
            }
        }
        
        public static string PasteSingleTT {
            get {
                return ResourceManager.GetString("PasteSingleTT", resourceCulture);
            }
        }
        
        public static string PasteTT {
            get {
                return ResourceManager.GetString("PasteTT", resourceCulture);
            }
        }
        
        public static string Pin {
            get {
                return ResourceManager.GetString("Pin", resourceCulture);
            }
        }
        
        public static string PrcTblAdoptAsStandard {
            get {
                return ResourceManager.GetString("PrcTblAdoptAsStandard", resourceCulture);
            }
        }
        
        public static string PrcTblAdoptAsStandardTT {
            get {
                return ResourceManager.GetString("PrcTblAdoptAsStandardTT", resourceCulture);
            }
        }
        
        public static string PrcTblFilterContent {
            get {
                return ResourceManager.GetString("PrcTblFilterContent", resourceCulture);
            }
        }
        
        public static string PrcTblFilterContentTT {
            get {
                return ResourceManager.GetString("PrcTblFilterContentTT", resourceCulture);
            }
        }
        
        public static string PrcTblRestoreStandard {
            get {
                return ResourceManager.GetString("PrcTblRestoreStandard", resourceCulture);
            }
        }
        
        public static string PrcTblRestoreStandardTT {
            get {
                return ResourceManager.GetString("PrcTblRestoreStandardTT", resourceCulture);
            }
        }
        
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        public static string PrintFitAllToPage {
            get {
                return ResourceManager.GetString("PrintFitAllToPage", resourceCulture);
            }
        }
        
        public static string PrintPageLayout {
            get {
                return ResourceManager.GetString("PrintPageLayout", resourceCulture);
            }
        }
        
        public static string PrintPageLayoutTT {
            get {
                return ResourceManager.GetString("PrintPageLayoutTT", resourceCulture);
            }
        }
        
        public static string PrintPageOrientationLandscape {
            get {
                return ResourceManager.GetString("PrintPageOrientationLandscape", resourceCulture);
            }
        }
        
        public static string PrintPageOrientationLandscapeTT {
            get {
                return ResourceManager.GetString("PrintPageOrientationLandscapeTT", resourceCulture);
            }
        }
        
        public static string PrintPageOrientationPortrait {
            get {
                return ResourceManager.GetString("PrintPageOrientationPortrait", resourceCulture);
            }
        }
        
        public static string PrintPageOrientationPortraitTT {
            get {
                return ResourceManager.GetString("PrintPageOrientationPortraitTT", resourceCulture);
            }
        }
        
        public static string PrintPreview_FitPage {
            get {
                return ResourceManager.GetString("PrintPreview_FitPage", resourceCulture);
            }
        }
        
        public static string PrintPreview_FitPageTT {
            get {
                return ResourceManager.GetString("PrintPreview_FitPageTT", resourceCulture);
            }
        }
        
        public static string PrintPreview_NextPage {
            get {
                return ResourceManager.GetString("PrintPreview_NextPage", resourceCulture);
            }
        }
        
        public static string PrintPreview_PreviousPage {
            get {
                return ResourceManager.GetString("PrintPreview_PreviousPage", resourceCulture);
            }
        }
        
        public static string PrintPreview_SinglePageView {
            get {
                return ResourceManager.GetString("PrintPreview_SinglePageView", resourceCulture);
            }
        }
        
        public static string PrintPreview_SinglePageViewTT {
            get {
                return ResourceManager.GetString("PrintPreview_SinglePageViewTT", resourceCulture);
            }
        }
        
        public static string PrintSelectPageSize {
            get {
                return ResourceManager.GetString("PrintSelectPageSize", resourceCulture);
            }
        }
        
        public static string PrintSelectPageSizeTT {
            get {
                return ResourceManager.GetString("PrintSelectPageSizeTT", resourceCulture);
            }
        }
        
        public static string PrintTT {
            get {
                return ResourceManager.GetString("PrintTT", resourceCulture);
            }
        }
        
        public static string PrintView_AddHorizontalPageBreak {
            get {
                return ResourceManager.GetString("PrintView_AddHorizontalPageBreak", resourceCulture);
            }
        }
        
        public static string PrintView_AddHorizontalPageBreakTT {
            get {
                return ResourceManager.GetString("PrintView_AddHorizontalPageBreakTT", resourceCulture);
            }
        }
        
        public static string PrintView_AddVerticalPageBreak {
            get {
                return ResourceManager.GetString("PrintView_AddVerticalPageBreak", resourceCulture);
            }
        }
        
        public static string PrintView_AddVerticalPageBreakTT {
            get {
                return ResourceManager.GetString("PrintView_AddVerticalPageBreakTT", resourceCulture);
            }
        }
        
        public static string PrintView_RemoveAllPageBreaks {
            get {
                return ResourceManager.GetString("PrintView_RemoveAllPageBreaks", resourceCulture);
            }
        }
        
        public static string PrintView_RemoveAllPageBreaksTT {
            get {
                return ResourceManager.GetString("PrintView_RemoveAllPageBreaksTT", resourceCulture);
            }
        }
        
        public static string PrintView_RemovePageBreak {
            get {
                return ResourceManager.GetString("PrintView_RemovePageBreak", resourceCulture);
            }
        }
        
        public static string PrintView_RemovePageBreakTT {
            get {
                return ResourceManager.GetString("PrintView_RemovePageBreakTT", resourceCulture);
            }
        }
        
        public static string PrintView_Reset {
            get {
                return ResourceManager.GetString("PrintView_Reset", resourceCulture);
            }
        }
        
        public static string PrintView_ResetTT {
            get {
                return ResourceManager.GetString("PrintView_ResetTT", resourceCulture);
            }
        }
        
        public static string ProcessShowThis {
            get {
                return ResourceManager.GetString("ProcessShowThis", resourceCulture);
            }
        }
        
        public static string PropagateToDBViews {
            get {
                return ResourceManager.GetString("PropagateToDBViews", resourceCulture);
            }
        }
        
        public static string PropagateToDBViewsTT {
            get {
                return ResourceManager.GetString("PropagateToDBViewsTT", resourceCulture);
            }
        }
        
        public static string PropagateToERViews {
            get {
                return ResourceManager.GetString("PropagateToERViews", resourceCulture);
            }
        }
        
        public static string PropagateToERViewsTT {
            get {
                return ResourceManager.GetString("PropagateToERViewsTT", resourceCulture);
            }
        }
        
        public static string PropTblAdjust {
            get {
                return ResourceManager.GetString("PropTblAdjust", resourceCulture);
            }
        }
        
        public static string PropTblAdjustTT {
            get {
                return ResourceManager.GetString("PropTblAdjustTT", resourceCulture);
            }
        }
        
        public static string QuickCompare {
            get {
                return ResourceManager.GetString("QuickCompare", resourceCulture);
            }
        }
        
        public static string QuickCompareTT {
            get {
                return ResourceManager.GetString("QuickCompareTT", resourceCulture);
            }
        }
        
        public static string QuickPrint {
            get {
                return ResourceManager.GetString("QuickPrint", resourceCulture);
            }
        }
        
        public static string QuickPrintTT {
            get {
                return ResourceManager.GetString("QuickPrintTT", resourceCulture);
            }
        }
        
        public static string RecoveryBackupDownload {
            get {
                return ResourceManager.GetString("RecoveryBackupDownload", resourceCulture);
            }
        }
        
        public static string RecoveryBackupDownloadTT {
            get {
                return ResourceManager.GetString("RecoveryBackupDownloadTT", resourceCulture);
            }
        }
        
        public static string Redo {
            get {
                return ResourceManager.GetString("Redo", resourceCulture);
            }
        }
        
        public static string RefactoringTransform {
            get {
                return ResourceManager.GetString("RefactoringTransform", resourceCulture);
            }
        }
        
        public static string RefactoringTransformTT {
            get {
                return ResourceManager.GetString("RefactoringTransformTT", resourceCulture);
            }
        }
        
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        public static string RefreshTT {
            get {
                return ResourceManager.GetString("RefreshTT", resourceCulture);
            }
        }
        
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        public static string RemoveAdditionalConnectedElements {
            get {
                return ResourceManager.GetString("RemoveAdditionalConnectedElements", resourceCulture);
            }
        }
        
        public static string RemoveAdditionalConnectedElementsTT {
            get {
                return ResourceManager.GetString("RemoveAdditionalConnectedElementsTT", resourceCulture);
            }
        }
        
        public static string RemoveAll {
            get {
                return ResourceManager.GetString("RemoveAll", resourceCulture);
            }
        }
        
        public static string RemoveAllTT {
            get {
                return ResourceManager.GetString("RemoveAllTT", resourceCulture);
            }
        }
        
        public static string RemoveFromList {
            get {
                return ResourceManager.GetString("RemoveFromList", resourceCulture);
            }
        }
        
        public static string RemoveInitialElements {
            get {
                return ResourceManager.GetString("RemoveInitialElements", resourceCulture);
            }
        }
    }
}
