using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using RenmeNia.API.icw2elem;
using RenmeNia.ApplicationFramework.ContentManager;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.ApplicationFramework.ContentManager.Messages;
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.Public
{
    /// <summary>
    /// Operations on a work area and the docking window that shows it (the window's Content is the
    /// work area).
    /// </summary>
    public static class WorkArea
    {
        internal static IExtWindow GetWindow(this IWorkArea work)
        {
            return (work as FrameworkElement)?.Parent as IExtWindow;
        }

        internal static IWorkArea GetWorkArea(IExtWindow window)
        {
            return window?.WorkArea;
        }

        public static ModelDockSite GetSite(this IWorkArea work)
        {
            return GetWindow(work)?.Site;
        }

        public static void SendMessage(this IWorkArea work, WindowMessage msg)
        {
            work?.MessageHandler(msg);
        }

        public static string GetComponentIdentifier(this IWorkArea work)
        {
            return FrameworkManager.GetIdentifier(work.GetType());
        }

        public static string GetDocumentIdentifier(this IElemWorkArea work)
        {
            return work.DocumentIdentifier;
        }

        public static ELElement GetElement(this IElemWorkArea work)
        {
            return work.Element;
        }

        public static DocumentInfo GetInfo(this IElemWorkArea work)
        {
            return work.Info;
        }

        /// <summary>
        /// The title of an element work area (a text with a placeholder for the window title), else
        /// the title of the window.
        /// </summary>
        public static string GetTitle(this IWorkArea work)
        {
            if (work is IElemWorkArea elemWork)
                return elemWork.Title;
            return GetWindow(work)?.Title;
        }

        /// <summary> sets the title of the work area's window (the document tab) </summary>
        public static void SetTitle(this IWorkArea work, string title)
        {
            if (GetWindow(work) is ExtDocumentWindow documentWindow)
                documentWindow.SetTitle(title);
            else if (GetWindow(work) is DockingWindow window)
                window.Title = title;
        }

        public static void SetImage(this IWorkArea work, ImageSource image)
        {
            if (GetWindow(work) is DockingWindow window)
                window.ImageSource = image;
        }

        public static ElementSet GetSelection(this IWorkArea work)
        {
            return work.Selection;
        }

        public static SelectionType GetSelectionPropagation(this IWorkArea work)
        {
            return work.SelectionPropagation;
        }

        /// <summary>
        /// Hands the work area's selection on to its site; without immediately, the site delivers it
        /// with its selection timer.
        /// </summary>
        public static void TransferSelection(this IWorkArea work, bool immediately)
        {
            if (GetSite(work) is InternalModelDockSite site)
                site.SetSelection(work.Selection, work.SelectionPropagation == SelectionType.ContextElement, immediately);
        }

        public static bool IsFatalError(this IDocWorkArea work)
        {
            return GetWindow(work) is ExtDocumentWindow window && window.FatalErrorFlag;
        }

        public static bool IsViewMenuEntry(this IToolWorkArea work)
        {
            return GetWindow(work) is ExtToolWindow window && window.IsViewMenuEntry;
        }

        public static void Close(this IWorkArea work)
        {
            (GetWindow(work) as DockingWindow)?.Close();
        }

        public static void ActivateDelayed(this IWorkArea work)
        {
            if (GetWindow(work) is DockingWindow window)
                window.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => window.Activate()));
        }

        public static void PropagateActivation(this IWorkArea work)
        {
            SendMessage(work, new WindowMessage(WindowMessageType.Activated, false));
        }

        public static void PropagateDeactivation(this IWorkArea work)
        {
            SendMessage(work, new WindowMessage(WindowMessageType.Deactivated, false));
        }

        /// <summary>
        /// Selects the ribbon tab the work area names as its active tab.
        /// </summary>
        public static void SelectAssignedTab(this IWorkArea work)
        {
            string tabName = (work as IWorkAreaInfo)?.ActiveRibbonTab;
            if (string.IsNullOrEmpty(tabName))
                return;
            var tab = RibbonManager.GetTab(tabName);
            if (tab != null)
                Ino.Ribbon.SelectedTab = tab;
        }

        /// <summary>
        /// Delivers the refresh and selection messages a window missed while it was hidden.
        /// </summary>
        public static void HandleInvalidContent(this IWorkArea work)
        {
            IExtWindow window = GetWindow(work);
            if (window == null)
                return;
            if (window.IsPendingRefreshMessage)
            {
                window.IsPendingRefreshMessage = false;
                SendMessage(work, RefreshWindowMessage.CreateRefreshMessage(RefreshMode.Command, null, null, null));
            }
            if (window.IsPendingSelectionMessage)
            {
                window.IsPendingSelectionMessage = false;
                SendMessage(work, new WindowMessage(WindowMessageType.SelectionChanged));
                SendMessage(work, new WindowMessage(WindowMessageType.ContextElementChanged));
            }
        }

        public static IWorkArea GetWorkAreaWithFocus()
        {
            return (Ino.Site as InternalModelDockSite)?.GetWorkAreas().FirstOrDefault(w => (w as UIElement)?.IsKeyboardFocusWithin == true);
        }

        public static void SendAddCommandMessage(this IWorkArea work, ElementSet elements)
        {
            SendMessage(work, CommandWindowMessage.CreateAddCommandMessage(elements));
        }

        /// <summary>
        /// Asks the work area for its elements; empty when it does not answer.
        /// </summary>
        public static ElementSet SendRequestElementsWindowMessage(this IWorkArea work)
        {
            var msg = RequestElementsWindowMessage.CreateRequestElementsWindowMessage();
            SendMessage(work, msg);
            return msg.Elements ?? new ElementSet();
        }
    }
}
