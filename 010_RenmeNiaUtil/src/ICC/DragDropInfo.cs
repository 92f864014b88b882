/*
 * Carries the payload of an element drag. DragDropInfo bundles the source, the dragged elements
 * and graphics, private data and sync entries, and each DragDropSyncData pairs one ADClientAble
 * with the elements listed alongside it.
 */
using System.Collections.Generic;
using RenmeNia.API.icw2meta;

namespace RenmeNia.Util.ICC {
    public sealed class DragDropInfo {
        public object DragSource { get; set; }

        public IList<object> DragElements { get; }

        public IList<object> DragGraphics { get; }

        public object DragPrivateData { get; }

        public IList<DragDropSyncData> DragSyncData { get; }

        /// <summary>
        /// Chains to the shorter constructor first, which sets DragGraphics to an empty list; this
        /// body then replaces it with the given graphics, so a null argument leaves DragGraphics
        /// null.
        /// </summary>
        public DragDropInfo(object source, IList<object> elements, IList<object> graphics, object privatedata, IList<DragDropSyncData> syncData) : this(source, elements, privatedata, syncData) {
            this.DragGraphics = graphics;
        }

        public DragDropInfo(object source, IList<object> elements, object privatedata = null, IList<DragDropSyncData> syncData = null) {
            this.DragSource = source;
            this.DragElements = elements;
            this.DragPrivateData = privatedata;
            // Null sync data becomes an empty list, so readers can iterate DragSyncData without a
            // null check; elements and private data are stored as given.
            this.DragSyncData = syncData ?? new List<DragDropSyncData>();
            this.DragGraphics = new List<object>();
        }
    }

    public class DragDropSyncData {
        public ADClientAble Element { get; }

        public List<ADClientAble> SyncElements { get; }

        public DragDropSyncData(ADClientAble element, List<ADClientAble> syncElements) {
            this.Element = element;
            this.SyncElements = syncElements ?? new List<ADClientAble>();
        }
    }
}
