/*
 * Exposes only Excel Series' Formula through IDispatch on dispatch ID 261; TypeIdentifier with
 * this GUID lets it match Excel's own Series interface.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [Guid("0002086B-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Series
    {
        /// <summary>
        /// Unlike Range.Formula's VARIANT, this Formula is marshaled as a BSTR, so it is typed
        /// string.
        /// </summary>
        [DispId(261)]
        string Formula
        {
            [DispId(261)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            get;
            [DispId(261)]
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

}
