/*
 * Declares the COM collection of custom XML parts. Callers add a new part from an XML string with
 * an optional schema collection, or enumerate the existing parts with foreach.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [ComImport]
    [TypeIdentifier]
    [Guid("000CDB09-0000-0000-C000-000000000046")]
    [DefaultMember("Item")]
    public interface _CustomXMLParts : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// Both arguments are optional. SchemaCollection is sent as a VARIANT, so leaving it out
        /// passes a missing value rather than a typed null. PreserveSig is not set, so a failing
        /// HRESULT surfaces as an exception.
        /// </summary>
        [DispId(1610809347)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CustomXMLPart Add([In][Optional][DefaultParameterValue("")][MarshalAs(UnmanagedType.BStr)] string XML, [In][Optional][MarshalAs(UnmanagedType.Struct)] object SchemaCollection);
        /// <summary>
        /// Follows the same enumerator pattern as the node collection: dispatch id -4, with
        /// IEnumVARIANT marshaled to IEnumerator.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
