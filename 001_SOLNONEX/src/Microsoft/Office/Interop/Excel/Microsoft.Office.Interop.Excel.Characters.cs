/*
 * Gives access to a run of characters, with its length through Count and its formatting through
 * Font. Both are read-only and both use PreserveSig, so failures are not turned into exceptions.
 */
using Microsoft.Office.Interop.Excel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [Guid("00020878-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeIdentifier]
    public interface Characters
    {
        [DispId(118)]
        int Count { [DispId(118)] [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] get; }
        [DispId(146)]
        Font Font { [DispId(146)] [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
