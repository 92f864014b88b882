/*
 * Delegate with no parameters for a Word application event, so handlers receive no document or
 * flag from the event itself.
 */
namespace Microsoft.Office.Interop.Word
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;

    [TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentChangeEventHandler")]
    public delegate void ApplicationEvents4_DocumentChangeEventHandler();
}
