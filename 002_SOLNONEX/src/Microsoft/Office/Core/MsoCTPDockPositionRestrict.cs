namespace Microsoft.Office.Core
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;

    /// <summary>This type applies only to custom task panes.Specifies how a custom task pane can be docked.</summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoCTPDockPositionRestrict")]
    public enum MsoCTPDockPositionRestrict
    {
        /// <summary>The task pane can be docked at any position permitted by the application, with one exception: Apart from InfoPath 2003, any Office application allows a custom task pane to be floating.</summary>
        msoCTPDockPositionRestrictNone = 0,
        /// <summary>The user cannot change the docking position of the task pane. The task pane can be floating in any application except InfoPath 2003.</summary>
        msoCTPDockPositionRestrictNoChange = 1,
        /// <summary>The user cannot set the position of the task pane to either the left or right of the application window. The task pane can be docked at the top or bottom of the window, and it can be floating in any application except InfoPath 2003.</summary>
        msoCTPDockPositionRestrictNoHorizontal = 2,
        /// <summary>The user cannot set the position of the task pane to either the top or bottom of the application window. The task pane can be docked at either side of the window, and it can be floating in any application except InfoPath 2003.</summary>
        msoCTPDockPositionRestrictNoVertical = 3
    }
}
