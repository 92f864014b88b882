namespace RenmeNia.Controls.AvalonTextEditor
{
    /// <summary>
    /// Whether the editor's text may be changed.
    /// </summary>
    public enum EditContentMode
    {
        Edit,
        ReadOnly
    }
}
