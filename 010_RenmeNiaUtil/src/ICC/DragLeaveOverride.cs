namespace RenmeNia.Util.ICC
{
    /// <summary>
    /// Zustand vorbereiten für den Drop einer Auswahl
    /// </summary>
    /// <param name="sender">Sender des Events.</param>
    /// <param name="e">Einstellungen für Drag and Drop</param>
    public delegate void DragLeaveOverrideHandler(object sender, DragLeaveArgs e);
}
