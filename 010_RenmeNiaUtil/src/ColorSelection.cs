namespace RenmeNia.Util
{
    /// <summary>
    /// What the colours of model elements (e.g. in diagrams and in SVG export) show.
    /// </summary>
    public enum ColorSelection
    {
        None,
        Label,
        AllVisibleDocumentStates
    }
}
