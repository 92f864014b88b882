/*
 * Wraps a RenmeNia table element as a table element, copying its display properties and a filtered
 * set of its cells into the Cells dictionary as Field objects. Construction and every change of
 * TabElement rebuild that state through UpdateBasedOnTabElement. ChangeValue finds the underlying
 * cell by UUID or name and writes the new value through the wrapped element's modify interface.
 * Clone creates a new instance on the same wrapped element and then copies this instance's state
 * into it.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using System.Collections.Generic;
using System;
using Dwg = System.Drawing;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Classes;
using RenmeNia.Util.Document;
using System.Windows.Markup;
using System.Windows.Documents;
using SOLNONEX.Office.Shared.ApplicationLog;

namespace SOLNONEX.Office.ApplicationController.Classes
{
    /// <summary>
    /// Defines an element with a <see cref="ARG_TabElement"/> as the base definition table element.
    /// </summary>
    internal class Element : TableElement
    {
        #region Properties

        /// <summary>
        /// Gets or sets the table element.
        /// </summary>
        /// <value>The table element.</value>
        private ARG_TabElement _tabElement;
        public ARG_TabElement TabElement
        {
            get
            {
                return _tabElement;
            }
            set
            {
                // Only a value that compares unequal triggers a rebuild and notification, so
                // assigning the current element again does nothing.
                if (_tabElement != value)
                {
                    _tabElement = value;

                    // Cells are rebuilt before the notification, so handlers of the change already
                    // see the new cells.
                    UpdateBasedOnTabElement();
                    NotifyPropertyChanged("TabElement");
                }
            }
        }

        #endregion Properties

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Element" /> class.
        /// </summary>
        /// <param name="tabElement">The table element.</param>
        public Element(ARG_TabElement tabElement)
            : this(tabElement, null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Element" /> class.
        /// </summary>
        /// <param name="tabElement">The tab element.</param>
        /// <param name="model">The model.</param>
        /// <exception cref="ArgumentNullException">tabElement</exception>
        public Element(ARG_TabElement tabElement, IModel model)
        {
            // A null element throws here, before Model is set or any cell is built.
            _tabElement = tabElement ?? throw new ArgumentNullException(nameof(tabElement));

            Model = model;

            if (_tabElement != null)
            {
                UpdateBasedOnTabElement();
            }
        }
        #endregion constructors

        #region Methods

        /// <summary>
        /// Updates the cells based on the table element.
        /// </summary>
        internal void UpdateBasedOnTabElement()
        {
            // A new dictionary replaces the old one instead of clearing it, so a reference to the
            // previous Cells keeps its old contents.
            Cells = new Dictionary<string, ITableCell>();

            foreach (ARG_TabCell tabCell in _tabElement.SeqCell)
            {
                // Label cells, the two listed attribute codes and cells of type CBOOL, CLIST or
                // CVARS are skipped; only the remaining cells can become fields.
                if ((!(tabCell.OhCell is MMLabel) && (int)tabCell.KVAttr != 11759 && (int)tabCell.KVAttr != 10218 && tabCell.KType != K_TYPE.CBOOL && tabCell.KType != K_TYPE.CLIST) && tabCell.KType != K_TYPE.CVARS)
                {
                    // Text cells are kept only when their assignment kind is not EMPTY; cells of
                    // any other kind pass this check.
                    if (!(tabCell.OhCell is MMText) || ((MMText)tabCell.OhCell).AsgnKind != K_CONTASGN.EMPTY)
                    {
                        var cell = new Field(tabCell, this);

                        // Fields are keyed by their UUID, and Dictionary.Add throws if two cells
                        // produce the same UUID.
                        Cells.Add(cell.UUID, cell);
                    }
                }
            }

            StrDisplayBitmap = _tabElement.StrDisplayBitmap;
            StrDisplayType = _tabElement.StrDisplayType;
            StrInfoCreate = _tabElement.StrInfoCreate;
            StrInfoModify = _tabElement.StrInfoModify;
            StrName = _tabElement.StrName;
            StrNameNamespace = _tabElement.StrNameNamespace;
            StrQualifiedNamespace = _tabElement.StrQualifiedNamespace;
            UUID = _tabElement.StrUUID;
            // The image is looked up from the display bitmap name together with the element
            // itself.
            Image = ImageProvider.Instance.GetImage(_tabElement.StrDisplayBitmap, _tabElement);
        }

        /// <summary>
        /// Changes a cells value.
        /// </summary>
        /// <param name="cellName">Name of the cell.</param>
        /// <param name="newValue">The new value.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        internal void ChangeValue(string cellName, string newValue)
        {
            ARG_TabCell tabCell = null;
            foreach (ARG_TabCell cell in _tabElement.SeqCell)
            {
                // A cell with a KVAttr other than MOOT is matched by the enum member's name, any
                // other cell by its StrName.
                var name = cell.KVAttr != K_VATTR.MOOT ? cell.KVAttr.ToString() : cell.StrName;

                string uuid = cell.GetCellUUID();

                // cellName must not be null, since Equals is called on it; the first cell matching
                // by UUID or by name wins.
                if ((uuid != null && cellName.Equals(uuid)) || name.Equals(cellName))
                {
                    tabCell = cell;
                    break;
                }
            }

            // This throw sits outside the try block, so an unknown cell name reaches the caller
            // instead of being logged.
            if (tabCell == null)
                throw new ArgumentOutOfRangeException(nameof(cellName));

            try
            {
                // For a flow-document text cell the new value is parsed as XAML; if its plain text
                // is empty or whitespace, the value is replaced by null so a document without
                // visible text is stored as no value.
                if (tabCell.OhCell is MMText textCell &&
                    !string.IsNullOrEmpty(newValue) &&
                    textCell.IsFlowDocument &&
                    string.IsNullOrWhiteSpace(new RichTextPropertyGetter((FlowDocument)XamlReader.Parse(newValue)).GetPlainText(true)))
                    newValue = null;

                // The cell's current value object, when there is one, is passed along in a
                // one-item list; otherwise the list stays empty.
                var cells = new List<ADClientAble>();
                if (tabCell.OhValue != null)
                    cells.Add(tabCell.OhValue);

                ((ADM2AttrModifyAble)_tabElement.OhElem).TabCellModify(tabCell.OhCell, newValue, cells);
            }
            catch (Exception ex)
            {
                // Any failure while parsing or modifying is logged and swallowed, so the caller
                // sees no exception.
                ApplicationLogManager.AddInError_Document(ex, false);
            }
        }

        /// <summary>
        /// Unlocks the unit.
        /// </summary>
        internal void DisableEditing()
        {
            ((ELElement)_tabElement.OhElem).UnlockUnit();
        }

        /// <summary>
        /// Locks the unit.
        /// </summary>
        internal void EnableEditing()
        {
            ((ELElement)_tabElement.OhElem).LockUnit();
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>ARGtabElements.Element.</returns>
        public override ITableElement Clone()
        {
            var newElement = new Element(_tabElement, Model);
            // Copying from this instance also reassigns the clone's wrapped element from this
            // one's TabElement.
            newElement.UpdateFromSource(this);
            return newElement;
        }

        /// <summary>
        /// Updates from source.
        /// </summary>
        /// <param name="element">The element.</param>
        public override void UpdateFromSource(ITableElement element)
        {
            base.UpdateFromSource(element);

            if (element != null)
            {
                // The cast throws if the source is not an Element, and writing the field directly
                // bypasses the setter, so cells are not rebuilt and no change is announced.
                _tabElement = ((Element)element).TabElement;
            }
        }
        #endregion Methods
    }
}
