namespace SOLNONEX.Office.IR4W.Utils.WordModels
{
    /// <summary>
    /// The session the recorder works for, and the add-in under the name its methods call it by.
    /// </summary>
    public partial class WordDocumentStatusRecorderModel
    {
        private readonly PlugInClone _session;

        private static ThisAddIn ThisAddIn => SOLNONEX.Office.IR4W.Globals.ThisAddIn;
    }
}
