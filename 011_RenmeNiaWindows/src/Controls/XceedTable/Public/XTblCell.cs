using System.Windows;
using RenmeNia.Windows.Controls.XceedTable.ColumnTemplates;

namespace RenmeNia.Windows.Controls.XceedTable.Public {
    /// <summary>
    /// The value of one table cell. The display and editor templates bind to its properties;
    /// the cell's column says which template is used.
    /// </summary>
    public class XTblCell : DependencyObject {
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(XTblCell));
        public static readonly DependencyProperty OptionsProperty = DependencyProperty.Register("Options", typeof(CellOptions), typeof(XTblCell), new PropertyMetadata(CellOptions.None));
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(XTblCell));
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(object), typeof(XTblCell));
        public static readonly DependencyProperty ListProperty = DependencyProperty.Register("List", typeof(object), typeof(XTblCell));
        public static readonly DependencyProperty ColorFlagProperty = DependencyProperty.Register("ColorFlag", typeof(object), typeof(XTblCell));
        public static readonly DependencyProperty IndentProperty = DependencyProperty.Register("Indent", typeof(int), typeof(XTblCell));

        public XTblCell(XTblDataColumn column, object value, XTblCellState cellState = XTblCellState.Standard) {
            Column = column;
            Value = value;
            CellState = cellState;
        }

        public XTblDataColumn Column { get; }

        /// <summary>
        /// The table that shows the cell; set when the cell's template is chosen.
        /// </summary>
        public XTableControl Table { get; set; }

        public XTblCellState CellState { get; }

        public object Value { get; set; }

        /// <summary>
        /// A copy with the same column, table, state, value and template properties.
        /// </summary>
        public XTblCell Clone() {
            var clone = new XTblCell(Column, Value, CellState) { Table = Table };
            var localValues = GetLocalValueEnumerator();
            while (localValues.MoveNext()) {
                clone.SetValue(localValues.Current.Property, localValues.Current.Value);
            }
            return clone;
        }

        /// <summary>
        /// The value's text; the templates and the grid's copy and export show it.
        /// </summary>
        public override string ToString() {
            return Value == null ? "" : Value.ToString();
        }
    }
}
