namespace RenmeNia.Nls {
    using System;
    
    
    public partial class NlsDlg {
        
        public static string DBSelectFilterFilter {
            get {
                return ResourceManager.GetString("DBSelectFilterFilter", resourceCulture);
            }
        }
        
        public static string DBSelectFilterFilterTT {
            get {
                return ResourceManager.GetString("DBSelectFilterFilterTT", resourceCulture);
            }
        }
        
        public static string DBSelectFilterIgnoreIndex {
            get {
                return ResourceManager.GetString("DBSelectFilterIgnoreIndex", resourceCulture);
            }
        }
        
        public static string DBSelectFilterProject {
            get {
                return ResourceManager.GetString("DBSelectFilterProject", resourceCulture);
            }
        }
        
        public static string DBSelectFilterProjectTT {
            get {
                return ResourceManager.GetString("DBSelectFilterProjectTT", resourceCulture);
            }
        }
        
        public static string DBSelectFilterSchema {
            get {
                return ResourceManager.GetString("DBSelectFilterSchema", resourceCulture);
            }
        }
        
        public static string DBSelectFilterSchemaTT {
            get {
                return ResourceManager.GetString("DBSelectFilterSchemaTT", resourceCulture);
            }
        }
        
        public static string DBSelectServeConnectionHeader {
            get {
                return ResourceManager.GetString("DBSelectServeConnectionHeader", resourceCulture);
            }
        }
        
        public static string DBSelectServeConnectionHeaderTT {
            get {
                return ResourceManager.GetString("DBSelectServeConnectionHeaderTT", resourceCulture);
            }
        }
        
        public static string DBSelectServePortname {
            get {
                return ResourceManager.GetString("DBSelectServePortname", resourceCulture);
            }
        }
        
        public static string DBSelectServePortnameTT {
            get {
                return ResourceManager.GetString("DBSelectServePortnameTT", resourceCulture);
            }
        }
        
        public static string DBSelectServerIntegratedSecurity {
            get {
                return ResourceManager.GetString("DBSelectServerIntegratedSecurity", resourceCulture);
            }
        }
        
        public static string DBSelectServerIntegratedSecurityTT {
            get {
                return ResourceManager.GetString("DBSelectServerIntegratedSecurityTT", resourceCulture);
            }
        }
        
        public static string DBSelectServeServername {
            get {
                return ResourceManager.GetString("DBSelectServeServername", resourceCulture);
            }
        }
        
        public static string DBSelectServeServernameTT {
            get {
                return ResourceManager.GetString("DBSelectServeServernameTT", resourceCulture);
            }
        }
        
        public static string DDLExportCallParameters {
            get {
                return ResourceManager.GetString("DDLExportCallParameters", resourceCulture);
            }
        }
        
        public static string DDLExportDialogConfiguration {
            get {
                return ResourceManager.GetString("DDLExportDialogConfiguration", resourceCulture);
            }
        }
        
        public static string DDLExportDialogHeader {
            get {
                return ResourceManager.GetString("DDLExportDialogHeader", resourceCulture);
            }
        }
        
        public static string DDLExportDialogHeaderOnlyOptions {
            get {
                return ResourceManager.GetString("DDLExportDialogHeaderOnlyOptions", resourceCulture);
            }
        }
        
        public static string DDLExportDialogHintFileSelected {
            get {
                return ResourceManager.GetString("DDLExportDialogHintFileSelected", resourceCulture);
            }
        }
        
        public static string DDLExportDialogOptions {
            get {
                return ResourceManager.GetString("DDLExportDialogOptions", resourceCulture);
            }
        }
        
        public static string DDLExportDialogOutputFile {
            get {
                return ResourceManager.GetString("DDLExportDialogOutputFile", resourceCulture);
            }
        }
        
        public static string DDLExportDialogStandardValues {
            get {
                return ResourceManager.GetString("DDLExportDialogStandardValues", resourceCulture);
            }
        }
        
        public static string DDLExportDialogTitle {
            get {
                return ResourceManager.GetString("DDLExportDialogTitle", resourceCulture);
            }
        }
        
        public static string DDLExportDisplayNameWarning {
            get {
                return ResourceManager.GetString("DDLExportDisplayNameWarning", resourceCulture);
            }
        }
        
        public static string Decimal {
            get {
                return ResourceManager.GetString("Decimal", resourceCulture);
            }
        }
        
        public static string DecimalPlaces {
            get {
                return ResourceManager.GetString("DecimalPlaces", resourceCulture);
            }
        }
        
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        public static string Default25 {
            get {
                return ResourceManager.GetString("Default25", resourceCulture);
            }
        }
        
        public static string DelCtrlSetProperty {
            get {
                return ResourceManager.GetString("DelCtrlSetProperty", resourceCulture);
            }
        }
        
        public static string DeleteBtnToResultPane {
            get {
                return ResourceManager.GetString("DeleteBtnToResultPane", resourceCulture);
            }
        }
        
        public static string Deleted {
            get {
                return ResourceManager.GetString("Deleted", resourceCulture);
            }
        }
        
        public static string DeleteGroup {
            get {
                return ResourceManager.GetString("DeleteGroup", resourceCulture);
            }
        }
        
        public static string DeleteGroups {
            get {
                return ResourceManager.GetString("DeleteGroups", resourceCulture);
            }
        }
        
        public static string DeleteList1 {
            get {
                return ResourceManager.GetString("DeleteList1", resourceCulture);
            }
        }
        
        public static string DeleteList2 {
            get {
                return ResourceManager.GetString("DeleteList2", resourceCulture);
            }
        }
        
        public static string DeleteLoginrule {
            get {
                return ResourceManager.GetString("DeleteLoginrule", resourceCulture);
            }
        }
        
        public static string DeleteLoginrules {
            get {
                return ResourceManager.GetString("DeleteLoginrules", resourceCulture);
            }
        }
        
        public static string DeleteModeladministratorrule {
            get {
                return ResourceManager.GetString("DeleteModeladministratorrule", resourceCulture);
            }
        }
        
        public static string DeleteModeladministratorrules {
            get {
                return ResourceManager.GetString("DeleteModeladministratorrules", resourceCulture);
            }
        }
        
        public static string DeleteModelserverrule {
            get {
                return ResourceManager.GetString("DeleteModelserverrule", resourceCulture);
            }
        }
        
        public static string DeleteModelserverrules {
            get {
                return ResourceManager.GetString("DeleteModelserverrules", resourceCulture);
            }
        }
        
        public static string DeletePasswordHint {
            get {
                return ResourceManager.GetString("DeletePasswordHint", resourceCulture);
            }
        }
        
        public static string DeleteRole {
            get {
                return ResourceManager.GetString("DeleteRole", resourceCulture);
            }
        }
        
        public static string DeleteRoles {
            get {
                return ResourceManager.GetString("DeleteRoles", resourceCulture);
            }
        }
        
        public static string DeleteRule {
            get {
                return ResourceManager.GetString("DeleteRule", resourceCulture);
            }
        }
        
        public static string DeleteRules {
            get {
                return ResourceManager.GetString("DeleteRules", resourceCulture);
            }
        }
        
        public static string DeleteSelectedFile {
            get {
                return ResourceManager.GetString("DeleteSelectedFile", resourceCulture);
            }
        }
        
        public static string DeleteTitle {
            get {
                return ResourceManager.GetString("DeleteTitle", resourceCulture);
            }
        }
        
        public static string DeleteUser {
            get {
                return ResourceManager.GetString("DeleteUser", resourceCulture);
            }
        }
        
        public static string DeleteUsers {
            get {
                return ResourceManager.GetString("DeleteUsers", resourceCulture);
            }
        }
        
        public static string DeleteVariable {
            get {
                return ResourceManager.GetString("DeleteVariable", resourceCulture);
            }
        }
        
        public static string DeleteVariableHeader {
            get {
                return ResourceManager.GetString("DeleteVariableHeader", resourceCulture);
            }
        }
        
        public static string DeleteVersionrule {
            get {
                return ResourceManager.GetString("DeleteVersionrule", resourceCulture);
            }
        }
        
        public static string DeleteVersionrules {
            get {
                return ResourceManager.GetString("DeleteVersionrules", resourceCulture);
            }
        }
        
        public static string DeletionPasswordTT {
            get {
                return ResourceManager.GetString("DeletionPasswordTT", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        public static string DiaAddAndShowConnection {
            get {
                return ResourceManager.GetString("DiaAddAndShowConnection", resourceCulture);
            }
        }
        
        public static string DiaAddInReverseConnection {
            get {
                return ResourceManager.GetString("DiaAddInReverseConnection", resourceCulture);
            }
        }
        
        public static string DiaCreateConnection {
            get {
                return ResourceManager.GetString("DiaCreateConnection", resourceCulture);
            }
        }
        
        public static string DiaCreateConnectionBetween {
            get {
                return ResourceManager.GetString("DiaCreateConnectionBetween", resourceCulture);
            }
        }
        
        public static string DiaCreateConnectionSelectConnection {
            get {
                return ResourceManager.GetString("DiaCreateConnectionSelectConnection", resourceCulture);
            }
        }
        
        public static string DiaCreateConnectionSelectElement {
            get {
                return ResourceManager.GetString("DiaCreateConnectionSelectElement", resourceCulture);
            }
        }
        
        public static string DiaCreateConnectionTarget {
            get {
                return ResourceManager.GetString("DiaCreateConnectionTarget", resourceCulture);
            }
        }
        
        public static string DiaCreateElement {
            get {
                return ResourceManager.GetString("DiaCreateElement", resourceCulture);
            }
        }
        
        public static string DiaCreateInReverseConnection {
            get {
                return ResourceManager.GetString("DiaCreateInReverseConnection", resourceCulture);
            }
        }
        
        public static string DiaCreateMagicRelationTTDescription {
            get {
                return ResourceManager.GetString("DiaCreateMagicRelationTTDescription", resourceCulture);
            }
        }
        
        public static string DiaCreateMagicRelationTTHeader {
            get {
                return ResourceManager.GetString("DiaCreateMagicRelationTTHeader", resourceCulture);
            }
        }
        
        public static string DiagramArranging {
            get {
                return ResourceManager.GetString("DiagramArranging", resourceCulture);
            }
        }
        
        public static string DiagramGCDynLayout {
            get {
                return ResourceManager.GetString("DiagramGCDynLayout", resourceCulture);
            }
        }
        
        public static string DiaNoAddDiaSelection {
            get {
                return ResourceManager.GetString("DiaNoAddDiaSelection", resourceCulture);
            }
        }
        
        public static string DiaNoAddSelection {
            get {
                return ResourceManager.GetString("DiaNoAddSelection", resourceCulture);
            }
        }
        
        public static string DiaNoCreateSelection {
            get {
                return ResourceManager.GetString("DiaNoCreateSelection", resourceCulture);
            }
        }
        
        public static string DiaRelocateCopy {
            get {
                return ResourceManager.GetString("DiaRelocateCopy", resourceCulture);
            }
        }
        
        public static string DiaRelocateCopySelectedContent {
            get {
                return ResourceManager.GetString("DiaRelocateCopySelectedContent", resourceCulture);
            }
        }
        
        public static string DiaRelocateMove {
            get {
                return ResourceManager.GetString("DiaRelocateMove", resourceCulture);
            }
        }
        
        public static string DiaRelocateMoveOrCopySelectedContent {
            get {
                return ResourceManager.GetString("DiaRelocateMoveOrCopySelectedContent", resourceCulture);
            }
        }
        
        public static string DiaUseAndConnect {
            get {
                return ResourceManager.GetString("DiaUseAndConnect", resourceCulture);
            }
        }
        
        public static string DiffComparisonInProgress {
            get {
                return ResourceManager.GetString("DiffComparisonInProgress", resourceCulture);
            }
        }
        
        public static string DiffComparisonMissingError {
            get {
                return ResourceManager.GetString("DiffComparisonMissingError", resourceCulture);
            }
        }
        
        public static string DiffConnectLeftModelElement {
            get {
                return ResourceManager.GetString("DiffConnectLeftModelElement", resourceCulture);
            }
        }
        
        public static string DiffConnectRightModelCandidates {
            get {
                return ResourceManager.GetString("DiffConnectRightModelCandidates", resourceCulture);
            }
        }
        
        public static string DiffDeleteConfDialogTitle {
            get {
                return ResourceManager.GetString("DiffDeleteConfDialogTitle", resourceCulture);
            }
        }
        
        public static string DiffDeleteConfQuestion {
            get {
                return ResourceManager.GetString("DiffDeleteConfQuestion", resourceCulture);
            }
        }
        
        public static string DiffDeletePreset {
            get {
                return ResourceManager.GetString("DiffDeletePreset", resourceCulture);
            }
        }
        
        public static string DiffDeletePresetTT {
            get {
                return ResourceManager.GetString("DiffDeletePresetTT", resourceCulture);
            }
        }
        
        public static string DiffLoadPresetTT {
            get {
                return ResourceManager.GetString("DiffLoadPresetTT", resourceCulture);
            }
        }
        
        public static string DiffMatchUuidAlternativeText {
            get {
                return ResourceManager.GetString("DiffMatchUuidAlternativeText", resourceCulture);
            }
        }
        
        public static string DiffMatchUuidHeader {
            get {
                return ResourceManager.GetString("DiffMatchUuidHeader", resourceCulture);
            }
        }
        
        public static string DiffMatchUuidHeaderNote {
            get {
                return ResourceManager.GetString("DiffMatchUuidHeaderNote", resourceCulture);
            }
        }
        
        public static string DiffMatchUuidNothingToDo {
            get {
                return ResourceManager.GetString("DiffMatchUuidNothingToDo", resourceCulture);
            }
        }
        
        public static string DiffMergeAskForNewChangeSet {
            get {
                return ResourceManager.GetString("DiffMergeAskForNewChangeSet", resourceCulture);
            }
        }
        
        public static string DiffMergedChangeSet {
            get {
                return ResourceManager.GetString("DiffMergedChangeSet", resourceCulture);
            }
        }
        
        public static string DiffMergeInProgress {
            get {
                return ResourceManager.GetString("DiffMergeInProgress", resourceCulture);
            }
        }
        
        public static string DiffMergeInSameModelNoSupported {
            get {
                return ResourceManager.GetString("DiffMergeInSameModelNoSupported", resourceCulture);
            }
        }
        
        public static string DiffMergeNoName {
            get {
                return ResourceManager.GetString("DiffMergeNoName", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTime {
            get {
                return ResourceManager.GetString("DiffMergeRefTime", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTimeAutomatic {
            get {
                return ResourceManager.GetString("DiffMergeRefTimeAutomatic", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTimeAutomaticTT {
            get {
                return ResourceManager.GetString("DiffMergeRefTimeAutomaticTT", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTimeChangesets {
            get {
                return ResourceManager.GetString("DiffMergeRefTimeChangesets", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTimeChangesetsTT {
            get {
                return ResourceManager.GetString("DiffMergeRefTimeChangesetsTT", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTimeLabel {
            get {
                return ResourceManager.GetString("DiffMergeRefTimeLabel", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTimeRootelements {
            get {
                return ResourceManager.GetString("DiffMergeRefTimeRootelements", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTimeRootelementsTT {
            get {
                return ResourceManager.GetString("DiffMergeRefTimeRootelementsTT", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTimeSearches {
            get {
                return ResourceManager.GetString("DiffMergeRefTimeSearches", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTimeSearchesTT {
            get {
                return ResourceManager.GetString("DiffMergeRefTimeSearchesTT", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTimeVersionLeft {
            get {
                return ResourceManager.GetString("DiffMergeRefTimeVersionLeft", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTimeVersionLeftTT {
            get {
                return ResourceManager.GetString("DiffMergeRefTimeVersionLeftTT", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTimeVersionRight {
            get {
                return ResourceManager.GetString("DiffMergeRefTimeVersionRight", resourceCulture);
            }
        }
        
        public static string DiffMergeRefTimeVersionRightTT {
            get {
                return ResourceManager.GetString("DiffMergeRefTimeVersionRightTT", resourceCulture);
            }
        }
        
        public static string DiffNewPreset {
            get {
                return ResourceManager.GetString("DiffNewPreset", resourceCulture);
            }
        }
        
        public static string DiffNewPresetHeader {
            get {
                return ResourceManager.GetString("DiffNewPresetHeader", resourceCulture);
            }
        }
        
        public static string DiffNewPresetTT {
            get {
                return ResourceManager.GetString("DiffNewPresetTT", resourceCulture);
            }
        }
        
        public static string DiffNoMatchingRightElement {
            get {
                return ResourceManager.GetString("DiffNoMatchingRightElement", resourceCulture);
            }
        }
        
        public static string DiffPresetAutostartTT {
            get {
                return ResourceManager.GetString("DiffPresetAutostartTT", resourceCulture);
            }
        }
        
        public static string DiffPresetDialogTitle {
            get {
                return ResourceManager.GetString("DiffPresetDialogTitle", resourceCulture);
            }
        }
        
        public static string DiffPresetShowMenuTT {
            get {
                return ResourceManager.GetString("DiffPresetShowMenuTT", resourceCulture);
            }
        }
        
        public static string DiffPresetTableTitle {
            get {
                return ResourceManager.GetString("DiffPresetTableTitle", resourceCulture);
            }
        }
        
        public static string DiffRenamePresetHeader {
            get {
                return ResourceManager.GetString("DiffRenamePresetHeader", resourceCulture);
            }
        }
        
        public static string DiffRenamePresetTT {
            get {
                return ResourceManager.GetString("DiffRenamePresetTT", resourceCulture);
            }
        }
        
        public static string DiffSavePreset {
            get {
                return ResourceManager.GetString("DiffSavePreset", resourceCulture);
            }
        }
        
        public static string DiffSavePresetQuestion {
            get {
                return ResourceManager.GetString("DiffSavePresetQuestion", resourceCulture);
            }
        }
        
        public static string DiffSavePresetTT {
            get {
                return ResourceManager.GetString("DiffSavePresetTT", resourceCulture);
            }
        }
        
        public static string DiffSelectNewPresetName {
            get {
                return ResourceManager.GetString("DiffSelectNewPresetName", resourceCulture);
            }
        }
        
        public static string DiffSelectPresetName {
            get {
                return ResourceManager.GetString("DiffSelectPresetName", resourceCulture);
            }
        }
        
        public static string DiffSelectPresetNameLabel {
            get {
                return ResourceManager.GetString("DiffSelectPresetNameLabel", resourceCulture);
            }
        }
        
        public static string DiffShowInMenu {
            get {
                return ResourceManager.GetString("DiffShowInMenu", resourceCulture);
            }
        }
        
        public static string Directory {
            get {
                return ResourceManager.GetString("Directory", resourceCulture);
            }
        }
        
        public static string DiscardChangesHeader {
            get {
                return ResourceManager.GetString("DiscardChangesHeader", resourceCulture);
            }
        }
        
        public static string DiscardChangesText {
            get {
                return ResourceManager.GetString("DiscardChangesText", resourceCulture);
            }
        }
        
        public static string DiskQuotaExceededForBackup {
            get {
                return ResourceManager.GetString("DiskQuotaExceededForBackup", resourceCulture);
            }
        }
        
        public static string DiskQuotaExceededForVersion {
            get {
                return ResourceManager.GetString("DiskQuotaExceededForVersion", resourceCulture);
            }
        }
        
        public static string DiskSpaceQuotaToolTip {
            get {
                return ResourceManager.GetString("DiskSpaceQuotaToolTip", resourceCulture);
            }
        }
        
        public static string DisplayBehaviorTitle {
            get {
                return ResourceManager.GetString("DisplayBehaviorTitle", resourceCulture);
            }
        }
        
        public static string DisplayElementBehaviorHeader {
            get {
                return ResourceManager.GetString("DisplayElementBehaviorHeader", resourceCulture);
            }
        }
        
        public static string DisplayElementtypeBehaviorHeader {
            get {
                return ResourceManager.GetString("DisplayElementtypeBehaviorHeader", resourceCulture);
            }
        }
        
        public static string DisplayOptionsHeader {
            get {
                return ResourceManager.GetString("DisplayOptionsHeader", resourceCulture);
            }
        }
        
        public static string DisplayOptionsNoChangesPossible {
            get {
                return ResourceManager.GetString("DisplayOptionsNoChangesPossible", resourceCulture);
            }
        }
        
        public static string DisplayOptionsRow1Header {
            get {
                return ResourceManager.GetString("DisplayOptionsRow1Header", resourceCulture);
            }
        }
        
        public static string DisplayOptionsShowAll {
            get {
                return ResourceManager.GetString("DisplayOptionsShowAll", resourceCulture);
            }
        }
        
        public static string DisplayOptionsShowAllTT {
            get {
                return ResourceManager.GetString("DisplayOptionsShowAllTT", resourceCulture);
            }
        }
        
        public static string DisplayOptionsStandardTT {
            get {
                return ResourceManager.GetString("DisplayOptionsStandardTT", resourceCulture);
            }
        }
        
        public static string DisplayPropertyBehaviorHeader {
            get {
                return ResourceManager.GetString("DisplayPropertyBehaviorHeader", resourceCulture);
            }
        }
        
        public static string DisplayStereotypeBehaviorHeader {
            get {
                return ResourceManager.GetString("DisplayStereotypeBehaviorHeader", resourceCulture);
            }
        }
        
        public static string DMNElValDlgCreateTT {
            get {
                return ResourceManager.GetString("DMNElValDlgCreateTT", resourceCulture);
            }
        }
        
        public static string DMNElValDlgDeleteTT {
            get {
                return ResourceManager.GetString("DMNElValDlgDeleteTT", resourceCulture);
            }
        }
        
        public static string DMNElValDlgHeader {
            get {
                return ResourceManager.GetString("DMNElValDlgHeader", resourceCulture);
            }
        }
        
        public static string DMNElValDlgMoveDownTT {
            get {
                return ResourceManager.GetString("DMNElValDlgMoveDownTT", resourceCulture);
            }
        }
        
        public static string DMNElValDlgMoveUpTT {
            get {
                return ResourceManager.GetString("DMNElValDlgMoveUpTT", resourceCulture);
            }
        }
        
        public static string DMNElValDlgRenameTT {
            get {
                return ResourceManager.GetString("DMNElValDlgRenameTT", resourceCulture);
            }
        }
        
        public static string DMNElValDlgSetTypeTT {
            get {
                return ResourceManager.GetString("DMNElValDlgSetTypeTT", resourceCulture);
            }
        }
        
        public static string DMNElValDlgSortingLabel {
            get {
                return ResourceManager.GetString("DMNElValDlgSortingLabel", resourceCulture);
            }
        }
        
        public static string DMNElValDlgSortingLabelTT {
            get {
                return ResourceManager.GetString("DMNElValDlgSortingLabelTT", resourceCulture);
            }
        }
        
        public static string DMNElValDlgSortTT {
            get {
                return ResourceManager.GetString("DMNElValDlgSortTT", resourceCulture);
            }
        }
        
        public static string DMNElValDlgStrings {
            get {
                return ResourceManager.GetString("DMNElValDlgStrings", resourceCulture);
            }
        }
        
        public static string DMNElValDlgStringsTT {
            get {
                return ResourceManager.GetString("DMNElValDlgStringsTT", resourceCulture);
            }
        }
        
        public static string DMNFeelFunctionDateTime {
            get {
                return ResourceManager.GetString("DMNFeelFunctionDateTime", resourceCulture);
            }
        }
        
        public static string DMNFeelFunctionList {
            get {
                return ResourceManager.GetString("DMNFeelFunctionList", resourceCulture);
            }
        }
        
        public static string DMNFeelFunctionLogical {
            get {
                return ResourceManager.GetString("DMNFeelFunctionLogical", resourceCulture);
            }
        }
        
        public static string DMNFeelFunctionNumeric {
            get {
                return ResourceManager.GetString("DMNFeelFunctionNumeric", resourceCulture);
            }
        }
        
        public static string DMNFeelFunctions {
            get {
                return ResourceManager.GetString("DMNFeelFunctions", resourceCulture);
            }
        }
        
        public static string DMNFeelFunctionString {
            get {
                return ResourceManager.GetString("DMNFeelFunctionString", resourceCulture);
            }
        }
        
        public static string DMNFunctionParsDlgHeader {
            get {
                return ResourceManager.GetString("DMNFunctionParsDlgHeader", resourceCulture);
            }
        }
        
        public static string DMNFunctionParsDlgTitle {
            get {
                return ResourceManager.GetString("DMNFunctionParsDlgTitle", resourceCulture);
            }
        }
        
        public static string DMNLiteralExpressionDlgHeader {
            get {
                return ResourceManager.GetString("DMNLiteralExpressionDlgHeader", resourceCulture);
            }
        }
        
        public static string DMNMoveRuleHeader {
            get {
                return ResourceManager.GetString("DMNMoveRuleHeader", resourceCulture);
            }
        }
        
        public static string DMNMoveRulePrompt {
            get {
                return ResourceManager.GetString("DMNMoveRulePrompt", resourceCulture);
            }
        }
        
        public static string DocuWizardAskBoxText {
            get {
                return ResourceManager.GetString("DocuWizardAskBoxText", resourceCulture);
            }
        }
        
        public static string DocuWizardFinishCaption {
            get {
                return ResourceManager.GetString("DocuWizardFinishCaption", resourceCulture);
            }
        }
        
        public static string DocuWizardFinishFooter {
            get {
                return ResourceManager.GetString("DocuWizardFinishFooter", resourceCulture);
            }
        }
        
        public static string DocuWizardFinishHeader {
            get {
                return ResourceManager.GetString("DocuWizardFinishHeader", resourceCulture);
            }
        }
        
        public static string DocuWizardFinishSelSummary {
            get {
                return ResourceManager.GetString("DocuWizardFinishSelSummary", resourceCulture);
            }
        }
        
        public static string DocuWizardFinishTitle {
            get {
                return ResourceManager.GetString("DocuWizardFinishTitle", resourceCulture);
            }
        }
        
        public static string DocuWizardFinishTplSummary {
            get {
                return ResourceManager.GetString("DocuWizardFinishTplSummary", resourceCulture);
            }
        }
        
        public static string DocuWizardMsgFirstTime {
            get {
                return ResourceManager.GetString("DocuWizardMsgFirstTime", resourceCulture);
            }
        }
        
        public static string DocuWizardMsgMore {
            get {
                return ResourceManager.GetString("DocuWizardMsgMore", resourceCulture);
            }
        }
        
        public static string DocuWizardMsgMore0 {
            get {
                return ResourceManager.GetString("DocuWizardMsgMore0", resourceCulture);
            }
        }
        
        public static string DocuWizardOpt1Description {
            get {
                return ResourceManager.GetString("DocuWizardOpt1Description", resourceCulture);
            }
        }
        
        public static string DocuWizardOpt1Header {
            get {
                return ResourceManager.GetString("DocuWizardOpt1Header", resourceCulture);
            }
        }
        
        public static string DocuWizardOpt2Description {
            get {
                return ResourceManager.GetString("DocuWizardOpt2Description", resourceCulture);
            }
        }
        
        public static string DocuWizardOpt2Header {
            get {
                return ResourceManager.GetString("DocuWizardOpt2Header", resourceCulture);
            }
        }
        
        public static string DocuWizardOpt3Description {
            get {
                return ResourceManager.GetString("DocuWizardOpt3Description", resourceCulture);
            }
        }
        
        public static string DocuWizardOpt3DescriptionSingle {
            get {
                return ResourceManager.GetString("DocuWizardOpt3DescriptionSingle", resourceCulture);
            }
        }
        
        public static string DocuWizardOpt3Header {
            get {
                return ResourceManager.GetString("DocuWizardOpt3Header", resourceCulture);
            }
        }
        
        public static string DocuWizardOpt3Option {
            get {
                return ResourceManager.GetString("DocuWizardOpt3Option", resourceCulture);
            }
        }
        
        public static string DocuWizardOpt4Description {
            get {
                return ResourceManager.GetString("DocuWizardOpt4Description", resourceCulture);
            }
        }
        
        public static string DocuWizardOpt4Header {
            get {
                return ResourceManager.GetString("DocuWizardOpt4Header", resourceCulture);
            }
        }
        
        public static string DocuWizardOpt5Description {
            get {
                return ResourceManager.GetString("DocuWizardOpt5Description", resourceCulture);
            }
        }
        
        public static string DocuWizardOpt5Header {
            get {
                return ResourceManager.GetString("DocuWizardOpt5Header", resourceCulture);
            }
        }
        
        public static string DocuWizardStep1aCaption {
            get {
                return ResourceManager.GetString("DocuWizardStep1aCaption", resourceCulture);
            }
        }
        
        public static string DocuWizardStep1Caption {
            get {
                return ResourceManager.GetString("DocuWizardStep1Caption", resourceCulture);
            }
        }
        
        public static string DocuWizardStep1Title {
            get {
                return ResourceManager.GetString("DocuWizardStep1Title", resourceCulture);
            }
        }
        
        public static string DocuWizardStep2Caption {
            get {
                return ResourceManager.GetString("DocuWizardStep2Caption", resourceCulture);
            }
        }
        
        public static string DocuWizardStep2Title {
            get {
                return ResourceManager.GetString("DocuWizardStep2Title", resourceCulture);
            }
        }
        
        public static string DocuWizardStep3Title {
            get {
                return ResourceManager.GetString("DocuWizardStep3Title", resourceCulture);
            }
        }
        
        public static string DocuWizardTitle {
            get {
                return ResourceManager.GetString("DocuWizardTitle", resourceCulture);
            }
        }
        
        public static string DoSearch {
            get {
                return ResourceManager.GetString("DoSearch", resourceCulture);
            }
        }
        
        public static string DragDropAskMove {
            get {
                return ResourceManager.GetString("DragDropAskMove", resourceCulture);
            }
        }
        
        public static string DragDropAskMoveMulti {
            get {
                return ResourceManager.GetString("DragDropAskMoveMulti", resourceCulture);
            }
        }
        
        public static string EdgeBoth {
            get {
                return ResourceManager.GetString("EdgeBoth", resourceCulture);
            }
        }
        
        public static string EdgeBothTT {
            get {
                return ResourceManager.GetString("EdgeBothTT", resourceCulture);
            }
        }
        
        public static string EdgeForward {
            get {
                return ResourceManager.GetString("EdgeForward", resourceCulture);
            }
        }
        
        public static string EdgeForwardTT {
            get {
                return ResourceManager.GetString("EdgeForwardTT", resourceCulture);
            }
        }
        
        public static string EdgeReverse {
            get {
                return ResourceManager.GetString("EdgeReverse", resourceCulture);
            }
        }
        
        public static string EdgeReverseTT {
            get {
                return ResourceManager.GetString("EdgeReverseTT", resourceCulture);
            }
        }
        
        public static string EditCreateTableDlgColCnt {
            get {
                return ResourceManager.GetString("EditCreateTableDlgColCnt", resourceCulture);
            }
        }
        
        public static string EditCreateTableDlgHeader {
            get {
                return ResourceManager.GetString("EditCreateTableDlgHeader", resourceCulture);
            }
        }
        
        public static string EditCreateTableDlgHeaderToggle {
            get {
                return ResourceManager.GetString("EditCreateTableDlgHeaderToggle", resourceCulture);
            }
        }
        
        public static string EditCreateTableDlgRowCnt {
            get {
                return ResourceManager.GetString("EditCreateTableDlgRowCnt", resourceCulture);
            }
        }
        
        public static string EditCreateTableDlgTitle {
            get {
                return ResourceManager.GetString("EditCreateTableDlgTitle", resourceCulture);
            }
        }
        
        public static string EditHeaderEditHyperlink {
            get {
                return ResourceManager.GetString("EditHeaderEditHyperlink", resourceCulture);
            }
        }
        
        public static string EditHeaderInsertHyperlink {
            get {
                return ResourceManager.GetString("EditHeaderInsertHyperlink", resourceCulture);
            }
        }
    }
}
