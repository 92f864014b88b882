namespace RenmeNia.Nls {
    using System;


    public partial class NlsDlg {

        public static string SubscriptionServiceNotAvailable {
            get {
                return ResourceManager.GetString("SubscriptionServiceNotAvailable", resourceCulture);
            }
        }

        public static string SuperVersion {
            get {
                return ResourceManager.GetString("SuperVersion", resourceCulture);
            }
        }

        public static string SVGGenAllowed {
            get {
                return ResourceManager.GetString("SVGGenAllowed", resourceCulture);
            }
        }

        public static string SVGGenAllowedTT {
            get {
                return ResourceManager.GetString("SVGGenAllowedTT", resourceCulture);
            }
        }

        public static string SVGGenHeader {
            get {
                return ResourceManager.GetString("SVGGenHeader", resourceCulture);
            }
        }

        public static string Symbol {
            get {
                return ResourceManager.GetString("Symbol", resourceCulture);
            }
        }

        public static string SymbolExtern {
            get {
                return ResourceManager.GetString("SymbolExtern", resourceCulture);
            }
        }

        public static string SymbolExternDescription {
            get {
                return ResourceManager.GetString("SymbolExternDescription", resourceCulture);
            }
        }

        public static string SymbolExternHeader {
            get {
                return ResourceManager.GetString("SymbolExternHeader", resourceCulture);
            }
        }

        public static string Symbols {
            get {
                return ResourceManager.GetString("Symbols", resourceCulture);
            }
        }

        public static string SystemInfo {
            get {
                return ResourceManager.GetString("SystemInfo", resourceCulture);
            }
        }

        public static string SystemLoadAverage {
            get {
                return ResourceManager.GetString("SystemLoadAverage", resourceCulture);
            }
        }

        public static string SystemUpTime {
            get {
                return ResourceManager.GetString("SystemUpTime", resourceCulture);
            }
        }

        public static string SystemVariables {
            get {
                return ResourceManager.GetString("SystemVariables", resourceCulture);
            }
        }

        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }

        public static string TableViewDialogHeader {
            get {
                return ResourceManager.GetString("TableViewDialogHeader", resourceCulture);
            }
        }

        public static string TableViewNewHint {
            get {
                return ResourceManager.GetString("TableViewNewHint", resourceCulture);
            }
        }

        public static string TargetValue {
            get {
                return ResourceManager.GetString("TargetValue", resourceCulture);
            }
        }

        public static string TaskDialogButtons {
            get {
                return ResourceManager.GetString("TaskDialogButtons", resourceCulture);
            }
        }

        public static string TaskDialogButtonsCancel {
            get {
                return ResourceManager.GetString("TaskDialogButtonsCancel", resourceCulture);
            }
        }

        public static string TaskDialogButtonsClose {
            get {
                return ResourceManager.GetString("TaskDialogButtonsClose", resourceCulture);
            }
        }

        public static string TaskDialogButtonSingleValueException {
            get {
                return ResourceManager.GetString("TaskDialogButtonSingleValueException", resourceCulture);
            }
        }

        public static string TaskDialogButtonsNo {
            get {
                return ResourceManager.GetString("TaskDialogButtonsNo", resourceCulture);
            }
        }

        public static string TaskDialogButtonsOK {
            get {
                return ResourceManager.GetString("TaskDialogButtonsOK", resourceCulture);
            }
        }

        public static string TaskDialogButtonsRetry {
            get {
                return ResourceManager.GetString("TaskDialogButtonsRetry", resourceCulture);
            }
        }

        public static string TaskDialogButtonsYes {
            get {
                return ResourceManager.GetString("TaskDialogButtonsYes", resourceCulture);
            }
        }

        public static string TaskDialogCommandLinks {
            get {
                return ResourceManager.GetString("TaskDialogCommandLinks", resourceCulture);
            }
        }

        public static string TaskDialogContent {
            get {
                return ResourceManager.GetString("TaskDialogContent", resourceCulture);
            }
        }

        public static string TaskDialogExpandedInformation {
            get {
                return ResourceManager.GetString("TaskDialogExpandedInformation", resourceCulture);
            }
        }

        public static string TaskDialogFooter {
            get {
                return ResourceManager.GetString("TaskDialogFooter", resourceCulture);
            }
        }

        public static string TaskDialogMainInstruction {
            get {
                return ResourceManager.GetString("TaskDialogMainInstruction", resourceCulture);
            }
        }

        public static string TaskDialogNoParentException {
            get {
                return ResourceManager.GetString("TaskDialogNoParentException", resourceCulture);
            }
        }

        public static string TaskDialogRadioButtons {
            get {
                return ResourceManager.GetString("TaskDialogRadioButtons", resourceCulture);
            }
        }

        public static string TaskDialogSetStandardButtonException {
            get {
                return ResourceManager.GetString("TaskDialogSetStandardButtonException", resourceCulture);
            }
        }

        public static string TaskDialogWindowTitle {
            get {
                return ResourceManager.GetString("TaskDialogWindowTitle", resourceCulture);
            }
        }

        public static string TextChangeSetMerge {
            get {
                return ResourceManager.GetString("TextChangeSetMerge", resourceCulture);
            }
        }

        public static string TextDeleteLanguage {
            get {
                return ResourceManager.GetString("TextDeleteLanguage", resourceCulture);
            }
        }

        public static string TextToFind {
            get {
                return ResourceManager.GetString("TextToFind", resourceCulture);
            }
        }

        public static string TheNameWillBeAdjusted {
            get {
                return ResourceManager.GetString("TheNameWillBeAdjusted", resourceCulture);
            }
        }

        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }

        public static string TitleAddDisplayLanguage {
            get {
                return ResourceManager.GetString("TitleAddDisplayLanguage", resourceCulture);
            }
        }

        public static string TitleAttention {
            get {
                return ResourceManager.GetString("TitleAttention", resourceCulture);
            }
        }

        public static string TitleDeleteLanguage {
            get {
                return ResourceManager.GetString("TitleDeleteLanguage", resourceCulture);
            }
        }

        public static string TitleDeleteModel {
            get {
                return ResourceManager.GetString("TitleDeleteModel", resourceCulture);
            }
        }

        public static string TitleDeleteModelVersion {
            get {
                return ResourceManager.GetString("TitleDeleteModelVersion", resourceCulture);
            }
        }

        public static string TitleDeleteProject {
            get {
                return ResourceManager.GetString("TitleDeleteProject", resourceCulture);
            }
        }

        public static string TitleDeleteRecoveryBackup {
            get {
                return ResourceManager.GetString("TitleDeleteRecoveryBackup", resourceCulture);
            }
        }

        public static string TitleDeleteVersionBackup {
            get {
                return ResourceManager.GetString("TitleDeleteVersionBackup", resourceCulture);
            }
        }

        public static string TitleDisplayLanguages {
            get {
                return ResourceManager.GetString("TitleDisplayLanguages", resourceCulture);
            }
        }

        public static string TitleEditDeclaration {
            get {
                return ResourceManager.GetString("TitleEditDeclaration", resourceCulture);
            }
        }

        public static string TitleError {
            get {
                return ResourceManager.GetString("TitleError", resourceCulture);
            }
        }

        public static string TitleInformation {
            get {
                return ResourceManager.GetString("TitleInformation", resourceCulture);
            }
        }

        public static string TitleLockResult {
            get {
                return ResourceManager.GetString("TitleLockResult", resourceCulture);
            }
        }

        public static string TitleLogin {
            get {
                return ResourceManager.GetString("TitleLogin", resourceCulture);
            }
        }

        public static string TitleManage {
            get {
                return ResourceManager.GetString("TitleManage", resourceCulture);
            }
        }

        public static string TitleMergeProgress {
            get {
                return ResourceManager.GetString("TitleMergeProgress", resourceCulture);
            }
        }

        public static string TitleModelLanguage {
            get {
                return ResourceManager.GetString("TitleModelLanguage", resourceCulture);
            }
        }

        public static string TitleProperties {
            get {
                return ResourceManager.GetString("TitleProperties", resourceCulture);
            }
        }

        public static string TitleProtocol {
            get {
                return ResourceManager.GetString("TitleProtocol", resourceCulture);
            }
        }

        public static string TitleQuestion {
            get {
                return ResourceManager.GetString("TitleQuestion", resourceCulture);
            }
        }

        public static string TitleRenameDisplayLanguage {
            get {
                return ResourceManager.GetString("TitleRenameDisplayLanguage", resourceCulture);
            }
        }

        public static string TitleSelectModel {
            get {
                return ResourceManager.GetString("TitleSelectModel", resourceCulture);
            }
        }

        public static string TitleSelectSymbol {
            get {
                return ResourceManager.GetString("TitleSelectSymbol", resourceCulture);
            }
        }

        public static string TitleSelectTypeParameters {
            get {
                return ResourceManager.GetString("TitleSelectTypeParameters", resourceCulture);
            }
        }

        public static string TitleServiceProperties {
            get {
                return ResourceManager.GetString("TitleServiceProperties", resourceCulture);
            }
        }

        public static string TitleSetLabel {
            get {
                return ResourceManager.GetString("TitleSetLabel", resourceCulture);
            }
        }

        public static string TitleSetProperty {
            get {
                return ResourceManager.GetString("TitleSetProperty", resourceCulture);
            }
        }

        public static string TitleSetText {
            get {
                return ResourceManager.GetString("TitleSetText", resourceCulture);
            }
        }

        public static string TitleSortContent {
            get {
                return ResourceManager.GetString("TitleSortContent", resourceCulture);
            }
        }

        public static string TitleWarning {
            get {
                return ResourceManager.GetString("TitleWarning", resourceCulture);
            }
        }

        public static string ToggleBtnCollapseTT {
            get {
                return ResourceManager.GetString("ToggleBtnCollapseTT", resourceCulture);
            }
        }

        public static string ToggleBtnCompartmentCollapseTT {
            get {
                return ResourceManager.GetString("ToggleBtnCompartmentCollapseTT", resourceCulture);
            }
        }

        public static string ToggleBtnCompartmentExpandTT {
            get {
                return ResourceManager.GetString("ToggleBtnCompartmentExpandTT", resourceCulture);
            }
        }

        public static string ToggleBtnExpandTT {
            get {
                return ResourceManager.GetString("ToggleBtnExpandTT", resourceCulture);
            }
        }

        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }

        public static string TranslateByWebservice {
            get {
                return ResourceManager.GetString("TranslateByWebservice", resourceCulture);
            }
        }

        public static string TranslateByWebserviceLanguageNotSupportedTT {
            get {
                return ResourceManager.GetString("TranslateByWebserviceLanguageNotSupportedTT", resourceCulture);
            }
        }

        public static string TranslateByWebserviceTT {
            get {
                return ResourceManager.GetString("TranslateByWebserviceTT", resourceCulture);
            }
        }

        public static string TranslateByWebserviceWizardTT {
            get {
                return ResourceManager.GetString("TranslateByWebserviceWizardTT", resourceCulture);
            }
        }

        public static string TranslateNoKey {
            get {
                return ResourceManager.GetString("TranslateNoKey", resourceCulture);
            }
        }

        public static string TranslateNotSupported {
            get {
                return ResourceManager.GetString("TranslateNotSupported", resourceCulture);
            }
        }

        public static string TranslationApi {
            get {
                return ResourceManager.GetString("TranslationApi", resourceCulture);
            }
        }

        public static string TranslationApiTT {
            get {
                return ResourceManager.GetString("TranslationApiTT", resourceCulture);
            }
        }

        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        public static string TypedElementWizardDeleteSymbolTT {
            get {
                return ResourceManager.GetString("TypedElementWizardDeleteSymbolTT", resourceCulture);
            }
        }

        public static string TypedElementWizardDescriptionHeaderText {
            get {
                return ResourceManager.GetString("TypedElementWizardDescriptionHeaderText", resourceCulture);
            }
        }

        public static string TypedElementWizardFinishHeaderText {
            get {
                return ResourceManager.GetString("TypedElementWizardFinishHeaderText", resourceCulture);
            }
        }

        public static string TypedElementWizardFormatHeaderText {
            get {
                return ResourceManager.GetString("TypedElementWizardFormatHeaderText", resourceCulture);
            }
        }

        public static string TypedElementWizardNameHeaderText {
            get {
                return ResourceManager.GetString("TypedElementWizardNameHeaderText", resourceCulture);
            }
        }

        public static string TypedElementWizardProfileHeaderText {
            get {
                return ResourceManager.GetString("TypedElementWizardProfileHeaderText", resourceCulture);
            }
        }

        public static string TypedElementWizardProfileHeaderText2 {
            get {
                return ResourceManager.GetString("TypedElementWizardProfileHeaderText2", resourceCulture);
            }
        }

        public static string TypedElementWizardProfileHeaderWarning {
            get {
                return ResourceManager.GetString("TypedElementWizardProfileHeaderWarning", resourceCulture);
            }
        }

        public static string TypedElementWizardPropertiesBoolHeaderText {
            get {
                return ResourceManager.GetString("TypedElementWizardPropertiesBoolHeaderText", resourceCulture);
            }
        }

        public static string TypedElementWizardPropertiesEnumHeaderText {
            get {
                return ResourceManager.GetString("TypedElementWizardPropertiesEnumHeaderText", resourceCulture);
            }
        }

        public static string TypedElementWizardPropertiesHeaderText {
            get {
                return ResourceManager.GetString("TypedElementWizardPropertiesHeaderText", resourceCulture);
            }
        }

        public static string TypedElementWizardSelectColorTT {
            get {
                return ResourceManager.GetString("TypedElementWizardSelectColorTT", resourceCulture);
            }
        }

        public static string TypedElementWizardSelectSymbolTT {
            get {
                return ResourceManager.GetString("TypedElementWizardSelectSymbolTT", resourceCulture);
            }
        }

        public static string TypedElementWizardValuesHeaderText {
            get {
                return ResourceManager.GetString("TypedElementWizardValuesHeaderText", resourceCulture);
            }
        }

        public static string TypeParameterExpressionTT {
            get {
                return ResourceManager.GetString("TypeParameterExpressionTT", resourceCulture);
            }
        }

        public static string TypeParameterSelectElementControlTT {
            get {
                return ResourceManager.GetString("TypeParameterSelectElementControlTT", resourceCulture);
            }
        }

        public static string UCDeleteGroups {
            get {
                return ResourceManager.GetString("UCDeleteGroups", resourceCulture);
            }
        }

        public static string UCDeleteOneGroup {
            get {
                return ResourceManager.GetString("UCDeleteOneGroup", resourceCulture);
            }
        }

        public static string UCDeleteOneRole {
            get {
                return ResourceManager.GetString("UCDeleteOneRole", resourceCulture);
            }
        }

        public static string UCDeleteOneUser {
            get {
                return ResourceManager.GetString("UCDeleteOneUser", resourceCulture);
            }
        }

        public static string UCDeleteRemoveAssignment {
            get {
                return ResourceManager.GetString("UCDeleteRemoveAssignment", resourceCulture);
            }
        }

        public static string UCDeleteRoles {
            get {
                return ResourceManager.GetString("UCDeleteRoles", resourceCulture);
            }
        }

        public static string UCDeleteRules {
            get {
                return ResourceManager.GetString("UCDeleteRules", resourceCulture);
            }
        }

        public static string UCDeleteRulesFromOwner {
            get {
                return ResourceManager.GetString("UCDeleteRulesFromOwner", resourceCulture);
            }
        }

        public static string UCDeleteTextGroup {
            get {
                return ResourceManager.GetString("UCDeleteTextGroup", resourceCulture);
            }
        }

        public static string UCDeleteTextLoginrule {
            get {
                return ResourceManager.GetString("UCDeleteTextLoginrule", resourceCulture);
            }
        }

        public static string UCDeleteTextLoginruleNoVersion {
            get {
                return ResourceManager.GetString("UCDeleteTextLoginruleNoVersion", resourceCulture);
            }
        }

        public static string UCDeleteTextLoginrules {
            get {
                return ResourceManager.GetString("UCDeleteTextLoginrules", resourceCulture);
            }
        }

        public static string UCDeleteTextLoginruleVersion {
            get {
                return ResourceManager.GetString("UCDeleteTextLoginruleVersion", resourceCulture);
            }
        }

        public static string UCDeleteTextModeladministratorrule {
            get {
                return ResourceManager.GetString("UCDeleteTextModeladministratorrule", resourceCulture);
            }
        }

        public static string UCDeleteTextModeladministratorruleNoVersion {
            get {
                return ResourceManager.GetString("UCDeleteTextModeladministratorruleNoVersion", resourceCulture);
            }
        }

        public static string UCDeleteTextModeladministratorrules {
            get {
                return ResourceManager.GetString("UCDeleteTextModeladministratorrules", resourceCulture);
            }
        }

        public static string UCDeleteTextModeladministratorruleVersion {
            get {
                return ResourceManager.GetString("UCDeleteTextModeladministratorruleVersion", resourceCulture);
            }
        }

        public static string UCDeleteTextModelserverrule {
            get {
                return ResourceManager.GetString("UCDeleteTextModelserverrule", resourceCulture);
            }
        }

        public static string UCDeleteTextModelserverrules {
            get {
                return ResourceManager.GetString("UCDeleteTextModelserverrules", resourceCulture);
            }
        }

        public static string UCDeleteTextUser {
            get {
                return ResourceManager.GetString("UCDeleteTextUser", resourceCulture);
            }
        }

        public static string UCDeleteTextVersionrule {
            get {
                return ResourceManager.GetString("UCDeleteTextVersionrule", resourceCulture);
            }
        }

        public static string UCDeleteTextVersionrules {
            get {
                return ResourceManager.GetString("UCDeleteTextVersionrules", resourceCulture);
            }
        }

        public static string UCDeleteTitleDeleteFromUserManagement {
            get {
                return ResourceManager.GetString("UCDeleteTitleDeleteFromUserManagement", resourceCulture);
            }
        }

        public static string UCDeleteTitleRemoveAssignment {
            get {
                return ResourceManager.GetString("UCDeleteTitleRemoveAssignment", resourceCulture);
            }
        }

        public static string UCDeleteUsers {
            get {
                return ResourceManager.GetString("UCDeleteUsers", resourceCulture);
            }
        }

        public static string UninstallService {
            get {
                return ResourceManager.GetString("UninstallService", resourceCulture);
            }
        }

        public static string Uniqueness {
            get {
                return ResourceManager.GetString("Uniqueness", resourceCulture);
            }
        }

        public static string UniquenessNoAdditionalChecking {
            get {
                return ResourceManager.GetString("UniquenessNoAdditionalChecking", resourceCulture);
            }
        }

        public static string UniquenessUniqueWithinCurrentModel {
            get {
                return ResourceManager.GetString("UniquenessUniqueWithinCurrentModel", resourceCulture);
            }
        }

        public static string UniquenessUniqueWithinCurrentSystemModel {
            get {
                return ResourceManager.GetString("UniquenessUniqueWithinCurrentSystemModel", resourceCulture);
            }
        }

        public static string UniquenessUniqueWithinEntireInnovatorModel {
            get {
                return ResourceManager.GetString("UniquenessUniqueWithinEntireInnovatorModel", resourceCulture);
            }
        }

        public static string UniquenessUseOnlyElementsOfCurrentNamespace {
            get {
                return ResourceManager.GetString("UniquenessUseOnlyElementsOfCurrentNamespace", resourceCulture);
            }
        }

        public static string unlimited {
            get {
                return ResourceManager.GetString("unlimited", resourceCulture);
            }
        }

        public static string UpdateDescription {
            get {
                return ResourceManager.GetString("UpdateDescription", resourceCulture);
            }
        }

        public static string UpdateHeader {
            get {
                return ResourceManager.GetString("UpdateHeader", resourceCulture);
            }
        }

        public static string UpdateInfoCouldNotBeLoaded {
            get {
                return ResourceManager.GetString("UpdateInfoCouldNotBeLoaded", resourceCulture);
            }
        }

        public static string UpdateInterval {
            get {
                return ResourceManager.GetString("UpdateInterval", resourceCulture);
            }
        }

        public static string UpdateProfilesDescriptionLine1 {
            get {
                return ResourceManager.GetString("UpdateProfilesDescriptionLine1", resourceCulture);
            }
        }

        public static string UpdateProfilesDescriptionLine2 {
            get {
                return ResourceManager.GetString("UpdateProfilesDescriptionLine2", resourceCulture);
            }
        }

        public static string UpdateProfilesHeader {
            get {
                return ResourceManager.GetString("UpdateProfilesHeader", resourceCulture);
            }
        }

        public static string UpdateProfilesTitle {
            get {
                return ResourceManager.GetString("UpdateProfilesTitle", resourceCulture);
            }
        }

        public static string UpdateTimes {
            get {
                return ResourceManager.GetString("UpdateTimes", resourceCulture);
            }
        }

        public static string UpperValue {
            get {
                return ResourceManager.GetString("UpperValue", resourceCulture);
            }
        }

        public static string UseAllRoles {
            get {
                return ResourceManager.GetString("UseAllRoles", resourceCulture);
            }
        }

        public static string UseAllRolesTT {
            get {
                return ResourceManager.GetString("UseAllRolesTT", resourceCulture);
            }
        }

        public static string UseInDocumentation {
            get {
                return ResourceManager.GetString("UseInDocumentation", resourceCulture);
            }
        }

        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }

        public static string UserAbort {
            get {
                return ResourceManager.GetString("UserAbort", resourceCulture);
            }
        }

        public static string UserAdministratorLogin {
            get {
                return ResourceManager.GetString("UserAdministratorLogin", resourceCulture);
            }
        }

        public static string UserAdministratorStatus {
            get {
                return ResourceManager.GetString("UserAdministratorStatus", resourceCulture);
            }
        }

        public static string UserConf_ChangeOrder {
            get {
                return ResourceManager.GetString("UserConf_ChangeOrder", resourceCulture);
            }
        }

        public static string UserConf_ExportDialogTitle {
            get {
                return ResourceManager.GetString("UserConf_ExportDialogTitle", resourceCulture);
            }
        }

        public static string UserConf_ImportDialogTitle {
            get {
                return ResourceManager.GetString("UserConf_ImportDialogTitle", resourceCulture);
            }
        }

        public static string UserConfig_AccessColumnHeader {
            get {
                return ResourceManager.GetString("UserConfig_AccessColumnHeader", resourceCulture);
            }
        }

        public static string UserConfig_AccessColumnHeaderTT {
            get {
                return ResourceManager.GetString("UserConfig_AccessColumnHeaderTT", resourceCulture);
            }
        }

        public static string UserConfig_AdminRule {
            get {
                return ResourceManager.GetString("UserConfig_AdminRule", resourceCulture);
            }
        }

        public static string UserConfig_AdminRuleCreate {
            get {
                return ResourceManager.GetString("UserConfig_AdminRuleCreate", resourceCulture);
            }
        }

        public static string UserConfig_AdminRuleModify {
            get {
                return ResourceManager.GetString("UserConfig_AdminRuleModify", resourceCulture);
            }
        }

        public static string UserConfig_AdminRules {
            get {
                return ResourceManager.GetString("UserConfig_AdminRules", resourceCulture);
            }
        }

        public static string UserConfig_Api {
            get {
                return ResourceManager.GetString("UserConfig_Api", resourceCulture);
            }
        }

        public static string UserConfig_ApiHeaderText {
            get {
                return ResourceManager.GetString("UserConfig_ApiHeaderText", resourceCulture);
            }
        }

        public static string UserConfig_ApiHeaderTT {
            get {
                return ResourceManager.GetString("UserConfig_ApiHeaderTT", resourceCulture);
            }
        }

        public static string UserConfig_ApiTextApi {
            get {
                return ResourceManager.GetString("UserConfig_ApiTextApi", resourceCulture);
            }
        }

        public static string UserConfig_ApiTextStar {
            get {
                return ResourceManager.GetString("UserConfig_ApiTextStar", resourceCulture);
            }
        }

        public static string UserConfig_ApiTT {
            get {
                return ResourceManager.GetString("UserConfig_ApiTT", resourceCulture);
            }
        }

        public static string UserConfig_AssignedGroups {
            get {
                return ResourceManager.GetString("UserConfig_AssignedGroups", resourceCulture);
            }
        }

        public static string UserConfig_AssignGroupsForUser {
            get {
                return ResourceManager.GetString("UserConfig_AssignGroupsForUser", resourceCulture);
            }
        }

        public static string UserConfig_AssignMemberForGroup {
            get {
                return ResourceManager.GetString("UserConfig_AssignMemberForGroup", resourceCulture);
            }
        }

        public static string UserConfig_AssignParentForGroup {
            get {
                return ResourceManager.GetString("UserConfig_AssignParentForGroup", resourceCulture);
            }
        }

        public static string UserConfig_AutoNoTT {
            get {
                return ResourceManager.GetString("UserConfig_AutoNoTT", resourceCulture);
            }
        }

        public static string UserConfig_AutoTT {
            get {
                return ResourceManager.GetString("UserConfig_AutoTT", resourceCulture);
            }
        }

        public static string UserConfig_AutoYesTT {
            get {
                return ResourceManager.GetString("UserConfig_AutoYesTT", resourceCulture);
            }
        }

        public static string UserConfig_BtnExpand {
            get {
                return ResourceManager.GetString("UserConfig_BtnExpand", resourceCulture);
            }
        }

        public static string UserConfig_BtnReplace {
            get {
                return ResourceManager.GetString("UserConfig_BtnReplace", resourceCulture);
            }
        }

        public static string UserConfig_CheckAllTT {
            get {
                return ResourceManager.GetString("UserConfig_CheckAllTT", resourceCulture);
            }
        }

        public static string UserConfig_CheckedEntriesWillBeImportedTT {
            get {
                return ResourceManager.GetString("UserConfig_CheckedEntriesWillBeImportedTT", resourceCulture);
            }
        }

        public static string UserConfig_ConfigureBtn {
            get {
                return ResourceManager.GetString("UserConfig_ConfigureBtn", resourceCulture);
            }
        }

        public static string UserConfig_ConfigureBtnTT {
            get {
                return ResourceManager.GetString("UserConfig_ConfigureBtnTT", resourceCulture);
            }
        }

        public static string UserConfig_Domain {
            get {
                return ResourceManager.GetString("UserConfig_Domain", resourceCulture);
            }
        }

        public static string UserConfig_DomainForGroupTT {
            get {
                return ResourceManager.GetString("UserConfig_DomainForGroupTT", resourceCulture);
            }
        }

        public static string UserConfig_DomainForUserTT {
            get {
                return ResourceManager.GetString("UserConfig_DomainForUserTT", resourceCulture);
            }
        }

        public static string UserConfig_DomainTT {
            get {
                return ResourceManager.GetString("UserConfig_DomainTT", resourceCulture);
            }
        }

        public static string UserConfig_EMail {
            get {
                return ResourceManager.GetString("UserConfig_EMail", resourceCulture);
            }
        }

        public static string UserConfig_EMailTT {
            get {
                return ResourceManager.GetString("UserConfig_EMailTT", resourceCulture);
            }
        }

        public static string UserConfig_ExportBtn {
            get {
                return ResourceManager.GetString("UserConfig_ExportBtn", resourceCulture);
            }
        }

        public static string UserConfig_Group {
            get {
                return ResourceManager.GetString("UserConfig_Group", resourceCulture);
            }
        }

        public static string UserConfig_GroupAdminShowTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupAdminShowTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupAdminShowYesTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupAdminShowYesTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupAdminTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupAdminTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupAlreadyExists {
            get {
                return ResourceManager.GetString("UserConfig_GroupAlreadyExists", resourceCulture);
            }
        }

        public static string UserConfig_GroupCreate {
            get {
                return ResourceManager.GetString("UserConfig_GroupCreate", resourceCulture);
            }
        }

        public static string UserConfig_GroupEnvironShowTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupEnvironShowTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupEnvironShowYesTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupEnvironShowYesTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupEnvironTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupEnvironTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupFilter {
            get {
                return ResourceManager.GetString("UserConfig_GroupFilter", resourceCulture);
            }
        }

        public static string UserConfig_GroupGroupMembers {
            get {
                return ResourceManager.GetString("UserConfig_GroupGroupMembers", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasAdmRuleTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasAdmRuleTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasAdmRuleYesTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasAdmRuleYesTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasGroupsTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasGroupsTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasGroupsYesTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasGroupsYesTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasMdladmRuleTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasMdladmRuleTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasMdladmRuleYesTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasMdladmRuleYesTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasMembersTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasMembersTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasMembersYesTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasMembersYesTT", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasNoAdminRules {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasNoAdminRules", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasNoGroups {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasNoGroups", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasNoMdladmRules {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasNoMdladmRules", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasNoRules {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasNoRules", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasNoUsers {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasNoUsers", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasNoVersionRules {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasNoVersionRules", resourceCulture);
            }
        }

        public static string UserConfig_GroupHasRuleTT {
            get {
                return ResourceManager.GetString("UserConfig_GroupHasRuleTT", resourceCulture);
            }
        }
    }
}
