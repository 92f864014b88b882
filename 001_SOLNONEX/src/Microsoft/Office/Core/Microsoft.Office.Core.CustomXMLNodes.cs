/*
 * Exposes a collection of custom XML nodes that callers walk with foreach.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [ComImport]
    [TypeIdentifier]
    [Guid("000CDB03-0000-0000-C000-000000000046")]
    [DefaultMember("Item")]
    public interface CustomXMLNodes : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// Dispatch id -4 is the standard COM enumerator member. The custom marshaler wraps the
        /// returned IEnumVARIANT in a .NET IEnumerator, and new hides the inherited
        /// IEnumerable.GetEnumerator so that calls through this interface bind here.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
