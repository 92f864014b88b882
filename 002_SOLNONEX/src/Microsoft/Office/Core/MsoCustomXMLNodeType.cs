namespace Microsoft.Office.Core
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;

    /// <summary>Specifies the type of XML node.</summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoCustomXMLNodeType")]
    public enum MsoCustomXMLNodeType
    {
        /// <summary>XML element node</summary>
        msoCustomXMLNodeElement = 1,
        /// <summary>XML attribute node</summary>
        msoCustomXMLNodeAttribute = 2,
        /// <summary>XML text node</summary>
        msoCustomXMLNodeText = 3,
        /// <summary>XML CDATA section</summary>
        msoCustomXMLNodeCData = 4,
        /// <summary>XML processing instruction node</summary>
        msoCustomXMLNodeProcessingInstruction = 7,
        /// <summary>XML comment node</summary>
        msoCustomXMLNodeComment = 8,
        /// <summary>XML document node</summary>
        msoCustomXMLNodeDocument = 9
    }
}
