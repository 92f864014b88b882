/*
 * Records undo/redo snapshots whose entries carry a caption that is computed when it is read, and
 * saves XmlDocument snapshots through delegates supplied by the caller. SimpleSnapshotHistory
 * wraps each caption in a SnapshotHistoryItem and hands it to the base history's snapshot methods.
 * SimpleXmlSnapshotHistoryStream builds a new document with a "root" element on each Save and
 * passes that element to SaveTo. On Load it looks up the "root" child and passes it to LoadFrom,
 * so SaveTo and LoadFrom must agree on the element layout beneath it.
 */
using System.Windows;
using System.Xml;
using RenmeNia.Util.UndoRedo.RakNls;

namespace RenmeNia.Util.UndoRedo.RakHistory
{
    public class SimpleSnapshotHistory<T> : SnapshotHistory<T, SimpleSnapshotHistory<T>.SnapshotHistoryItem>
    {
        public SimpleSnapshotHistory(ISnapshotHistoryStream stream)
            : base(stream) { }

        public void ForceUndoSnapshot(GetNlsText caption)
        {
            ForceUndoSnapshot(new SnapshotHistoryItem(caption));
        }

        public void MakeRedoSnapshot(GetNlsText caption)
        {
            // The redo snapshot is requested at WPF's DispatcherPriority.Render; what that
            // priority schedules is left to the base class.
            MakeRedoSnapshot(new SnapshotHistoryItem(caption), System.Windows.Threading.DispatcherPriority.Render);
        }

        public class SnapshotHistoryItem : ISnapshotHistoryItem
        {
            public SnapshotHistoryItem()
            {
            }

            public SnapshotHistoryItem(GetNlsText caption)
            {
                GetCaption = caption;
            }

            public GetNlsText GetCaption { get; set; }

            /// <summary>
            /// Calls GetCaption on every read, so the text is whatever the delegate returns at that
            /// moment; an item built with the parameterless constructor needs GetCaption set first.
            /// </summary>
            public string Caption
            {
                get { return GetCaption(); }
            }

            public object Tooltip { get; set; }

            /// <summary>
            /// Explicit implementation that hands back this same instance, typed as
            /// SnapshotHistoryItem.
            /// </summary>
            SnapshotHistoryItem ISnapshotHistoryItem.Self
            {
                get { return this; }
            }
        }
    }

    public class SimpleXmlSnapshotHistory : SimpleSnapshotHistory<XmlDocument>
    {
        public SimpleXmlSnapshotHistory(ISnapshotHistoryStream stream)
            : base(stream) { }
    }

    public class XamlSimpleXmlItem : SimpleSnapshotHistory<XmlDocument>.SnapshotHistoryItem
    {
    }

    public class XamlSimpleXmlData : SnapshotHistory<XmlDocument, SimpleSnapshotHistory<XmlDocument>.SnapshotHistoryItem>.SnapshotHistoryData
    {
        public XamlSimpleXmlData(SnapshotHistory<XmlDocument, SimpleSnapshotHistory<XmlDocument>.SnapshotHistoryItem>.ISnapshotHistoryItem meta, XmlDocument data) : base(meta, data)
        { }
    }

    public class SimpleXmlSnapshotHistoryStream : SnapshotHistory<XmlDocument, SimpleSnapshotHistory<XmlDocument>.SnapshotHistoryItem>.ISnapshotHistoryStream
    {
        public SimpleXmlSnapshotHistoryStream()
        { }

        public SimpleXmlSnapshotHistoryStream(SaveToDelegate saveTo, LoadFromDelegate loadFrom)
        {
            SaveTo = saveTo;
            LoadFrom = loadFrom;
        }

        public SaveToDelegate SaveTo { get; set; }

        public LoadFromDelegate LoadFrom { get; set; }

        /// <summary>
        /// Each call returns a new document, so no two snapshots share one XmlDocument instance.
        /// </summary>
        XmlDocument SnapshotHistory<XmlDocument, SimpleSnapshotHistory<XmlDocument>.SnapshotHistoryItem>.ISnapshotHistoryStream.Save()
        {
            var doc = new XmlDocument();
            var root = XmlHelper.CreateXmlElement(doc, "root");

            SaveTo(root);

            return doc;
        }

        /// <summary>
        /// Expects the "root" child written by Save; the parameterless constructor leaves SaveTo
        /// and LoadFrom unset, so both must be assigned before the stream is used.
        /// </summary>
        void SnapshotHistory<XmlDocument, SimpleSnapshotHistory<XmlDocument>.SnapshotHistoryItem>.ISnapshotHistoryStream.Load(XmlDocument data)
        {
            var root = XmlHelper.GetXmlChildElement(data, "root");

            LoadFrom(root);
        }
    }
}
