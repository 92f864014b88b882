namespace SOLNONEX.Office.IR4E.Utils
{
    /// <summary>
    /// Model properties.
    /// </summary>
    public enum ModelProperties
    {
        /// <summary>
        /// Use this template for a new model.
        /// </summary>
        NewTemplate = 0,

        /// <summary>
        /// Sync before cell changes.
        /// </summary>
        SyncBefore,

        /// <summary>
        /// Sync after cell changes.
        /// </summary>
        SyncAfter,

        /// <summary>
        /// Sync after every change.
        /// </summary>
        SyncEveryChange,

        /// <summary>
        /// Column width.
        /// </summary>
        Column,

        /// <summary>
        /// Refresh.
        /// </summary>
        Refresh,

        /// <summary>
        /// Refresh interval.
        /// </summary>
        RefreshInterval
    }
}
