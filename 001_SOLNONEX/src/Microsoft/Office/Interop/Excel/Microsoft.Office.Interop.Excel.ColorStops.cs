/*
 * Declares a gradient's collection of color stops. Add creates a stop at a given position, Clear
 * is called on the whole collection, and foreach walks the stops through the COM enumerator.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [Guid("000244AE-0000-0000-C000-000000000046")]
    [DefaultMember("_Default")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeIdentifier]
    public interface ColorStops : IEnumerable
    {
        /// <summary>
        /// Add lacks PreserveSig, so a failing HRESULT surfaces as a COMException here, unlike with
        /// GetEnumerator and Clear.
        /// </summary>
        [DispId(181)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ColorStop Add([In] double Position);

        /// <summary>
        /// Dispatch id -4, together with the enumerator marshaler, turns the host's IEnumVARIANT
        /// into a .NET IEnumerator.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();

        [DispId(111)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Clear();
    }
}
