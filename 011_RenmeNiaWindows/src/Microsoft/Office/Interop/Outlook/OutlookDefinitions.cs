/*
 * Declares the Outlook COM interop types locally: two enums and two interfaces marked with
 * TypeIdentifier so that they count as equivalent to the matching Outlook types. The mail item
 * interface exposes Body, Subject, Attachments and Display, and the attachments collection can be
 * enumerated and has Add. Calls go through COM, with strings marshaled as BSTR and optional
 * arguments as VARIANT structs.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook {
    /// <summary>
    /// TypeIdentifier, given a scope GUID and a full type name, makes the runtime treat this enum
    /// as equivalent to the interop type of that name.
    /// </summary>
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlAttachmentType")]
    public enum OlAttachmentType {
        olByValue = 1,
        olByReference = 4,
        olEmbeddeditem = 5,
        olOLE = 6
    }

    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlItemType")]
    public enum OlItemType {
        /// <summary>
        /// Members without explicit values count up from 0, so olMailItem is 0 and
        /// olDistributionListItem is 7. olMobileItemMMS follows 11 and is 12.
        /// </summary>
        olMailItem,
        olAppointmentItem,
        olContactItem,
        olTaskItem,
        olJournalItem,
        olNoteItem,
        olPostItem,
        olDistributionListItem,
        olMobileItemSMS = 11,
        olMobileItemMMS
    }

    /// <summary>
    /// ComImport with this Guid binds the interface to the COM interface of that ID, and
    /// DefaultMember names Item as the default member.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("0006303C-0000-0000-C000-000000000046")]
    [DefaultMember("Item")]
    public interface Attachments : IEnumerable {
        /// <summary>
        /// Only Source is required. Type, Position and DisplayName are optional VARIANT arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(101)]
        Attachment Add([In] [MarshalAs(UnmanagedType.Struct)] object Source, [In] [MarshalAs(UnmanagedType.Struct)] [Optional] object Type, [In] [MarshalAs(UnmanagedType.Struct)] [Optional] object Position, [In] [MarshalAs(UnmanagedType.Struct)] [Optional] object DisplayName);
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("00063034-0000-0000-C000-000000000046")]
    public interface _MailItem {
        /// <summary>
        /// Both accessors marshal the string as BSTR across the COM boundary.
        /// </summary>
        [DispId(37120)]
        string Body { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(37120)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(37120)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(63509)]
        Attachments Attachments { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(63509)] get; }

        [DispId(55)]
        string Subject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(55)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(55)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Modal is passed as a VARIANT and may be omitted.
        /// </summary>
        [DispId(61606)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Display([In] [MarshalAs(UnmanagedType.Struct)] [Optional] object Modal);
    }
}
