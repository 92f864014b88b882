namespace RenmeNia.Util.ICC
{
    /// <summary>
    /// Während des Zielüberflugs von Drag and Drop.
    /// </summary>
    /// <param name="sender">Sender des Events.</param>
    /// <param name="e">Beinhaltet Nutzfeedback des Drag and Drops</param>
    public delegate void DragOverOverrideHandler(object sender, DragOverArgs e);
}
