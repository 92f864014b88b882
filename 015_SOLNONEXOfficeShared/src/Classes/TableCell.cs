/*
 * Holds one attribute value with its metadata and tracks edits to it. Setting Value to something
 * different marks HasChanged, keeps IsNull in step with null and raises PropertyChanged, while the
 * full constructor seeds the value without marking a change. Clone builds a new cell from the main
 * fields, then copies the rest through UpdateFromSource, which is also how one cell takes over
 * another's state.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.Shared.Classes
{
    /// <summary>
    /// One cell (attribute value) of a <see cref="TableElement"/>.
    /// </summary>
    public class TableCell : ITableCell
    {
        private string _value;
        private bool _isNull;

        public event PropertyChangedEventHandler PropertyChanged;

        public TableCell()
        {
            PossibleValues = new List<string>();
        }

        public TableCell(string name, string value, string info, TYPE type, ITableElement element, bool acceptsNewLine, string uuid)
            : this()
        {
            Name = name;
            _value = value;
            // The field is assigned directly, skipping the setter, so a freshly built cell has
            // HasChanged false and raises no event.
            _isNull = value == null;
            Info = info;
            Type = type;
            TableElement = element;
            AcceptsNewLine = acceptsNewLine;
            UUID = uuid;
        }

        public string Name { get; set; }

        public string Value
        {
            get { return _value; }
            set
            {
                // String equality compares content, so assigning equal text, or null over null,
                // leaves HasChanged and IsNull untouched.
                if (_value == value) { return; }
                _value = value;
                _isNull = value == null;
                HasChanged = true;
                NotifyPropertyChanged("Value");
            }
        }

        public string Info { get; set; }
        public List<string> PossibleValues { get; set; }

        public bool IsSingleValue
        {
            // A null list, or one with 0 or 1 entries, counts as single-valued.
            get { return PossibleValues == null || PossibleValues.Count <= 1; }
        }

        public bool IsNull
        {
            get { return _isNull; }
            // This can be set apart from Value, so a cell can report null while holding text; the
            // Value setter overwrites it on each real change.
            set { _isNull = value; }
        }

        public TYPE Type { get; set; }
        public bool IsReadOnly { get; set; }
        public bool HasChanged { get; set; }
        public ITableElement TableElement { get; protected internal set; }
        public string Identifier { get; set; }
        public bool AcceptsNewLine { get; set; }
        public string UUID { get; set; }

        /// <summary>
        /// True when the identifier names this cell: its identifier, UUID or name.
        /// </summary>
        public bool IsIdentifiedByUuidOfKVattr(string identifier)
        {
            // A null identifier never matches, even when all three fields are null.
            return identifier != null && (identifier == Identifier || identifier == UUID || identifier == Name);
        }

        public virtual ITableCell Clone()
        {
            // The element link is passed here because UpdateFromSource doesn't copy it, so the
            // clone points to the same element.
            var clone = new TableCell(Name, Value, Info, Type, TableElement, AcceptsNewLine, UUID);
            clone.UpdateFromSource(this);
            return clone;
        }

        public virtual void UpdateFromSource(ITableCell cell)
        {
            if (cell == null) { return; }
            Name = cell.Name;
            Info = cell.Info;
            // The list is copied so the two cells don't share it; null stays null.
            PossibleValues = cell.PossibleValues == null ? null : new List<string>(cell.PossibleValues);
            Type = cell.Type;
            IsReadOnly = cell.IsReadOnly;
            Identifier = cell.Identifier;
            AcceptsNewLine = cell.AcceptsNewLine;
            UUID = cell.UUID;
            // Value goes through its setter and may mark HasChanged and raise PropertyChanged. The
            // next two lines then overwrite IsNull and HasChanged with the source's, so the copy
            // ends with the source's flags.
            Value = cell.Value;
            IsNull = cell.IsNull;
            HasChanged = cell.HasChanged;
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) { handler(this, new PropertyChangedEventArgs(propertyName)); }
        }
    }
}
