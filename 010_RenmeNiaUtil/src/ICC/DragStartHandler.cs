namespace RenmeNia.Util.ICC
{
    /// <summary>
    /// Vor einem Drag and Drop
    /// </summary>
    /// <param name="sender">Sender des Events.</param>
    /// <param name="e">Einstellungen für Drag and Drop</param>
    public delegate void DragStartHandler(object sender, DragStartArgs e);
}
