namespace RenmeNia.Windows.StandardDialog {
    /// <summary>
    /// Checks a file name proposed by the system.
    /// Should generally only return null if check succeeds.
    /// Must not alter result.
    /// </summary>
    /// <param name="result">Name of the file proposed by the system (may be a folder name). The user may be considered to have selected a
    /// single file if this value is a path within a directory.</param>
    /// <returns>null on success: the file name was considered a valid selection. Otherwise, return a string containing an error message
    /// to explain why the file is not considered acceptable. Do not end the string with a period.</returns>
    public delegate string CheckResultCallback(string result);

    /// <summary>
    /// Called by a browse button with the current value; returns the value to use.
    /// </summary>
    public delegate string BrowseButtonCallback(string value);
}
