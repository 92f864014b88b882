namespace RenmeNia.Nls {
    public partial class NlsDlg {
        
        public static string LoginLastLocalModification {
            get {
                return ResourceManager.GetString("LoginLastLocalModification", resourceCulture);
            }
        }
        
        public static string LoginLocalModelDirectory {
            get {
                return ResourceManager.GetString("LoginLocalModelDirectory", resourceCulture);
            }
        }
        
        public static string LoginLocalModelFile {
            get {
                return ResourceManager.GetString("LoginLocalModelFile", resourceCulture);
            }
        }
        
        public static string LoginLocalModelFileHint {
            get {
                return ResourceManager.GetString("LoginLocalModelFileHint", resourceCulture);
            }
        }
        
        public static string LoginLocalTransferVersion0 {
            get {
                return ResourceManager.GetString("LoginLocalTransferVersion0", resourceCulture);
            }
        }
        
        public static string LoginLocalTransferVersionFinished0 {
            get {
                return ResourceManager.GetString("LoginLocalTransferVersionFinished0", resourceCulture);
            }
        }
        
        public static string LoginLocalTransferVersionSelectModels {
            get {
                return ResourceManager.GetString("LoginLocalTransferVersionSelectModels", resourceCulture);
            }
        }
        
        public static string LoginLoginTT {
            get {
                return ResourceManager.GetString("LoginLoginTT", resourceCulture);
            }
        }
        
        public static string LoginModelPatternHint {
            get {
                return ResourceManager.GetString("LoginModelPatternHint", resourceCulture);
            }
        }
        
        public static string LoginPasswordTT {
            get {
                return ResourceManager.GetString("LoginPasswordTT", resourceCulture);
            }
        }
        
        public static string LoginPatternHeaderTT {
            get {
                return ResourceManager.GetString("LoginPatternHeaderTT", resourceCulture);
            }
        }
        
        public static string LoginPatternTT {
            get {
                return ResourceManager.GetString("LoginPatternTT", resourceCulture);
            }
        }
        
        public static string LoginRepositoryPatternHint {
            get {
                return ResourceManager.GetString("LoginRepositoryPatternHint", resourceCulture);
            }
        }
        
        public static string LoginRoleTT {
            get {
                return ResourceManager.GetString("LoginRoleTT", resourceCulture);
            }
        }
        
        public static string LoginRuleMissingForCommand {
            get {
                return ResourceManager.GetString("LoginRuleMissingForCommand", resourceCulture);
            }
        }
        
        public static string Logins {
            get {
                return ResourceManager.GetString("Logins", resourceCulture);
            }
        }
        
        public static string LoginSortByModel {
            get {
                return ResourceManager.GetString("LoginSortByModel", resourceCulture);
            }
        }
        
        public static string LoginSortByModelTT {
            get {
                return ResourceManager.GetString("LoginSortByModelTT", resourceCulture);
            }
        }
        
        public static string LoginSortByRepository {
            get {
                return ResourceManager.GetString("LoginSortByRepository", resourceCulture);
            }
        }
        
        public static string LoginSortByRepositoryTT {
            get {
                return ResourceManager.GetString("LoginSortByRepositoryTT", resourceCulture);
            }
        }
        
        public static string LoginSortTT {
            get {
                return ResourceManager.GetString("LoginSortTT", resourceCulture);
            }
        }
        
        public static string LoginsPermitGuestsTT {
            get {
                return ResourceManager.GetString("LoginsPermitGuestsTT", resourceCulture);
            }
        }
        
        public static string LoginsPermitTT {
            get {
                return ResourceManager.GetString("LoginsPermitTT", resourceCulture);
            }
        }
        
        public static string LoginsPermitTTVersion {
            get {
                return ResourceManager.GetString("LoginsPermitTTVersion", resourceCulture);
            }
        }
        
        public static string LoginTextMissing {
            get {
                return ResourceManager.GetString("LoginTextMissing", resourceCulture);
            }
        }
        
        public static string LoginUserTT {
            get {
                return ResourceManager.GetString("LoginUserTT", resourceCulture);
            }
        }
        
        public static string LowerValue {
            get {
                return ResourceManager.GetString("LowerValue", resourceCulture);
            }
        }
        
        public static string MailServer {
            get {
                return ResourceManager.GetString("MailServer", resourceCulture);
            }
        }
        
        public static string MainMemoryQuotaToolTip {
            get {
                return ResourceManager.GetString("MainMemoryQuotaToolTip", resourceCulture);
            }
        }
        
        public static string ManageConfigurationPredecessorsHeader {
            get {
                return ResourceManager.GetString("ManageConfigurationPredecessorsHeader", resourceCulture);
            }
        }
        
        public static string ManageConfigurationPredecessorsLine1 {
            get {
                return ResourceManager.GetString("ManageConfigurationPredecessorsLine1", resourceCulture);
            }
        }
        
        public static string ManageConfigurationPredecessorsTitle {
            get {
                return ResourceManager.GetString("ManageConfigurationPredecessorsTitle", resourceCulture);
            }
        }
        
        public static string ManageConfigurationPredecessorsTT {
            get {
                return ResourceManager.GetString("ManageConfigurationPredecessorsTT", resourceCulture);
            }
        }
        
        public static string ManageConfigurationVersionDialogHeader {
            get {
                return ResourceManager.GetString("ManageConfigurationVersionDialogHeader", resourceCulture);
            }
        }
        
        public static string ManageConfigurationVersionDialogInit {
            get {
                return ResourceManager.GetString("ManageConfigurationVersionDialogInit", resourceCulture);
            }
        }
        
        public static string ManageConfigurationVersionDialogLabel {
            get {
                return ResourceManager.GetString("ManageConfigurationVersionDialogLabel", resourceCulture);
            }
        }
        
        public static string ManageConfigurationVersionDialogRenameHeader {
            get {
                return ResourceManager.GetString("ManageConfigurationVersionDialogRenameHeader", resourceCulture);
            }
        }
        
        public static string ManageConfigurationVersionDialogTitle {
            get {
                return ResourceManager.GetString("ManageConfigurationVersionDialogTitle", resourceCulture);
            }
        }
        
        public static string MandatoryConfigurationText {
            get {
                return ResourceManager.GetString("MandatoryConfigurationText", resourceCulture);
            }
        }
        
        public static string MandatoryConfiguraton {
            get {
                return ResourceManager.GetString("MandatoryConfiguraton", resourceCulture);
            }
        }
        
        public static string Manufacturer {
            get {
                return ResourceManager.GetString("Manufacturer", resourceCulture);
            }
        }
        
        public static string ManyElementsContinueDlgTitle {
            get {
                return ResourceManager.GetString("ManyElementsContinueDlgTitle", resourceCulture);
            }
        }
        
        public static string ManyElementsSelected1000TT {
            get {
                return ResourceManager.GetString("ManyElementsSelected1000TT", resourceCulture);
            }
        }
        
        public static string ManyElementsSelectedCancelTT {
            get {
                return ResourceManager.GetString("ManyElementsSelectedCancelTT", resourceCulture);
            }
        }
        
        public static string ManyElementsSelectedMaxWarning {
            get {
                return ResourceManager.GetString("ManyElementsSelectedMaxWarning", resourceCulture);
            }
        }
        
        public static string ManyElementsSelectedOkTT {
            get {
                return ResourceManager.GetString("ManyElementsSelectedOkTT", resourceCulture);
            }
        }
        
        public static string ManyElementsSelectedQuestion {
            get {
                return ResourceManager.GetString("ManyElementsSelectedQuestion", resourceCulture);
            }
        }
        
        public static string MappedTableSplitDescription {
            get {
                return ResourceManager.GetString("MappedTableSplitDescription", resourceCulture);
            }
        }
        
        public static string MappingSummaryDialogHeader {
            get {
                return ResourceManager.GetString("MappingSummaryDialogHeader", resourceCulture);
            }
        }
        
        public static string MappingSummaryDialogHeaderSimulation {
            get {
                return ResourceManager.GetString("MappingSummaryDialogHeaderSimulation", resourceCulture);
            }
        }
        
        public static string MaximumDiskSpace {
            get {
                return ResourceManager.GetString("MaximumDiskSpace", resourceCulture);
            }
        }
        
        public static string MaximumMainMemory {
            get {
                return ResourceManager.GetString("MaximumMainMemory", resourceCulture);
            }
        }
        
        public static string MaxValueLength {
            get {
                return ResourceManager.GetString("MaxValueLength", resourceCulture);
            }
        }
        
        public static string MdlAdminLoginNotAllowed {
            get {
                return ResourceManager.GetString("MdlAdminLoginNotAllowed", resourceCulture);
            }
        }
        
        public static string MdlWizardCreateAnyway {
            get {
                return ResourceManager.GetString("MdlWizardCreateAnyway", resourceCulture);
            }
        }
        
        public static string MdlWizardCreationKindCopyModel {
            get {
                return ResourceManager.GetString("MdlWizardCreationKindCopyModel", resourceCulture);
            }
        }
        
        public static string MdlWizardCreationKindTemplate {
            get {
                return ResourceManager.GetString("MdlWizardCreationKindTemplate", resourceCulture);
            }
        }
        
        public static string MdlWizardCreationKindVersionFile {
            get {
                return ResourceManager.GetString("MdlWizardCreationKindVersionFile", resourceCulture);
            }
        }
        
        public static string MdlWizardFinishCaption {
            get {
                return ResourceManager.GetString("MdlWizardFinishCaption", resourceCulture);
            }
        }
        
        public static string MdlWizardFinishFooter {
            get {
                return ResourceManager.GetString("MdlWizardFinishFooter", resourceCulture);
            }
        }
        
        public static string MdlWizardFinishHeader {
            get {
                return ResourceManager.GetString("MdlWizardFinishHeader", resourceCulture);
            }
        }
        
        public static string MdlWizardFinishMdlSummary {
            get {
                return ResourceManager.GetString("MdlWizardFinishMdlSummary", resourceCulture);
            }
        }
        
        public static string MdlWizardFinishModeSummary {
            get {
                return ResourceManager.GetString("MdlWizardFinishModeSummary", resourceCulture);
            }
        }
        
        public static string MdlWizardFinishPwdSummary {
            get {
                return ResourceManager.GetString("MdlWizardFinishPwdSummary", resourceCulture);
            }
        }
        
        public static string MdlWizardFinishRepSummary {
            get {
                return ResourceManager.GetString("MdlWizardFinishRepSummary", resourceCulture);
            }
        }
        
        public static string MdlWizardFinishSrcSummary {
            get {
                return ResourceManager.GetString("MdlWizardFinishSrcSummary", resourceCulture);
            }
        }
        
        public static string MdlWizardFinishTitle {
            get {
                return ResourceManager.GetString("MdlWizardFinishTitle", resourceCulture);
            }
        }
        
        public static string MdlWizardHdrAuth {
            get {
                return ResourceManager.GetString("MdlWizardHdrAuth", resourceCulture);
            }
        }
        
        public static string MdlWizardHints {
            get {
                return ResourceManager.GetString("MdlWizardHints", resourceCulture);
            }
        }
        
        public static string MdlWizardHints1 {
            get {
                return ResourceManager.GetString("MdlWizardHints1", resourceCulture);
            }
        }
        
        public static string MdlWizardInitialVersionHints {
            get {
                return ResourceManager.GetString("MdlWizardInitialVersionHints", resourceCulture);
            }
        }
        
        public static string MdlWizardMdlNameDuplicateDesc {
            get {
                return ResourceManager.GetString("MdlWizardMdlNameDuplicateDesc", resourceCulture);
            }
        }
        
        public static string MdlWizardMdlNameDuplicateHdr {
            get {
                return ResourceManager.GetString("MdlWizardMdlNameDuplicateHdr", resourceCulture);
            }
        }
        
        public static string MdlWizardModelCreationFailed {
            get {
                return ResourceManager.GetString("MdlWizardModelCreationFailed", resourceCulture);
            }
        }
        
        public static string MdlWizardModelCreationProblem {
            get {
                return ResourceManager.GetString("MdlWizardModelCreationProblem", resourceCulture);
            }
        }
        
        public static string MdlWizardNewModelProgress {
            get {
                return ResourceManager.GetString("MdlWizardNewModelProgress", resourceCulture);
            }
        }
        
        public static string MdlWizardNewModelProgressHdr {
            get {
                return ResourceManager.GetString("MdlWizardNewModelProgressHdr", resourceCulture);
            }
        }
        
        public static string MdlWizardPasswordVerification {
            get {
                return ResourceManager.GetString("MdlWizardPasswordVerification", resourceCulture);
            }
        }
        
        public static string MdlWizardProgressTitle {
            get {
                return ResourceManager.GetString("MdlWizardProgressTitle", resourceCulture);
            }
        }
        
        public static string MdlWizardRepListInitFailed {
            get {
                return ResourceManager.GetString("MdlWizardRepListInitFailed", resourceCulture);
            }
        }
        
        public static string MdlWizardRepListInitFailedHdr {
            get {
                return ResourceManager.GetString("MdlWizardRepListInitFailedHdr", resourceCulture);
            }
        }
        
        public static string MdlWizardSelAgentCaption {
            get {
                return ResourceManager.GetString("MdlWizardSelAgentCaption", resourceCulture);
            }
        }
        
        public static string MdlWizardSelAgentHeader {
            get {
                return ResourceManager.GetString("MdlWizardSelAgentHeader", resourceCulture);
            }
        }
        
        public static string MdlWizardSetMdlAdmPwdFailed {
            get {
                return ResourceManager.GetString("MdlWizardSetMdlAdmPwdFailed", resourceCulture);
            }
        }
        
        public static string MdlWizardStep1Caption {
            get {
                return ResourceManager.GetString("MdlWizardStep1Caption", resourceCulture);
            }
        }
        
        public static string MdlWizardStep1Title {
            get {
                return ResourceManager.GetString("MdlWizardStep1Title", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2ACaption {
            get {
                return ResourceManager.GetString("MdlWizardStep2ACaption", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2AHeader {
            get {
                return ResourceManager.GetString("MdlWizardStep2AHeader", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2AVersionHeader {
            get {
                return ResourceManager.GetString("MdlWizardStep2AVersionHeader", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2BCaption {
            get {
                return ResourceManager.GetString("MdlWizardStep2BCaption", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2BHeader {
            get {
                return ResourceManager.GetString("MdlWizardStep2BHeader", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2BRepEntry {
            get {
                return ResourceManager.GetString("MdlWizardStep2BRepEntry", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2BSrcMdlPwdText {
            get {
                return ResourceManager.GetString("MdlWizardStep2BSrcMdlPwdText", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2BSrcRepPwdText {
            get {
                return ResourceManager.GetString("MdlWizardStep2BSrcRepPwdText", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2CCaption {
            get {
                return ResourceManager.GetString("MdlWizardStep2CCaption", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2CCfgFile {
            get {
                return ResourceManager.GetString("MdlWizardStep2CCfgFile", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2CCfgHeader {
            get {
                return ResourceManager.GetString("MdlWizardStep2CCfgHeader", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2CFile {
            get {
                return ResourceManager.GetString("MdlWizardStep2CFile", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2CHeader {
            get {
                return ResourceManager.GetString("MdlWizardStep2CHeader", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2CMdlHeader {
            get {
                return ResourceManager.GetString("MdlWizardStep2CMdlHeader", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2Header {
            get {
                return ResourceManager.GetString("MdlWizardStep2Header", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2OptADescription {
            get {
                return ResourceManager.GetString("MdlWizardStep2OptADescription", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2OptAHeader {
            get {
                return ResourceManager.GetString("MdlWizardStep2OptAHeader", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2OptAVersionDescription {
            get {
                return ResourceManager.GetString("MdlWizardStep2OptAVersionDescription", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2OptBDescription {
            get {
                return ResourceManager.GetString("MdlWizardStep2OptBDescription", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2OptBHeader {
            get {
                return ResourceManager.GetString("MdlWizardStep2OptBHeader", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2OptBVersionDescription {
            get {
                return ResourceManager.GetString("MdlWizardStep2OptBVersionDescription", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2OptCDescription {
            get {
                return ResourceManager.GetString("MdlWizardStep2OptCDescription", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2OptCHeader {
            get {
                return ResourceManager.GetString("MdlWizardStep2OptCHeader", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2Title {
            get {
                return ResourceManager.GetString("MdlWizardStep2Title", resourceCulture);
            }
        }
        
        public static string MdlWizardStep2VersionHeader {
            get {
                return ResourceManager.GetString("MdlWizardStep2VersionHeader", resourceCulture);
            }
        }
        
        public static string MdlWizardStep3Caption {
            get {
                return ResourceManager.GetString("MdlWizardStep3Caption", resourceCulture);
            }
        }
        
        public static string MdlWizardStep3Header {
            get {
                return ResourceManager.GetString("MdlWizardStep3Header", resourceCulture);
            }
        }
        
        public static string MdlWizardStep3MdlPwdText {
            get {
                return ResourceManager.GetString("MdlWizardStep3MdlPwdText", resourceCulture);
            }
        }
        
        public static string MdlWizardStep3ModelSettings {
            get {
                return ResourceManager.GetString("MdlWizardStep3ModelSettings", resourceCulture);
            }
        }
        
        public static string MdlWizardStep3RepPwdText {
            get {
                return ResourceManager.GetString("MdlWizardStep3RepPwdText", resourceCulture);
            }
        }
        
        public static string MdlWizardStep3Title {
            get {
                return ResourceManager.GetString("MdlWizardStep3Title", resourceCulture);
            }
        }
        
        public static string MdlWizardStep4Title {
            get {
                return ResourceManager.GetString("MdlWizardStep4Title", resourceCulture);
            }
        }
        
        public static string MdlWizardSuccessCaption {
            get {
                return ResourceManager.GetString("MdlWizardSuccessCaption", resourceCulture);
            }
        }
        
        public static string MdlWizardSuccessHeader {
            get {
                return ResourceManager.GetString("MdlWizardSuccessHeader", resourceCulture);
            }
        }
        
        public static string MdlWizardSuccessOptACaption {
            get {
                return ResourceManager.GetString("MdlWizardSuccessOptACaption", resourceCulture);
            }
        }
        
        public static string MdlWizardSuccessOptADesc {
            get {
                return ResourceManager.GetString("MdlWizardSuccessOptADesc", resourceCulture);
            }
        }
        
        public static string MdlWizardSuccessOptADescSSO {
            get {
                return ResourceManager.GetString("MdlWizardSuccessOptADescSSO", resourceCulture);
            }
        }
        
        public static string MdlWizardSuccessOptBCaption {
            get {
                return ResourceManager.GetString("MdlWizardSuccessOptBCaption", resourceCulture);
            }
        }
        
        public static string MdlWizardSuccessOptBCaptionSSO {
            get {
                return ResourceManager.GetString("MdlWizardSuccessOptBCaptionSSO", resourceCulture);
            }
        }
        
        public static string MdlWizardSuccessOptBDesc {
            get {
                return ResourceManager.GetString("MdlWizardSuccessOptBDesc", resourceCulture);
            }
        }
        
        public static string MdlWizardSuccessOptBDescSSO {
            get {
                return ResourceManager.GetString("MdlWizardSuccessOptBDescSSO", resourceCulture);
            }
        }
        
        public static string MdlWizardSuccessOptCCaption {
            get {
                return ResourceManager.GetString("MdlWizardSuccessOptCCaption", resourceCulture);
            }
        }
        
        public static string MdlWizardSuccessOptDCaption {
            get {
                return ResourceManager.GetString("MdlWizardSuccessOptDCaption", resourceCulture);
            }
        }
        
        public static string MdlWizardSuccessOptDDesc {
            get {
                return ResourceManager.GetString("MdlWizardSuccessOptDDesc", resourceCulture);
            }
        }
        
        public static string MdlWizardTitle {
            get {
                return ResourceManager.GetString("MdlWizardTitle", resourceCulture);
            }
        }
        
        public static string MemoryAvailable {
            get {
                return ResourceManager.GetString("MemoryAvailable", resourceCulture);
            }
        }
        
        public static string MemoryTotal {
            get {
                return ResourceManager.GetString("MemoryTotal", resourceCulture);
            }
        }
        
        public static string MenuItemCopy {
            get {
                return ResourceManager.GetString("MenuItemCopy", resourceCulture);
            }
        }
        
        public static string MenuItemCut {
            get {
                return ResourceManager.GetString("MenuItemCut", resourceCulture);
            }
        }
        
        public static string MenuItemPaste {
            get {
                return ResourceManager.GetString("MenuItemPaste", resourceCulture);
            }
        }
        
        public static string MergedTableSplitDescription {
            get {
                return ResourceManager.GetString("MergedTableSplitDescription", resourceCulture);
            }
        }
        
        public static string MergedTableSplitHeader {
            get {
                return ResourceManager.GetString("MergedTableSplitHeader", resourceCulture);
            }
        }
        
        public static string MergedTableSplitTitle {
            get {
                return ResourceManager.GetString("MergedTableSplitTitle", resourceCulture);
            }
        }
        
        public static string MergeToUniqueKeyCount {
            get {
                return ResourceManager.GetString("MergeToUniqueKeyCount", resourceCulture);
            }
        }
        
        public static string MergeToUniqueKeyText {
            get {
                return ResourceManager.GetString("MergeToUniqueKeyText", resourceCulture);
            }
        }
        
        public static string MergeToUniqueKeyTitle {
            get {
                return ResourceManager.GetString("MergeToUniqueKeyTitle", resourceCulture);
            }
        }
        
        public static string MergeUuidCheckAllTT {
            get {
                return ResourceManager.GetString("MergeUuidCheckAllTT", resourceCulture);
            }
        }
        
        public static string MergeUuidCheckTT {
            get {
                return ResourceManager.GetString("MergeUuidCheckTT", resourceCulture);
            }
        }
        
        public static string MergeUuidLeftModelHeaderTT {
            get {
                return ResourceManager.GetString("MergeUuidLeftModelHeaderTT", resourceCulture);
            }
        }
        
        public static string MergeUuidLeftModelTT {
            get {
                return ResourceManager.GetString("MergeUuidLeftModelTT", resourceCulture);
            }
        }
        
        public static string MergeUuidMappedHeaderTT {
            get {
                return ResourceManager.GetString("MergeUuidMappedHeaderTT", resourceCulture);
            }
        }
        
        public static string MergeUuidMappedTT {
            get {
                return ResourceManager.GetString("MergeUuidMappedTT", resourceCulture);
            }
        }
        
        public static string MergeUuidRightModelHeaderTT {
            get {
                return ResourceManager.GetString("MergeUuidRightModelHeaderTT", resourceCulture);
            }
        }
        
        public static string MergeUuidRightModelTT {
            get {
                return ResourceManager.GetString("MergeUuidRightModelTT", resourceCulture);
            }
        }
        
        public static string MigrateFilesArchiMate {
            get {
                return ResourceManager.GetString("MigrateFilesArchiMate", resourceCulture);
            }
        }
        
        public static string MigrateFilesArchiMateTT {
            get {
                return ResourceManager.GetString("MigrateFilesArchiMateTT", resourceCulture);
            }
        }
        
        public static string MigrateFilesBPanda {
            get {
                return ResourceManager.GetString("MigrateFilesBPanda", resourceCulture);
            }
        }
        
        public static string MigrateFilesBPandaTT {
            get {
                return ResourceManager.GetString("MigrateFilesBPandaTT", resourceCulture);
            }
        }
        
        public static string MigrateFilesBpmn {
            get {
                return ResourceManager.GetString("MigrateFilesBpmn", resourceCulture);
            }
        }
        
        public static string MigrateFilesBpmnTT {
            get {
                return ResourceManager.GetString("MigrateFilesBpmnTT", resourceCulture);
            }
        }
        
        public static string MigrateFilesData {
            get {
                return ResourceManager.GetString("MigrateFilesData", resourceCulture);
            }
        }
        
        public static string MigrateFilesDataTT {
            get {
                return ResourceManager.GetString("MigrateFilesDataTT", resourceCulture);
            }
        }
        
        public static string MigrateFilesDiff {
            get {
                return ResourceManager.GetString("MigrateFilesDiff", resourceCulture);
            }
        }
        
        public static string MigrateFilesDiffTT {
            get {
                return ResourceManager.GetString("MigrateFilesDiffTT", resourceCulture);
            }
        }
        
        public static string MigrateFilesDmn {
            get {
                return ResourceManager.GetString("MigrateFilesDmn", resourceCulture);
            }
        }
        
        public static string MigrateFilesDmnTT {
            get {
                return ResourceManager.GetString("MigrateFilesDmnTT", resourceCulture);
            }
        }
        
        public static string MigrateFilesGeneral {
            get {
                return ResourceManager.GetString("MigrateFilesGeneral", resourceCulture);
            }
        }
        
        public static string MigrateFilesGeneralTT {
            get {
                return ResourceManager.GetString("MigrateFilesGeneralTT", resourceCulture);
            }
        }
        
        public static string MigrateFilesImpactAnalysis {
            get {
                return ResourceManager.GetString("MigrateFilesImpactAnalysis", resourceCulture);
            }
        }
        
        public static string MigrateFilesImpactAnalysisTT {
            get {
                return ResourceManager.GetString("MigrateFilesImpactAnalysisTT", resourceCulture);
            }
        }
        
        public static string MigrateFilesLogin {
            get {
                return ResourceManager.GetString("MigrateFilesLogin", resourceCulture);
            }
        }
        
        public static string MigrateFilesLoginTT {
            get {
                return ResourceManager.GetString("MigrateFilesLoginTT", resourceCulture);
            }
        }
        
        public static string MigrateFilesOpenApi {
            get {
                return ResourceManager.GetString("MigrateFilesOpenApi", resourceCulture);
            }
        }
        
        public static string MigrateFilesOpenApiTT {
            get {
                return ResourceManager.GetString("MigrateFilesOpenApiTT", resourceCulture);
            }
        }
        
        public static string MigrateFilesSearches {
            get {
                return ResourceManager.GetString("MigrateFilesSearches", resourceCulture);
            }
        }
        
        public static string MigrateFilesSearchesTT {
            get {
                return ResourceManager.GetString("MigrateFilesSearchesTT", resourceCulture);
            }
        }
        
        public static string MigrateOtherFiles {
            get {
                return ResourceManager.GetString("MigrateOtherFiles", resourceCulture);
            }
        }
        
        public static string MigrateOtherSettingsTT {
            get {
                return ResourceManager.GetString("MigrateOtherSettingsTT", resourceCulture);
            }
        }
        
        public static string MigrateSettingsAskText {
            get {
                return ResourceManager.GetString("MigrateSettingsAskText", resourceCulture);
            }
        }
        
        public static string MigrateSettingsAskTextOnProgramStart {
            get {
                return ResourceManager.GetString("MigrateSettingsAskTextOnProgramStart", resourceCulture);
            }
        }
        
        public static string MigrateUserSettingsHeader {
            get {
                return ResourceManager.GetString("MigrateUserSettingsHeader", resourceCulture);
            }
        }
        
        public static string MigrateUserSettingsNoOldVersion {
            get {
                return ResourceManager.GetString("MigrateUserSettingsNoOldVersion", resourceCulture);
            }
        }
        
        public static string MigrationCreateFile {
            get {
                return ResourceManager.GetString("MigrationCreateFile", resourceCulture);
            }
        }
        
        public static string MigrationFile {
            get {
                return ResourceManager.GetString("MigrationFile", resourceCulture);
            }
        }
        
        public static string MigrationFileCreateTT {
            get {
                return ResourceManager.GetString("MigrationFileCreateTT", resourceCulture);
            }
        }
        
        public static string MigrationFileCurrentWarning {
            get {
                return ResourceManager.GetString("MigrationFileCurrentWarning", resourceCulture);
            }
        }
        
        public static string MigrationFileDeleteTT {
            get {
                return ResourceManager.GetString("MigrationFileDeleteTT", resourceCulture);
            }
        }
        
        public static string MigrationFileHintCurrent {
            get {
                return ResourceManager.GetString("MigrationFileHintCurrent", resourceCulture);
            }
        }
        
        public static string MigrationFileHintMigrateable {
            get {
                return ResourceManager.GetString("MigrationFileHintMigrateable", resourceCulture);
            }
        }
        
        public static string MigrationFileHintMissingMandatory {
            get {
                return ResourceManager.GetString("MigrationFileHintMissingMandatory", resourceCulture);
            }
        }
        
        public static string MigrationFileHintModified {
            get {
                return ResourceManager.GetString("MigrationFileHintModified", resourceCulture);
            }
        }
        
        public static string MigrationFileHintObsolete {
            get {
                return ResourceManager.GetString("MigrationFileHintObsolete", resourceCulture);
            }
        }
        
        public static string MigrationFileModifiedWarning {
            get {
                return ResourceManager.GetString("MigrationFileModifiedWarning", resourceCulture);
            }
        }
        
        public static string MigrationFileModifyTT {
            get {
                return ResourceManager.GetString("MigrationFileModifyTT", resourceCulture);
            }
        }
        
        public static string MigrationFiles {
            get {
                return ResourceManager.GetString("MigrationFiles", resourceCulture);
            }
        }
        
        public static string MigrationLngEnglish {
            get {
                return ResourceManager.GetString("MigrationLngEnglish", resourceCulture);
            }
        }
        
        public static string MigrationLngGerman {
            get {
                return ResourceManager.GetString("MigrationLngGerman", resourceCulture);
            }
        }
        
        public static string MigrationLngNoLanguage {
            get {
                return ResourceManager.GetString("MigrationLngNoLanguage", resourceCulture);
            }
        }
        
        public static string MigrationModifyPropertiesTitle {
            get {
                return ResourceManager.GetString("MigrationModifyPropertiesTitle", resourceCulture);
            }
        }
        
        public static string MigrationNewFileTitle {
            get {
                return ResourceManager.GetString("MigrationNewFileTitle", resourceCulture);
            }
        }
        
        public static string MinimumAvailableMemoryForServerStart {
            get {
                return ResourceManager.GetString("MinimumAvailableMemoryForServerStart", resourceCulture);
            }
        }
        
        public static string Minutes {
            get {
                return ResourceManager.GetString("Minutes", resourceCulture);
            }
        }
        
        public static string MinValueLength {
            get {
                return ResourceManager.GetString("MinValueLength", resourceCulture);
            }
        }
        
        public static string MissingModelAdminRuleForModelName {
            get {
                return ResourceManager.GetString("MissingModelAdminRuleForModelName", resourceCulture);
            }
        }
        
        public static string MissingModelAdminRuleForVersionImport {
            get {
                return ResourceManager.GetString("MissingModelAdminRuleForVersionImport", resourceCulture);
            }
        }
        
        public static string MissingVersionRuleForModelName {
            get {
                return ResourceManager.GetString("MissingVersionRuleForModelName", resourceCulture);
            }
        }
        
        public static string ModelAdminRightMissingForCommand {
            get {
                return ResourceManager.GetString("ModelAdminRightMissingForCommand", resourceCulture);
            }
        }
        
        public static string ModelConfiguration {
            get {
                return ResourceManager.GetString("ModelConfiguration", resourceCulture);
            }
        }
        
        public static string ModelDisplayNameHintText {
            get {
                return ResourceManager.GetString("ModelDisplayNameHintText", resourceCulture);
            }
        }
        
        public static string ModelDisplayNameHintTextTT {
            get {
                return ResourceManager.GetString("ModelDisplayNameHintTextTT", resourceCulture);
            }
        }
    }
}
