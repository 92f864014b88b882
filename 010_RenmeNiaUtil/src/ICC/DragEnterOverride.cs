namespace RenmeNia.Util.ICC
{
    /// <summary>
    /// Auslösung nach einem Drag and Drop
    /// </summary>
    /// <param name="sender">Sender des Events.</param>
    /// <param name="e">Beinhaltet Nutzfeedback des Drag and Drops</param>
    public delegate void DragEnterOverrideHandler(object sender, DragEnterArgs e);
}
