namespace RenmeNia.Util.ICC
{
    /// <summary>
    /// Zwischenablage im Bildformat einfügen
    /// </summary>
    public enum ClipboardFormat
    {
        /// <summary>
        /// enhanced metafiles
        /// </summary>
        EMF,

        /// <summary>
        /// Portable network graphics
        /// </summary>
        PNG,

        /// <summary>
        /// Kein Outlook-Feature
        /// </summary>
        Multi,
    }
}
