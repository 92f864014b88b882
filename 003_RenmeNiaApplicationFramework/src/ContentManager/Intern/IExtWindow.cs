/*
 * Internal view of a docked window: its dock site, its work area in several typed views, a title,
 * two pending-message flags and a Free call.
 */
using RenmeNia.ApplicationFramework.Public;

namespace RenmeNia.ApplicationFramework.ContentManager.Intern
{
    interface IExtWindow
    {
        ModelDockSite Site { get; }
        IWorkArea WorkArea { get; set; }
        IDocWorkArea DocWorkArea { get; }
        IToolWorkArea ToolWorkArea { get; }
        string Title { get; }
        bool IsPendingRefreshMessage { get; set; }
        bool IsPendingSelectionMessage { get; set; }
        IElemWorkArea ElemWorkArea { get; }
        void Free();
    }
}
