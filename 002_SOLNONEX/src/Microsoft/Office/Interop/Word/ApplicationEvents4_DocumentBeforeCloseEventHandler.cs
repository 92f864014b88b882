/*
 * Delegate for the Word application event raised before a document closes. Cancel is passed by
 * reference both in and out, so a value the handler sets goes back to the event source.
 */
namespace Microsoft.Office.Interop.Word
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;

    [TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentBeforeCloseEventHandler")]
    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler([MarshalAs(UnmanagedType.Interface), In] Document Doc, [In, Out] ref bool Cancel);
}
