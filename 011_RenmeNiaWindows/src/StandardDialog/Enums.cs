/*
 * Enumerations for ask boxes, task dialogs, result kinds and file selection options.
 * TaskDialogButtons and FileSelectionOptions are bit flags that combine with bitwise or.
 * TaskDialogButtons also converts to display text through a resource-based type converter.
 */
using System;
using System.ComponentModel;
using RenmeNia.Nls;

namespace RenmeNia.Windows.StandardDialog {
    /// <summary>
    /// The results that the user is shown in the askbox.
    /// </summary>
    public enum AskBoxResult {
        Yes,
        No,
        Cancel
    }

    /// <summary>
    /// The buttons that a user can be shown in the askbox.
    /// </summary>
    public enum AskBoxButtons {
        OkCancel,
        YesNo,
        YesNoCancel,
        Custom
    }

    public enum AskBoxType {
        Question,
        Info,
        Error,
        Warning
    }

    [TypeConverter(typeof(EnumResourceTypeConverter<NlsDlg>))]
    [Flags]
    public enum TaskDialogButtons {
        None = 0,
        OK = 1,
        Yes = 2,
        No = 4,
        Retry = 8,
        Cancel = 16,
        Close = 32,
        /// <summary>
        /// Composite values are unions of single bits, so OKCancel is 1 | 16 = 17 and YesNoCancel
        /// is 2 | 4 | 16 = 22.
        /// </summary>
        OKCancel = OK | Cancel,
        YesNo = Yes | No,
        YesNoCancel = Yes | No | Cancel,
        /// <summary>
        /// CustomBase, at 256, lies above the highest standard bit, Close at 32.
        /// </summary>
        CustomBase = 256
    }

    public enum TaskDialogExpansionPosition
    {
        None,
        Header,
        Footer
    }

    public enum TaskDialogIcon {
        None,
        Warning,
        Error,
        Information,
        Question,
        Shield
    }

    public enum ResultType {
        Default,
        Warning,
        Information,
        Error,
        Success
    }

    [Flags]
    public enum FileSelectionOptions : long {
        /// <summary>
        /// Empty is 0 and adds nothing when combined. For example, Open | MultiSel is 0x01 | 0x10 =
        /// 0x11.
        /// </summary>
        Empty = 0x00,
        Open = 0x01,
        Save = 0x02,

        DontChkName = 0x04,
        ChkExist = 0x08,

        MultiSel = 0x10
    }
}
