/*
 * Holds an element's cells in a dictionary keyed by string, plus its display and naming data,
 * model and tag. Lookups go through GetCell, which tries the key first and then looks for a cell
 * whose identifier, UUID or name matches. The indexer, CellExists, GetValue and GetPossibleValues
 * all build on it and get null when nothing matches. HasChanged combines the element's own flag
 * with those of its cells, and Clone and UpdateFromSource copy every cell while taking over the
 * model, tag and image as they are.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.Shared.Classes
{
    /// <summary>
    /// An element of a table: its cells keyed by identifier, its names and its model.
    /// </summary>
    public class TableElement : ITableElement
    {
        private Dictionary<string, ITableCell> _cells = new Dictionary<string, ITableCell>();
        private bool _hasChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public Dictionary<string, ITableCell> Cells
        {
            get { return _cells; }
            // This replaces the whole dictionary. With null, every lookup returns null and
            // HasChanged reports only the element's own flag.
            set { _cells = value; NotifyPropertyChanged("Cells"); }
        }

        public string StrDisplayBitmap { get; set; }
        public string StrDisplayType { get; set; }
        public string StrInfoCreate { get; set; }
        public string StrInfoModify { get; set; }
        public string StrName { get; set; }
        public string StrNameNamespace { get; set; }
        public string StrQualifiedNamespace { get; set; }
        public string UUID { get; set; }
        public IModel Model { get; set; }
        public object Tag { get; set; }
        public Bitmap Image { get; set; }

        public bool HasChanged
        {
            // The result is true if the own flag is set or any non-null cell has changed. For
            // example, own flag false and one of three cells changed gives true.
            get { return _hasChanged || (_cells != null && _cells.Values.Any(c => c != null && c.HasChanged)); }
            set
            {
                // Setting true marks only the element. Setting false also resets each cell, since
                // otherwise the getter would still report true through them.
                _hasChanged = value;
                if (!value && _cells != null)
                {
                    foreach (var cell in _cells.Values.Where(c => c != null)) { cell.HasChanged = false; }
                }
                NotifyPropertyChanged("HasChanged");
            }
        }

        public ITableCell this[string cellName]
        {
            get { return GetCell(cellName); }
            // This stores under the given key, adding or replacing. Unlike the getter it doesn't
            // search by identifier, so a key that only matches a cell by UUID adds a second entry.
            set { Cells[cellName] = value; NotifyPropertyChanged("Cells"); }
        }

        /// <summary>
        /// Finds a cell by its key, else by its identifier, UUID or name.
        /// </summary>
        public ITableCell GetCell(string identifier)
        {
            if (identifier == null || _cells == null) { return null; }
            ITableCell cell;
            // An exact key hit wins. Otherwise the first matching cell in the dictionary's
            // enumeration order is returned, so among several matches the result isn't tied to any
            // key.
            if (_cells.TryGetValue(identifier, out cell)) { return cell; }
            return _cells.Values.FirstOrDefault(c => c != null && c.IsIdentifiedByUuidOfKVattr(identifier));
        }

        public bool CellExists(string identifier)
        {
            return GetCell(identifier) != null;
        }

        public string GetValue(string cellName)
        {
            var cell = GetCell(cellName);
            return cell == null ? null : cell.Value;
        }

        public List<string> GetPossibleValues(string cellName)
        {
            var cell = GetCell(cellName);
            // This returns the cell's own list, not a copy, so changing it changes the cell.
            return cell == null ? null : cell.PossibleValues;
        }

        public virtual ITableElement Clone()
        {
            var clone = new TableElement();
            clone.UpdateFromSource(this);
            return clone;
        }

        /// <summary>
        /// Takes over the names, model and a copy of each cell of the given element.
        /// </summary>
        public virtual void UpdateFromSource(ITableElement element)
        {
            if (element == null) { return; }
            StrDisplayBitmap = element.StrDisplayBitmap;
            StrDisplayType = element.StrDisplayType;
            StrInfoCreate = element.StrInfoCreate;
            StrInfoModify = element.StrInfoModify;
            StrName = element.StrName;
            StrNameNamespace = element.StrNameNamespace;
            StrQualifiedNamespace = element.StrQualifiedNamespace;
            UUID = element.UUID;
            Model = element.Model;
            Tag = element.Tag;
            Image = element.Image;
            // A new dictionary is built with a clone of each cell, keeping the keys and any null
            // entries, so the source's cells are never shared; assigning it through Cells raises
            // PropertyChanged once.
            var cells = new Dictionary<string, ITableCell>();
            if (element.Cells != null)
            {
                foreach (var pair in element.Cells)
                {
                    cells[pair.Key] = pair.Value == null ? null : pair.Value.Clone();
                }
            }
            Cells = cells;
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) { handler(this, new PropertyChangedEventArgs(propertyName)); }
        }
    }
}
