/*
 * Holds the format keys under which drag data is stored in a data object. DragDropUtils writes and
 * reads drag data with these same keys, so both ends of a drag agree on them.
 */
namespace RenmeNia.Util.ICC {
    internal static class DragDropIdentifier {
        private static string _RibbonBarInsert = "RibbonBarInsert";
        internal static string RibbonBarInsert { get { return _RibbonBarInsert; } }

        private static string _ADClientAble = "ADClientAble";
        internal static string ADClientAble { get { return _ADClientAble; } }

        private static string _ModelIdentifier = "ModelIdentifier";
        internal static string ModelIdentifier { get { return _ModelIdentifier; } }

        private static string _URL = "URL";
        internal static string URL { get { return _URL; } }
    }
}
