/*
 * Embedded COM interface for a Word bookmark with two read-only properties. DefaultMember and
 * DispId 0 make Name the bookmark's default value.
 */
namespace Microsoft.Office.Interop.Word
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;

    [TypeIdentifier, Guid("00020968-0000-0000-C000-000000000046"), DefaultMember("Name")]
    [ComImport]
    public interface Bookmark
    {
        [DispId(0)]
        string Name { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// DispId 1 returns the bookmark's Range as a COM interface.
        /// </summary>
        [DispId(1)]
        Microsoft.Office.Interop.Word.Range Range { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)][return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
