namespace RenmeNia.Util.IconManager
{
    /// <summary>
    /// Legt fest, welche Overlays durch den IconManager gesetzt
    /// werden sollen
    /// </summary>
    public enum OverlayMode
    {
        /// <summary>
        /// Setze alle Overlays
        /// </summary>
        Full,

        /// <summary>
        /// Keine Sperrinformationen und Zusatzinformation setzen
        /// </summary>
        NoAccessOnly,

        /// <summary>
        /// Keine Overlays setzen
        /// </summary>
        None
    }
}
