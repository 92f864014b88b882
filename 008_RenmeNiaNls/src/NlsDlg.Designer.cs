namespace RenmeNia.Nls {
    using System;
    
    
    public partial class NlsDlg {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RenmeNia.Nls.NlsDlg", typeof(NlsDlg).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ContentPropertyBehaviorHeader {
            get {
                return ResourceManager.GetString("ContentPropertyBehaviorHeader", resourceCulture);
            }
        }
        
        public static string ContentStereotypeBehaviorHeader {
            get {
                return ResourceManager.GetString("ContentStereotypeBehaviorHeader", resourceCulture);
            }
        }
        
        public static string CopyHeader {
            get {
                return ResourceManager.GetString("CopyHeader", resourceCulture);
            }
        }
        
        public static string CopyService {
            get {
                return ResourceManager.GetString("CopyService", resourceCulture);
            }
        }
        
        public static string CopyToSystem {
            get {
                return ResourceManager.GetString("CopyToSystem", resourceCulture);
            }
        }
        
        public static string CopyToUser {
            get {
                return ResourceManager.GetString("CopyToUser", resourceCulture);
            }
        }
        
        public static string CpuName {
            get {
                return ResourceManager.GetString("CpuName", resourceCulture);
            }
        }
        
        public static string Created {
            get {
                return ResourceManager.GetString("Created", resourceCulture);
            }
        }
        
        public static string CreatedAt {
            get {
                return ResourceManager.GetString("CreatedAt", resourceCulture);
            }
        }
        
        public static string CreatedBy {
            get {
                return ResourceManager.GetString("CreatedBy", resourceCulture);
            }
        }
        
        public static string CreateFor {
            get {
                return ResourceManager.GetString("CreateFor", resourceCulture);
            }
        }
        
        public static string CreateInternalProjectInohostTT {
            get {
                return ResourceManager.GetString("CreateInternalProjectInohostTT", resourceCulture);
            }
        }
        
        public static string CreateInternalProjectNameTT {
            get {
                return ResourceManager.GetString("CreateInternalProjectNameTT", resourceCulture);
            }
        }
        
        public static string CreateWizardFinishFooter {
            get {
                return ResourceManager.GetString("CreateWizardFinishFooter", resourceCulture);
            }
        }
        
        public static string CreateWizardFinishTitle {
            get {
                return ResourceManager.GetString("CreateWizardFinishTitle", resourceCulture);
            }
        }
        
        public static string CreateWizardName {
            get {
                return ResourceManager.GetString("CreateWizardName", resourceCulture);
            }
        }
        
        public static string CreateWizardOwner {
            get {
                return ResourceManager.GetString("CreateWizardOwner", resourceCulture);
            }
        }
        
        public static string CreateWizardOwnerDesc {
            get {
                return ResourceManager.GetString("CreateWizardOwnerDesc", resourceCulture);
            }
        }
        
        public static string CreateWizardOwnerDesc01 {
            get {
                return ResourceManager.GetString("CreateWizardOwnerDesc01", resourceCulture);
            }
        }
        
        public static string CreateWizardReadyToCreate {
            get {
                return ResourceManager.GetString("CreateWizardReadyToCreate", resourceCulture);
            }
        }
        
        public static string CreateWizardSelectTemplate {
            get {
                return ResourceManager.GetString("CreateWizardSelectTemplate", resourceCulture);
            }
        }
        
        public static string CreateWizardStep1Title {
            get {
                return ResourceManager.GetString("CreateWizardStep1Title", resourceCulture);
            }
        }
        
        public static string CreateWizardTitle {
            get {
                return ResourceManager.GetString("CreateWizardTitle", resourceCulture);
            }
        }
        
        public static string CreateWizardType {
            get {
                return ResourceManager.GetString("CreateWizardType", resourceCulture);
            }
        }
        
        public static string CSActive {
            get {
                return ResourceManager.GetString("CSActive", resourceCulture);
            }
        }
        
        public static string CSActiveOtherUser {
            get {
                return ResourceManager.GetString("CSActiveOtherUser", resourceCulture);
            }
        }
        
        public static string CSActiveOwnUser {
            get {
                return ResourceManager.GetString("CSActiveOwnUser", resourceCulture);
            }
        }
        
        public static string CSEditedHeader {
            get {
                return ResourceManager.GetString("CSEditedHeader", resourceCulture);
            }
        }
        
        public static string CSIsEdited {
            get {
                return ResourceManager.GetString("CSIsEdited", resourceCulture);
            }
        }
        
        public static string CSIsNew {
            get {
                return ResourceManager.GetString("CSIsNew", resourceCulture);
            }
        }
        
        public static string CSNotActive {
            get {
                return ResourceManager.GetString("CSNotActive", resourceCulture);
            }
        }
        
        public static string CSNotActiveJoin {
            get {
                return ResourceManager.GetString("CSNotActiveJoin", resourceCulture);
            }
        }
        
        public static string CSSealed {
            get {
                return ResourceManager.GetString("CSSealed", resourceCulture);
            }
        }
        
        public static string CSSealedDiff {
            get {
                return ResourceManager.GetString("CSSealedDiff", resourceCulture);
            }
        }
        
        public static string CSSelectChangeSetsHeader {
            get {
                return ResourceManager.GetString("CSSelectChangeSetsHeader", resourceCulture);
            }
        }
        
        public static string CSSelectChangeSetsLeftModelHeader {
            get {
                return ResourceManager.GetString("CSSelectChangeSetsLeftModelHeader", resourceCulture);
            }
        }
        
        public static string CSSelectChangeSetsRightModelHeader {
            get {
                return ResourceManager.GetString("CSSelectChangeSetsRightModelHeader", resourceCulture);
            }
        }
        
        public static string CSSelectSearchesHeader {
            get {
                return ResourceManager.GetString("CSSelectSearchesHeader", resourceCulture);
            }
        }
        
        public static string CSSelectSearchesLeftModelHeader {
            get {
                return ResourceManager.GetString("CSSelectSearchesLeftModelHeader", resourceCulture);
            }
        }
        
        public static string CSSelectSearchesRightModelHeader {
            get {
                return ResourceManager.GetString("CSSelectSearchesRightModelHeader", resourceCulture);
            }
        }
        
        public static string CurrentSize {
            get {
                return ResourceManager.GetString("CurrentSize", resourceCulture);
            }
        }
        
        public static string DataRepAdminRightMissingForCommand {
            get {
                return ResourceManager.GetString("DataRepAdminRightMissingForCommand", resourceCulture);
            }
        }
        
        public static string DataRepNoRepositoryAdmin {
            get {
                return ResourceManager.GetString("DataRepNoRepositoryAdmin", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string DateTime {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }
        
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        public static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        public static string DBExtendedConfigurationFileWithNoArguments {
            get {
                return ResourceManager.GetString("DBExtendedConfigurationFileWithNoArguments", resourceCulture);
            }
        }
        
        public static string DBImportConnections {
            get {
                return ResourceManager.GetString("DBImportConnections", resourceCulture);
            }
        }
        
        public static string DBImportLoggerError {
            get {
                return ResourceManager.GetString("DBImportLoggerError", resourceCulture);
            }
        }
        
        public static string DBImportLoggerException {
            get {
                return ResourceManager.GetString("DBImportLoggerException", resourceCulture);
            }
        }
        
        public static string DBImportLoggerInfo {
            get {
                return ResourceManager.GetString("DBImportLoggerInfo", resourceCulture);
            }
        }
        
        public static string DBImportLoggerWarning {
            get {
                return ResourceManager.GetString("DBImportLoggerWarning", resourceCulture);
            }
        }
        
        public static string DBImportObjectsVisibleStatus {
            get {
                return ResourceManager.GetString("DBImportObjectsVisibleStatus", resourceCulture);
            }
        }
        
        public static string DBImportOptions {
            get {
                return ResourceManager.GetString("DBImportOptions", resourceCulture);
            }
        }
        
        public static string DBImportOptionsConfiguration {
            get {
                return ResourceManager.GetString("DBImportOptionsConfiguration", resourceCulture);
            }
        }
        
        public static string DBImportOptionsDisplayNameWarning {
            get {
                return ResourceManager.GetString("DBImportOptionsDisplayNameWarning", resourceCulture);
            }
        }
        
        public static string DBImportOptionsHeader {
            get {
                return ResourceManager.GetString("DBImportOptionsHeader", resourceCulture);
            }
        }
        
        public static string DBImportOptionsHeaderOnlyOptions {
            get {
                return ResourceManager.GetString("DBImportOptionsHeaderOnlyOptions", resourceCulture);
            }
        }
        
        public static string DBImportSelectTargetPackage {
            get {
                return ResourceManager.GetString("DBImportSelectTargetPackage", resourceCulture);
            }
        }
        
        public static string DBImportSettingsAdvancedTab {
            get {
                return ResourceManager.GetString("DBImportSettingsAdvancedTab", resourceCulture);
            }
        }
        
        public static string DBImportSettingsConnectionTab {
            get {
                return ResourceManager.GetString("DBImportSettingsConnectionTab", resourceCulture);
            }
        }
        
        public static string DBImportWizardAdvancedImportText {
            get {
                return ResourceManager.GetString("DBImportWizardAdvancedImportText", resourceCulture);
            }
        }
        
        public static string DBImportWizardAdvancedImportTitle {
            get {
                return ResourceManager.GetString("DBImportWizardAdvancedImportTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnAddConnection {
            get {
                return ResourceManager.GetString("DBImportWizardBtnAddConnection", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnAddConnectionTT {
            get {
                return ResourceManager.GetString("DBImportWizardBtnAddConnectionTT", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnAdvancedImport {
            get {
                return ResourceManager.GetString("DBImportWizardBtnAdvancedImport", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnCopyConnection {
            get {
                return ResourceManager.GetString("DBImportWizardBtnCopyConnection", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnCopyConnectionTT {
            get {
                return ResourceManager.GetString("DBImportWizardBtnCopyConnectionTT", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnExportConnections {
            get {
                return ResourceManager.GetString("DBImportWizardBtnExportConnections", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnExportConnectionsTT {
            get {
                return ResourceManager.GetString("DBImportWizardBtnExportConnectionsTT", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnImport {
            get {
                return ResourceManager.GetString("DBImportWizardBtnImport", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnImportConnections {
            get {
                return ResourceManager.GetString("DBImportWizardBtnImportConnections", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnImportConnectionsTT {
            get {
                return ResourceManager.GetString("DBImportWizardBtnImportConnectionsTT", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnLoadTableSelection {
            get {
                return ResourceManager.GetString("DBImportWizardBtnLoadTableSelection", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnLoadTableSelectionTT {
            get {
                return ResourceManager.GetString("DBImportWizardBtnLoadTableSelectionTT", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnManageConnectionsTT {
            get {
                return ResourceManager.GetString("DBImportWizardBtnManageConnectionsTT", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnManageTableSelectionTT {
            get {
                return ResourceManager.GetString("DBImportWizardBtnManageTableSelectionTT", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnRemoveConnection {
            get {
                return ResourceManager.GetString("DBImportWizardBtnRemoveConnection", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnRemoveConnectionTT {
            get {
                return ResourceManager.GetString("DBImportWizardBtnRemoveConnectionTT", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnSaveTableSelection {
            get {
                return ResourceManager.GetString("DBImportWizardBtnSaveTableSelection", resourceCulture);
            }
        }
        
        public static string DBImportWizardBtnSaveTableSelectionTT {
            get {
                return ResourceManager.GetString("DBImportWizardBtnSaveTableSelectionTT", resourceCulture);
            }
        }
        
        public static string DBImportWizardCheckAllNoneTT {
            get {
                return ResourceManager.GetString("DBImportWizardCheckAllNoneTT", resourceCulture);
            }
        }
        
        public static string DBImportWizardColName {
            get {
                return ResourceManager.GetString("DBImportWizardColName", resourceCulture);
            }
        }
        
        public static string DBImportWizardColType {
            get {
                return ResourceManager.GetString("DBImportWizardColType", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeBufferpool {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeBufferpool", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeConstraint {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeConstraint", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeDatabase {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeDatabase", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeDBPackage {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeDBPackage", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeGroupDBDesign {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeGroupDBDesign", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeGroupPrivilege {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeGroupPrivilege", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeGroupProgramming {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeGroupProgramming", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeGroupTables {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeGroupTables", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeProcedure {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeProcedure", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeRole {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeRole", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeSequence {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeSequence", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeSQLFunction {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeSQLFunction", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeTable {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeTable", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeTablespace {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeTablespace", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeTrigger {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeTrigger", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeUser {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeUser", resourceCulture);
            }
        }
        
        public static string DBImportWizardColTypeView {
            get {
                return ResourceManager.GetString("DBImportWizardColTypeView", resourceCulture);
            }
        }
        
        public static string DBImportWizardConnectionSelectionCaptionDB {
            get {
                return ResourceManager.GetString("DBImportWizardConnectionSelectionCaptionDB", resourceCulture);
            }
        }
        
        public static string DBImportWizardConnectionSelectionCaptionDBInfo {
            get {
                return ResourceManager.GetString("DBImportWizardConnectionSelectionCaptionDBInfo", resourceCulture);
            }
        }
        
        public static string DBImportWizardConnectionSelectionCaptionDDL {
            get {
                return ResourceManager.GetString("DBImportWizardConnectionSelectionCaptionDDL", resourceCulture);
            }
        }
        
        public static string DBImportWizardConnectionSelectionCaptionDDLInfo {
            get {
                return ResourceManager.GetString("DBImportWizardConnectionSelectionCaptionDDLInfo", resourceCulture);
            }
        }
        
        public static string DBImportWizardConnectionSelectionTitle {
            get {
                return ResourceManager.GetString("DBImportWizardConnectionSelectionTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardConnectionTestFailed {
            get {
                return ResourceManager.GetString("DBImportWizardConnectionTestFailed", resourceCulture);
            }
        }
        
        public static string DBImportWizardConnectionTestSuccessful {
            get {
                return ResourceManager.GetString("DBImportWizardConnectionTestSuccessful", resourceCulture);
            }
        }
        
        public static string DBImportWizardDDLFileTitle {
            get {
                return ResourceManager.GetString("DBImportWizardDDLFileTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardElementTypeSelectionCaption {
            get {
                return ResourceManager.GetString("DBImportWizardElementTypeSelectionCaption", resourceCulture);
            }
        }
        
        public static string DBImportWizardElementTypeSelectionTitle {
            get {
                return ResourceManager.GetString("DBImportWizardElementTypeSelectionTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportFinishedFailureMessage {
            get {
                return ResourceManager.GetString("DBImportWizardImportFinishedFailureMessage", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportFinishedFailureTitle {
            get {
                return ResourceManager.GetString("DBImportWizardImportFinishedFailureTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportFinishedMessage {
            get {
                return ResourceManager.GetString("DBImportWizardImportFinishedMessage", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportFinishedMessageForOneTable {
            get {
                return ResourceManager.GetString("DBImportWizardImportFinishedMessageForOneTable", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportFinishedSuccessMessage {
            get {
                return ResourceManager.GetString("DBImportWizardImportFinishedSuccessMessage", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportFinishedSuccessMessageForOneTable {
            get {
                return ResourceManager.GetString("DBImportWizardImportFinishedSuccessMessageForOneTable", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportFinishedSuccessTitle {
            get {
                return ResourceManager.GetString("DBImportWizardImportFinishedSuccessTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportFinishedTitle {
            get {
                return ResourceManager.GetString("DBImportWizardImportFinishedTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportInProgressCaption {
            get {
                return ResourceManager.GetString("DBImportWizardImportInProgressCaption", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportInProgressForOneTable {
            get {
                return ResourceManager.GetString("DBImportWizardImportInProgressForOneTable", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportInProgressNumberOfTables {
            get {
                return ResourceManager.GetString("DBImportWizardImportInProgressNumberOfTables", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportInProgressSource {
            get {
                return ResourceManager.GetString("DBImportWizardImportInProgressSource", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportInProgressTarget {
            get {
                return ResourceManager.GetString("DBImportWizardImportInProgressTarget", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportInProgressTitle {
            get {
                return ResourceManager.GetString("DBImportWizardImportInProgressTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportTypeSelectionCaption {
            get {
                return ResourceManager.GetString("DBImportWizardImportTypeSelectionCaption", resourceCulture);
            }
        }
        
        public static string DBImportWizardImportTypeSelectionTitle {
            get {
                return ResourceManager.GetString("DBImportWizardImportTypeSelectionTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardLoadingConnections {
            get {
                return ResourceManager.GetString("DBImportWizardLoadingConnections", resourceCulture);
            }
        }
        
        public static string DBImportWizardLoadingTables {
            get {
                return ResourceManager.GetString("DBImportWizardLoadingTables", resourceCulture);
            }
        }
        
        public static string DBImportWizardLoadingTargets {
            get {
                return ResourceManager.GetString("DBImportWizardLoadingTargets", resourceCulture);
            }
        }
        
        public static string DBImportWizardNewConnectionName {
            get {
                return ResourceManager.GetString("DBImportWizardNewConnectionName", resourceCulture);
            }
        }
        
        public static string DBImportWizardNoConnections {
            get {
                return ResourceManager.GetString("DBImportWizardNoConnections", resourceCulture);
            }
        }
        
        public static string DBImportWizardNoRightsAndNoConnections {
            get {
                return ResourceManager.GetString("DBImportWizardNoRightsAndNoConnections", resourceCulture);
            }
        }
        
        public static string DBImportWizardNoRightsAndNoConnectionsTitle {
            get {
                return ResourceManager.GetString("DBImportWizardNoRightsAndNoConnectionsTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardOptions {
            get {
                return ResourceManager.GetString("DBImportWizardOptions", resourceCulture);
            }
        }
        
        public static string DBImportWizardSchemaTableStatus {
            get {
                return ResourceManager.GetString("DBImportWizardSchemaTableStatus", resourceCulture);
            }
        }
        
        public static string DBImportWizardStandardImportText {
            get {
                return ResourceManager.GetString("DBImportWizardStandardImportText", resourceCulture);
            }
        }
        
        public static string DBImportWizardStandardImportTitle {
            get {
                return ResourceManager.GetString("DBImportWizardStandardImportTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardTableFilter {
            get {
                return ResourceManager.GetString("DBImportWizardTableFilter", resourceCulture);
            }
        }
        
        public static string DBImportWizardTableSelectionCaption {
            get {
                return ResourceManager.GetString("DBImportWizardTableSelectionCaption", resourceCulture);
            }
        }
        
        public static string DBImportWizardTableSelectionCaptionDBInfo {
            get {
                return ResourceManager.GetString("DBImportWizardTableSelectionCaptionDBInfo", resourceCulture);
            }
        }
        
        public static string DBImportWizardTableSelectionCaptionDDLInfo {
            get {
                return ResourceManager.GetString("DBImportWizardTableSelectionCaptionDDLInfo", resourceCulture);
            }
        }
        
        public static string DBImportWizardTableSelectionStatus {
            get {
                return ResourceManager.GetString("DBImportWizardTableSelectionStatus", resourceCulture);
            }
        }
        
        public static string DBImportWizardTableSelectionTitle {
            get {
                return ResourceManager.GetString("DBImportWizardTableSelectionTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardTargetNameColumn {
            get {
                return ResourceManager.GetString("DBImportWizardTargetNameColumn", resourceCulture);
            }
        }
        
        public static string DBImportWizardTargetPackage {
            get {
                return ResourceManager.GetString("DBImportWizardTargetPackage", resourceCulture);
            }
        }
        
        public static string DBImportWizardTargetPackageSelectionHint {
            get {
                return ResourceManager.GetString("DBImportWizardTargetPackageSelectionHint", resourceCulture);
            }
        }
        
        public static string DBImportWizardTargetPathColumn {
            get {
                return ResourceManager.GetString("DBImportWizardTargetPathColumn", resourceCulture);
            }
        }
        
        public static string DBImportWizardTargetSelectionCaption {
            get {
                return ResourceManager.GetString("DBImportWizardTargetSelectionCaption", resourceCulture);
            }
        }
        
        public static string DBImportWizardTargetSelectionCaptionInfo {
            get {
                return ResourceManager.GetString("DBImportWizardTargetSelectionCaptionInfo", resourceCulture);
            }
        }
        
        public static string DBImportWizardTargetSelectionTitle {
            get {
                return ResourceManager.GetString("DBImportWizardTargetSelectionTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardTypeSystem {
            get {
                return ResourceManager.GetString("DBImportWizardTypeSystem", resourceCulture);
            }
        }
        
        public static string DBImportWizardTypeSystemSelectionCaption {
            get {
                return ResourceManager.GetString("DBImportWizardTypeSystemSelectionCaption", resourceCulture);
            }
        }
        
        public static string DBImportWizardTypeSystemSelectionInfo {
            get {
                return ResourceManager.GetString("DBImportWizardTypeSystemSelectionInfo", resourceCulture);
            }
        }
        
        public static string DBImportWizardTypeSystemSelectionTitle {
            get {
                return ResourceManager.GetString("DBImportWizardTypeSystemSelectionTitle", resourceCulture);
            }
        }
        
        public static string DBImportWizardValueNotSpecifiedHint {
            get {
                return ResourceManager.GetString("DBImportWizardValueNotSpecifiedHint", resourceCulture);
            }
        }
        
        public static string DBImportWizardWindowTitleDB {
            get {
                return ResourceManager.GetString("DBImportWizardWindowTitleDB", resourceCulture);
            }
        }
        
        public static string DBImportWizardWindowTitleDDL {
            get {
                return ResourceManager.GetString("DBImportWizardWindowTitleDDL", resourceCulture);
            }
        }
        
        public static string DBManAdvancedDatabaseImport {
            get {
                return ResourceManager.GetString("DBManAdvancedDatabaseImport", resourceCulture);
            }
        }
        
        public static string DBManBtnConnect {
            get {
                return ResourceManager.GetString("DBManBtnConnect", resourceCulture);
            }
        }
        
        public static string DBManConfiguration {
            get {
                return ResourceManager.GetString("DBManConfiguration", resourceCulture);
            }
        }
        
        public static string DBManDatabaseType {
            get {
                return ResourceManager.GetString("DBManDatabaseType", resourceCulture);
            }
        }
        
        public static string DBManNoDDLFileSelectedHint {
            get {
                return ResourceManager.GetString("DBManNoDDLFileSelectedHint", resourceCulture);
            }
        }
        
        public static string DBManNotDefinedHint {
            get {
                return ResourceManager.GetString("DBManNotDefinedHint", resourceCulture);
            }
        }
        
        public static string DBManQuestionDeleteConnection {
            get {
                return ResourceManager.GetString("DBManQuestionDeleteConnection", resourceCulture);
            }
        }
        
        public static string DBManQuestionSaveChangesToConnection {
            get {
                return ResourceManager.GetString("DBManQuestionSaveChangesToConnection", resourceCulture);
            }
        }
        
        public static string DBManRibbonBtnDDLFile {
            get {
                return ResourceManager.GetString("DBManRibbonBtnDDLFile", resourceCulture);
            }
        }
        
        public static string DBManRibbonBtnDDLFileTT {
            get {
                return ResourceManager.GetString("DBManRibbonBtnDDLFileTT", resourceCulture);
            }
        }
        
        public static string DBManRibbonBtnRelationalDatabase {
            get {
                return ResourceManager.GetString("DBManRibbonBtnRelationalDatabase", resourceCulture);
            }
        }
        
        public static string DBManRibbonBtnRelationalDatabaseTT {
            get {
                return ResourceManager.GetString("DBManRibbonBtnRelationalDatabaseTT", resourceCulture);
            }
        }
        
        public static string DBNoArgumentsInExtendedConfigFile {
            get {
                return ResourceManager.GetString("DBNoArgumentsInExtendedConfigFile", resourceCulture);
            }
        }
        
        public static string DBOverwriteFileQuestion {
            get {
                return ResourceManager.GetString("DBOverwriteFileQuestion", resourceCulture);
            }
        }
        
        public static string DBOverwriteFileTT {
            get {
                return ResourceManager.GetString("DBOverwriteFileTT", resourceCulture);
            }
        }
        
        public static string DBReadExtendedConfigFile {
            get {
                return ResourceManager.GetString("DBReadExtendedConfigFile", resourceCulture);
            }
        }
        
        public static string DBSelectCheckConnection {
            get {
                return ResourceManager.GetString("DBSelectCheckConnection", resourceCulture);
            }
        }
        
        public static string DBSelectCheckConnectionTT {
            get {
                return ResourceManager.GetString("DBSelectCheckConnectionTT", resourceCulture);
            }
        }
        
        public static string DBSelectConnectionNameTT {
            get {
                return ResourceManager.GetString("DBSelectConnectionNameTT", resourceCulture);
            }
        }
        
        public static string DBSelectConnectionPassword {
            get {
                return ResourceManager.GetString("DBSelectConnectionPassword", resourceCulture);
            }
        }
        
        public static string DBSelectConnectionPasswordTT {
            get {
                return ResourceManager.GetString("DBSelectConnectionPasswordTT", resourceCulture);
            }
        }
        
        public static string DBSelectConnectionUsername {
            get {
                return ResourceManager.GetString("DBSelectConnectionUsername", resourceCulture);
            }
        }
        
        public static string DBSelectConnectionUsernameTT {
            get {
                return ResourceManager.GetString("DBSelectConnectionUsernameTT", resourceCulture);
            }
        }
        
        public static string DBSelectDBMSDatabaseType {
            get {
                return ResourceManager.GetString("DBSelectDBMSDatabaseType", resourceCulture);
            }
        }
        
        public static string DBSelectDBMSDatabaseTypeTT {
            get {
                return ResourceManager.GetString("DBSelectDBMSDatabaseTypeTT", resourceCulture);
            }
        }
        
        public static string DBSelectDBMSDriverFile {
            get {
                return ResourceManager.GetString("DBSelectDBMSDriverFile", resourceCulture);
            }
        }
        
        public static string DBSelectDBMSDriverFileTT {
            get {
                return ResourceManager.GetString("DBSelectDBMSDriverFileTT", resourceCulture);
            }
        }
        
        public static string DBSelectDBMSDriverName {
            get {
                return ResourceManager.GetString("DBSelectDBMSDriverName", resourceCulture);
            }
        }
        
        public static string DBSelectDBMSDriverNameTT {
            get {
                return ResourceManager.GetString("DBSelectDBMSDriverNameTT", resourceCulture);
            }
        }
        
        public static string DBSelectExtendedConfiguration {
            get {
                return ResourceManager.GetString("DBSelectExtendedConfiguration", resourceCulture);
            }
        }
        
        public static string DBSelectExtendedConfigurationTT {
            get {
                return ResourceManager.GetString("DBSelectExtendedConfigurationTT", resourceCulture);
            }
        }
        
        public static string DBSelectFilterAdditional {
            get {
                return ResourceManager.GetString("DBSelectFilterAdditional", resourceCulture);
            }
        }
        
        public static string DBSelectFilterCatalog {
            get {
                return ResourceManager.GetString("DBSelectFilterCatalog", resourceCulture);
            }
        }
        
        public static string DBSelectFilterCatalogTT {
            get {
                return ResourceManager.GetString("DBSelectFilterCatalogTT", resourceCulture);
            }
        }
        
        public static string DBSelectFilterDatabases {
            get {
                return ResourceManager.GetString("DBSelectFilterDatabases", resourceCulture);
            }
        }
        
        public static string DBSelectFilterDatabasesTT {
            get {
                return ResourceManager.GetString("DBSelectFilterDatabasesTT", resourceCulture);
            }
        }
        
        public static string DBSelectFilterDataSet {
            get {
                return ResourceManager.GetString("DBSelectFilterDataSet", resourceCulture);
            }
        }
        
        public static string DBSelectFilterDataSetTT {
            get {
                return ResourceManager.GetString("DBSelectFilterDataSetTT", resourceCulture);
            }
        }
        
        public static string AddResultRegion {
            get {
                return ResourceManager.GetString("AddResultRegion", resourceCulture);
            }
        }
        
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        public static string AvalonFindNoMessages {
            get {
                return ResourceManager.GetString("AvalonFindNoMessages", resourceCulture);
            }
        }
        
        public static string BckModelHomeButton01 {
            get {
                return ResourceManager.GetString("BckModelHomeButton01", resourceCulture);
            }
        }
        
        public static string BckModelHomeButton02 {
            get {
                return ResourceManager.GetString("BckModelHomeButton02", resourceCulture);
            }
        }
        
        public static string BckNetworkCompanyModelSrvIsRO {
            get {
                return ResourceManager.GetString("BckNetworkCompanyModelSrvIsRO", resourceCulture);
            }
        }
        
        public static string BckNetworkCompanyModelSrvIsSSO {
            get {
                return ResourceManager.GetString("BckNetworkCompanyModelSrvIsSSO", resourceCulture);
            }
        }
        
        public static string BckNetworkModelSrvIsRO {
            get {
                return ResourceManager.GetString("BckNetworkModelSrvIsRO", resourceCulture);
            }
        }
        
        public static string BckNetworkModelSrvIsSSO {
            get {
                return ResourceManager.GetString("BckNetworkModelSrvIsSSO", resourceCulture);
            }
        }
        
        public static string BckNetworkModelVersionIsRO {
            get {
                return ResourceManager.GetString("BckNetworkModelVersionIsRO", resourceCulture);
            }
        }
        
        public static string BtnBrowse {
            get {
                return ResourceManager.GetString("BtnBrowse", resourceCulture);
            }
        }
        
        public static string CannotConnectToRepository {
            get {
                return ResourceManager.GetString("CannotConnectToRepository", resourceCulture);
            }
        }
        
        public static string ChangeSetAskCSSwitch {
            get {
                return ResourceManager.GetString("ChangeSetAskCSSwitch", resourceCulture);
            }
        }
        
        public static string ModelName {
            get {
                return ResourceManager.GetString("ModelName", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NmspAddedMultiple {
            get {
                return ResourceManager.GetString("NmspAddedMultiple", resourceCulture);
            }
        }
        
        public static string NmspAddedOne {
            get {
                return ResourceManager.GetString("NmspAddedOne", resourceCulture);
            }
        }
        
        public static string NmspFindByName {
            get {
                return ResourceManager.GetString("NmspFindByName", resourceCulture);
            }
        }
        
        public static string NmspFindMany {
            get {
                return ResourceManager.GetString("NmspFindMany", resourceCulture);
            }
        }
        
        public static string NmspMsgNoSelectionPossibleFor0 {
            get {
                return ResourceManager.GetString("NmspMsgNoSelectionPossibleFor0", resourceCulture);
            }
        }
        
        public static string NmspMsgNoSelectionPossibleHeader {
            get {
                return ResourceManager.GetString("NmspMsgNoSelectionPossibleHeader", resourceCulture);
            }
        }
        
        public static string NmspMsgNoSuitableElementFor0 {
            get {
                return ResourceManager.GetString("NmspMsgNoSuitableElementFor0", resourceCulture);
            }
        }
        
        public static string NmspMsgNoSuitableElementHeader {
            get {
                return ResourceManager.GetString("NmspMsgNoSuitableElementHeader", resourceCulture);
            }
        }
        
        public static string NmspReqTextCreate {
            get {
                return ResourceManager.GetString("NmspReqTextCreate", resourceCulture);
            }
        }
        
        public static string NmspReqTextRequired {
            get {
                return ResourceManager.GetString("NmspReqTextRequired", resourceCulture);
            }
        }
        
        public static string NmspTitleAssign0For1 {
            get {
                return ResourceManager.GetString("NmspTitleAssign0For1", resourceCulture);
            }
        }
        
        public static string NmspTitleAssign0ForElements1 {
            get {
                return ResourceManager.GetString("NmspTitleAssign0ForElements1", resourceCulture);
            }
        }
        
        public static string NoElement {
            get {
                return ResourceManager.GetString("NoElement", resourceCulture);
            }
        }
        
        public static string NoFormat {
            get {
                return ResourceManager.GetString("NoFormat", resourceCulture);
            }
        }
        
        public static string NoMatchesFoundText {
            get {
                return ResourceManager.GetString("NoMatchesFoundText", resourceCulture);
            }
        }
        
        public static string NumberImported {
            get {
                return ResourceManager.GetString("NumberImported", resourceCulture);
            }
        }
        
        public static string OneImported {
            get {
                return ResourceManager.GetString("OneImported", resourceCulture);
            }
        }
        
        public static string PasswordChangedYouGotMail {
            get {
                return ResourceManager.GetString("PasswordChangedYouGotMail", resourceCulture);
            }
        }
        
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        public static string ProxyUsed {
            get {
                return ResourceManager.GetString("ProxyUsed", resourceCulture);
            }
        }
        
        public static string RegistrationAbortRegistrationQuestion {
            get {
                return ResourceManager.GetString("RegistrationAbortRegistrationQuestion", resourceCulture);
            }
        }
        
        public static string RegistrationDialogHeader {
            get {
                return ResourceManager.GetString("RegistrationDialogHeader", resourceCulture);
            }
        }
    }
}
