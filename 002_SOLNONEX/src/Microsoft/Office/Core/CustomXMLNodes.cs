/*
 * A read-only COM collection of custom XML nodes. Items are reached by integer index through the
 * default member, and foreach can walk them.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;

    [Guid("000CDB03-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface CustomXMLNodes : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// DispId 0 makes this indexer the default member, so the COM object resolves item access
        /// through it.
        /// </summary>
        [DispId(0)]
        CustomXMLNode this[[In] int Index]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)][return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// DispId -4 is the COM new-enum slot, and the custom marshaler wraps the COM enumerator
        /// the call returns as a .NET IEnumerator.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
