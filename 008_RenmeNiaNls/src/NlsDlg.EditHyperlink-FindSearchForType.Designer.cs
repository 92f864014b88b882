namespace RenmeNia.Nls {
    using System;
    
    
    public partial class NlsDlg {
        
        public static string EditHyperlinkAddress {
            get {
                return ResourceManager.GetString("EditHyperlinkAddress", resourceCulture);
            }
        }
        
        public static string EditionChangedBody {
            get {
                return ResourceManager.GetString("EditionChangedBody", resourceCulture);
            }
        }
        
        public static string EditionChangedHeader {
            get {
                return ResourceManager.GetString("EditionChangedHeader", resourceCulture);
            }
        }
        
        public static string EditionChangedTitle {
            get {
                return ResourceManager.GetString("EditionChangedTitle", resourceCulture);
            }
        }
        
        public static string EditionChoose {
            get {
                return ResourceManager.GetString("EditionChoose", resourceCulture);
            }
        }
        
        public static string EditionChooseHeader {
            get {
                return ResourceManager.GetString("EditionChooseHeader", resourceCulture);
            }
        }
        
        public static string EditionLicensee {
            get {
                return ResourceManager.GetString("EditionLicensee", resourceCulture);
            }
        }
        
        public static string EditionLicenseeHeader {
            get {
                return ResourceManager.GetString("EditionLicenseeHeader", resourceCulture);
            }
        }
        
        public static string EditionTitle {
            get {
                return ResourceManager.GetString("EditionTitle", resourceCulture);
            }
        }
        
        public static string EditModifyTableColumnColText {
            get {
                return ResourceManager.GetString("EditModifyTableColumnColText", resourceCulture);
            }
        }
        
        public static string EditModifyTableDlgHeader {
            get {
                return ResourceManager.GetString("EditModifyTableDlgHeader", resourceCulture);
            }
        }
        
        public static string EditModifyTableDlgTitle {
            get {
                return ResourceManager.GetString("EditModifyTableDlgTitle", resourceCulture);
            }
        }
        
        public static string EditModifyTableDlgTT {
            get {
                return ResourceManager.GetString("EditModifyTableDlgTT", resourceCulture);
            }
        }
        
        public static string EditModifyTableUnitColText {
            get {
                return ResourceManager.GetString("EditModifyTableUnitColText", resourceCulture);
            }
        }
        
        public static string EditModifyTableUnitValCM {
            get {
                return ResourceManager.GetString("EditModifyTableUnitValCM", resourceCulture);
            }
        }
        
        public static string EditModifyTableUnitValProp {
            get {
                return ResourceManager.GetString("EditModifyTableUnitValProp", resourceCulture);
            }
        }
        
        public static string EditModifyTableValueColText {
            get {
                return ResourceManager.GetString("EditModifyTableValueColText", resourceCulture);
            }
        }
        
        public static string EditTitleEditHyperlink {
            get {
                return ResourceManager.GetString("EditTitleEditHyperlink", resourceCulture);
            }
        }
        
        public static string EditTitleInsertHyperlink {
            get {
                return ResourceManager.GetString("EditTitleInsertHyperlink", resourceCulture);
            }
        }
        
        public static string Element {
            get {
                return ResourceManager.GetString("Element", resourceCulture);
            }
        }
        
        public static string ElementFilterAttribute1 {
            get {
                return ResourceManager.GetString("ElementFilterAttribute1", resourceCulture);
            }
        }
        
        public static string ElementFilterAttribute2 {
            get {
                return ResourceManager.GetString("ElementFilterAttribute2", resourceCulture);
            }
        }
        
        public static string ElementFilterAttribute3 {
            get {
                return ResourceManager.GetString("ElementFilterAttribute3", resourceCulture);
            }
        }
        
        public static string ElementFilterNoEffect {
            get {
                return ResourceManager.GetString("ElementFilterNoEffect", resourceCulture);
            }
        }
        
        public static string ElementFilterShowAttributeTT {
            get {
                return ResourceManager.GetString("ElementFilterShowAttributeTT", resourceCulture);
            }
        }
        
        public static string ElementFilterShowNameAndValue {
            get {
                return ResourceManager.GetString("ElementFilterShowNameAndValue", resourceCulture);
            }
        }
        
        public static string ElementFilterShowNameAndValueTT {
            get {
                return ResourceManager.GetString("ElementFilterShowNameAndValueTT", resourceCulture);
            }
        }
        
        public static string ElementFilterShowSymbol {
            get {
                return ResourceManager.GetString("ElementFilterShowSymbol", resourceCulture);
            }
        }
        
        public static string ElementFilterShowSymbolTT {
            get {
                return ResourceManager.GetString("ElementFilterShowSymbolTT", resourceCulture);
            }
        }
        
        public static string ElementFilterShowValueOnly {
            get {
                return ResourceManager.GetString("ElementFilterShowValueOnly", resourceCulture);
            }
        }
        
        public static string ElementFilterShowValueOnlyTT {
            get {
                return ResourceManager.GetString("ElementFilterShowValueOnlyTT", resourceCulture);
            }
        }
        
        public static string ElementsCanBeAdded {
            get {
                return ResourceManager.GetString("ElementsCanBeAdded", resourceCulture);
            }
        }
        
        public static string ElementsCanBeRemoved {
            get {
                return ResourceManager.GetString("ElementsCanBeRemoved", resourceCulture);
            }
        }
        
        public static string ElementTT {
            get {
                return ResourceManager.GetString("ElementTT", resourceCulture);
            }
        }
        
        public static string ElementType {
            get {
                return ResourceManager.GetString("ElementType", resourceCulture);
            }
        }
        
        public static string ElementTypeTT {
            get {
                return ResourceManager.GetString("ElementTypeTT", resourceCulture);
            }
        }
        
        public static string EMailNotification {
            get {
                return ResourceManager.GetString("EMailNotification", resourceCulture);
            }
        }
        
        public static string EMailNotificationText {
            get {
                return ResourceManager.GetString("EMailNotificationText", resourceCulture);
            }
        }
        
        public static string EndDate {
            get {
                return ResourceManager.GetString("EndDate", resourceCulture);
            }
        }
        
        public static string Enum {
            get {
                return ResourceManager.GetString("Enum", resourceCulture);
            }
        }
        
        public static string EnvVarHELP_TT {
            get {
                return ResourceManager.GetString("EnvVarHELP_TT", resourceCulture);
            }
        }
        
        public static string EnvVarINO_NAT_HOSTNAME_TT {
            get {
                return ResourceManager.GetString("EnvVarINO_NAT_HOSTNAME_TT", resourceCulture);
            }
        }
        
        public static string EnvVarINODIR_TT {
            get {
                return ResourceManager.GetString("EnvVarINODIR_TT", resourceCulture);
            }
        }
        
        public static string EnvVarINOHOME_TT {
            get {
                return ResourceManager.GetString("EnvVarINOHOME_TT", resourceCulture);
            }
        }
        
        public static string EnvVarINOHOST_TT {
            get {
                return ResourceManager.GetString("EnvVarINOHOST_TT", resourceCulture);
            }
        }
        
        public static string EnvVarINOICON_TT {
            get {
                return ResourceManager.GetString("EnvVarINOICON_TT", resourceCulture);
            }
        }
        
        public static string EnvVarINOLANG_TT {
            get {
                return ResourceManager.GetString("EnvVarINOLANG_TT", resourceCulture);
            }
        }
        
        public static string EnvVarINOLIC_TT {
            get {
                return ResourceManager.GetString("EnvVarINOLIC_TT", resourceCulture);
            }
        }
        
        public static string EnvVarINONOTIFY_TT {
            get {
                return ResourceManager.GetString("EnvVarINONOTIFY_TT", resourceCulture);
            }
        }
        
        public static string EnvVarINOPRJ_TT {
            get {
                return ResourceManager.GetString("EnvVarINOPRJ_TT", resourceCulture);
            }
        }
        
        public static string EnvVarINOSRV_INFORM_TIME_TT {
            get {
                return ResourceManager.GetString("EnvVarINOSRV_INFORM_TIME_TT", resourceCulture);
            }
        }
        
        public static string EnvVarINOTMP_TT {
            get {
                return ResourceManager.GetString("EnvVarINOTMP_TT", resourceCulture);
            }
        }
        
        public static string ErDbDeletePreset {
            get {
                return ResourceManager.GetString("ErDbDeletePreset", resourceCulture);
            }
        }
        
        public static string ErDbDeletePresetTT {
            get {
                return ResourceManager.GetString("ErDbDeletePresetTT", resourceCulture);
            }
        }
        
        public static string ErDbNewPreset {
            get {
                return ResourceManager.GetString("ErDbNewPreset", resourceCulture);
            }
        }
        
        public static string ErDbPresetDialogTitle {
            get {
                return ResourceManager.GetString("ErDbPresetDialogTitle", resourceCulture);
            }
        }
        
        public static string ErDbSaveCurrentAsPreset {
            get {
                return ResourceManager.GetString("ErDbSaveCurrentAsPreset", resourceCulture);
            }
        }
        
        public static string ErDbSaveCurrentAsPresetTT {
            get {
                return ResourceManager.GetString("ErDbSaveCurrentAsPresetTT", resourceCulture);
            }
        }
        
        public static string ErDbSelectPresetName {
            get {
                return ResourceManager.GetString("ErDbSelectPresetName", resourceCulture);
            }
        }
        
        public static string ErDbSelectPresetNameLabel {
            get {
                return ResourceManager.GetString("ErDbSelectPresetNameLabel", resourceCulture);
            }
        }
        
        public static string ErrCommandNotExecutable {
            get {
                return ResourceManager.GetString("ErrCommandNotExecutable", resourceCulture);
            }
        }
        
        public static string ErrImportFailed {
            get {
                return ResourceManager.GetString("ErrImportFailed", resourceCulture);
            }
        }
        
        public static string ErrNoNavigation {
            get {
                return ResourceManager.GetString("ErrNoNavigation", resourceCulture);
            }
        }
        
        public static string ErrorAbsolutelyNoVersionRights {
            get {
                return ResourceManager.GetString("ErrorAbsolutelyNoVersionRights", resourceCulture);
            }
        }
        
        public static string ErrorMissingDirectoryName {
            get {
                return ResourceManager.GetString("ErrorMissingDirectoryName", resourceCulture);
            }
        }
        
        public static string ErrorMissingRepositoryName {
            get {
                return ResourceManager.GetString("ErrorMissingRepositoryName", resourceCulture);
            }
        }
        
        public static string ErrorText {
            get {
                return ResourceManager.GetString("ErrorText", resourceCulture);
            }
        }
        
        public static string Events {
            get {
                return ResourceManager.GetString("Events", resourceCulture);
            }
        }
        
        public static string Exact {
            get {
                return ResourceManager.GetString("Exact", resourceCulture);
            }
        }
        
        public static string ExistsAlready {
            get {
                return ResourceManager.GetString("ExistsAlready", resourceCulture);
            }
        }
        
        public static string ExpirationDate {
            get {
                return ResourceManager.GetString("ExpirationDate", resourceCulture);
            }
        }
        
        public static string ExpirationDateHint {
            get {
                return ResourceManager.GetString("ExpirationDateHint", resourceCulture);
            }
        }
        
        public static string ExportDialogHeader {
            get {
                return ResourceManager.GetString("ExportDialogHeader", resourceCulture);
            }
        }
        
        public static string ExportedFile {
            get {
                return ResourceManager.GetString("ExportedFile", resourceCulture);
            }
        }
        
        public static string ExportFailed {
            get {
                return ResourceManager.GetString("ExportFailed", resourceCulture);
            }
        }
        
        public static string ExportFolder {
            get {
                return ResourceManager.GetString("ExportFolder", resourceCulture);
            }
        }
        
        public static string ExportHintDirectory {
            get {
                return ResourceManager.GetString("ExportHintDirectory", resourceCulture);
            }
        }
        
        public static string ExportHintModels {
            get {
                return ResourceManager.GetString("ExportHintModels", resourceCulture);
            }
        }
        
        public static string ExportHintRepository {
            get {
                return ResourceManager.GetString("ExportHintRepository", resourceCulture);
            }
        }
        
        public static string ExportStartRepository {
            get {
                return ResourceManager.GetString("ExportStartRepository", resourceCulture);
            }
        }
        
        public static string ExportSuccessful {
            get {
                return ResourceManager.GetString("ExportSuccessful", resourceCulture);
            }
        }
        
        public static string Extension {
            get {
                return ResourceManager.GetString("Extension", resourceCulture);
            }
        }
        
        public static string ExternProjectLicensesText {
            get {
                return ResourceManager.GetString("ExternProjectLicensesText", resourceCulture);
            }
        }
        
        public static string ExternProjectPropText {
            get {
                return ResourceManager.GetString("ExternProjectPropText", resourceCulture);
            }
        }
        
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        public static string FileExistsOverwrite {
            get {
                return ResourceManager.GetString("FileExistsOverwrite", resourceCulture);
            }
        }
        
        public static string FileExistsOverwriteHeader {
            get {
                return ResourceManager.GetString("FileExistsOverwriteHeader", resourceCulture);
            }
        }
        
        public static string FileNameAuthorizedUsers {
            get {
                return ResourceManager.GetString("FileNameAuthorizedUsers", resourceCulture);
            }
        }
        
        public static string FileStatusCurrent {
            get {
                return ResourceManager.GetString("FileStatusCurrent", resourceCulture);
            }
        }
        
        public static string FileStatusCurrentTT {
            get {
                return ResourceManager.GetString("FileStatusCurrentTT", resourceCulture);
            }
        }
        
        public static string FileStatusNotRecommended {
            get {
                return ResourceManager.GetString("FileStatusNotRecommended", resourceCulture);
            }
        }
        
        public static string FileStatusNotRecommendedTT {
            get {
                return ResourceManager.GetString("FileStatusNotRecommendedTT", resourceCulture);
            }
        }
        
        public static string FileStatusNotRequired {
            get {
                return ResourceManager.GetString("FileStatusNotRequired", resourceCulture);
            }
        }
        
        public static string FileStatusNotRequiredTT {
            get {
                return ResourceManager.GetString("FileStatusNotRequiredTT", resourceCulture);
            }
        }
        
        public static string FileStatusRecommended {
            get {
                return ResourceManager.GetString("FileStatusRecommended", resourceCulture);
            }
        }
        
        public static string FileStatusRecommendedTT {
            get {
                return ResourceManager.GetString("FileStatusRecommendedTT", resourceCulture);
            }
        }
        
        public static string FileStatusWrongVersion {
            get {
                return ResourceManager.GetString("FileStatusWrongVersion", resourceCulture);
            }
        }
        
        public static string FileVersion {
            get {
                return ResourceManager.GetString("FileVersion", resourceCulture);
            }
        }
        
        public static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }
        
        public static string FilterActive {
            get {
                return ResourceManager.GetString("FilterActive", resourceCulture);
            }
        }
        
        public static string FilterAllFilesSelection {
            get {
                return ResourceManager.GetString("FilterAllFilesSelection", resourceCulture);
            }
        }
        
        public static string FilterAobExtension {
            get {
                return ResourceManager.GetString("FilterAobExtension", resourceCulture);
            }
        }
        
        public static string FilterAobFilesSelection {
            get {
                return ResourceManager.GetString("FilterAobFilesSelection", resourceCulture);
            }
        }
        
        public static string FilterApplications {
            get {
                return ResourceManager.GetString("FilterApplications", resourceCulture);
            }
        }
        
        public static string FilterConfigFiles {
            get {
                return ResourceManager.GetString("FilterConfigFiles", resourceCulture);
            }
        }
        
        public static string FilterDDLFiles {
            get {
                return ResourceManager.GetString("FilterDDLFiles", resourceCulture);
            }
        }
        
        public static string FilterListHeaderHide {
            get {
                return ResourceManager.GetString("FilterListHeaderHide", resourceCulture);
            }
        }
        
        public static string FilterListHeaderShow {
            get {
                return ResourceManager.GetString("FilterListHeaderShow", resourceCulture);
            }
        }
        
        public static string FilterLocalModelSelection {
            get {
                return ResourceManager.GetString("FilterLocalModelSelection", resourceCulture);
            }
        }
        
        public static string FilterLogFiles {
            get {
                return ResourceManager.GetString("FilterLogFiles", resourceCulture);
            }
        }
        
        public static string FilterLrExtension {
            get {
                return ResourceManager.GetString("FilterLrExtension", resourceCulture);
            }
        }
        
        public static string FilterLrFilesSelection {
            get {
                return ResourceManager.GetString("FilterLrFilesSelection", resourceCulture);
            }
        }
        
        public static string FilterOptions {
            get {
                return ResourceManager.GetString("FilterOptions", resourceCulture);
            }
        }
        
        public static string FilterTextFilesSelection {
            get {
                return ResourceManager.GetString("FilterTextFilesSelection", resourceCulture);
            }
        }
        
        public static string FilterXMLFilesSelection {
            get {
                return ResourceManager.GetString("FilterXMLFilesSelection", resourceCulture);
            }
        }
        
        public static string FinalStepModelEditorText {
            get {
                return ResourceManager.GetString("FinalStepModelEditorText", resourceCulture);
            }
        }
        
        public static string FinalStepModelEditorTextNoAdmin {
            get {
                return ResourceManager.GetString("FinalStepModelEditorTextNoAdmin", resourceCulture);
            }
        }
        
        public static string FindAnnotationEditFieldTT {
            get {
                return ResourceManager.GetString("FindAnnotationEditFieldTT", resourceCulture);
            }
        }
        
        public static string FindAny {
            get {
                return ResourceManager.GetString("FindAny", resourceCulture);
            }
        }
        
        public static string FindConfigurationTT {
            get {
                return ResourceManager.GetString("FindConfigurationTT", resourceCulture);
            }
        }
        
        public static string FindContainedTextTT {
            get {
                return ResourceManager.GetString("FindContainedTextTT", resourceCulture);
            }
        }
        
        public static string FindDelete {
            get {
                return ResourceManager.GetString("FindDelete", resourceCulture);
            }
        }
        
        public static string FindDeleteTitle {
            get {
                return ResourceManager.GetString("FindDeleteTitle", resourceCulture);
            }
        }
        
        public static string FindDescriptionDE {
            get {
                return ResourceManager.GetString("FindDescriptionDE", resourceCulture);
            }
        }
        
        public static string FindDescriptionEN {
            get {
                return ResourceManager.GetString("FindDescriptionEN", resourceCulture);
            }
        }
        
        public static string FindDialogTitle {
            get {
                return ResourceManager.GetString("FindDialogTitle", resourceCulture);
            }
        }
        
        public static string FindEmptyStringHeader {
            get {
                return ResourceManager.GetString("FindEmptyStringHeader", resourceCulture);
            }
        }
        
        public static string FindEmptyStringText {
            get {
                return ResourceManager.GetString("FindEmptyStringText", resourceCulture);
            }
        }
        
        public static string FindFindNext {
            get {
                return ResourceManager.GetString("FindFindNext", resourceCulture);
            }
        }
        
        public static string FindFrom {
            get {
                return ResourceManager.GetString("FindFrom", resourceCulture);
            }
        }
        
        public static string FindGrpConditions {
            get {
                return ResourceManager.GetString("FindGrpConditions", resourceCulture);
            }
        }
        
        public static string FindGrpResultOptions {
            get {
                return ResourceManager.GetString("FindGrpResultOptions", resourceCulture);
            }
        }
        
        public static string FindGrpSearchOptions {
            get {
                return ResourceManager.GetString("FindGrpSearchOptions", resourceCulture);
            }
        }
        
        public static string FindHeaderAnnotationSearchPage {
            get {
                return ResourceManager.GetString("FindHeaderAnnotationSearchPage", resourceCulture);
            }
        }
        
        public static string FindHeaderHistorySearchPage {
            get {
                return ResourceManager.GetString("FindHeaderHistorySearchPage", resourceCulture);
            }
        }
        
        public static string FindHeaderLabelSearchPage {
            get {
                return ResourceManager.GetString("FindHeaderLabelSearchPage", resourceCulture);
            }
        }
        
        public static string FindHeaderPropertySearchPage {
            get {
                return ResourceManager.GetString("FindHeaderPropertySearchPage", resourceCulture);
            }
        }
        
        public static string FindHeaderQuickSearchPage {
            get {
                return ResourceManager.GetString("FindHeaderQuickSearchPage", resourceCulture);
            }
        }
        
        public static string FindHeaderScriptSearchPage {
            get {
                return ResourceManager.GetString("FindHeaderScriptSearchPage", resourceCulture);
            }
        }
        
        public static string FindHeaderTextSearchPage {
            get {
                return ResourceManager.GetString("FindHeaderTextSearchPage", resourceCulture);
            }
        }
        
        public static string FindInSpecText {
            get {
                return ResourceManager.GetString("FindInSpecText", resourceCulture);
            }
        }
        
        public static string FindInSpecTextTT {
            get {
                return ResourceManager.GetString("FindInSpecTextTT", resourceCulture);
            }
        }
        
        public static string FindLabel {
            get {
                return ResourceManager.GetString("FindLabel", resourceCulture);
            }
        }
        
        public static string FindLabelTT {
            get {
                return ResourceManager.GetString("FindLabelTT", resourceCulture);
            }
        }
        
        public static string FindLabelValue {
            get {
                return ResourceManager.GetString("FindLabelValue", resourceCulture);
            }
        }
        
        public static string FindLabelValueTT {
            get {
                return ResourceManager.GetString("FindLabelValueTT", resourceCulture);
            }
        }
        
        public static string FindMenuDelete {
            get {
                return ResourceManager.GetString("FindMenuDelete", resourceCulture);
            }
        }
        
        public static string FindMenuDeleteTT {
            get {
                return ResourceManager.GetString("FindMenuDeleteTT", resourceCulture);
            }
        }
        
        public static string FindModelSearch {
            get {
                return ResourceManager.GetString("FindModelSearch", resourceCulture);
            }
        }
        
        public static string FindName {
            get {
                return ResourceManager.GetString("FindName", resourceCulture);
            }
        }
        
        public static string FindNextTextF3 {
            get {
                return ResourceManager.GetString("FindNextTextF3", resourceCulture);
            }
        }
        
        public static string FindNoResults {
            get {
                return ResourceManager.GetString("FindNoResults", resourceCulture);
            }
        }
        
        public static string FindNoResultsInResultRegion {
            get {
                return ResourceManager.GetString("FindNoResultsInResultRegion", resourceCulture);
            }
        }
        
        public static string FindNoStartDate {
            get {
                return ResourceManager.GetString("FindNoStartDate", resourceCulture);
            }
        }
        
        public static string FindNoStartDateTT {
            get {
                return ResourceManager.GetString("FindNoStartDateTT", resourceCulture);
            }
        }
        
        public static string FindNow {
            get {
                return ResourceManager.GetString("FindNow", resourceCulture);
            }
        }
        
        public static string FindOpContains {
            get {
                return ResourceManager.GetString("FindOpContains", resourceCulture);
            }
        }
        
        public static string FindOpDoesntContain {
            get {
                return ResourceManager.GetString("FindOpDoesntContain", resourceCulture);
            }
        }
        
        public static string FindOpEndsWith {
            get {
                return ResourceManager.GetString("FindOpEndsWith", resourceCulture);
            }
        }
        
        public static string FindOpIs {
            get {
                return ResourceManager.GetString("FindOpIs", resourceCulture);
            }
        }
        
        public static string FindOpIsnt {
            get {
                return ResourceManager.GetString("FindOpIsnt", resourceCulture);
            }
        }
        
        public static string FindOpStartsWith {
            get {
                return ResourceManager.GetString("FindOpStartsWith", resourceCulture);
            }
        }
        
        public static string FindOptCaseSensitive {
            get {
                return ResourceManager.GetString("FindOptCaseSensitive", resourceCulture);
            }
        }
        
        public static string FindOptCaseSensitiveTT {
            get {
                return ResourceManager.GetString("FindOptCaseSensitiveTT", resourceCulture);
            }
        }
        
        public static string FindOptCreationDate {
            get {
                return ResourceManager.GetString("FindOptCreationDate", resourceCulture);
            }
        }
        
        public static string FindOptCreationDateTT {
            get {
                return ResourceManager.GetString("FindOptCreationDateTT", resourceCulture);
            }
        }
        
        public static string FindOptIncludeSubelementsRecommended {
            get {
                return ResourceManager.GetString("FindOptIncludeSubelementsRecommended", resourceCulture);
            }
        }
        
        public static string FindOptIncludeSubelementsRecommendedTT {
            get {
                return ResourceManager.GetString("FindOptIncludeSubelementsRecommendedTT", resourceCulture);
            }
        }
        
        public static string FindOptMatchAll {
            get {
                return ResourceManager.GetString("FindOptMatchAll", resourceCulture);
            }
        }
        
        public static string FindOptMatchAllTT {
            get {
                return ResourceManager.GetString("FindOptMatchAllTT", resourceCulture);
            }
        }
        
        public static string FindOptMatchNone {
            get {
                return ResourceManager.GetString("FindOptMatchNone", resourceCulture);
            }
        }
        
        public static string FindOptMatchNoneTT {
            get {
                return ResourceManager.GetString("FindOptMatchNoneTT", resourceCulture);
            }
        }
        
        public static string FindOptMatchOne {
            get {
                return ResourceManager.GetString("FindOptMatchOne", resourceCulture);
            }
        }
        
        public static string FindOptMatchOneTT {
            get {
                return ResourceManager.GetString("FindOptMatchOneTT", resourceCulture);
            }
        }
        
        public static string FindOptModificationDate {
            get {
                return ResourceManager.GetString("FindOptModificationDate", resourceCulture);
            }
        }
        
        public static string FindOptModificationDateTT {
            get {
                return ResourceManager.GetString("FindOptModificationDateTT", resourceCulture);
            }
        }
        
        public static string FindOptOverwriteResultRegion {
            get {
                return ResourceManager.GetString("FindOptOverwriteResultRegion", resourceCulture);
            }
        }
        
        public static string FindOptOverwriteResultRegionTT {
            get {
                return ResourceManager.GetString("FindOptOverwriteResultRegionTT", resourceCulture);
            }
        }
        
        public static string FindOptRegularExpression {
            get {
                return ResourceManager.GetString("FindOptRegularExpression", resourceCulture);
            }
        }
        
        public static string FindOptRegularExpressionTT {
            get {
                return ResourceManager.GetString("FindOptRegularExpressionTT", resourceCulture);
            }
        }
        
        public static string FindOptScope {
            get {
                return ResourceManager.GetString("FindOptScope", resourceCulture);
            }
        }
        
        public static string FindOptScopeModel {
            get {
                return ResourceManager.GetString("FindOptScopeModel", resourceCulture);
            }
        }
        
        public static string FindOptScopeModelTT {
            get {
                return ResourceManager.GetString("FindOptScopeModelTT", resourceCulture);
            }
        }
        
        public static string FindOptScopeResultRegion {
            get {
                return ResourceManager.GetString("FindOptScopeResultRegion", resourceCulture);
            }
        }
        
        public static string FindOptScopeResultRegionTT {
            get {
                return ResourceManager.GetString("FindOptScopeResultRegionTT", resourceCulture);
            }
        }
        
        public static string FindOptScopeSelected {
            get {
                return ResourceManager.GetString("FindOptScopeSelected", resourceCulture);
            }
        }
        
        public static string FindOptScopeSelectedOnly {
            get {
                return ResourceManager.GetString("FindOptScopeSelectedOnly", resourceCulture);
            }
        }
        
        public static string FindOptScopeSelectedOnlyTT {
            get {
                return ResourceManager.GetString("FindOptScopeSelectedOnlyTT", resourceCulture);
            }
        }
        
        public static string FindOptScopeSelectedTT {
            get {
                return ResourceManager.GetString("FindOptScopeSelectedTT", resourceCulture);
            }
        }
        
        public static string FindOptScopeTT {
            get {
                return ResourceManager.GetString("FindOptScopeTT", resourceCulture);
            }
        }
        
        public static string FindOptShowResultInTable {
            get {
                return ResourceManager.GetString("FindOptShowResultInTable", resourceCulture);
            }
        }
        
        public static string FindOptShowResultInTableTT {
            get {
                return ResourceManager.GetString("FindOptShowResultInTableTT", resourceCulture);
            }
        }
        
        public static string FindOptUseSelection {
            get {
                return ResourceManager.GetString("FindOptUseSelection", resourceCulture);
            }
        }
        
        public static string FindOptUseSelectionTT {
            get {
                return ResourceManager.GetString("FindOptUseSelectionTT", resourceCulture);
            }
        }
        
        public static string FindOptWholeName {
            get {
                return ResourceManager.GetString("FindOptWholeName", resourceCulture);
            }
        }
        
        public static string FindOptWholeWord {
            get {
                return ResourceManager.GetString("FindOptWholeWord", resourceCulture);
            }
        }
        
        public static string FindOptWholeWordQuickTT {
            get {
                return ResourceManager.GetString("FindOptWholeWordQuickTT", resourceCulture);
            }
        }
        
        public static string FindOptWholeWordTextTT {
            get {
                return ResourceManager.GetString("FindOptWholeWordTextTT", resourceCulture);
            }
        }
        
        public static string FindPreviousText {
            get {
                return ResourceManager.GetString("FindPreviousText", resourceCulture);
            }
        }
        
        public static string FindPropStringValueTT {
            get {
                return ResourceManager.GetString("FindPropStringValueTT", resourceCulture);
            }
        }
        
        public static string FindResultDisplay {
            get {
                return ResourceManager.GetString("FindResultDisplay", resourceCulture);
            }
        }
        
        public static string FindResultDisplayResultRegion {
            get {
                return ResourceManager.GetString("FindResultDisplayResultRegion", resourceCulture);
            }
        }
        
        public static string FindResultDisplayResultRegionAndTable {
            get {
                return ResourceManager.GetString("FindResultDisplayResultRegionAndTable", resourceCulture);
            }
        }
        
        public static string FindResultDisplayTable {
            get {
                return ResourceManager.GetString("FindResultDisplayTable", resourceCulture);
            }
        }
        
        public static string FindSaveInitValue {
            get {
                return ResourceManager.GetString("FindSaveInitValue", resourceCulture);
            }
        }
        
        public static string FindSaveOverwrite {
            get {
                return ResourceManager.GetString("FindSaveOverwrite", resourceCulture);
            }
        }
        
        public static string FindSaveReplace {
            get {
                return ResourceManager.GetString("FindSaveReplace", resourceCulture);
            }
        }
        
        public static string FindSaveText {
            get {
                return ResourceManager.GetString("FindSaveText", resourceCulture);
            }
        }
        
        public static string FindSearchFor {
            get {
                return ResourceManager.GetString("FindSearchFor", resourceCulture);
            }
        }
        
        public static string FindSearchForAll {
            get {
                return ResourceManager.GetString("FindSearchForAll", resourceCulture);
            }
        }
        
        public static string FindSearchForAllTT {
            get {
                return ResourceManager.GetString("FindSearchForAllTT", resourceCulture);
            }
        }
        
        public static string FindSearchForAuthor {
            get {
                return ResourceManager.GetString("FindSearchForAuthor", resourceCulture);
            }
        }
        
        public static string FindSearchForAuthorTT {
            get {
                return ResourceManager.GetString("FindSearchForAuthorTT", resourceCulture);
            }
        }
        
        public static string FindSearchForCategory {
            get {
                return ResourceManager.GetString("FindSearchForCategory", resourceCulture);
            }
        }
        
        public static string FindSearchForCategoryTT {
            get {
                return ResourceManager.GetString("FindSearchForCategoryTT", resourceCulture);
            }
        }
        
        public static string FindSearchForStereotype {
            get {
                return ResourceManager.GetString("FindSearchForStereotype", resourceCulture);
            }
        }
        
        public static string FindSearchForStereotypeTT {
            get {
                return ResourceManager.GetString("FindSearchForStereotypeTT", resourceCulture);
            }
        }
        
        public static string FindSearchForTimeRange {
            get {
                return ResourceManager.GetString("FindSearchForTimeRange", resourceCulture);
            }
        }
        
        public static string FindSearchForTT {
            get {
                return ResourceManager.GetString("FindSearchForTT", resourceCulture);
            }
        }
        
        public static string FindSearchForType {
            get {
                return ResourceManager.GetString("FindSearchForType", resourceCulture);
            }
        }
        
        public static string FindSearchForTypeHdr {
            get {
                return ResourceManager.GetString("FindSearchForTypeHdr", resourceCulture);
            }
        }
        
        public static string FindSearchForTypeOpt1 {
            get {
                return ResourceManager.GetString("FindSearchForTypeOpt1", resourceCulture);
            }
        }
        
        public static string FindSearchForTypeOpt2 {
            get {
                return ResourceManager.GetString("FindSearchForTypeOpt2", resourceCulture);
            }
        }
        
        public static string FindSearchForTypeOpt3 {
            get {
                return ResourceManager.GetString("FindSearchForTypeOpt3", resourceCulture);
            }
        }
    }
}
