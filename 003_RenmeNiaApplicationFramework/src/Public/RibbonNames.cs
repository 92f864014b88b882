/*
 * Defines string constants that name ribbon tabs and the groups inside them, one region per tab.
 * Each tab identifier ends in RibbonTab. Each group identifier ends in RibbonGroup and starts with
 * its tab's identifier minus that suffix: StartRibbonTab leads to StartClipboardRibbonGroup.
 * Almost every value is the identifier's own text. The page-layout groups of the diagram and table
 * tabs share values. The two aliases at the end reuse the import/export group strings. Since these
 * are public const fields, their values are copied into referencing assemblies at compile time, so
 * changing a value needs those callers rebuilt.
 */
namespace RenmeNia.ApplicationFramework.Public;

public static class RibbonNames {

    #region "Tabs Names"

    /// <summary>
    /// Sits in the tab-names region but has neither the RibbonTab nor the RibbonGroup suffix. Its
    /// value matches the identifier.
    /// </summary>
    public const string ReviewVerifyModelMenu = "ReviewVerifyModelMenu";

    #region "Start Ribbon Tab"

    /// <summary>
    /// Has five groups: Clipboard, New, Organize, Open and Browse. Each group value is "Start" plus
    /// the group word plus "RibbonGroup", the same as its identifier.
    /// </summary>
    public const string StartRibbonTab = "StartRibbonTab";

    public const string StartClipboardRibbonGroup = "StartClipboardRibbonGroup";

    public const string StartNewRibbonGroup = "StartNewRibbonGroup";

    public const string StartOrganizeRibbonGroup = "StartOrganizeRibbonGroup";

    public const string StartOpenRibbonGroup = "StartOpenRibbonGroup";

    public const string StartBrowseRibbonGroup = "StartBrowseRibbonGroup";

    #endregion

    #region "READ Only"

    /// <summary>
    /// The RO constants mirror the Start ones with an RO prefix, but the set differs. It has no New
    /// or Organize group and adds FindinText and FindinDiagram, so it has five groups. Every value
    /// keeps the RO prefix, so none of these strings equals its Start counterpart.
    /// </summary>
    public const string ROStartRibbonTab = "ROStartRibbonTab";

    public const string ROStartClipboardRibbonGroup = "ROStartClipboardRibbonGroup";

    public const string ROStartOpenRibbonGroup = "ROStartOpenRibbonGroup";

    public const string ROStartBrowseRibbonGroup = "ROStartBrowseRibbonGroup";

    public const string ROStartFindinTextRibbonGroup = "ROStartFindinTextRibbonGroup";

    public const string ROStartFindinDiagramRibbonGroup = "ROStartFindinDiagramRibbonGroup";

    #endregion

    #region "Review Ribbon Tab"

    /// <summary>
    /// Has six groups. Its Notifications and Translation groups have different strings from the
    /// View Notifications and SpecificationToolsText Translation groups, so a lookup by string
    /// keeps them apart.
    /// </summary>
    public const string ReviewRibbonTab = "ReviewRibbonTab";

    public const string ReviewVerifyModelRibbonGroup = "ReviewVerifyModelRibbonGroup";

    public const string ReviewAnnotationsRibbonGroup = "ReviewAnnotationsRibbonGroup";

    public const string ReviewNotificationsRibbonGroup = "ReviewNotificationsRibbonGroup";

    public const string ReviewAccessControlRibbonGroup = "ReviewAccessControlRibbonGroup";

    public const string ReviewTranslationRibbonGroup = "ReviewTranslationRibbonGroup";

    public const string ReviewAlignRibbonGroup = "ReviewAlignRibbonGroup";

    #endregion

    #region "View Ribbon Tab"

    /// <summary>
    /// Has seven groups, from Synchronize to Windows. ViewNotificationsRibbonGroup differs from
    /// ReviewNotificationsRibbonGroup only in its prefix.
    /// </summary>
    public const string ViewRibbonTab = "ViewRibbonTab";

    public const string ViewSynchronizeRibbonGroup = "ViewSynchronizeRibbonGroup";

    public const string ViewDocumentViewsRibbonGroup = "ViewDocumentViewsRibbonGroup";

    public const string ViewColorsRibbonGroup = "ViewColorsRibbonGroup";

    public const string ViewNotificationsRibbonGroup = "ViewNotificationsRibbonGroup";

    public const string ViewSmartIconsRibbonGroup = "ViewSmartIconsRibbonGroup";

    public const string ViewZoomRibbonGroup = "ViewZoomRibbonGroup";

    public const string ViewWindowsRibbonGroup = "ViewWindowsRibbonGroup";

    #endregion

    #region "Import Export Ribbon Tab"

    /// <summary>
    /// Holds only two groups, Import and Export. The legacy Extras aliases at the end of the class
    /// resolve to these same two strings.
    /// </summary>
    public const string ImportExportRibbonTab = "ImportExportRibbonTab";

    public const string ImportExportImportRibbonGroup = "ImportExportImportRibbonGroup";

    public const string ImportExportExportRibbonGroup = "ImportExportExportRibbonGroup";

    #endregion

    #region "Extras Ribbon Tab"

    /// <summary>
    /// Each of its two groups sits in its own nested region. ExtrasMapModelRibbonGroup is a
    /// different string from MappingToolsMappingMapModelRibbonGroup on the mapping tab.
    /// </summary>
    public const string ExtrasRibbonTab = "ExtrasRibbonTab";

    #region "Engineering Actions Ribbon Group"

    public const string ExtrasEngineeringActionsRibbonGroup = "ExtrasEngineeringActionsRibbonGroup";

    #endregion

    #region "Map Model Ribbon Group"

    public const string ExtrasMapModelRibbonGroup = "ExtrasMapModelRibbonGroup";


    #endregion

    #endregion

    #region "Diagram Tools Design Ribbon Tab"

    /// <summary>
    /// Has eight groups, Diagram through Validation, each prefixed DiagramToolsDesign in both
    /// identifier and value.
    /// </summary>
    public const string DiagramToolsDesignRibbonTab = "DiagramToolsDesignRibbonTab";

    public const string DiagramToolsDesignDiagramRibbonGroup = "DiagramToolsDesignDiagramRibbonGroup";

    public const string DiagramToolsDesignCreateDiagramContentsRibbonGroup = "DiagramToolsDesignCreateDiagramContentsRibbonGroup";

    public const string DiagramToolsDesignModelElementsRibbonGroup = "DiagramToolsDesignModelElementsRibbonGroup";

    public const string DiagramToolsDesignDisplayRibbonGroup = "DiagramToolsDesignDisplayRibbonGroup";

    public const string DiagramToolsDesignArrangeRibbonGroup = "DiagramToolsDesignArrangeRibbonGroup";

    public const string DiagramToolsDesignEditRibbonGroup = "DiagramToolsDesignEditRibbonGroup";

    public const string DiagramToolsDesignFindRibbonGroup = "DiagramToolsDesignFindRibbonGroup";

    public const string DiagramToolsDesignValidationRibbonGroup = "DiagramToolsDesignValidationRibbonGroup";

    #endregion

    #region "Diagram Tools Page Layout Ribbon Tab"

    /// <summary>
    /// Only the tab value here carries the DiagramTools prefix. Its two group values start with
    /// "PageLayout" instead.
    /// </summary>
    public const string DiagramToolsPageLayoutRibbonTab = "DiagramToolsPageLayoutRibbonTab";

    /// <summary>
    /// Has the value "PageLayoutPageSettingsRibbonGroup", the same as
    /// TableToolsPageLayoutPageSettingsRibbonGroup. A comparison or lookup by string cannot tell
    /// the two apart, and PageBreaks below pairs up the same way.
    /// </summary>
    public const string DiagramToolsPageLayoutPageSettingsRibbonGroup = "PageLayoutPageSettingsRibbonGroup";

    public const string DiagramToolsPageLayoutPageBreaksRibbonGroup = "PageLayoutPageBreaksRibbonGroup";

    #endregion

    #region "Path Ribbon Tab"

    /// <summary>
    /// Has four groups: ProcessPath, Record, Play and View. The identifiers repeat Path, as in
    /// ProcessPathsPathProcessPathRibbonGroup.
    /// </summary>
    public const string ProcessPathsPathRibbonTab = "ProcessPathsPathRibbonTab";

    public const string ProcessPathsPathProcessPathRibbonGroup = "ProcessPathsPathProcessPathRibbonGroup";

    public const string ProcessPathsPathRecordRibbonGroup = "ProcessPathsPathRecordRibbonGroup";

    public const string ProcessPathsPathPlayRibbonGroup = "ProcessPathsPathPlayRibbonGroup";

    public const string ProcessPathsPathViewRibbonGroup = "ProcessPathsPathViewRibbonGroup";

    #endregion

    #region "Table Tools Design Ribbon Tab"

    /// <summary>
    /// Has eight groups, including Parentheses, Adjust and DDL. Its Edit, Find and Export groups
    /// have strings distinct from those of the ContentTableToolsDesign and PrcTableToolsDesign
    /// tabs.
    /// </summary>
    public const string TableToolsDesignRibbonTab = "TableToolsDesignRibbonTab";

    public const string TableToolsDesignTableRibbonGroup = "TableToolsDesignTableRibbonGroup";

    public const string TableToolsDesignNewRibbonGroup = "TableToolsDesignNewRibbonGroup";

    public const string TableToolsDesignParenthesesRibbonGroup = "TableToolsDesignParenthesesRibbonGroup";

    public const string TableToolsDesignAdjustRibbonGroup = "TableToolsDesignAdjustRibbonGroup";

    public const string TableToolsDesignEditRibbonGroup = "TableToolsDesignEditRibbonGroup";

    public const string TableToolsDesignFindRibbonGroup = "TableToolsDesignFindRibbonGroup";

    public const string TableToolsDesignExportRibbonGroup = "TableToolsDesignExportRibbonGroup";

    public const string TableToolsDesignDDLRibbonGroup = "TableToolsDesignDDLRibbonGroup";

    #endregion

    #region "Content Table Tools Design Ribbon Tab"

    /// <summary>
    /// Has five groups. It repeats the New, Edit, Find and Export words of TableToolsDesign but
    /// with its own prefix, so the strings do not collide.
    /// </summary>
    public const string ContentTableToolsDesignRibbonTab = "ContentTableToolsDesignRibbonTab";

    public const string ContentTableToolsDesignNewRibbonGroup = "ContentTableToolsDesignNewRibbonGroup";

    public const string ContentTableToolsDesignTableViewRibbonGroup = "ContentTableToolsDesignTableViewRibbonGroup";

    public const string ContentTableToolsDesignEditRibbonGroup = "ContentTableToolsDesignEditRibbonGroup";

    public const string ContentTableToolsDesignFindRibbonGroup = "ContentTableToolsDesignFindRibbonGroup";

    public const string ContentTableToolsDesignExportRibbonGroup = "ContentTableToolsDesignExportRibbonGroup";

    #endregion

    #region "Procedure Table Tools Design Ribbon Tab"

    /// <summary>
    /// Has four groups: TableView, Edit, Find and Export. The identifier and value keep the Prc
    /// prefix.
    /// </summary>
    public const string PrcTableToolsDesignRibbonTab = "PrcTableToolsDesignRibbonTab";

    public const string PrcTableToolsDesignTableViewRibbonGroup = "PrcTableToolsDesignTableViewRibbonGroup";

    public const string PrcTableToolsDesignEditRibbonGroup = "PrcTableToolsDesignEditRibbonGroup";

    public const string PrcTableToolsDesignFindRibbonGroup = "PrcTableToolsDesignFindRibbonGroup";

    public const string PrcTableToolsDesignExportRibbonGroup = "PrcTableToolsDesignExportRibbonGroup";

    #endregion

    #region "Decision Tables Parameter Design Ribbon Tab"

    /// <summary>
    /// Has eight groups, from Table through Validation. Every value keeps the DtPar prefix.
    /// </summary>
    public const string DtParTableToolsDesignRibbonTab = "DtParTableToolsDesignRibbonTab";

    public const string DtParTableToolsDesignTableRibbonGroup = "DtParTableToolsDesignTableRibbonGroup";

    public const string DtParTableToolsDesignBaseElementsRibbonGroup = "DtParTableToolsDesignBaseElementsRibbonGroup";

    public const string DtParTableToolsDesignFunctionsRibbonGroup = "DtParTableToolsDesignFunctionsRibbonGroup";

    public const string DtParTableToolsDesignDecisionTablesRibbonGroup = "DtParTableToolsDesignDecisionTablesRibbonGroup";

    public const string DtParTableToolsDesignListsRibbonGroup = "DtParTableToolsDesignListsRibbonGroup";

    public const string DtParTableToolsDesignRelationsRibbonGroup = "DtParTableToolsDesignRelationsRibbonGroup";

    public const string DtParTableToolsDesignEditRibbonGroup = "DtParTableToolsDesignEditRibbonGroup";

    public const string DtParTableToolsDesignValidationRibbonGroup = "DtParTableToolsDesignValidationRibbonGroup";

    #endregion

    #region "Table Tools Page Layout Ribbon Tab"

    /// <summary>
    /// The tab string is distinct from DiagramToolsPageLayoutRibbonTab, but its two groups below
    /// are not distinct from that tab's groups.
    /// </summary>
    public const string TableToolsPageLayoutRibbonTab = "TableToolsPageLayoutRibbonTab";

    /// <summary>
    /// Has the value "PageLayoutPageSettingsRibbonGroup", identical to
    /// DiagramToolsPageLayoutPageSettingsRibbonGroup. The next constant likewise equals
    /// DiagramToolsPageLayoutPageBreaksRibbonGroup.
    /// </summary>
    public const string TableToolsPageLayoutPageSettingsRibbonGroup = "PageLayoutPageSettingsRibbonGroup";

    public const string TableToolsPageLayoutPageBreaksRibbonGroup = "PageLayoutPageBreaksRibbonGroup";

    #endregion

    #region "Specification Tools Ribbon Tab"

    /// <summary>
    /// Has eight groups, from Specification to FindandReplace. Its identifiers keep the lowercase
    /// "and" in FindandReplace.
    /// </summary>
    public const string SpecificationToolsTextRibbonTab = "SpecificationToolsTextRibbonTab";

    public const string SpecificationToolsTextSpecificationRibbonGroup = "SpecificationToolsTextSpecificationRibbonGroup";

    public const string SpecificationToolsTextFontRibbonGroup = "SpecificationToolsTextFontRibbonGroup";

    public const string SpecificationToolsTextParagraphRibbonGroup = "SpecificationToolsTextParagraphRibbonGroup";

    public const string SpecificationToolsTextTableRibbonGroup = "SpecificationToolsTextTableRibbonGroup";

    public const string SpecificationToolsTextHyperlinkRibbonGroup = "SpecificationToolsTextHyperlinkRibbonGroup";

    public const string SpecificationToolsTextSpellingRibbonGroup = "SpecificationToolsTextSpellingRibbonGroup";

    public const string SpecificationToolsTextTranslationRibbonGroup = "SpecificationToolsTextTranslationRibbonGroup";

    public const string SpecificationToolsTextFindandReplaceRibbonGroup = "SpecificationToolsTextFindandReplaceRibbonGroup";

    #endregion

    #region "Database Tool Ribbon Tab"


    /// <summary>
    /// Has four groups: Source, Import, ExportDDL and Options, each prefixed
    /// DatabaseToolsDatabaseConnection.
    /// </summary>
    public const string DatabaseToolsDatabaseConnectionRibbonTab = "DatabaseToolsDatabaseConnectionRibbonTab";

    public const string DatabaseToolsDatabaseConnectionSourceRibbonGroup = "DatabaseToolsDatabaseConnectionSourceRibbonGroup";

    public const string DatabaseToolsDatabaseConnectionImportRibbonGroup = "DatabaseToolsDatabaseConnectionImportRibbonGroup";

    public const string DatabaseToolsDatabaseConnectionExportDDLRibbonGroup = "DatabaseToolsDatabaseConnectionExportDDLRibbonGroup";

    public const string DatabaseToolsDatabaseConnectionOptionsRibbonGroup = "DatabaseToolsDatabaseConnectionOptionsRibbonGroup";

    #endregion

    #region "Map Tool Ribbon Tab"

    /// <summary>
    /// Has two groups: MapModel and Filter. MappingToolsMappingMapModelRibbonGroup is a separate
    /// string from ExtrasMapModelRibbonGroup.
    /// </summary>
    public const string MappingToolsMappingRibbonTab = "MappingToolsMappingRibbonTab";

    public const string MappingToolsMappingMapModelRibbonGroup = "MappingToolsMappingMapModelRibbonGroup";

    public const string MappingToolsMappingFilterRibbonGroup = "MappingToolsMappingFilterRibbonGroup";

    #endregion

    #region "Other Model Align Ribbon Tab"

    /// <summary>
    /// Has nine groups, from Mode through Export, the largest set in this class.
    /// </summary>
    public const string AlignToolsAlignModelsRibbonTab = "AlignToolsAlignModelsRibbonTab";

    public const string AlignToolsAlignModelsModeRibbonGroup = "AlignToolsAlignModelsModeRibbonGroup";

    public const string AlignToolsAlignModelsCompareRibbonGroup = "AlignToolsAlignModelsCompareRibbonGroup";

    public const string AlignToolsAlignModelsFilterRibbonGroup = "AlignToolsAlignModelsFilterRibbonGroup";

    public const string AlignToolsAlignModelsAttachmentsRibbonGroup = "AlignToolsAlignModelsAttachmentsRibbonGroup";

    public const string AlignToolsAlignModelsShowRibbonGroup = "AlignToolsAlignModelsShowRibbonGroup";

    public const string AlignToolsAlignModelsMergeRibbonGroup = "AlignToolsAlignModelsMergeRibbonGroup";

    public const string AlignToolsAlignModelsFindRibbonGroup = "AlignToolsAlignModelsFindRibbonGroup";

    public const string AlignToolsAlignModelsSelectionRibbonGroup = "AlignToolsAlignModelsSelectionRibbonGroup";

    public const string AlignToolsAlignModelsExportRibbonGroup = "AlignToolsAlignModelsExportRibbonGroup";

    #endregion

    #region "Change Sets Ribbon Tab"

    /// <summary>
    /// Has four groups. The first repeats ChangeSets, giving
    /// ChangeSetToolsChangeSetsChangeSetsRibbonGroup.
    /// </summary>
    public const string ChangeSetToolsChangeSetsRibbonTab = "ChangeSetToolsChangeSetsRibbonTab";

    public const string ChangeSetToolsChangeSetsChangeSetsRibbonGroup = "ChangeSetToolsChangeSetsChangeSetsRibbonGroup";

    public const string ChangeSetToolsChangeSetsOpenRibbonGroup = "ChangeSetToolsChangeSetsOpenRibbonGroup";

    public const string ChangeSetToolsChangeSetsFindRibbonGroup = "ChangeSetToolsChangeSetsFindRibbonGroup";

    public const string ChangeSetToolsChangeSetsExportRibbonGroup = "ChangeSetToolsChangeSetsExportRibbonGroup";

    #endregion

    #region "History Ribbon Tab"

    /// <summary>
    /// Has five groups, from DisplayedTableContent to TableLayout.
    /// </summary>
    public const string HistoryRibbonTab = "HistoryRibbonTab";

    public const string HistoryDisplayedTableContentRibbonGroup = "HistoryDisplayedTableContentRibbonGroup";

    public const string HistoryOpenRibbonGroup = "HistoryOpenRibbonGroup";

    public const string HistoryFindRibbonGroup = "HistoryFindRibbonGroup";

    public const string HistoryExportRibbonGroup = "HistoryExportRibbonGroup";

    public const string HistoryTableLayoutRibbonGroup = "HistoryTableLayoutRibbonGroup";

    #endregion

    #region "Impact Analysis Tools Ribbon Tab"

    /// <summary>
    /// Has five groups: Diagram, Graph, ShortestPath, Configuration and Refresh.
    /// </summary>
    public const string AnalysisToolsImpactAnalysisRibbonTab = "AnalysisToolsImpactAnalysisRibbonTab";

    public const string AnalysisToolsImpactAnalysisDiagramRibbonGroup = "AnalysisToolsImpactAnalysisDiagramRibbonGroup";

    public const string AnalysisToolsImpactAnalysisGraphRibbonGroup = "AnalysisToolsImpactAnalysisGraphRibbonGroup";
    
    public const string AnalysisToolsImpactAnalysisShortestPathRibbonGroup = "AnalysisToolsImpactAnalysisShortestPathRibbonGroup";

    public const string AnalysisToolsImpactAnalysisConfigurationRibbonGroup = "AnalysisToolsImpactAnalysisConfigurationRibbonGroup";

    public const string AnalysisToolsImpactAnalysisRefreshRibbonGroup = "AnalysisToolsImpactAnalysisRefreshRibbonGroup";

    #endregion

    #endregion



    #region "old"
    /// <summary>
    /// An alias whose value is "ImportExportImportRibbonGroup", not its own name. Code using either
    /// identifier refers to the same group string. Because the initializer names the other
    /// constant, changing ImportExportImportRibbonGroup changes this alias too, and the next alias
    /// follows ImportExportExportRibbonGroup the same way.
    /// </summary>
    public const string ExtrasImportRibbonGroup = ImportExportImportRibbonGroup;
    public const string ExtrasExportRibbonGroup = ImportExportExportRibbonGroup;
    #endregion
}
