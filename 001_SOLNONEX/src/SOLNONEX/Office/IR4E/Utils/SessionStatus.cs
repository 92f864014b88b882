namespace SOLNONEX.Office.IR4E.Utils
{
    /// <summary>
    /// Sessions.
    /// </summary>
    public enum SessionStatus
    {
        /// <summary>
        /// Is logged off.
        /// </summary>
        IsLoggedOut = 0,

        /// <summary>
        /// Is logged in.
        /// </summary>
        IsLoggedIn
    }
}
