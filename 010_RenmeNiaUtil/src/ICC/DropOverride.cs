namespace RenmeNia.Util.ICC
{
    /// <summary>
    /// Ablegen des Inhalts.
    /// </summary>
    /// <param name="sender">Sender des Events.</param>
    /// <param name="e">Einstellungen für Drag and Drop</param>
    public delegate void DropOverrideHandler(object sender, DropArgs e);
}
