namespace RenmeNia.Windows.Controls.XceedTable.Public {
    /// <summary>
    /// The kinds of value a cell can hold; the order must not change, as the values are numbered by
    /// it.
    /// </summary>
    public enum XTblCellType {
        NULL,
        EmptyTableColumn,

        Bool,
        Integer,
        Decimal,

        Name, // Alias
        String,
        StringList,

        StringStereo,
        Enum, // MultiEnum = StringList

        Date,
        DateTime,
        Time,

        PlainText, // TextCue
        ReadOnlyFlowText, // ItlsTextCue
        ItlsRichText,

        HyperlinkSequence, // Seq(RelType & RelatedCE)

        Element,
        ElementList, // Relationships

        PProp
    }

    /// <summary>
    /// New version of Enum for Cells in XTable, will allow more flexibility
    /// </summary>
    public enum XTblCellState {
        Standard,
        Invalid,
        ReadOnly 
    }

    /// <summary>
    /// Indicate What type of button was pressed by the user
    /// </summary>
    public enum XTblCellButtonType {
        More,
        Remove,

        PProp_Primary,
        PProp_Null,
        PProp_NotNull,

        /// <summary>
        /// DoubleClick reuses the button path for a double click on a cell.
        /// </summary>
        DoubleClick
    }
}
