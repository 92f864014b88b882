namespace RenmeNia.Nls {
    
    
    public partial class NlsMenu {
        
        public static string DtBkmDeleteColumnTT {
            get {
                return ResourceManager.GetString("DtBkmDeleteColumnTT", resourceCulture);
            }
        }
        
        public static string DtBkmDeleteRule {
            get {
                return ResourceManager.GetString("DtBkmDeleteRule", resourceCulture);
            }
        }
        
        public static string DtBkmDeleteRuleTT {
            get {
                return ResourceManager.GetString("DtBkmDeleteRuleTT", resourceCulture);
            }
        }
        
        public static string DtBkmDuplicateRule {
            get {
                return ResourceManager.GetString("DtBkmDuplicateRule", resourceCulture);
            }
        }
        
        public static string DtBkmDuplicateRuleTT {
            get {
                return ResourceManager.GetString("DtBkmDuplicateRuleTT", resourceCulture);
            }
        }
        
        public static string DtBkmNewAnnotation {
            get {
                return ResourceManager.GetString("DtBkmNewAnnotation", resourceCulture);
            }
        }
        
        public static string DtBkmNewAnnotationTT {
            get {
                return ResourceManager.GetString("DtBkmNewAnnotationTT", resourceCulture);
            }
        }
        
        public static string DtBkmNewInput {
            get {
                return ResourceManager.GetString("DtBkmNewInput", resourceCulture);
            }
        }
        
        public static string DtBkmNewInputTT {
            get {
                return ResourceManager.GetString("DtBkmNewInputTT", resourceCulture);
            }
        }
        
        public static string DtBkmNewOutput {
            get {
                return ResourceManager.GetString("DtBkmNewOutput", resourceCulture);
            }
        }
        
        public static string DtBkmNewOutputTT {
            get {
                return ResourceManager.GetString("DtBkmNewOutputTT", resourceCulture);
            }
        }
        
        public static string DtBkmNewRule {
            get {
                return ResourceManager.GetString("DtBkmNewRule", resourceCulture);
            }
        }
        
        public static string DtBkmNewRuleTT {
            get {
                return ResourceManager.GetString("DtBkmNewRuleTT", resourceCulture);
            }
        }
        
        public static string DtBkmRenameColumn {
            get {
                return ResourceManager.GetString("DtBkmRenameColumn", resourceCulture);
            }
        }
        
        public static string DtBkmRenameColumnTT {
            get {
                return ResourceManager.GetString("DtBkmRenameColumnTT", resourceCulture);
            }
        }
        
        public static string Dummy {
            get {
                return ResourceManager.GetString("Dummy", resourceCulture);
            }
        }
        
        public static string DuplicateElement {
            get {
                return ResourceManager.GetString("DuplicateElement", resourceCulture);
            }
        }
        
        public static string DuplicateElementTT {
            get {
                return ResourceManager.GetString("DuplicateElementTT", resourceCulture);
            }
        }
        
        public static string DuplicateNode {
            get {
                return ResourceManager.GetString("DuplicateNode", resourceCulture);
            }
        }
        
        public static string DuplicateNodeTT {
            get {
                return ResourceManager.GetString("DuplicateNodeTT", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string EditAlignCenter {
            get {
                return ResourceManager.GetString("EditAlignCenter", resourceCulture);
            }
        }
        
        public static string EditAlignCenterTT {
            get {
                return ResourceManager.GetString("EditAlignCenterTT", resourceCulture);
            }
        }
        
        public static string EditAlignJustify {
            get {
                return ResourceManager.GetString("EditAlignJustify", resourceCulture);
            }
        }
        
        public static string EditAlignJustifyTT {
            get {
                return ResourceManager.GetString("EditAlignJustifyTT", resourceCulture);
            }
        }
        
        public static string EditAlignLeft {
            get {
                return ResourceManager.GetString("EditAlignLeft", resourceCulture);
            }
        }
        
        public static string EditAlignLeftTT {
            get {
                return ResourceManager.GetString("EditAlignLeftTT", resourceCulture);
            }
        }
        
        public static string EditAlignRight {
            get {
                return ResourceManager.GetString("EditAlignRight", resourceCulture);
            }
        }
        
        public static string EditAlignRightTT {
            get {
                return ResourceManager.GetString("EditAlignRightTT", resourceCulture);
            }
        }
        
        public static string EditApplyDefFont {
            get {
                return ResourceManager.GetString("EditApplyDefFont", resourceCulture);
            }
        }
        
        public static string EditApplyDefFontFamily {
            get {
                return ResourceManager.GetString("EditApplyDefFontFamily", resourceCulture);
            }
        }
        
        public static string EditApplyDefFontFamilyAndSize {
            get {
                return ResourceManager.GetString("EditApplyDefFontFamilyAndSize", resourceCulture);
            }
        }
        
        public static string EditApplyDefFontFamilyAndSizeTT {
            get {
                return ResourceManager.GetString("EditApplyDefFontFamilyAndSizeTT", resourceCulture);
            }
        }
        
        public static string EditApplyDefFontFamilyTT {
            get {
                return ResourceManager.GetString("EditApplyDefFontFamilyTT", resourceCulture);
            }
        }
        
        public static string EditApplyDefFontSize {
            get {
                return ResourceManager.GetString("EditApplyDefFontSize", resourceCulture);
            }
        }
        
        public static string EditApplyDefFontSizeTT {
            get {
                return ResourceManager.GetString("EditApplyDefFontSizeTT", resourceCulture);
            }
        }
        
        public static string EditApplyDefFontTT {
            get {
                return ResourceManager.GetString("EditApplyDefFontTT", resourceCulture);
            }
        }
        
        public static string EditBold {
            get {
                return ResourceManager.GetString("EditBold", resourceCulture);
            }
        }
        
        public static string EditBoldTT {
            get {
                return ResourceManager.GetString("EditBoldTT", resourceCulture);
            }
        }
        
        public static string EditBullets {
            get {
                return ResourceManager.GetString("EditBullets", resourceCulture);
            }
        }
        
        public static string EditBulletsTT {
            get {
                return ResourceManager.GetString("EditBulletsTT", resourceCulture);
            }
        }
        
        public static string EditClearFormatting {
            get {
                return ResourceManager.GetString("EditClearFormatting", resourceCulture);
            }
        }
        
        public static string EditClearFormattingTT {
            get {
                return ResourceManager.GetString("EditClearFormattingTT", resourceCulture);
            }
        }
        
        public static string EditDeclaration {
            get {
                return ResourceManager.GetString("EditDeclaration", resourceCulture);
            }
        }
        
        public static string EditDecreaseIndent {
            get {
                return ResourceManager.GetString("EditDecreaseIndent", resourceCulture);
            }
        }
        
        public static string EditDecreaseIndentTT {
            get {
                return ResourceManager.GetString("EditDecreaseIndentTT", resourceCulture);
            }
        }
        
        public static string EditFindBackwards {
            get {
                return ResourceManager.GetString("EditFindBackwards", resourceCulture);
            }
        }
        
        public static string EditFindBackwardsTT {
            get {
                return ResourceManager.GetString("EditFindBackwardsTT", resourceCulture);
            }
        }
        
        public static string EditFindLabel {
            get {
                return ResourceManager.GetString("EditFindLabel", resourceCulture);
            }
        }
        
        public static string EditFindMatchCase {
            get {
                return ResourceManager.GetString("EditFindMatchCase", resourceCulture);
            }
        }
        
        public static string EditFindMatchCaseTT {
            get {
                return ResourceManager.GetString("EditFindMatchCaseTT", resourceCulture);
            }
        }
        
        public static string EditFindNext {
            get {
                return ResourceManager.GetString("EditFindNext", resourceCulture);
            }
        }
        
        public static string EditFindNextTT {
            get {
                return ResourceManager.GetString("EditFindNextTT", resourceCulture);
            }
        }
        
        public static string EditFindOptions {
            get {
                return ResourceManager.GetString("EditFindOptions", resourceCulture);
            }
        }
        
        public static string EditFindOptionsTT {
            get {
                return ResourceManager.GetString("EditFindOptionsTT", resourceCulture);
            }
        }
        
        public static string EditFindPattern {
            get {
                return ResourceManager.GetString("EditFindPattern", resourceCulture);
            }
        }
        
        public static string EditFindPatternTT {
            get {
                return ResourceManager.GetString("EditFindPatternTT", resourceCulture);
            }
        }
        
        public static string EditFindPrev {
            get {
                return ResourceManager.GetString("EditFindPrev", resourceCulture);
            }
        }
        
        public static string EditFindPrevTT {
            get {
                return ResourceManager.GetString("EditFindPrevTT", resourceCulture);
            }
        }
        
        public static string EditFindTextHint {
            get {
                return ResourceManager.GetString("EditFindTextHint", resourceCulture);
            }
        }
        
        public static string EditFindWholeWord {
            get {
                return ResourceManager.GetString("EditFindWholeWord", resourceCulture);
            }
        }
        
        public static string EditFindWholeWordTT {
            get {
                return ResourceManager.GetString("EditFindWholeWordTT", resourceCulture);
            }
        }
        
        public static string EditFontColor {
            get {
                return ResourceManager.GetString("EditFontColor", resourceCulture);
            }
        }
        
        public static string EditFontFamily {
            get {
                return ResourceManager.GetString("EditFontFamily", resourceCulture);
            }
        }
        
        public static string EditFontFamilyTT {
            get {
                return ResourceManager.GetString("EditFontFamilyTT", resourceCulture);
            }
        }
        
        public static string EditFontSize {
            get {
                return ResourceManager.GetString("EditFontSize", resourceCulture);
            }
        }
        
        public static string EditFontSizeTT {
            get {
                return ResourceManager.GetString("EditFontSizeTT", resourceCulture);
            }
        }
        
        public static string EditFormatPainter {
            get {
                return ResourceManager.GetString("EditFormatPainter", resourceCulture);
            }
        }
        
        public static string EditFormatPainterTT {
            get {
                return ResourceManager.GetString("EditFormatPainterTT", resourceCulture);
            }
        }
        
        public static string EditGrowFont {
            get {
                return ResourceManager.GetString("EditGrowFont", resourceCulture);
            }
        }
        
        public static string EditGrowFontTT {
            get {
                return ResourceManager.GetString("EditGrowFontTT", resourceCulture);
            }
        }
        
        public static string EditHyperlink {
            get {
                return ResourceManager.GetString("EditHyperlink", resourceCulture);
            }
        }
        
        public static string EditHyperlinkTT {
            get {
                return ResourceManager.GetString("EditHyperlinkTT", resourceCulture);
            }
        }
        
        public static string EditIncreaseIndent {
            get {
                return ResourceManager.GetString("EditIncreaseIndent", resourceCulture);
            }
        }
        
        public static string EditIncreaseIndentTT {
            get {
                return ResourceManager.GetString("EditIncreaseIndentTT", resourceCulture);
            }
        }
        
        public static string EditItalic {
            get {
                return ResourceManager.GetString("EditItalic", resourceCulture);
            }
        }
        
        public static string EditItalicTT {
            get {
                return ResourceManager.GetString("EditItalicTT", resourceCulture);
            }
        }
        
        public static string EditModifyImage {
            get {
                return ResourceManager.GetString("EditModifyImage", resourceCulture);
            }
        }
        
        public static string EditModifyImageTT {
            get {
                return ResourceManager.GetString("EditModifyImageTT", resourceCulture);
            }
        }
        
        public static string EditMoreColors {
            get {
                return ResourceManager.GetString("EditMoreColors", resourceCulture);
            }
        }
        
        public static string EditNumbering {
            get {
                return ResourceManager.GetString("EditNumbering", resourceCulture);
            }
        }
        
        public static string EditNumberingTT {
            get {
                return ResourceManager.GetString("EditNumberingTT", resourceCulture);
            }
        }
        
        public static string EditPastePlain {
            get {
                return ResourceManager.GetString("EditPastePlain", resourceCulture);
            }
        }
        
        public static string EditPastePlainTT {
            get {
                return ResourceManager.GetString("EditPastePlainTT", resourceCulture);
            }
        }
        
        public static string EditProperties {
            get {
                return ResourceManager.GetString("EditProperties", resourceCulture);
            }
        }
        
        public static string EditPropertiesTT {
            get {
                return ResourceManager.GetString("EditPropertiesTT", resourceCulture);
            }
        }
        
        public static string EditRemoveHyperlink {
            get {
                return ResourceManager.GetString("EditRemoveHyperlink", resourceCulture);
            }
        }
        
        public static string EditRemoveHyperlinkTT {
            get {
                return ResourceManager.GetString("EditRemoveHyperlinkTT", resourceCulture);
            }
        }
        
        public static string EditReplace {
            get {
                return ResourceManager.GetString("EditReplace", resourceCulture);
            }
        }
        
        public static string EditReplaceAll {
            get {
                return ResourceManager.GetString("EditReplaceAll", resourceCulture);
            }
        }
        
        public static string EditReplaceAllTT {
            get {
                return ResourceManager.GetString("EditReplaceAllTT", resourceCulture);
            }
        }
        
        public static string EditReplaceText {
            get {
                return ResourceManager.GetString("EditReplaceText", resourceCulture);
            }
        }
        
        public static string EditReplaceTextHint {
            get {
                return ResourceManager.GetString("EditReplaceTextHint", resourceCulture);
            }
        }
        
        public static string EditReplaceTT {
            get {
                return ResourceManager.GetString("EditReplaceTT", resourceCulture);
            }
        }
        
        public static string EditSetToDefault {
            get {
                return ResourceManager.GetString("EditSetToDefault", resourceCulture);
            }
        }
        
        public static string EditSetToDefaultTT {
            get {
                return ResourceManager.GetString("EditSetToDefaultTT", resourceCulture);
            }
        }
        
        public static string EditShrinkFont {
            get {
                return ResourceManager.GetString("EditShrinkFont", resourceCulture);
            }
        }
        
        public static string EditShrinkFontTT {
            get {
                return ResourceManager.GetString("EditShrinkFontTT", resourceCulture);
            }
        }
        
        public static string EditSpellCheck {
            get {
                return ResourceManager.GetString("EditSpellCheck", resourceCulture);
            }
        }
        
        public static string EditSpellCheckTT {
            get {
                return ResourceManager.GetString("EditSpellCheckTT", resourceCulture);
            }
        }
        
        public static string EditStrikethrough {
            get {
                return ResourceManager.GetString("EditStrikethrough", resourceCulture);
            }
        }
        
        public static string EditStrikethroughTT {
            get {
                return ResourceManager.GetString("EditStrikethroughTT", resourceCulture);
            }
        }
        
        public static string EditSubscript {
            get {
                return ResourceManager.GetString("EditSubscript", resourceCulture);
            }
        }
        
        public static string EditSubscriptTT {
            get {
                return ResourceManager.GetString("EditSubscriptTT", resourceCulture);
            }
        }
        
        public static string EditSuperscript {
            get {
                return ResourceManager.GetString("EditSuperscript", resourceCulture);
            }
        }
        
        public static string EditSuperscriptTT {
            get {
                return ResourceManager.GetString("EditSuperscriptTT", resourceCulture);
            }
        }
        
        public static string EditTableDelete {
            get {
                return ResourceManager.GetString("EditTableDelete", resourceCulture);
            }
        }
        
        public static string EditTableDeleteColumn {
            get {
                return ResourceManager.GetString("EditTableDeleteColumn", resourceCulture);
            }
        }
        
        public static string EditTableDeleteColumnTT {
            get {
                return ResourceManager.GetString("EditTableDeleteColumnTT", resourceCulture);
            }
        }
        
        public static string EditTableDeleteCtx {
            get {
                return ResourceManager.GetString("EditTableDeleteCtx", resourceCulture);
            }
        }
        
        public static string EditTableDeleteRow {
            get {
                return ResourceManager.GetString("EditTableDeleteRow", resourceCulture);
            }
        }
        
        public static string EditTableDeleteRowTT {
            get {
                return ResourceManager.GetString("EditTableDeleteRowTT", resourceCulture);
            }
        }
        
        public static string EditTableDeleteTT {
            get {
                return ResourceManager.GetString("EditTableDeleteTT", resourceCulture);
            }
        }
        
        public static string EditTableInsertColumnLeft {
            get {
                return ResourceManager.GetString("EditTableInsertColumnLeft", resourceCulture);
            }
        }
        
        public static string EditTableInsertColumnLeftTT {
            get {
                return ResourceManager.GetString("EditTableInsertColumnLeftTT", resourceCulture);
            }
        }
        
        public static string EditTableInsertColumnRight {
            get {
                return ResourceManager.GetString("EditTableInsertColumnRight", resourceCulture);
            }
        }
        
        public static string EditTableInsertColumnRightTT {
            get {
                return ResourceManager.GetString("EditTableInsertColumnRightTT", resourceCulture);
            }
        }
        
        public static string EditTableInsertCtx {
            get {
                return ResourceManager.GetString("EditTableInsertCtx", resourceCulture);
            }
        }
        
        public static string EditTableInsertRowAbove {
            get {
                return ResourceManager.GetString("EditTableInsertRowAbove", resourceCulture);
            }
        }
        
        public static string EditTableInsertRowAboveTT {
            get {
                return ResourceManager.GetString("EditTableInsertRowAboveTT", resourceCulture);
            }
        }
        
        public static string EditTableInsertRowBelow {
            get {
                return ResourceManager.GetString("EditTableInsertRowBelow", resourceCulture);
            }
        }
        
        public static string EditTableInsertRowBelowTT {
            get {
                return ResourceManager.GetString("EditTableInsertRowBelowTT", resourceCulture);
            }
        }
        
        public static string EditTableNew {
            get {
                return ResourceManager.GetString("EditTableNew", resourceCulture);
            }
        }
        
        public static string EditTableNewTT {
            get {
                return ResourceManager.GetString("EditTableNewTT", resourceCulture);
            }
        }
        
        public static string EditTableProperties {
            get {
                return ResourceManager.GetString("EditTableProperties", resourceCulture);
            }
        }
        
        public static string EditTablePropertiesTT {
            get {
                return ResourceManager.GetString("EditTablePropertiesTT", resourceCulture);
            }
        }
        
        public static string EditTableShowHeader {
            get {
                return ResourceManager.GetString("EditTableShowHeader", resourceCulture);
            }
        }
        
        public static string EditTableShowHeaderTT {
            get {
                return ResourceManager.GetString("EditTableShowHeaderTT", resourceCulture);
            }
        }
        
        public static string EditTextHighlightColor {
            get {
                return ResourceManager.GetString("EditTextHighlightColor", resourceCulture);
            }
        }
        
        public static string EditTextResetHighlightColor {
            get {
                return ResourceManager.GetString("EditTextResetHighlightColor", resourceCulture);
            }
        }
        
        public static string EditTextSetDefaultFontColor {
            get {
                return ResourceManager.GetString("EditTextSetDefaultFontColor", resourceCulture);
            }
        }
        
        public static string EditTextSetDefaultFontColorTT {
            get {
                return ResourceManager.GetString("EditTextSetDefaultFontColorTT", resourceCulture);
            }
        }
        
        public static string EditTextSetDefaultHighlightColor {
            get {
                return ResourceManager.GetString("EditTextSetDefaultHighlightColor", resourceCulture);
            }
        }
        
        public static string EditTextSetDefaultHighlightColorTT {
            get {
                return ResourceManager.GetString("EditTextSetDefaultHighlightColorTT", resourceCulture);
            }
        }
        
        public static string EditToggleDisplay {
            get {
                return ResourceManager.GetString("EditToggleDisplay", resourceCulture);
            }
        }
        
        public static string EditToggleDisplayTT {
            get {
                return ResourceManager.GetString("EditToggleDisplayTT", resourceCulture);
            }
        }
        
        public static string EditTranslate {
            get {
                return ResourceManager.GetString("EditTranslate", resourceCulture);
            }
        }
        
        public static string EditTranslateTT {
            get {
                return ResourceManager.GetString("EditTranslateTT", resourceCulture);
            }
        }
        
        public static string EditUnderline {
            get {
                return ResourceManager.GetString("EditUnderline", resourceCulture);
            }
        }
        
        public static string EditUnderlineTT {
            get {
                return ResourceManager.GetString("EditUnderlineTT", resourceCulture);
            }
        }
        
        public static string ElementOpacity {
            get {
                return ResourceManager.GetString("ElementOpacity", resourceCulture);
            }
        }
        
        public static string ElementOpacityTT {
            get {
                return ResourceManager.GetString("ElementOpacityTT", resourceCulture);
            }
        }
        
        public static string ElementToBackground {
            get {
                return ResourceManager.GetString("ElementToBackground", resourceCulture);
            }
        }
        
        public static string ElementToBackgroundTT {
            get {
                return ResourceManager.GetString("ElementToBackgroundTT", resourceCulture);
            }
        }
        
        public static string ElementToForeground {
            get {
                return ResourceManager.GetString("ElementToForeground", resourceCulture);
            }
        }
        
        public static string ElementToForegroundTT {
            get {
                return ResourceManager.GetString("ElementToForegroundTT", resourceCulture);
            }
        }
        
        public static string ERViewComplete {
            get {
                return ResourceManager.GetString("ERViewComplete", resourceCulture);
            }
        }
        
        public static string ERViewCompleteTT {
            get {
                return ResourceManager.GetString("ERViewCompleteTT", resourceCulture);
            }
        }
        
        public static string ExcelExportWYSIWYG {
            get {
                return ResourceManager.GetString("ExcelExportWYSIWYG", resourceCulture);
            }
        }
        
        public static string ExcelExportWYSIWYGTT {
            get {
                return ResourceManager.GetString("ExcelExportWYSIWYGTT", resourceCulture);
            }
        }
        
        public static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        public static string ExitTT {
            get {
                return ResourceManager.GetString("ExitTT", resourceCulture);
            }
        }
        
        public static string ExpandAllNodes {
            get {
                return ResourceManager.GetString("ExpandAllNodes", resourceCulture);
            }
        }
        
        public static string ExpandChildren {
            get {
                return ResourceManager.GetString("ExpandChildren", resourceCulture);
            }
        }
        
        public static string ExpandChildrenTT {
            get {
                return ResourceManager.GetString("ExpandChildrenTT", resourceCulture);
            }
        }
        
        public static string ExportDiffToExcel {
            get {
                return ResourceManager.GetString("ExportDiffToExcel", resourceCulture);
            }
        }
        
        public static string ExportDiffToExcelTT {
            get {
                return ResourceManager.GetString("ExportDiffToExcelTT", resourceCulture);
            }
        }
        
        public static string ExportFile {
            get {
                return ResourceManager.GetString("ExportFile", resourceCulture);
            }
        }
        
        public static string ExportFileRecursive {
            get {
                return ResourceManager.GetString("ExportFileRecursive", resourceCulture);
            }
        }
        
        public static string ExportFileRecursiveTT {
            get {
                return ResourceManager.GetString("ExportFileRecursiveTT", resourceCulture);
            }
        }
        
        public static string ExportFileTT {
            get {
                return ResourceManager.GetString("ExportFileTT", resourceCulture);
            }
        }
        
        public static string ExportGraphicsFile {
            get {
                return ResourceManager.GetString("ExportGraphicsFile", resourceCulture);
            }
        }
        
        public static string ExportGraphicsFileFocus {
            get {
                return ResourceManager.GetString("ExportGraphicsFileFocus", resourceCulture);
            }
        }
        
        public static string ExportGraphicsFileFocusTT {
            get {
                return ResourceManager.GetString("ExportGraphicsFileFocusTT", resourceCulture);
            }
        }
        
        public static string ExportGraphicsFileTT {
            get {
                return ResourceManager.GetString("ExportGraphicsFileTT", resourceCulture);
            }
        }
        
        public static string ExportLocalModel {
            get {
                return ResourceManager.GetString("ExportLocalModel", resourceCulture);
            }
        }
        
        public static string ExportLocalModelFromInnoAdminTT {
            get {
                return ResourceManager.GetString("ExportLocalModelFromInnoAdminTT", resourceCulture);
            }
        }
        
        public static string ExportLocalModelHeader {
            get {
                return ResourceManager.GetString("ExportLocalModelHeader", resourceCulture);
            }
        }
        
        public static string ExportLocalModelTT {
            get {
                return ResourceManager.GetString("ExportLocalModelTT", resourceCulture);
            }
        }
        
        public static string ExportLocalVersion {
            get {
                return ResourceManager.GetString("ExportLocalVersion", resourceCulture);
            }
        }
        
        public static string ExportLocalVersionTT {
            get {
                return ResourceManager.GetString("ExportLocalVersionTT", resourceCulture);
            }
        }
        
        public static string ExportLoginRulesAsCsv {
            get {
                return ResourceManager.GetString("ExportLoginRulesAsCsv", resourceCulture);
            }
        }
        
        public static string ExportLoginRulesAsCsvTT {
            get {
                return ResourceManager.GetString("ExportLoginRulesAsCsvTT", resourceCulture);
            }
        }
        
        public static string ExportModels {
            get {
                return ResourceManager.GetString("ExportModels", resourceCulture);
            }
        }
        
        public static string ExportRepository {
            get {
                return ResourceManager.GetString("ExportRepository", resourceCulture);
            }
        }
        
        public static string ExportRepositoryTT {
            get {
                return ResourceManager.GetString("ExportRepositoryTT", resourceCulture);
            }
        }
        
        public static string ExportTemplate {
            get {
                return ResourceManager.GetString("ExportTemplate", resourceCulture);
            }
        }
        
        public static string ExportTemplateTT {
            get {
                return ResourceManager.GetString("ExportTemplateTT", resourceCulture);
            }
        }
        
        public static string ExportToAOB {
            get {
                return ResourceManager.GetString("ExportToAOB", resourceCulture);
            }
        }
        
        public static string ExportToClipboard {
            get {
                return ResourceManager.GetString("ExportToClipboard", resourceCulture);
            }
        }
        
        public static string ExportToClipboardFocus {
            get {
                return ResourceManager.GetString("ExportToClipboardFocus", resourceCulture);
            }
        }
        
        public static string ExportToClipboardFocusTT {
            get {
                return ResourceManager.GetString("ExportToClipboardFocusTT", resourceCulture);
            }
        }
        
        public static string ExportToClipboardTT {
            get {
                return ResourceManager.GetString("ExportToClipboardTT", resourceCulture);
            }
        }
        
        public static string ExportToExcel {
            get {
                return ResourceManager.GetString("ExportToExcel", resourceCulture);
            }
        }
        
        public static string ExportToExcel2 {
            get {
                return ResourceManager.GetString("ExportToExcel2", resourceCulture);
            }
        }
        
        public static string ExportToExcelTT {
            get {
                return ResourceManager.GetString("ExportToExcelTT", resourceCulture);
            }
        }
        
        public static string ExportTT {
            get {
                return ResourceManager.GetString("ExportTT", resourceCulture);
            }
        }
        
        public static string Find {
            get {
                return ResourceManager.GetString("Find", resourceCulture);
            }
        }
        
        public static string FindDiagramsWithAnnotations {
            get {
                return ResourceManager.GetString("FindDiagramsWithAnnotations", resourceCulture);
            }
        }
        
        public static string FindDiagramsWithAnnotationsTT {
            get {
                return ResourceManager.GetString("FindDiagramsWithAnnotationsTT", resourceCulture);
            }
        }
        
        public static string FindInorefTT {
            get {
                return ResourceManager.GetString("FindInorefTT", resourceCulture);
            }
        }
        
        public static string FindModelElementsWithDeprecatedTranslation {
            get {
                return ResourceManager.GetString("FindModelElementsWithDeprecatedTranslation", resourceCulture);
            }
        }
        
        public static string FindModelElementsWithDeprecatedTranslationTT {
            get {
                return ResourceManager.GetString("FindModelElementsWithDeprecatedTranslationTT", resourceCulture);
            }
        }
        
        public static string FindModelElementsWithoutTranslation {
            get {
                return ResourceManager.GetString("FindModelElementsWithoutTranslation", resourceCulture);
            }
        }
        
        public static string FindModelElementsWithoutTranslationTT {
            get {
                return ResourceManager.GetString("FindModelElementsWithoutTranslationTT", resourceCulture);
            }
        }
        
        public static string FindNext {
            get {
                return ResourceManager.GetString("FindNext", resourceCulture);
            }
        }
        
        public static string FindTT {
            get {
                return ResourceManager.GetString("FindTT", resourceCulture);
            }
        }
        
        public static string GarbageCollection {
            get {
                return ResourceManager.GetString("GarbageCollection", resourceCulture);
            }
        }
        
        public static string GenDocu {
            get {
                return ResourceManager.GetString("GenDocu", resourceCulture);
            }
        }
        
        public static string GenDocuAgain {
            get {
                return ResourceManager.GetString("GenDocuAgain", resourceCulture);
            }
        }
        
        public static string GenDocuAgainHeader {
            get {
                return ResourceManager.GetString("GenDocuAgainHeader", resourceCulture);
            }
        }
        
        public static string GenDocuAgainTT {
            get {
                return ResourceManager.GetString("GenDocuAgainTT", resourceCulture);
            }
        }
        
        public static string GenDocuHeader {
            get {
                return ResourceManager.GetString("GenDocuHeader", resourceCulture);
            }
        }
        
        public static string GenDocuPublishHeader {
            get {
                return ResourceManager.GetString("GenDocuPublishHeader", resourceCulture);
            }
        }
        
        public static string GenDocuPV {
            get {
                return ResourceManager.GetString("GenDocuPV", resourceCulture);
            }
        }
        
        public static string GenDocuPVHeader {
            get {
                return ResourceManager.GetString("GenDocuPVHeader", resourceCulture);
            }
        }
        
        public static string GenDocuPVTT {
            get {
                return ResourceManager.GetString("GenDocuPVTT", resourceCulture);
            }
        }
        
        public static string GenDocuTT {
            get {
                return ResourceManager.GetString("GenDocuTT", resourceCulture);
            }
        }
        
        public static string GenDocuWW {
            get {
                return ResourceManager.GetString("GenDocuWW", resourceCulture);
            }
        }
        
        public static string GenDocuWWHeader {
            get {
                return ResourceManager.GetString("GenDocuWWHeader", resourceCulture);
            }
        }
        
        public static string GenDocuWWTT {
            get {
                return ResourceManager.GetString("GenDocuWWTT", resourceCulture);
            }
        }
        
        public static string GenDocuXML {
            get {
                return ResourceManager.GetString("GenDocuXML", resourceCulture);
            }
        }
        
        public static string GenDocuXMLHeader {
            get {
                return ResourceManager.GetString("GenDocuXMLHeader", resourceCulture);
            }
        }
        
        public static string GenDocuXMLTT {
            get {
                return ResourceManager.GetString("GenDocuXMLTT", resourceCulture);
            }
        }
        
        public static string GetHardwareIdentification {
            get {
                return ResourceManager.GetString("GetHardwareIdentification", resourceCulture);
            }
        }
        
        public static string GetHardwareIdentificationTT {
            get {
                return ResourceManager.GetString("GetHardwareIdentificationTT", resourceCulture);
            }
        }
        
        public static string GetProjectIdentification {
            get {
                return ResourceManager.GetString("GetProjectIdentification", resourceCulture);
            }
        }
        
        public static string GetProjectIdentificationTT {
            get {
                return ResourceManager.GetString("GetProjectIdentificationTT", resourceCulture);
            }
        }
        
        public static string GlobalRefresh {
            get {
                return ResourceManager.GetString("GlobalRefresh", resourceCulture);
            }
        }
        
        public static string GrpAccessControl {
            get {
                return ResourceManager.GetString("GrpAccessControl", resourceCulture);
            }
        }
        
        public static string GrpAdjust {
            get {
                return ResourceManager.GetString("GrpAdjust", resourceCulture);
            }
        }
        
        public static string GrpAnimation {
            get {
                return ResourceManager.GetString("GrpAnimation", resourceCulture);
            }
        }
        
        public static string GrpAnimDefinePath {
            get {
                return ResourceManager.GetString("GrpAnimDefinePath", resourceCulture);
            }
        }
        
        public static string GrpAnimHistory {
            get {
                return ResourceManager.GetString("GrpAnimHistory", resourceCulture);
            }
        }
        
        public static string GrpAnimModes {
            get {
                return ResourceManager.GetString("GrpAnimModes", resourceCulture);
            }
        }
        
        public static string GrpAnnotations {
            get {
                return ResourceManager.GetString("GrpAnnotations", resourceCulture);
            }
        }
        
        public static string GrpAttachments {
            get {
                return ResourceManager.GetString("GrpAttachments", resourceCulture);
            }
        }
        
        public static string GrpBoxExpBaseElements {
            get {
                return ResourceManager.GetString("GrpBoxExpBaseElements", resourceCulture);
            }
        }
        
        public static string GrpBoxExpDT {
            get {
                return ResourceManager.GetString("GrpBoxExpDT", resourceCulture);
            }
        }
    }
}
