/*
 * A COM collection of custom XML parts. Add creates a part and returns it, and GetEnumerator lets
 * foreach walk the parts through the COM new-enum slot, DispId -4.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;    
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;

    [Guid("000CDB09-0000-0000-C000-000000000046"), DefaultMember("Item")]
    [TypeIdentifier]
    [ComImport]
    public interface _CustomXMLParts : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// XML is sent as a BSTR and may be omitted, in which case the declared default is passed.
        /// SchemaCollection is optional and is marshaled as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030003)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CustomXMLPart Add([In, Optional, MarshalAs(UnmanagedType.BStr), DefaultParameterValue("")] string XML, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SchemaCollection);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
