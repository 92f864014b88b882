using System;
using System.Collections.Generic;
using System.ComponentModel;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Util.Server;

namespace RenmeNia.Controls.ADClientAbleName
{
    /// <summary>
    /// An element as a list or tree shows it: its texts, symbol, lock and access state.
    /// </summary>
    public class ADClientAbleNameItem : INotifyPropertyChanged
    {
        private List<ARG_XTextRep> _SeqText = new List<ARG_XTextRep>();
        private string _NodeSymbol;
        private bool _HasAccess = true;
        private K_LOCKSTATUS _KLockStatus;

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual ADClientAble RenameElement { get; set; }

        public virtual List<ARG_XTextRep> SeqText
        {
            get { return _SeqText; }
            set
            {
                _SeqText = value;
                OnPropertyChanged("SeqText");
                OnPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// The first text; setting it replaces the texts by one plain text.
        /// </summary>
        public virtual string DisplayName
        {
            get { return SeqText != null && SeqText.Count > 0 ? SeqText[0].StrText : ""; }
            set
            {
                if (value != DisplayName)
                {
                    SeqText = WrapperForArgXTextRep.CreateARG_XTextRepList(value);
                }
            }
        }

        public virtual string NodeSymbol
        {
            get { return _NodeSymbol; }
            set
            {
                _NodeSymbol = value;
                OnPropertyChanged("NodeSymbol");
            }
        }

        public virtual bool HasAccess
        {
            get { return _HasAccess; }
            set
            {
                _HasAccess = value;
                OnPropertyChanged("HasAccess");
            }
        }

        public virtual K_LOCKSTATUS KLockStatus
        {
            get { return _KLockStatus; }
            set
            {
                _KLockStatus = value;
                OnPropertyChanged("KLockStatus");
            }
        }

        public virtual ARG_XColorRep TextColour { get; set; }

        public virtual bool ShowIcon { get; set; } = true;

        /// <summary>
        /// Takes the texts of a browser node; subclasses pick the name, path and type texts.
        /// </summary>
        public virtual void SetNamePathType(List<ARG_XTextRep> value)
        {
            SeqText = value;
        }

        /// <summary>
        /// One item per node of the browser result, made and filled by the factory, or plain items
        /// without one. Nodes the filter refuses are left out.
        /// </summary>
        public static List<ADClientAbleNameItem> CreateList(ARG_XBrowserOut arg, Predicate<ARG_XBrowserNodeRep> filter, IADClientAbleNameItemFactoryForARG_XBrowserNodeRep factory)
        {
            var result = new List<ADClientAbleNameItem>();
            if (arg == null || arg.SeqNode == null)
            {
                return result;
            }
            foreach (ARG_XBrowserNodeRep node in arg.SeqNode)
            {
                if (filter != null && !filter(node))
                {
                    continue;
                }
                ADClientAbleNameItem item = factory != null ? factory.Create() : new ADClientAbleNameItem();
                item.RenameElement = node.OhElem;
                if (factory != null)
                {
                    factory.Init(item, node);
                }
                else
                {
                    item.SetNamePathType(node.SeqText);
                }
                result.Add(item);
            }
            return result;
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    /// <summary>
    /// Makes the items of ADClientAbleNameItem.CreateList and fills them from their browser node.
    /// </summary>
    public interface IADClientAbleNameItemFactoryForARG_XBrowserNodeRep
    {
        ADClientAbleNameItem Create();
        void Init(ADClientAbleNameItem item, ARG_XBrowserNodeRep arg);
    }
}
