namespace RenmeNia.Nls {
    public partial class NlsMenu {
        
        public static string DiagramTableColumnsMerge {
            get {
                return ResourceManager.GetString("DiagramTableColumnsMerge", resourceCulture);
            }
        }
        
        public static string DiagramTableColumnsMergeColumns {
            get {
                return ResourceManager.GetString("DiagramTableColumnsMergeColumns", resourceCulture);
            }
        }
        
        public static string DiagramTableColumnsSplit {
            get {
                return ResourceManager.GetString("DiagramTableColumnsSplit", resourceCulture);
            }
        }
        
        public static string DiagramTableColumnsSplitColumns {
            get {
                return ResourceManager.GetString("DiagramTableColumnsSplitColumns", resourceCulture);
            }
        }
        
        public static string DiagramTableColumnsSplitColumnsTT {
            get {
                return ResourceManager.GetString("DiagramTableColumnsSplitColumnsTT", resourceCulture);
            }
        }
        
        public static string DiagramTableColumnsSplitForeignKeyColumns {
            get {
                return ResourceManager.GetString("DiagramTableColumnsSplitForeignKeyColumns", resourceCulture);
            }
        }
        
        public static string DiagramTableMerge {
            get {
                return ResourceManager.GetString("DiagramTableMerge", resourceCulture);
            }
        }
        
        public static string DiagramTableMergeSiblings {
            get {
                return ResourceManager.GetString("DiagramTableMergeSiblings", resourceCulture);
            }
        }
        
        public static string DiagramTableSplit {
            get {
                return ResourceManager.GetString("DiagramTableSplit", resourceCulture);
            }
        }
        
        public static string DiagramTableSplitRows {
            get {
                return ResourceManager.GetString("DiagramTableSplitRows", resourceCulture);
            }
        }
        
        public static string DiagramTableSplitRowsTT {
            get {
                return ResourceManager.GetString("DiagramTableSplitRowsTT", resourceCulture);
            }
        }
        
        public static string DiagramTaskSetType {
            get {
                return ResourceManager.GetString("DiagramTaskSetType", resourceCulture);
            }
        }
        
        public static string DiagramToggleAnnotation {
            get {
                return ResourceManager.GetString("DiagramToggleAnnotation", resourceCulture);
            }
        }
        
        public static string DiagramToggleAnnotationTT {
            get {
                return ResourceManager.GetString("DiagramToggleAnnotationTT", resourceCulture);
            }
        }
        
        public static string DiagramToggleComment {
            get {
                return ResourceManager.GetString("DiagramToggleComment", resourceCulture);
            }
        }
        
        public static string DiagramToggleCommentTT {
            get {
                return ResourceManager.GetString("DiagramToggleCommentTT", resourceCulture);
            }
        }
        
        public static string DiagramToggleDataFlow {
            get {
                return ResourceManager.GetString("DiagramToggleDataFlow", resourceCulture);
            }
        }
        
        public static string DiagramToggleDynDiaCompleteness {
            get {
                return ResourceManager.GetString("DiagramToggleDynDiaCompleteness", resourceCulture);
            }
        }
        
        public static string DiagramToggleDynDiaCompletenessTT {
            get {
                return ResourceManager.GetString("DiagramToggleDynDiaCompletenessTT", resourceCulture);
            }
        }
        
        public static string DiagramTurnReadDirection {
            get {
                return ResourceManager.GetString("DiagramTurnReadDirection", resourceCulture);
            }
        }
        
        public static string DiagramUMLSetAggregationKind {
            get {
                return ResourceManager.GetString("DiagramUMLSetAggregationKind", resourceCulture);
            }
        }
        
        public static string DiagramUMLSetCard {
            get {
                return ResourceManager.GetString("DiagramUMLSetCard", resourceCulture);
            }
        }
        
        public static string DiagramUMLToggleNavigation {
            get {
                return ResourceManager.GetString("DiagramUMLToggleNavigation", resourceCulture);
            }
        }
        
        public static string DiagramViewShowCorrect {
            get {
                return ResourceManager.GetString("DiagramViewShowCorrect", resourceCulture);
            }
        }
        
        public static string DiagramViewShowGrid {
            get {
                return ResourceManager.GetString("DiagramViewShowGrid", resourceCulture);
            }
        }
        
        public static string DiagramZoom {
            get {
                return ResourceManager.GetString("DiagramZoom", resourceCulture);
            }
        }
        
        public static string DiagramZoom100 {
            get {
                return ResourceManager.GetString("DiagramZoom100", resourceCulture);
            }
        }
        
        public static string DiagramZoom100TT {
            get {
                return ResourceManager.GetString("DiagramZoom100TT", resourceCulture);
            }
        }
        
        public static string DiagramZoomIn {
            get {
                return ResourceManager.GetString("DiagramZoomIn", resourceCulture);
            }
        }
        
        public static string DiagramZoomInTT {
            get {
                return ResourceManager.GetString("DiagramZoomInTT", resourceCulture);
            }
        }
        
        public static string DiagramZoomOut {
            get {
                return ResourceManager.GetString("DiagramZoomOut", resourceCulture);
            }
        }
        
        public static string DiagramZoomOutTT {
            get {
                return ResourceManager.GetString("DiagramZoomOutTT", resourceCulture);
            }
        }
        
        public static string DiagramZoomOverview {
            get {
                return ResourceManager.GetString("DiagramZoomOverview", resourceCulture);
            }
        }
        
        public static string DiagramZoomOverviewTT {
            get {
                return ResourceManager.GetString("DiagramZoomOverviewTT", resourceCulture);
            }
        }
        
        public static string DiagramZoomSelected {
            get {
                return ResourceManager.GetString("DiagramZoomSelected", resourceCulture);
            }
        }
        
        public static string DiagramZoomSelectedTT {
            get {
                return ResourceManager.GetString("DiagramZoomSelectedTT", resourceCulture);
            }
        }
        
        public static string DiagramZoomTT {
            get {
                return ResourceManager.GetString("DiagramZoomTT", resourceCulture);
            }
        }
        
        public static string DiffAddRootElements {
            get {
                return ResourceManager.GetString("DiffAddRootElements", resourceCulture);
            }
        }
        
        public static string DiffAddRootElementsTT {
            get {
                return ResourceManager.GetString("DiffAddRootElementsTT", resourceCulture);
            }
        }
        
        public static string DiffAssignFileTypes {
            get {
                return ResourceManager.GetString("DiffAssignFileTypes", resourceCulture);
            }
        }
        
        public static string DiffAssignFileTypesTT {
            get {
                return ResourceManager.GetString("DiffAssignFileTypesTT", resourceCulture);
            }
        }
        
        public static string DiffCancel {
            get {
                return ResourceManager.GetString("DiffCancel", resourceCulture);
            }
        }
        
        public static string DiffCancelTT {
            get {
                return ResourceManager.GetString("DiffCancelTT", resourceCulture);
            }
        }
        
        public static string DiffCollapseAll {
            get {
                return ResourceManager.GetString("DiffCollapseAll", resourceCulture);
            }
        }
        
        public static string DiffCollapseAllTT {
            get {
                return ResourceManager.GetString("DiffCollapseAllTT", resourceCulture);
            }
        }
        
        public static string DiffCompare {
            get {
                return ResourceManager.GetString("DiffCompare", resourceCulture);
            }
        }
        
        public static string DiffCompareConfiguration {
            get {
                return ResourceManager.GetString("DiffCompareConfiguration", resourceCulture);
            }
        }
        
        public static string DiffCompareConfigurationTT {
            get {
                return ResourceManager.GetString("DiffCompareConfigurationTT", resourceCulture);
            }
        }
        
        public static string DiffCompareModelContent {
            get {
                return ResourceManager.GetString("DiffCompareModelContent", resourceCulture);
            }
        }
        
        public static string DiffCompareModelContentTT {
            get {
                return ResourceManager.GetString("DiffCompareModelContentTT", resourceCulture);
            }
        }
        
        public static string DiffCompareTT {
            get {
                return ResourceManager.GetString("DiffCompareTT", resourceCulture);
            }
        }
        
        public static string DiffConnect {
            get {
                return ResourceManager.GetString("DiffConnect", resourceCulture);
            }
        }
        
        public static string DiffConnectTT {
            get {
                return ResourceManager.GetString("DiffConnectTT", resourceCulture);
            }
        }
        
        public static string DiffDeselectNotMergables {
            get {
                return ResourceManager.GetString("DiffDeselectNotMergables", resourceCulture);
            }
        }
        
        public static string DiffDeselectNotMergablesTT {
            get {
                return ResourceManager.GetString("DiffDeselectNotMergablesTT", resourceCulture);
            }
        }
        
        public static string DiffDisconnect {
            get {
                return ResourceManager.GetString("DiffDisconnect", resourceCulture);
            }
        }
        
        public static string DiffDisconnectTT {
            get {
                return ResourceManager.GetString("DiffDisconnectTT", resourceCulture);
            }
        }
        
        public static string DiffExpandRootElements {
            get {
                return ResourceManager.GetString("DiffExpandRootElements", resourceCulture);
            }
        }
        
        public static string DiffExpandRootElementsTT {
            get {
                return ResourceManager.GetString("DiffExpandRootElementsTT", resourceCulture);
            }
        }
        
        public static string DiffExportDdl {
            get {
                return ResourceManager.GetString("DiffExportDdl", resourceCulture);
            }
        }
        
        public static string DiffExportDdlTT {
            get {
                return ResourceManager.GetString("DiffExportDdlTT", resourceCulture);
            }
        }
        
        public static string DiffFilterDlg {
            get {
                return ResourceManager.GetString("DiffFilterDlg", resourceCulture);
            }
        }
        
        public static string DiffFilterDlgTT {
            get {
                return ResourceManager.GetString("DiffFilterDlgTT", resourceCulture);
            }
        }
        
        public static string DiffFilterEqual {
            get {
                return ResourceManager.GetString("DiffFilterEqual", resourceCulture);
            }
        }
        
        public static string DiffFilterEqualTT {
            get {
                return ResourceManager.GetString("DiffFilterEqualTT", resourceCulture);
            }
        }
        
        public static string DiffFilterLeft {
            get {
                return ResourceManager.GetString("DiffFilterLeft", resourceCulture);
            }
        }
        
        public static string DiffFilterLeftTT {
            get {
                return ResourceManager.GetString("DiffFilterLeftTT", resourceCulture);
            }
        }
        
        public static string DiffFilterModified {
            get {
                return ResourceManager.GetString("DiffFilterModified", resourceCulture);
            }
        }
        
        public static string DiffFilterModifiedTT {
            get {
                return ResourceManager.GetString("DiffFilterModifiedTT", resourceCulture);
            }
        }
        
        public static string DiffFilterNotEqual {
            get {
                return ResourceManager.GetString("DiffFilterNotEqual", resourceCulture);
            }
        }
        
        public static string DiffFilterNotEqualTT {
            get {
                return ResourceManager.GetString("DiffFilterNotEqualTT", resourceCulture);
            }
        }
        
        public static string DiffFilterNotMergeable {
            get {
                return ResourceManager.GetString("DiffFilterNotMergeable", resourceCulture);
            }
        }
        
        public static string DiffFilterNotMergeableTT {
            get {
                return ResourceManager.GetString("DiffFilterNotMergeableTT", resourceCulture);
            }
        }
        
        public static string DiffFilterPropModified {
            get {
                return ResourceManager.GetString("DiffFilterPropModified", resourceCulture);
            }
        }
        
        public static string DiffFilterPropModifiedTT {
            get {
                return ResourceManager.GetString("DiffFilterPropModifiedTT", resourceCulture);
            }
        }
        
        public static string DiffFilterPropOnlyLeftOrRight {
            get {
                return ResourceManager.GetString("DiffFilterPropOnlyLeftOrRight", resourceCulture);
            }
        }
        
        public static string DiffFilterPropOnlyLeftOrRightTT {
            get {
                return ResourceManager.GetString("DiffFilterPropOnlyLeftOrRightTT", resourceCulture);
            }
        }
        
        public static string DiffFilterRefresh {
            get {
                return ResourceManager.GetString("DiffFilterRefresh", resourceCulture);
            }
        }
        
        public static string DiffFilterRefreshTT {
            get {
                return ResourceManager.GetString("DiffFilterRefreshTT", resourceCulture);
            }
        }
        
        public static string DiffFilterResolved {
            get {
                return ResourceManager.GetString("DiffFilterResolved", resourceCulture);
            }
        }
        
        public static string DiffFilterResolvedTT {
            get {
                return ResourceManager.GetString("DiffFilterResolvedTT", resourceCulture);
            }
        }
        
        public static string DiffFilterRight {
            get {
                return ResourceManager.GetString("DiffFilterRight", resourceCulture);
            }
        }
        
        public static string DiffFilterRightTT {
            get {
                return ResourceManager.GetString("DiffFilterRightTT", resourceCulture);
            }
        }
        
        public static string DiffFilterToCreate {
            get {
                return ResourceManager.GetString("DiffFilterToCreate", resourceCulture);
            }
        }
        
        public static string DiffFilterToCreateTT {
            get {
                return ResourceManager.GetString("DiffFilterToCreateTT", resourceCulture);
            }
        }
        
        public static string DiffFilterToDelete {
            get {
                return ResourceManager.GetString("DiffFilterToDelete", resourceCulture);
            }
        }
        
        public static string DiffFilterToDeleteTT {
            get {
                return ResourceManager.GetString("DiffFilterToDeleteTT", resourceCulture);
            }
        }
        
        public static string DiffFilterUnresolved {
            get {
                return ResourceManager.GetString("DiffFilterUnresolved", resourceCulture);
            }
        }
        
        public static string DiffFilterUnresolvedTT {
            get {
                return ResourceManager.GetString("DiffFilterUnresolvedTT", resourceCulture);
            }
        }
        
        public static string DiffFilterWarning {
            get {
                return ResourceManager.GetString("DiffFilterWarning", resourceCulture);
            }
        }
        
        public static string DiffFilterWarningTT {
            get {
                return ResourceManager.GetString("DiffFilterWarningTT", resourceCulture);
            }
        }
        
        public static string DiffHideDesc {
            get {
                return ResourceManager.GetString("DiffHideDesc", resourceCulture);
            }
        }
        
        public static string DiffHideDescTT {
            get {
                return ResourceManager.GetString("DiffHideDescTT", resourceCulture);
            }
        }
        
        public static string DiffHideElDesc {
            get {
                return ResourceManager.GetString("DiffHideElDesc", resourceCulture);
            }
        }
        
        public static string DiffHideElDescTT {
            get {
                return ResourceManager.GetString("DiffHideElDescTT", resourceCulture);
            }
        }
        
        public static string DiffHideElementType {
            get {
                return ResourceManager.GetString("DiffHideElementType", resourceCulture);
            }
        }
        
        public static string DiffHideElementTypeTT {
            get {
                return ResourceManager.GetString("DiffHideElementTypeTT", resourceCulture);
            }
        }
        
        public static string DiffHideElProp {
            get {
                return ResourceManager.GetString("DiffHideElProp", resourceCulture);
            }
        }
        
        public static string DiffHideElPropTT {
            get {
                return ResourceManager.GetString("DiffHideElPropTT", resourceCulture);
            }
        }
        
        public static string DiffHideMMTextValue {
            get {
                return ResourceManager.GetString("DiffHideMMTextValue", resourceCulture);
            }
        }
        
        public static string DiffHideMMTextValueTT {
            get {
                return ResourceManager.GetString("DiffHideMMTextValueTT", resourceCulture);
            }
        }
        
        public static string DiffHideNode {
            get {
                return ResourceManager.GetString("DiffHideNode", resourceCulture);
            }
        }
        
        public static string DiffHideNodeTT {
            get {
                return ResourceManager.GetString("DiffHideNodeTT", resourceCulture);
            }
        }
        
        public static string DiffHideProp {
            get {
                return ResourceManager.GetString("DiffHideProp", resourceCulture);
            }
        }
        
        public static string DiffHidePropTT {
            get {
                return ResourceManager.GetString("DiffHidePropTT", resourceCulture);
            }
        }
        
        public static string DiffHideStereotype {
            get {
                return ResourceManager.GetString("DiffHideStereotype", resourceCulture);
            }
        }
        
        public static string DiffHideStereotypeTT {
            get {
                return ResourceManager.GetString("DiffHideStereotypeTT", resourceCulture);
            }
        }
        
        public static string DiffHideThisDescription {
            get {
                return ResourceManager.GetString("DiffHideThisDescription", resourceCulture);
            }
        }
        
        public static string DiffHideThisDescriptionTT {
            get {
                return ResourceManager.GetString("DiffHideThisDescriptionTT", resourceCulture);
            }
        }
        
        public static string DiffJumpToRightModel {
            get {
                return ResourceManager.GetString("DiffJumpToRightModel", resourceCulture);
            }
        }
        
        public static string DiffJumpToRightModelRef {
            get {
                return ResourceManager.GetString("DiffJumpToRightModelRef", resourceCulture);
            }
        }
        
        public static string DiffJumpToRightModelRefTT {
            get {
                return ResourceManager.GetString("DiffJumpToRightModelRefTT", resourceCulture);
            }
        }
        
        public static string DiffJumpToRightModelTT {
            get {
                return ResourceManager.GetString("DiffJumpToRightModelTT", resourceCulture);
            }
        }
        
        public static string DiffJumpToRightOwner {
            get {
                return ResourceManager.GetString("DiffJumpToRightOwner", resourceCulture);
            }
        }
        
        public static string DiffJumpToRightOwnerTT {
            get {
                return ResourceManager.GetString("DiffJumpToRightOwnerTT", resourceCulture);
            }
        }
        
        public static string DiffLoadPreset {
            get {
                return ResourceManager.GetString("DiffLoadPreset", resourceCulture);
            }
        }
        
        public static string DiffLoadPresetTT {
            get {
                return ResourceManager.GetString("DiffLoadPresetTT", resourceCulture);
            }
        }
        
        public static string DiffMatchAllUuids {
            get {
                return ResourceManager.GetString("DiffMatchAllUuids", resourceCulture);
            }
        }
        
        public static string DiffMatchAllUuidsTT {
            get {
                return ResourceManager.GetString("DiffMatchAllUuidsTT", resourceCulture);
            }
        }
        
        public static string DiffMergeAll {
            get {
                return ResourceManager.GetString("DiffMergeAll", resourceCulture);
            }
        }
        
        public static string DiffMergeAllTT {
            get {
                return ResourceManager.GetString("DiffMergeAllTT", resourceCulture);
            }
        }
        
        public static string DiffMergeDebugAllReferencedToResultRegion {
            get {
                return ResourceManager.GetString("DiffMergeDebugAllReferencedToResultRegion", resourceCulture);
            }
        }
        
        public static string DiffMergeDebugAllReferencedToResultRegionTT {
            get {
                return ResourceManager.GetString("DiffMergeDebugAllReferencedToResultRegionTT", resourceCulture);
            }
        }
        
        public static string DiffMergeDebugAllReferencerToResultRegion {
            get {
                return ResourceManager.GetString("DiffMergeDebugAllReferencerToResultRegion", resourceCulture);
            }
        }
        
        public static string DiffMergeDebugAllReferencerToResultRegionTT {
            get {
                return ResourceManager.GetString("DiffMergeDebugAllReferencerToResultRegionTT", resourceCulture);
            }
        }
        
        public static string DiffMergeDebugSelectAllReferenced {
            get {
                return ResourceManager.GetString("DiffMergeDebugSelectAllReferenced", resourceCulture);
            }
        }
        
        public static string DiffMergeDebugSelectAllReferencedTT {
            get {
                return ResourceManager.GetString("DiffMergeDebugSelectAllReferencedTT", resourceCulture);
            }
        }
        
        public static string DiffMergeDebugSelectAllReferencer {
            get {
                return ResourceManager.GetString("DiffMergeDebugSelectAllReferencer", resourceCulture);
            }
        }
        
        public static string DiffMergeDebugSelectAllReferencerTT {
            get {
                return ResourceManager.GetString("DiffMergeDebugSelectAllReferencerTT", resourceCulture);
            }
        }
        
        public static string DiffMergeDebugShowArgDiffNodeLeft {
            get {
                return ResourceManager.GetString("DiffMergeDebugShowArgDiffNodeLeft", resourceCulture);
            }
        }
        
        public static string DiffMergeDebugShowArgDiffNodeLeftTT {
            get {
                return ResourceManager.GetString("DiffMergeDebugShowArgDiffNodeLeftTT", resourceCulture);
            }
        }
        
        public static string DiffMergeDebugShowArgDiffNodeRight {
            get {
                return ResourceManager.GetString("DiffMergeDebugShowArgDiffNodeRight", resourceCulture);
            }
        }
        
        public static string DiffMergeDebugShowArgDiffNodeRightTT {
            get {
                return ResourceManager.GetString("DiffMergeDebugShowArgDiffNodeRightTT", resourceCulture);
            }
        }
        
        public static string DiffMergeLog {
            get {
                return ResourceManager.GetString("DiffMergeLog", resourceCulture);
            }
        }
        
        public static string DiffMergeLogTT {
            get {
                return ResourceManager.GetString("DiffMergeLogTT", resourceCulture);
            }
        }
        
        public static string DiffMergeToLeft {
            get {
                return ResourceManager.GetString("DiffMergeToLeft", resourceCulture);
            }
        }
        
        public static string DiffMergeToLeftTT {
            get {
                return ResourceManager.GetString("DiffMergeToLeftTT", resourceCulture);
            }
        }
        
        public static string DiffModeDiff {
            get {
                return ResourceManager.GetString("DiffModeDiff", resourceCulture);
            }
        }
        
        public static string DiffModeDiffTT {
            get {
                return ResourceManager.GetString("DiffModeDiffTT", resourceCulture);
            }
        }
        
        public static string DiffModeMerge {
            get {
                return ResourceManager.GetString("DiffModeMerge", resourceCulture);
            }
        }
        
        public static string DiffModeMergeTT {
            get {
                return ResourceManager.GetString("DiffModeMergeTT", resourceCulture);
            }
        }
        
        public static string DiffOpenWindow {
            get {
                return ResourceManager.GetString("DiffOpenWindow", resourceCulture);
            }
        }
        
        public static string DiffOpenWindowTT {
            get {
                return ResourceManager.GetString("DiffOpenWindowTT", resourceCulture);
            }
        }
        
        public static string DiffRefTime {
            get {
                return ResourceManager.GetString("DiffRefTime", resourceCulture);
            }
        }
        
        public static string DiffRefTimeTT {
            get {
                return ResourceManager.GetString("DiffRefTimeTT", resourceCulture);
            }
        }
        
        public static string DiffRemoveRootElements {
            get {
                return ResourceManager.GetString("DiffRemoveRootElements", resourceCulture);
            }
        }
        
        public static string DiffRemoveRootElementsTT {
            get {
                return ResourceManager.GetString("DiffRemoveRootElementsTT", resourceCulture);
            }
        }
        
        public static string DiffResolveConflict {
            get {
                return ResourceManager.GetString("DiffResolveConflict", resourceCulture);
            }
        }
        
        public static string DiffResolveConflictTT {
            get {
                return ResourceManager.GetString("DiffResolveConflictTT", resourceCulture);
            }
        }
        
        public static string DiffSavedRename {
            get {
                return ResourceManager.GetString("DiffSavedRename", resourceCulture);
            }
        }
        
        public static string DiffSearchInTree {
            get {
                return ResourceManager.GetString("DiffSearchInTree", resourceCulture);
            }
        }
        
        public static string DiffSearchInTreeTT {
            get {
                return ResourceManager.GetString("DiffSearchInTreeTT", resourceCulture);
            }
        }
        
        public static string DiffSearchInTreeTTDescription {
            get {
                return ResourceManager.GetString("DiffSearchInTreeTTDescription", resourceCulture);
            }
        }
        
        public static string DiffSearchInTreeTTLabel {
            get {
                return ResourceManager.GetString("DiffSearchInTreeTTLabel", resourceCulture);
            }
        }
        
        public static string DiffSelectChangeSetsLeft {
            get {
                return ResourceManager.GetString("DiffSelectChangeSetsLeft", resourceCulture);
            }
        }
        
        public static string DiffSelectChangeSetsLeftTT {
            get {
                return ResourceManager.GetString("DiffSelectChangeSetsLeftTT", resourceCulture);
            }
        }
        
        public static string DiffSelectChangeSetsRight {
            get {
                return ResourceManager.GetString("DiffSelectChangeSetsRight", resourceCulture);
            }
        }
        
        public static string DiffSelectChangeSetsRightTT {
            get {
                return ResourceManager.GetString("DiffSelectChangeSetsRightTT", resourceCulture);
            }
        }
        
        public static string DiffSelectSearchesLeft {
            get {
                return ResourceManager.GetString("DiffSelectSearchesLeft", resourceCulture);
            }
        }
        
        public static string DiffSelectSearchesLeftTT {
            get {
                return ResourceManager.GetString("DiffSelectSearchesLeftTT", resourceCulture);
            }
        }
        
        public static string DiffSelectSearchesRight {
            get {
                return ResourceManager.GetString("DiffSelectSearchesRight", resourceCulture);
            }
        }
        
        public static string DiffSelectSearchesRightTT {
            get {
                return ResourceManager.GetString("DiffSelectSearchesRightTT", resourceCulture);
            }
        }
        
        public static string DiffSelectSection {
            get {
                return ResourceManager.GetString("DiffSelectSection", resourceCulture);
            }
        }
        
        public static string DiffSelectSectionTT {
            get {
                return ResourceManager.GetString("DiffSelectSectionTT", resourceCulture);
            }
        }
        
        public static string DiffSetRightModelElement {
            get {
                return ResourceManager.GetString("DiffSetRightModelElement", resourceCulture);
            }
        }
        
        public static string DiffShowAll {
            get {
                return ResourceManager.GetString("DiffShowAll", resourceCulture);
            }
        }
        
        public static string DiffShowAllTT {
            get {
                return ResourceManager.GetString("DiffShowAllTT", resourceCulture);
            }
        }
        
        public static string DiffShowChange {
            get {
                return ResourceManager.GetString("DiffShowChange", resourceCulture);
            }
        }
        
        public static string DiffShowChangeTT {
            get {
                return ResourceManager.GetString("DiffShowChangeTT", resourceCulture);
            }
        }
        
        public static string DiffShowConflict {
            get {
                return ResourceManager.GetString("DiffShowConflict", resourceCulture);
            }
        }
        
        public static string DiffShowConflictTT {
            get {
                return ResourceManager.GetString("DiffShowConflictTT", resourceCulture);
            }
        }
        
        public static string DiffShowCreate {
            get {
                return ResourceManager.GetString("DiffShowCreate", resourceCulture);
            }
        }
        
        public static string DiffShowCreateTT {
            get {
                return ResourceManager.GetString("DiffShowCreateTT", resourceCulture);
            }
        }
        
        public static string DiffShowDelete {
            get {
                return ResourceManager.GetString("DiffShowDelete", resourceCulture);
            }
        }
        
        public static string DiffShowDeleteTT {
            get {
                return ResourceManager.GetString("DiffShowDeleteTT", resourceCulture);
            }
        }
        
        public static string DiffShowTextDiff {
            get {
                return ResourceManager.GetString("DiffShowTextDiff", resourceCulture);
            }
        }
        
        public static string DiffShowWarning {
            get {
                return ResourceManager.GetString("DiffShowWarning", resourceCulture);
            }
        }
        
        public static string DiffShowWarningTT {
            get {
                return ResourceManager.GetString("DiffShowWarningTT", resourceCulture);
            }
        }
        
        public static string DiffTreeTakeThisBranchDeselectAll {
            get {
                return ResourceManager.GetString("DiffTreeTakeThisBranchDeselectAll", resourceCulture);
            }
        }
        
        public static string DiffTreeTakeThisBranchDeselectAllTT {
            get {
                return ResourceManager.GetString("DiffTreeTakeThisBranchDeselectAllTT", resourceCulture);
            }
        }
        
        public static string DiffTreeTakeThisBranchSelectAll {
            get {
                return ResourceManager.GetString("DiffTreeTakeThisBranchSelectAll", resourceCulture);
            }
        }
        
        public static string DiffTreeTakeThisBranchSelectAllTT {
            get {
                return ResourceManager.GetString("DiffTreeTakeThisBranchSelectAllTT", resourceCulture);
            }
        }
        
        public static string DiffTreeTakeThisDeselectAll {
            get {
                return ResourceManager.GetString("DiffTreeTakeThisDeselectAll", resourceCulture);
            }
        }
        
        public static string DiffTreeTakeThisDeselectAllTT {
            get {
                return ResourceManager.GetString("DiffTreeTakeThisDeselectAllTT", resourceCulture);
            }
        }
        
        public static string DiffTreeTakeThisGroup {
            get {
                return ResourceManager.GetString("DiffTreeTakeThisGroup", resourceCulture);
            }
        }
        
        public static string DiffTreeTakeThisSelectAll {
            get {
                return ResourceManager.GetString("DiffTreeTakeThisSelectAll", resourceCulture);
            }
        }
        
        public static string DiffTreeTakeThisSelectAllTT {
            get {
                return ResourceManager.GetString("DiffTreeTakeThisSelectAllTT", resourceCulture);
            }
        }
        
        public static string DisplayOptions {
            get {
                return ResourceManager.GetString("DisplayOptions", resourceCulture);
            }
        }
        
        public static string DisplayOptionsTT {
            get {
                return ResourceManager.GetString("DisplayOptionsTT", resourceCulture);
            }
        }
        
        public static string DmnConfigSimulation {
            get {
                return ResourceManager.GetString("DmnConfigSimulation", resourceCulture);
            }
        }
        
        public static string DmnConfigSimulationTT {
            get {
                return ResourceManager.GetString("DmnConfigSimulationTT", resourceCulture);
            }
        }
        
        public static string DmnInputData {
            get {
                return ResourceManager.GetString("DmnInputData", resourceCulture);
            }
        }
        
        public static string DmnJsonError {
            get {
                return ResourceManager.GetString("DmnJsonError", resourceCulture);
            }
        }
        
        public static string DmnNoTestDataSets {
            get {
                return ResourceManager.GetString("DmnNoTestDataSets", resourceCulture);
            }
        }
        
        public static string DmnTestDataAdjust {
            get {
                return ResourceManager.GetString("DmnTestDataAdjust", resourceCulture);
            }
        }
        
        public static string DmnTestDataAdjustTT {
            get {
                return ResourceManager.GetString("DmnTestDataAdjustTT", resourceCulture);
            }
        }
        
        public static string DmnTestDataChangeConfirm {
            get {
                return ResourceManager.GetString("DmnTestDataChangeConfirm", resourceCulture);
            }
        }
        
        public static string DmnTestDataNote {
            get {
                return ResourceManager.GetString("DmnTestDataNote", resourceCulture);
            }
        }
        
        public static string DmnTestDataSet {
            get {
                return ResourceManager.GetString("DmnTestDataSet", resourceCulture);
            }
        }
        
        public static string DmnTestDataSetChanged {
            get {
                return ResourceManager.GetString("DmnTestDataSetChanged", resourceCulture);
            }
        }
        
        public static string DmnTestDataSetName {
            get {
                return ResourceManager.GetString("DmnTestDataSetName", resourceCulture);
            }
        }
        
        public static string DmnTestDataSetNotFound {
            get {
                return ResourceManager.GetString("DmnTestDataSetNotFound", resourceCulture);
            }
        }
        
        public static string DmnTestDataTemplate {
            get {
                return ResourceManager.GetString("DmnTestDataTemplate", resourceCulture);
            }
        }
        
        public static string DmnTestDataTemplateTT {
            get {
                return ResourceManager.GetString("DmnTestDataTemplateTT", resourceCulture);
            }
        }
        
        public static string DmnUnknownType {
            get {
                return ResourceManager.GetString("DmnUnknownType", resourceCulture);
            }
        }
        
        public static string DmnVerify {
            get {
                return ResourceManager.GetString("DmnVerify", resourceCulture);
            }
        }
        
        public static string DmnVerifyTT {
            get {
                return ResourceManager.GetString("DmnVerifyTT", resourceCulture);
            }
        }
        
        public static string DmnWillBeCreated {
            get {
                return ResourceManager.GetString("DmnWillBeCreated", resourceCulture);
            }
        }
        
        public static string DmnWillBeDeleted {
            get {
                return ResourceManager.GetString("DmnWillBeDeleted", resourceCulture);
            }
        }
        
        public static string DmnWillChangeToArrayType {
            get {
                return ResourceManager.GetString("DmnWillChangeToArrayType", resourceCulture);
            }
        }
        
        public static string DmnWillChangeToObjectType {
            get {
                return ResourceManager.GetString("DmnWillChangeToObjectType", resourceCulture);
            }
        }
        
        public static string DmnWillChangeType {
            get {
                return ResourceManager.GetString("DmnWillChangeType", resourceCulture);
            }
        }
        
        public static string DtBkmDeleteColumn {
            get {
                return ResourceManager.GetString("DtBkmDeleteColumn", resourceCulture);
            }
        }
    }
}
