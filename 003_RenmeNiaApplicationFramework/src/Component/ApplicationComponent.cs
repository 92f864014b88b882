/*
 * Holds string identifiers for built-in work area content. Because they are C# const values, the
 * strings are compiled into every assembly that uses them, so changing one requires rebuilding
 * those callers.
 */
namespace RenmeNia.ApplicationFramework.Component
{
    public static class ApplicationComponent
    {
        public const string BuiltInPrefix = "RenmeNia.WorkAreaContent";
        /// <summary>
        /// Each identifier is BuiltInPrefix, a dot and a suffix, but the suffix does not always
        /// match the constant name: this one ends in ModelTree, IdPreview ends in Docu and
        /// IdAnalysis ends in ImpactAnalysis.
        /// </summary>
        public const string IdNavigationRegion = "RenmeNia.WorkAreaContent.ModelTree";
        public const string IdDiagram = "RenmeNia.WorkAreaContent.Diagram";
        public const string IdProperties = "RenmeNia.WorkAreaContent.Properties";
        public const string IdText = "RenmeNia.WorkAreaContent.Text";
        public const string IdInfo = "RenmeNia.WorkAreaContent.Info";
        public const string IdElementTable = "RenmeNia.WorkAreaContent.ElementTable";
        public const string IdPreview = "RenmeNia.WorkAreaContent.Docu";
        public const string IdDBImport = "RenmeNia.WorkAreaContent.DBImport";
        public const string IdErDbMapping = "RenmeNia.WorkAreaContent.ErDbMapping";
        public const string IdDifferences = "RenmeNia.WorkAreaContent.Differences";
        public const string IdOrganizer = "RenmeNia.WorkAreaContent.Organizer";
        public const string IdAnimation = "RenmeNia.WorkAreaContent.Animation";
        public const string IdStartPage = "RenmeNia.WorkAreaContent.StartPage";
        public const string IdChangeSet = "RenmeNia.WorkAreaContent.ChangeSet";
        public const string IdAnalysis = "RenmeNia.WorkAreaContent.ImpactAnalysis";
    }
}
