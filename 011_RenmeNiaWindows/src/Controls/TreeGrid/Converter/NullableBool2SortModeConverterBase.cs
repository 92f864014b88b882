using System;
using System.Globalization;

namespace RenmeNia.Windows.Controls.TreeGrid.Converter
{
    /// <summary>
    /// Converts a nullable bool to the display mode: tri-State, Treeview
    /// </summary>
    public abstract class NullableBool2SortModeConverterBase
    {
        /// <summary>
        /// Property to be bound to - Convert Back
        /// </summary>
        public ITreeGridSortMode IsTrue { get; set; }
        /// <summary>
        /// Property to be bound to - Convert Back
        /// </summary>
        public ITreeGridSortMode IsFalse { get; set; }
        /// <summary>
        /// Property to be bound to - Convert Back
        /// </summary>
        public ITreeGridSortMode IsNull { get; set; }
        /// <summary>
        /// Convert to this value if Mode is Tree
        /// </summary>
        public bool? IsTree { get; set; }
        /// <summary>
        /// Convert to this value if Mode is Table
        /// </summary>
        public bool? IsTable { get; set; }

        public NullableBool2SortModeConverterBase()
        {
            IsTrue = ITreeGridSortMode.Table;
            IsFalse = ITreeGridSortMode.Tree;
            IsNull = ITreeGridSortMode.Tree;
            IsTree = false;
            IsTable = true;
        }

        /// <summary>
        /// Default mapping: true gives Table, false and null both give Tree, unless the bound
        /// properties are changed.
        /// </summary>
        protected object ConvertBoolToMode(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A boxed bool? arrives as a plain bool or null; null fails this type test, so the
            // IsNull branch below is never reached and null yields Tree from the fallback.
            if (value is bool?)
            {
                bool? nullableValue = (bool?)value;
                if (nullableValue == null)
                    return IsNull;
                else if (nullableValue == true)
                    return IsTrue;
                else
                    return IsFalse;
            }

            // Non-bool input falls back to Tree, the same as the default for false.
            return ITreeGridSortMode.Tree;
        }

        protected object ConvertModeToBool(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ITreeGridSortMode)
            {
                // Every mode other than Tree maps to IsTable. The cast to object keeps both
                // branches typed as object so a null bool? stays boxed as null.
                return ((ITreeGridSortMode)value) == ITreeGridSortMode.Tree ? (object)IsTree : IsTable;
            }

            // Returns false, not null, for a value of the wrong type.
            return false;
        }
    }
}
