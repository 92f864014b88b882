/*
 * Embedded COM interface for a custom XML part that combines the _CustomXMLPart members with the
 * CustomXMLPart_Event event source.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;

    [Guid("000CDB0A-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface CustomXMLPart : _CustomXMLPart, 
        CustomXMLPart_Event
    {
    }
}
