namespace RenmeNia.Util.ICC
{
    /// <summary>
    /// Bevor der Drop im Zielobjekt ausgelöst wird.
    /// </summary>
    /// <param name="sender">Sender des Events.</param>
    /// <param name="e">Einstellungen für Drag and Drop</param>
    public delegate void DropNowHandler(object sender, DropNowArgs e);
}
