/*
 * Embedded COM interface for a custom XML node that adds nothing to the members inherited from
 * _CustomXMLNode.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;

    [Guid("000CDB00-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface CustomXMLNode : _CustomXMLNode
    {
    }
}
