namespace RenmeNia.Windows.Controls.XceedTable.Public {
    /// <summary>
    /// Delegate used to determine if new value in a cell is valid
    /// </summary>
    /// <param name="dataCell">The object holding the data in Cell</param>
    /// <param name="value">What value was entered in the cell</param>
    /// <returns>empty string ("") if valid else an error text</returns>
    public delegate string XTblValidationDelegate(XTblCell dataCell, object value);

    /// <summary>
    /// Delegate used check if new value in a cell is valid
    /// Is used by SetStereo, True/False
    /// </summary>
    /// <param name="dataCell">The object holding the data in Cell</param>
    /// <param name="newValue">What BOOL value should be setted</param>
    public delegate string XTblToggleDelegate(XTblCell dataCell, bool newValue);

    /// <summary>
    /// Raised when a cell button is pressed; cellType says which one.
    /// </summary>
    public delegate void XTblButtonPressDelegate(XTblCell dataCell, XTblCellButtonType cellType);
}
