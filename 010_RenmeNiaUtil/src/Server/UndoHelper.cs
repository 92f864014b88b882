namespace RenmeNia.Util.Server
{
    /// <summary>
    /// Builds the identification of a command sequence for the server's undo list, in the form
    /// UndoUtils reads back: "name\nicon\ninfo", or the name alone without an icon.
    /// </summary>
    public static class UndoHelper
    {
        public static string GetCommandIdentifikation(string name, string iconName)
        {
            return iconName == null ? name : name + "\n" + iconName + "\n";
        }
    }
}
