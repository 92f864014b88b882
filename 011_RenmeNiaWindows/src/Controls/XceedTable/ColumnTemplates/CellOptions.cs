/*
 * Bit flags for cell options, stored as a long. Values combine with bitwise or, so PProp_Primary |
 * PProp_NotNull is 0x10 | 0x20 = 0x30.
 */
using System;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates {
    [Flags]
    public enum CellOptions : long {
        None = 0x00,

        Enum_Editable = 0x01,

        HSeq_NullValue = 0x02,

        Element_Nullable = 0x04,

        PProp_Primary = 0x10,
        PProp_NotNull = 0x20,
        PProp_Null = 0x40
    }
}
