namespace RenmeNia.Nls {
    using System;
    
    
    public partial class NlsDlg {

        public static string RemoveUserGroupAssignments {
            get {
                return ResourceManager.GetString("RemoveUserGroupAssignments", resourceCulture);
            }
        }
        
        public static string ReplaceAll {
            get {
                return ResourceManager.GetString("ReplaceAll", resourceCulture);
            }
        }
        
        public static string ReplaceAllQuestion {
            get {
                return ResourceManager.GetString("ReplaceAllQuestion", resourceCulture);
            }
        }
        
        public static string ReplaceAreYouSure {
            get {
                return ResourceManager.GetString("ReplaceAreYouSure", resourceCulture);
            }
        }
        
        public static string ReplaceTextNotification {
            get {
                return ResourceManager.GetString("ReplaceTextNotification", resourceCulture);
            }
        }
        
        public static string ReplaceTextNotification2 {
            get {
                return ResourceManager.GetString("ReplaceTextNotification2", resourceCulture);
            }
        }
        
        public static string ReplaceTextPatternNotFound {
            get {
                return ResourceManager.GetString("ReplaceTextPatternNotFound", resourceCulture);
            }
        }
        
        public static string ReplaceWith {
            get {
                return ResourceManager.GetString("ReplaceWith", resourceCulture);
            }
        }
        
        public static string RepName {
            get {
                return ResourceManager.GetString("RepName", resourceCulture);
            }
        }
        
        public static string Repository {
            get {
                return ResourceManager.GetString("Repository", resourceCulture);
            }
        }
        
        public static string RepositoryLoginHeader {
            get {
                return ResourceManager.GetString("RepositoryLoginHeader", resourceCulture);
            }
        }
        
        public static string RepositoryOfOrigin {
            get {
                return ResourceManager.GetString("RepositoryOfOrigin", resourceCulture);
            }
        }
        
        public static string RepositoryUuid {
            get {
                return ResourceManager.GetString("RepositoryUuid", resourceCulture);
            }
        }
        
        public static string RepositoryVersion {
            get {
                return ResourceManager.GetString("RepositoryVersion", resourceCulture);
            }
        }
        
        public static string RepPreventLoginHeaderText {
            get {
                return ResourceManager.GetString("RepPreventLoginHeaderText", resourceCulture);
            }
        }
        
        public static string RepStatus {
            get {
                return ResourceManager.GetString("RepStatus", resourceCulture);
            }
        }
        
        public static string ReqGridThisTypeIsUsed {
            get {
                return ResourceManager.GetString("ReqGridThisTypeIsUsed", resourceCulture);
            }
        }
        
        public static string Resources {
            get {
                return ResourceManager.GetString("Resources", resourceCulture);
            }
        }
        
        public static string Resources0Of1 {
            get {
                return ResourceManager.GetString("Resources0Of1", resourceCulture);
            }
        }
        
        public static string ResourcesBackupCnt {
            get {
                return ResourceManager.GetString("ResourcesBackupCnt", resourceCulture);
            }
        }
        
        public static string ResourcesDiskSpaceBackup {
            get {
                return ResourceManager.GetString("ResourcesDiskSpaceBackup", resourceCulture);
            }
        }
        
        public static string ResourcesDiskSpaceBackupUsed {
            get {
                return ResourceManager.GetString("ResourcesDiskSpaceBackupUsed", resourceCulture);
            }
        }
        
        public static string ResourcesDiskSpaceOriginal {
            get {
                return ResourceManager.GetString("ResourcesDiskSpaceOriginal", resourceCulture);
            }
        }
        
        public static string ResourcesDiskSpaceOriginalUsed {
            get {
                return ResourceManager.GetString("ResourcesDiskSpaceOriginalUsed", resourceCulture);
            }
        }
        
        public static string ResourcesDiskSpaceQuota {
            get {
                return ResourceManager.GetString("ResourcesDiskSpaceQuota", resourceCulture);
            }
        }
        
        public static string ResourcesDiskSpaceTemporarily {
            get {
                return ResourceManager.GetString("ResourcesDiskSpaceTemporarily", resourceCulture);
            }
        }
        
        public static string ResourcesDiskSpaceTemporarilyUsed {
            get {
                return ResourceManager.GetString("ResourcesDiskSpaceTemporarilyUsed", resourceCulture);
            }
        }
        
        public static string ResourcesDiskSpaceTotal {
            get {
                return ResourceManager.GetString("ResourcesDiskSpaceTotal", resourceCulture);
            }
        }
        
        public static string ResourcesDiskSpaceTotalUsed {
            get {
                return ResourceManager.GetString("ResourcesDiskSpaceTotalUsed", resourceCulture);
            }
        }
        
        public static string ResourcesMainMemoryQuota {
            get {
                return ResourceManager.GetString("ResourcesMainMemoryQuota", resourceCulture);
            }
        }
        
        public static string ResourcesMemoryLastUsed {
            get {
                return ResourceManager.GetString("ResourcesMemoryLastUsed", resourceCulture);
            }
        }
        
        public static string ResourcesMemoryPeak {
            get {
                return ResourceManager.GetString("ResourcesMemoryPeak", resourceCulture);
            }
        }
        
        public static string ResourcesMemoryPeakUsed {
            get {
                return ResourceManager.GetString("ResourcesMemoryPeakUsed", resourceCulture);
            }
        }
        
        public static string ResourcesMemoryTotalUsed {
            get {
                return ResourceManager.GetString("ResourcesMemoryTotalUsed", resourceCulture);
            }
        }
        
        public static string ResourcesMemoryTotalUsedOnHostToolTip {
            get {
                return ResourceManager.GetString("ResourcesMemoryTotalUsedOnHostToolTip", resourceCulture);
            }
        }
        
        public static string ResourcesMemoryTotalUsedToolTip {
            get {
                return ResourceManager.GetString("ResourcesMemoryTotalUsedToolTip", resourceCulture);
            }
        }
        
        public static string ResourcesMemoryUsed {
            get {
                return ResourceManager.GetString("ResourcesMemoryUsed", resourceCulture);
            }
        }
        
        public static string ResourcesRecoveryBackupFileSize {
            get {
                return ResourceManager.GetString("ResourcesRecoveryBackupFileSize", resourceCulture);
            }
        }
        
        public static string ResourcesRecoveryDataCnt {
            get {
                return ResourceManager.GetString("ResourcesRecoveryDataCnt", resourceCulture);
            }
        }
        
        public static string ResourcesRunningBackupsOnHostToolTip {
            get {
                return ResourceManager.GetString("ResourcesRunningBackupsOnHostToolTip", resourceCulture);
            }
        }
        
        public static string ResourcesRunningBackupsToolTip {
            get {
                return ResourceManager.GetString("ResourcesRunningBackupsToolTip", resourceCulture);
            }
        }
        
        public static string ResourcesRunningVersions {
            get {
                return ResourceManager.GetString("ResourcesRunningVersions", resourceCulture);
            }
        }
        
        public static string ResourcesRunningVersionsOnHostToolTip {
            get {
                return ResourceManager.GetString("ResourcesRunningVersionsOnHostToolTip", resourceCulture);
            }
        }
        
        public static string ResourcesRunningVersionsToolTip {
            get {
                return ResourceManager.GetString("ResourcesRunningVersionsToolTip", resourceCulture);
            }
        }
        
        public static string ResourcesVersionCnt {
            get {
                return ResourceManager.GetString("ResourcesVersionCnt", resourceCulture);
            }
        }
        
        public static string RestServerPasswordDescription {
            get {
                return ResourceManager.GetString("RestServerPasswordDescription", resourceCulture);
            }
        }
        
        public static string RestServerPasswordHint {
            get {
                return ResourceManager.GetString("RestServerPasswordHint", resourceCulture);
            }
        }
        
        public static string RestServerPasswordsNotEqual {
            get {
                return ResourceManager.GetString("RestServerPasswordsNotEqual", resourceCulture);
            }
        }
        
        public static string RestServerPasswordTitle {
            get {
                return ResourceManager.GetString("RestServerPasswordTitle", resourceCulture);
            }
        }
        
        public static string ResultsReplaced {
            get {
                return ResourceManager.GetString("ResultsReplaced", resourceCulture);
            }
        }
        
        public static string RolesAndPrivileges {
            get {
                return ResourceManager.GetString("RolesAndPrivileges", resourceCulture);
            }
        }
        
        public static string RuleAccessComboModelTT {
            get {
                return ResourceManager.GetString("RuleAccessComboModelTT", resourceCulture);
            }
        }
        
        public static string RuleAccessComboTT {
            get {
                return ResourceManager.GetString("RuleAccessComboTT", resourceCulture);
            }
        }
        
        public static string RuleDeniesAccess {
            get {
                return ResourceManager.GetString("RuleDeniesAccess", resourceCulture);
            }
        }
        
        public static string RuleDeniesAccessModelAdminTT {
            get {
                return ResourceManager.GetString("RuleDeniesAccessModelAdminTT", resourceCulture);
            }
        }
        
        public static string RuleDeniesAccessModelTT {
            get {
                return ResourceManager.GetString("RuleDeniesAccessModelTT", resourceCulture);
            }
        }
        
        public static string RuleDeniesAccessTT {
            get {
                return ResourceManager.GetString("RuleDeniesAccessTT", resourceCulture);
            }
        }
        
        public static string RuleGrantsAccess {
            get {
                return ResourceManager.GetString("RuleGrantsAccess", resourceCulture);
            }
        }
        
        public static string RuleGrantsAccessModelAdminTT {
            get {
                return ResourceManager.GetString("RuleGrantsAccessModelAdminTT", resourceCulture);
            }
        }
        
        public static string RuleGrantsAccessModelTT {
            get {
                return ResourceManager.GetString("RuleGrantsAccessModelTT", resourceCulture);
            }
        }
        
        public static string RuleGrantsAccessTT {
            get {
                return ResourceManager.GetString("RuleGrantsAccessTT", resourceCulture);
            }
        }
        
        public static string RulesStepDescription {
            get {
                return ResourceManager.GetString("RulesStepDescription", resourceCulture);
            }
        }
        
        public static string Running {
            get {
                return ResourceManager.GetString("Running", resourceCulture);
            }
        }
        
        public static string RunningVersions {
            get {
                return ResourceManager.GetString("RunningVersions", resourceCulture);
            }
        }
        
        public static string RunsOnHost {
            get {
                return ResourceManager.GetString("RunsOnHost", resourceCulture);
            }
        }
        
        public static string SaveAs {
            get {
                return ResourceManager.GetString("SaveAs", resourceCulture);
            }
        }
        
        public static string SavedTableViews {
            get {
                return ResourceManager.GetString("SavedTableViews", resourceCulture);
            }
        }
        
        public static string SaveFirst {
            get {
                return ResourceManager.GetString("SaveFirst", resourceCulture);
            }
        }
        
        public static string SearchPattern {
            get {
                return ResourceManager.GetString("SearchPattern", resourceCulture);
            }
        }
        
        public static string SecureSocketOptions {
            get {
                return ResourceManager.GetString("SecureSocketOptions", resourceCulture);
            }
        }
        
        public static string SelectAgentNote {
            get {
                return ResourceManager.GetString("SelectAgentNote", resourceCulture);
            }
        }
        
        public static string SelectDefinitionForInvocationTitle {
            get {
                return ResourceManager.GetString("SelectDefinitionForInvocationTitle", resourceCulture);
            }
        }
        
        public static string SelectedElementIsHidden {
            get {
                return ResourceManager.GetString("SelectedElementIsHidden", resourceCulture);
            }
        }
        
        public static string SelectedElementsAreHidden {
            get {
                return ResourceManager.GetString("SelectedElementsAreHidden", resourceCulture);
            }
        }
        
        public static string SelectFolderFor {
            get {
                return ResourceManager.GetString("SelectFolderFor", resourceCulture);
            }
        }
        
        public static string SelectModelOwnModelInvalid {
            get {
                return ResourceManager.GetString("SelectModelOwnModelInvalid", resourceCulture);
            }
        }
        
        public static string SelectModelVersionDlgHeader {
            get {
                return ResourceManager.GetString("SelectModelVersionDlgHeader", resourceCulture);
            }
        }
        
        public static string SelectSettings {
            get {
                return ResourceManager.GetString("SelectSettings", resourceCulture);
            }
        }
        
        public static string SelectTargetElementCaption {
            get {
                return ResourceManager.GetString("SelectTargetElementCaption", resourceCulture);
            }
        }
        
        public static string SelectTargetElementsCaption {
            get {
                return ResourceManager.GetString("SelectTargetElementsCaption", resourceCulture);
            }
        }
        
        public static string SelectTargetElementTabHeader {
            get {
                return ResourceManager.GetString("SelectTargetElementTabHeader", resourceCulture);
            }
        }
        
        public static string SelectTargetElementTitle {
            get {
                return ResourceManager.GetString("SelectTargetElementTitle", resourceCulture);
            }
        }
        
        public static string SelectTheRoleForEditingTheModel {
            get {
                return ResourceManager.GetString("SelectTheRoleForEditingTheModel", resourceCulture);
            }
        }
        
        public static string SelElemHeaderAddElement {
            get {
                return ResourceManager.GetString("SelElemHeaderAddElement", resourceCulture);
            }
        }
        
        public static string SelElemLblBrowse0 {
            get {
                return ResourceManager.GetString("SelElemLblBrowse0", resourceCulture);
            }
        }
        
        public static string SelElemLblBrowseContent {
            get {
                return ResourceManager.GetString("SelElemLblBrowseContent", resourceCulture);
            }
        }
        
        public static string SelElemLblSearch {
            get {
                return ResourceManager.GetString("SelElemLblSearch", resourceCulture);
            }
        }
        
        public static string SelElemLblSearchedIn {
            get {
                return ResourceManager.GetString("SelElemLblSearchedIn", resourceCulture);
            }
        }
        
        public static string SelElemLblSearchIn0 {
            get {
                return ResourceManager.GetString("SelElemLblSearchIn0", resourceCulture);
            }
        }
        
        public static string SelElemMaxEntriesWarning {
            get {
                return ResourceManager.GetString("SelElemMaxEntriesWarning", resourceCulture);
            }
        }
        
        public static string SelElemMnuSelParentInTree {
            get {
                return ResourceManager.GetString("SelElemMnuSelParentInTree", resourceCulture);
            }
        }
        
        public static string SelElemsBtnAdd {
            get {
                return ResourceManager.GetString("SelElemsBtnAdd", resourceCulture);
            }
        }
        
        public static string SelElemsBtnDownTT {
            get {
                return ResourceManager.GetString("SelElemsBtnDownTT", resourceCulture);
            }
        }
        
        public static string SelElemsBtnRemove {
            get {
                return ResourceManager.GetString("SelElemsBtnRemove", resourceCulture);
            }
        }
        
        public static string SelElemsBtnUpTT {
            get {
                return ResourceManager.GetString("SelElemsBtnUpTT", resourceCulture);
            }
        }
        
        public static string SelElemsChangerOrderHint {
            get {
                return ResourceManager.GetString("SelElemsChangerOrderHint", resourceCulture);
            }
        }
        
        public static string SelElemSearchEndAsk {
            get {
                return ResourceManager.GetString("SelElemSearchEndAsk", resourceCulture);
            }
        }
        
        public static string SelElemSearchEndTitle {
            get {
                return ResourceManager.GetString("SelElemSearchEndTitle", resourceCulture);
            }
        }
        
        public static string SelElemsTitle {
            get {
                return ResourceManager.GetString("SelElemsTitle", resourceCulture);
            }
        }
        
        public static string SelElemTitle {
            get {
                return ResourceManager.GetString("SelElemTitle", resourceCulture);
            }
        }
        
        public static string SelElemTooManyEntriesHint {
            get {
                return ResourceManager.GetString("SelElemTooManyEntriesHint", resourceCulture);
            }
        }
        
        public static string Sender {
            get {
                return ResourceManager.GetString("Sender", resourceCulture);
            }
        }
        
        public static string SenderAddress {
            get {
                return ResourceManager.GetString("SenderAddress", resourceCulture);
            }
        }
        
        public static string SenderName {
            get {
                return ResourceManager.GetString("SenderName", resourceCulture);
            }
        }
        
        public static string SendTestMailSuccessful {
            get {
                return ResourceManager.GetString("SendTestMailSuccessful", resourceCulture);
            }
        }
        
        public static string Server {
            get {
                return ResourceManager.GetString("Server", resourceCulture);
            }
        }
        
        public static string ServerIPAddresses {
            get {
                return ResourceManager.GetString("ServerIPAddresses", resourceCulture);
            }
        }
        
        public static string ServerIpText {
            get {
                return ResourceManager.GetString("ServerIpText", resourceCulture);
            }
        }
        
        public static string ServerStatusCompany {
            get {
                return ResourceManager.GetString("ServerStatusCompany", resourceCulture);
            }
        }
        
        public static string ServerStatusDownloadRepairData {
            get {
                return ResourceManager.GetString("ServerStatusDownloadRepairData", resourceCulture);
            }
        }
        
        public static string ServerStatusGuestDisabled {
            get {
                return ResourceManager.GetString("ServerStatusGuestDisabled", resourceCulture);
            }
        }
        
        public static string ServerStatusLoad {
            get {
                return ResourceManager.GetString("ServerStatusLoad", resourceCulture);
            }
        }
        
        public static string ServerStatusLocked {
            get {
                return ResourceManager.GetString("ServerStatusLocked", resourceCulture);
            }
        }
        
        public static string ServerStatusLockedWithMessage {
            get {
                return ResourceManager.GetString("ServerStatusLockedWithMessage", resourceCulture);
            }
        }
        
        public static string ServerStatusNotReachable {
            get {
                return ResourceManager.GetString("ServerStatusNotReachable", resourceCulture);
            }
        }
        
        public static string ServerStatusNotSso {
            get {
                return ResourceManager.GetString("ServerStatusNotSso", resourceCulture);
            }
        }
        
        public static string ServerStatusOnlyGuestLogins {
            get {
                return ResourceManager.GetString("ServerStatusOnlyGuestLogins", resourceCulture);
            }
        }
        
        public static string ServerStatusPrintSvgDisabled {
            get {
                return ResourceManager.GetString("ServerStatusPrintSvgDisabled", resourceCulture);
            }
        }
        
        public static string ServerStatusReadOnly {
            get {
                return ResourceManager.GetString("ServerStatusReadOnly", resourceCulture);
            }
        }
        
        public static string ServerStatusRecover {
            get {
                return ResourceManager.GetString("ServerStatusRecover", resourceCulture);
            }
        }
        
        public static string ServerStatusReplaceRepository {
            get {
                return ResourceManager.GetString("ServerStatusReplaceRepository", resourceCulture);
            }
        }
        
        public static string ServerStatusRunning {
            get {
                return ResourceManager.GetString("ServerStatusRunning", resourceCulture);
            }
        }
        
        public static string ServerStatusSaveRepairData {
            get {
                return ResourceManager.GetString("ServerStatusSaveRepairData", resourceCulture);
            }
        }
        
        public static string ServerStatusShutdown {
            get {
                return ResourceManager.GetString("ServerStatusShutdown", resourceCulture);
            }
        }
        
        public static string ServerStatusSso {
            get {
                return ResourceManager.GetString("ServerStatusSso", resourceCulture);
            }
        }
        
        public static string ServerStatusSsoLabel {
            get {
                return ResourceManager.GetString("ServerStatusSsoLabel", resourceCulture);
            }
        }
        
        public static string ServerStatusUpdate {
            get {
                return ResourceManager.GetString("ServerStatusUpdate", resourceCulture);
            }
        }
        
        public static string ServerStatusUserDisabled {
            get {
                return ResourceManager.GetString("ServerStatusUserDisabled", resourceCulture);
            }
        }
        
        public static string ServiceAskInstallWithLOption {
            get {
                return ResourceManager.GetString("ServiceAskInstallWithLOption", resourceCulture);
            }
        }
        
        public static string ServiceCommandHint {
            get {
                return ResourceManager.GetString("ServiceCommandHint", resourceCulture);
            }
        }
        
        public static string ServiceCommandTT {
            get {
                return ResourceManager.GetString("ServiceCommandTT", resourceCulture);
            }
        }
        
        public static string ServiceCommandTTDescription {
            get {
                return ResourceManager.GetString("ServiceCommandTTDescription", resourceCulture);
            }
        }
        
        public static string ServiceCommandTTHeader {
            get {
                return ResourceManager.GetString("ServiceCommandTTHeader", resourceCulture);
            }
        }
        
        public static string ServiceDescriptionTT {
            get {
                return ResourceManager.GetString("ServiceDescriptionTT", resourceCulture);
            }
        }
        
        public static string ServiceDisplayNameTT {
            get {
                return ResourceManager.GetString("ServiceDisplayNameTT", resourceCulture);
            }
        }
        
        public static string ServiceLocalSystemAccount {
            get {
                return ResourceManager.GetString("ServiceLocalSystemAccount", resourceCulture);
            }
        }
        
        public static string ServiceManagedSystemAccount {
            get {
                return ResourceManager.GetString("ServiceManagedSystemAccount", resourceCulture);
            }
        }
        
        public static string ServiceNameTT {
            get {
                return ResourceManager.GetString("ServiceNameTT", resourceCulture);
            }
        }
        
        public static string ServiceNewerThanInnoAdministration {
            get {
                return ResourceManager.GetString("ServiceNewerThanInnoAdministration", resourceCulture);
            }
        }
        
        public static string ServiceStartupTypeTTDescription {
            get {
                return ResourceManager.GetString("ServiceStartupTypeTTDescription", resourceCulture);
            }
        }
        
        public static string ServiceStartupTypeTTHeader {
            get {
                return ResourceManager.GetString("ServiceStartupTypeTTHeader", resourceCulture);
            }
        }
        
        public static string SetDeletionMarkAdminText {
            get {
                return ResourceManager.GetString("SetDeletionMarkAdminText", resourceCulture);
            }
        }
        
        public static string SetDeletionMarkInnovatorText {
            get {
                return ResourceManager.GetString("SetDeletionMarkInnovatorText", resourceCulture);
            }
        }
        
        public static string SetParameterValues {
            get {
                return ResourceManager.GetString("SetParameterValues", resourceCulture);
            }
        }
        
        public static string ShowButtonTT {
            get {
                return ResourceManager.GetString("ShowButtonTT", resourceCulture);
            }
        }
        
        public static string ShowLicenseFile {
            get {
                return ResourceManager.GetString("ShowLicenseFile", resourceCulture);
            }
        }
        
        public static string ShowLicenseFileTT {
            get {
                return ResourceManager.GetString("ShowLicenseFileTT", resourceCulture);
            }
        }
        
        public static string ShowMore {
            get {
                return ResourceManager.GetString("ShowMore", resourceCulture);
            }
        }
        
        public static string ShowMoreTT {
            get {
                return ResourceManager.GetString("ShowMoreTT", resourceCulture);
            }
        }
        
        public static string ShowName {
            get {
                return ResourceManager.GetString("ShowName", resourceCulture);
            }
        }
        
        public static string ShowNameTT {
            get {
                return ResourceManager.GetString("ShowNameTT", resourceCulture);
            }
        }
        
        public static string Shutdown1 {
            get {
                return ResourceManager.GetString("Shutdown1", resourceCulture);
            }
        }
        
        public static string Shutdown2 {
            get {
                return ResourceManager.GetString("Shutdown2", resourceCulture);
            }
        }
        
        public static string Shutdown2Version {
            get {
                return ResourceManager.GetString("Shutdown2Version", resourceCulture);
            }
        }
        
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        
        public static string SkippedDialogsCheckboxText1 {
            get {
                return ResourceManager.GetString("SkippedDialogsCheckboxText1", resourceCulture);
            }
        }
        
        public static string SkippedDialogsCheckboxText2 {
            get {
                return ResourceManager.GetString("SkippedDialogsCheckboxText2", resourceCulture);
            }
        }
        
        public static string SlotValuesAddDialogTitle {
            get {
                return ResourceManager.GetString("SlotValuesAddDialogTitle", resourceCulture);
            }
        }
        
        public static string SlotValuesDialogHeader {
            get {
                return ResourceManager.GetString("SlotValuesDialogHeader", resourceCulture);
            }
        }
        
        public static string SlotValuesDialogTitle {
            get {
                return ResourceManager.GetString("SlotValuesDialogTitle", resourceCulture);
            }
        }
        
        public static string Smtp {
            get {
                return ResourceManager.GetString("Smtp", resourceCulture);
            }
        }
        
        public static string SmtpUserName {
            get {
                return ResourceManager.GetString("SmtpUserName", resourceCulture);
            }
        }
        
        public static string SortBy {
            get {
                return ResourceManager.GetString("SortBy", resourceCulture);
            }
        }
        
        public static string SortContentDialogHeader {
            get {
                return ResourceManager.GetString("SortContentDialogHeader", resourceCulture);
            }
        }
        
        public static string SpecifyUser {
            get {
                return ResourceManager.GetString("SpecifyUser", resourceCulture);
            }
        }
        
        public static string SSO {
            get {
                return ResourceManager.GetString("SSO", resourceCulture);
            }
        }
        
        public static string SSOInfo {
            get {
                return ResourceManager.GetString("SSOInfo", resourceCulture);
            }
        }
        
        public static string SSOInfoVersion {
            get {
                return ResourceManager.GetString("SSOInfoVersion", resourceCulture);
            }
        }
        
        public static string SsoInvalidUsers1 {
            get {
                return ResourceManager.GetString("SsoInvalidUsers1", resourceCulture);
            }
        }
        
        public static string SsoInvalidUsers2 {
            get {
                return ResourceManager.GetString("SsoInvalidUsers2", resourceCulture);
            }
        }
        
        public static string SsoWarning {
            get {
                return ResourceManager.GetString("SsoWarning", resourceCulture);
            }
        }
        
        public static string Standard {
            get {
                return ResourceManager.GetString("Standard", resourceCulture);
            }
        }
        
        public static string StandardValue {
            get {
                return ResourceManager.GetString("StandardValue", resourceCulture);
            }
        }
        
        public static string StartedAt {
            get {
                return ResourceManager.GetString("StartedAt", resourceCulture);
            }
        }
        
        public static string StartedBy {
            get {
                return ResourceManager.GetString("StartedBy", resourceCulture);
            }
        }
        
        public static string StartTypeAutomatic {
            get {
                return ResourceManager.GetString("StartTypeAutomatic", resourceCulture);
            }
        }
        
        public static string StartTypeDelayed {
            get {
                return ResourceManager.GetString("StartTypeDelayed", resourceCulture);
            }
        }
        
        public static string StartTypeDisabled {
            get {
                return ResourceManager.GetString("StartTypeDisabled", resourceCulture);
            }
        }
        
        public static string StartTypeManual {
            get {
                return ResourceManager.GetString("StartTypeManual", resourceCulture);
            }
        }
        
        public static string StartupType {
            get {
                return ResourceManager.GetString("StartupType", resourceCulture);
            }
        }
        
        public static string StateActive {
            get {
                return ResourceManager.GetString("StateActive", resourceCulture);
            }
        }
        
        public static string StateNotActive {
            get {
                return ResourceManager.GetString("StateNotActive", resourceCulture);
            }
        }
        
        public static string StateNotContained {
            get {
                return ResourceManager.GetString("StateNotContained", resourceCulture);
            }
        }
        
        public static string StateNotUpToDate {
            get {
                return ResourceManager.GetString("StateNotUpToDate", resourceCulture);
            }
        }
        
        public static string StateUpToDate {
            get {
                return ResourceManager.GetString("StateUpToDate", resourceCulture);
            }
        }
        
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string StatusRunning {
            get {
                return ResourceManager.GetString("StatusRunning", resourceCulture);
            }
        }
        
        public static string StatusStartPending {
            get {
                return ResourceManager.GetString("StatusStartPending", resourceCulture);
            }
        }
        
        public static string StatusStopPending {
            get {
                return ResourceManager.GetString("StatusStopPending", resourceCulture);
            }
        }
        
        public static string Step1Of3 {
            get {
                return ResourceManager.GetString("Step1Of3", resourceCulture);
            }
        }
        
        public static string Step1Of4 {
            get {
                return ResourceManager.GetString("Step1Of4", resourceCulture);
            }
        }
        
        public static string Step1Of5 {
            get {
                return ResourceManager.GetString("Step1Of5", resourceCulture);
            }
        }
        
        public static string Step2Of3 {
            get {
                return ResourceManager.GetString("Step2Of3", resourceCulture);
            }
        }
        
        public static string Step2Of4 {
            get {
                return ResourceManager.GetString("Step2Of4", resourceCulture);
            }
        }
        
        public static string Step2Of5 {
            get {
                return ResourceManager.GetString("Step2Of5", resourceCulture);
            }
        }
        
        public static string Step3Of3 {
            get {
                return ResourceManager.GetString("Step3Of3", resourceCulture);
            }
        }
        
        public static string Step3Of4 {
            get {
                return ResourceManager.GetString("Step3Of4", resourceCulture);
            }
        }
        
        public static string Step3Of5 {
            get {
                return ResourceManager.GetString("Step3Of5", resourceCulture);
            }
        }
        
        public static string Step4Of4 {
            get {
                return ResourceManager.GetString("Step4Of4", resourceCulture);
            }
        }
        
        public static string Step4Of5 {
            get {
                return ResourceManager.GetString("Step4Of5", resourceCulture);
            }
        }
        
        public static string Step5Of5 {
            get {
                return ResourceManager.GetString("Step5Of5", resourceCulture);
            }
        }
        
        public static string StereoPropAllValuesAsList {
            get {
                return ResourceManager.GetString("StereoPropAllValuesAsList", resourceCulture);
            }
        }
        
        public static string StereoPropDisplayInResultRegion {
            get {
                return ResourceManager.GetString("StereoPropDisplayInResultRegion", resourceCulture);
            }
        }
        
        public static string StereoPropHasValueList {
            get {
                return ResourceManager.GetString("StereoPropHasValueList", resourceCulture);
            }
        }
        
        public static string StereoPropValName {
            get {
                return ResourceManager.GetString("StereoPropValName", resourceCulture);
            }
        }
        
        public static string StereoPropValNameValue {
            get {
                return ResourceManager.GetString("StereoPropValNameValue", resourceCulture);
            }
        }
        
        public static string StereoPropValNone {
            get {
                return ResourceManager.GetString("StereoPropValNone", resourceCulture);
            }
        }
        
        public static string StereoPropValValue {
            get {
                return ResourceManager.GetString("StereoPropValValue", resourceCulture);
            }
        }
        
        public static string Stereotype {
            get {
                return ResourceManager.GetString("Stereotype", resourceCulture);
            }
        }
        
        public static string StereotypeOfElementType {
            get {
                return ResourceManager.GetString("StereotypeOfElementType", resourceCulture);
            }
        }
        
        public static string StereotypeTT {
            get {
                return ResourceManager.GetString("StereotypeTT", resourceCulture);
            }
        }
        
        public static string StopRepositoriesAndRememberDialogHeader {
            get {
                return ResourceManager.GetString("StopRepositoriesAndRememberDialogHeader", resourceCulture);
            }
        }
        
        public static string StopRepositoriesAndRememberDialogText {
            get {
                return ResourceManager.GetString("StopRepositoriesAndRememberDialogText", resourceCulture);
            }
        }
        
        public static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }
        
        public static string SubscriptionActivateAskText {
            get {
                return ResourceManager.GetString("SubscriptionActivateAskText", resourceCulture);
            }
        }
        
        public static string SubscriptionDialogHeader {
            get {
                return ResourceManager.GetString("SubscriptionDialogHeader", resourceCulture);
            }
        }
        
        public static string SubscriptionDialogLabelEMail {
            get {
                return ResourceManager.GetString("SubscriptionDialogLabelEMail", resourceCulture);
            }
        }
        
        public static string SubscriptionDialogLabelPassword {
            get {
                return ResourceManager.GetString("SubscriptionDialogLabelPassword", resourceCulture);
            }
        }
        
        public static string SubscriptionDialogPasswordForgotten {
            get {
                return ResourceManager.GetString("SubscriptionDialogPasswordForgotten", resourceCulture);
            }
        }
        
        public static string SubscriptionDialogText {
            get {
                return ResourceManager.GetString("SubscriptionDialogText", resourceCulture);
            }
        }
        
        public static string SubscriptionInvalidPassword {
            get {
                return ResourceManager.GetString("SubscriptionInvalidPassword", resourceCulture);
            }
        }
        
        public static string SubscriptionNoAccount {
            get {
                return ResourceManager.GetString("SubscriptionNoAccount", resourceCulture);
            }
        }
        
        public static string SubscriptionNoAccountSelected {
            get {
                return ResourceManager.GetString("SubscriptionNoAccountSelected", resourceCulture);
            }
        }
    }
}
