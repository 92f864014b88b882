/*
 * Exposes a set of borders as a collection indexed by XlBordersIndex. One Border is reached either
 * through the C# indexer or through the default-member accessor.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [Guid("00020855-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeIdentifier]
    public interface Borders : IEnumerable
    {
        [DispId(170)]
        Border this[[In] XlBordersIndex Index] { [DispId(170)] [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Dispatch id 0 is the COM default member. This accessor and the indexer take the same
        /// index type, so both return one Border for a given XlBordersIndex.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [SpecialName]
        Border get__Default([In] XlBordersIndex Index);

    }
}
