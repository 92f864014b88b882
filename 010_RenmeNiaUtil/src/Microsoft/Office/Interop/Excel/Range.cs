/*
 * Exposes only Excel Range's Formula through late-bound IDispatch calls on dispatch ID 261; with
 * TypeIdentifier and this GUID, the runtime treats it as equivalent to Excel's own Range type.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [Guid("00020846-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("_Default")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range : IEnumerable
    {
        /// <summary>
        /// Formula is marshaled as a VARIANT, so get returns object and set takes any COM-wrappable
        /// value.
        /// </summary>
        [DispId(261)]
        object Formula
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            [DispId(261)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            [DispId(261)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }
    }
}
