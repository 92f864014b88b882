/*
 * Lists the docking restrictions a custom task pane can have, as integers shared with the host.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoCTPDockPositionRestrict")]
    public enum MsoCTPDockPositionRestrict
    {
        /// <summary>
        /// The values are explicit because the host receives only the bare number, so renumbering
        /// would change the restriction it applies.
        /// </summary>
        msoCTPDockPositionRestrictNone = 0,
        msoCTPDockPositionRestrictNoChange = 1,
        msoCTPDockPositionRestrictNoHorizontal = 2,
        msoCTPDockPositionRestrictNoVertical = 3,
    }
}
