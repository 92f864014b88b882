/*
 * Holds string keys for tool window kinds. They are C# const values, so each string is compiled
 * into the assemblies that use it, and a changed value only takes effect after those assemblies
 * are rebuilt. A key is not necessarily its constant name with a prefix: ModelTreeWindow maps to
 * InoModelTreeWindow, but several keys carry no prefix at all.
 */
namespace RenmeNia.ApplicationFramework.ContentManager
{
    public static class ToolWindowType
    {
        public const string MiniViewWindow = "InoMiniViewWindow";
        public const string ModelTreeWindow = "InoModelTreeWindow";
        public const string ModelNavigatorWindow = "InoModelNavigatorWindow";
        public const string PropertiesWindow = "InoPropertiesWindow";
        public const string OutputWindow = "InoOutputWindow";
        public const string ElementTableWindow = "InoElementTableWindow";
        public const string DetailViewWindow = "InoDetailViewWindow";
        public const string BookmarkWindow = "InoBookmarkWindow";
        public const string InfoWindow = "InoInfoWindow";
        /// <summary>
        /// Unlike most keys here, this one has no Ino prefix. DiaDiffWindow, TextDiffWindow, both
        /// impact analysis keys and DelTblWindow also lack it, so code must not derive or strip a
        /// common prefix.
        /// </summary>
        public const string CreateToolboxWindow = "CreateToolboxWindow";
        public const string InterModelJumpWindow = "InoInterModelJumpWindow";
        public const string PluginWindow = "InoPluginWindow";
        public const string DBImportWindow = "InoDBImportWindow";
        public const string ErDbMappingWindow = "InoErDbMappingWindow";
        public const string SpecificationWindow = "InoSpecificationWindow";
        public const string DifferencesWindow = "InoDifferencesWindow";
        public const string DependencyWindow = "InoDependencyWindow";
        public const string VerifyWindow = "InoVerifyWindow";
        public const string ModelElementListWindow = "InoModelElementListWindow";
        public const string DisplayLanguagesWindow = "InoDisplayLanguagesWindow";
        public const string StartPageWindow = "InoStartPageWindow";
        public const string AttachmentWindow = "InoAttachmentWindow";
        public const string MergeResultWindow = "InoMergeResultWindow";
        public const string FirstStepsWindow = "InoFirstStepsWindow";
        /// <summary>
        /// The DiaDiffWindow and TextDiffWindow keys are spelled exactly like their constants,
        /// without the Ino prefix.
        /// </summary>
        public const string DiaDiffWindow = "DiaDiffWindow";
        public const string TextDiffWindow = "TextDiffWindow";
        public const string ImpactAnalysisContentConfigWindow = "ImpactAnalysisContentConfigWindow";
        public const string ImpactAnalysisDisplayConfigWindow = "ImpactAnalysisDisplayConfigWindow";
        public const string DelTblWindow = "DelTblWindow";
    }
}
