/*
 * Builds WPF data objects for drags and checks data arriving at drop targets. Every object built
 * here is tagged with the current process id under the ModelIdentifier format, and the IsValid
 * checks and IsSameApplication accept data only when that tag matches, so drags from other
 * processes are rejected. Element drags put a DragDropInfo under the ADClientAble format and, for
 * a single element, a URL string as well. Two further helpers decide when a mouse move counts as a
 * drag start and scroll a list while dragging near its edges.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.Public;
using RenmeNia.Util.Server;
using RenmeNia.Util.Url;

namespace RenmeNia.Util.ICC {
    public static class DragDropUtils {

        /// <summary>
        /// The process id as an invariant string, for example process 1234 gives "1234"; it is the
        /// tag compared by every validity check.
        /// </summary>
        private static string GetModelIdentifier() {
            return Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns false when the data is null or carries no tag, and true only when the stored tag
        /// equals this process's id.
        /// </summary>
        public static bool IsSameApplication(IDataObject dObj) {
            if (dObj == null || !dObj.GetDataPresent(DragDropIdentifier.ModelIdentifier)) return false;
            return (dObj.GetData(DragDropIdentifier.ModelIdentifier) as string) == DragDropUtils.GetModelIdentifier();
        }

        /// <summary>
        /// Only a drag of exactly one element gets a URL, and only when that element is ELUUIDAble.
        /// Any exception while building the URL is logged and swallowed, so the data object is
        /// still returned, just without the URL format.
        /// </summary>
        private static void SetURL(DataObject dObj, IList<object> elements) {
            if (elements == null || elements.Count != 1) {
                return;
            }
            try {
                ELUUIDAble item = elements[0] as ELUUIDAble;
                if (item != null) {
                    InnoUrl url = new InnoUrl((ELElement)item, false);
                    dObj.SetData(DragDropIdentifier.URL, url.ToString());
                }
            } catch (Exception e) {
                Logger.ExceptionOut(e);
            }
        }

        /// <summary>
        /// Exposes the format names to callers that query data objects directly.
        /// </summary>
        public static string ElementDragFormat = DragDropIdentifier.ADClientAble;

        public static string ElementDragFormatURL = DragDropIdentifier.URL;

        /// <summary>
        /// Every overload funnels into getElementDragDataObject, passing null for any argument it
        /// omits.
        /// </summary>
        public static DataObject GetElementDragDataObject(object source, IList<object> elements, IList<object> graphics, object privateData, IList<DragDropSyncData> syncDataList) {
            return getElementDragDataObject(source, elements, graphics, privateData, syncDataList);
        }

        public static DataObject GetElementDragDataObject(object source, IList<object> elements, object privateData, IList<DragDropSyncData> syncDataList) {
            return getElementDragDataObject(source, elements, null, privateData, syncDataList);
        }

        public static DataObject GetElementDragDataObject(object source, IList<object> elements, IList<DragDropSyncData> syncDataList) {
            return getElementDragDataObject(source, elements, null, null, syncDataList);
        }

        public static DataObject GetElementDragDataObject(object source, IList<object> elements, object privateData = null) {
            return getElementDragDataObject(source, elements, null, privateData, null);
        }

        /// <summary>
        /// Returns null when source or elements is null. Graphics are handed through unchanged, so
        /// a null graphics list ends up as a null DragGraphics.
        /// </summary>
        private static DataObject getElementDragDataObject(object source, IList<object> elements, IList<object> graphics, object privateData, IList<DragDropSyncData> syncDataList) {
            if (source == null || elements == null) return null;

            DragDropInfo info = new DragDropInfo(source, elements, graphics, privateData, syncDataList);
            DataObject ret = new DataObject(DragDropIdentifier.ADClientAble, info);
            ret.SetData(DragDropIdentifier.ModelIdentifier, DragDropUtils.GetModelIdentifier());
            SetURL(ret, elements);
            return ret;
        }

        /// <summary>
        /// Unlike the other overloads there is no null check here; info must not be null, because
        /// its DragElements are read for the URL.
        /// </summary>
        public static DataObject GetElementDragDataObject(DragDropInfo info) {
            var ret = new DataObject(DragDropIdentifier.ADClientAble, info);
            ret.SetData(DragDropIdentifier.ModelIdentifier, DragDropUtils.GetModelIdentifier());
            SetURL(ret, info.DragElements);
            return ret;
        }

        public static DataObject GetRibbonDragDataObject(object obj) {
            return GetDataObject(DragDropIdentifier.RibbonBarInsert, obj);
        }

        /// <summary>
        /// Stores any object under the given format plus the process tag, but no URL.
        /// </summary>
        public static DataObject GetDataObject(string id, object obj) {
            DataObject ret = new DataObject(id, obj);
            ret.SetData(DragDropIdentifier.ModelIdentifier, DragDropUtils.GetModelIdentifier());
            return ret;
        }

        public static bool IsValidADClientAbleDrag(DragEventArgs e) {
            return IsValidDrag(e, DragDropIdentifier.ADClientAble);
        }

        /// <summary>
        /// True only for a same-process drag whose DragDropInfo holds at least one element;
        /// IsValidGraphicsDrag applies the same test to the graphics.
        /// </summary>
        public static bool IsValidElementDrag(DragEventArgs e) {
            if (!IsValidDrag(e, DragDropIdentifier.ADClientAble)) return false;
            var info = GetElementDragInfo(e);
            return info.DragElements != null && info.DragElements.Count > 0;
        }

        public static bool IsValidGraphicsDrag(DragEventArgs e) {
            if (!IsValidDrag(e, DragDropIdentifier.ADClientAble)) return false;
            var info = GetElementDragInfo(e);
            return info.DragGraphics != null && info.DragGraphics.Count > 0;
        }

        public static bool IsValidRibbonDrag(DragEventArgs e) {
            return IsValidDrag(e, DragDropIdentifier.RibbonBarInsert);
        }

        public static bool IsValidDrag(DragEventArgs e, string id) {
            return IsValidDrag(e.Data, id);
        }

        /// <summary>
        /// Both the requested format and a matching process tag are required; a missing tag reads
        /// as null, which never equals the id string.
        /// </summary>
        public static bool IsValidDrag(IDataObject o, string id) {
            if (o == null || !o.GetDataPresent(id)) return false;
            return (o.GetData(DragDropIdentifier.ModelIdentifier) as string) == DragDropUtils.GetModelIdentifier();
        }

        public static DragDropInfo GetElementDragInfo(DragEventArgs e) {
            return e.Data?.GetData(DragDropIdentifier.ADClientAble) as DragDropInfo;
        }

        public static string GetURL(DragEventArgs e) {
            return e.Data?.GetData(DragDropIdentifier.URL) as string;
        }

        public static object GetRibbonDragInfo(DragEventArgs e) {
            return e.Data?.GetData(DragDropIdentifier.RibbonBarInsert);
        }

        /// <summary>
        /// Uses the straight-line distance, e.g. a start of (0,0) and a point of (3,4) give 5. The
        /// drag may start only if the left button is still pressed and that distance strictly
        /// exceeds the system's minimum horizontal drag distance.
        /// </summary>
        public static bool DragDropCanStart(Point? pStartPoint, Point point) {
            if (!pStartPoint.HasValue) return false;
            var diff1 = pStartPoint.Value.X - point.X;
            var diff2 = pStartPoint.Value.Y - point.Y;
            var diff3 = Math.Sqrt(diff1 * diff1 + diff2 * diff2);
            return Mouse.LeftButton == MouseButtonState.Pressed && diff3 > SystemParameters.MinimumHorizontalDragDistance;
        }

        /// <summary>
        /// Scrolls while the pointer is within 20 units of the top or bottom of the content area,
        /// faster the nearer it is to the edge: the factor is 1 + (20 - distance) / 20. With the
        /// default offset 1, a pointer at y = 5 scrolls up by 1.75; with height 200, a pointer at y
        /// = 190 scrolls down by 1.5. Positions below height do not scroll, and positions above the
        /// top give factors beyond 2.
        /// </summary>
        public static void DragDropScrollIfNecessary(UIElement uiElement, DragEventArgs e, double scrollOffset = 1.0) {
            ScrollViewer scrollViewer = ElementNavigator.TryFindVisualChild<ScrollViewer>(uiElement);
            if (scrollViewer == null) return;

            // The position is measured against the content presenter rather than the scroll
            // viewer, and the method returns quietly when either of the two is not found.
            ScrollContentPresenter sContent = ElementNavigator.TryFindVisualChild<ScrollContentPresenter>(uiElement);
            if (sContent == null) return;

            var position1 = e.GetPosition(sContent).Y;
            var height = sContent.ActualHeight;

            if (position1 < 20) {
                var v = 1 + ((20.0 - position1) / 20.0);
                scrollOffset *= v;
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - scrollOffset);
            }
            else if (position1 < height && position1 > height - 20) {
                var v = 1 + ((20.0 - (height - position1)) / 20.0);
                scrollOffset *= v;
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + scrollOffset);
            }
        }
    }
}
