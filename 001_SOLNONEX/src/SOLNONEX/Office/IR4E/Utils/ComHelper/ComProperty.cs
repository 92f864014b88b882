namespace SOLNONEX.Office.IR4E.Utils.ComHelper
{
    using System;
    using Microsoft.Office.Interop.Excel;
    using Range = Microsoft.Office.Interop.Excel.Range;

    /// <summary>
    /// Class provides COM object manipulation mainly with reflection.
    /// DotNet calls COM objects with variants. This class can be used to convert said objects into .NET values.
    /// </summary>
    public static class ComProperty
    {
        /// <summary>
        /// For a cell in a range of cells, you can set a name
        /// Example: InRange.Item[InRange.Count].SetNameValue("TheName")
        /// Gets the <see cref="Name"/> string value of Interop COM Object <see cref="Range">Range</see> .
        /// </summary>
        /// <param name="range"><see cref="Range"/>is an Excel Range class which has Name property that can be arbitrarily set in the object.</param>
        /// <param name="property">The property name. you can use <see cref="ComProperty.GetPropertyValue(Microsoft.Office.Interop.Excel.Name, string)">GetPropertyValue(Name, string)</see> for that value.</param>
        /// <returns>For a cell in a range of cells, you can set a name
        /// Example: InRange.Item[InRange.Count].SetNameValue("TheName")</returns>
        public static object GetPropertyValue(this Range range, string property)
        {
            if (range == null)
            {
                throw new ArgumentNullException(nameof(range), "range parameter cannot be null");
            }
            if (string.IsNullOrEmpty(property))
            {
                throw new ArgumentNullException(nameof(property), "property parameter cannot be null or empty string");
            }

            // Reflection goes through the interop interface type rather than the runtime type of
            // the object, so only members declared on Range can be found.
            var type = typeof(Range);
            if (type == null)
            {
                throw new InvalidOperationException("The type could not be retrieved for this range.");
            }
            return InternalGetPropertyValue(range, property, type);
        }

        [System.Diagnostics.DebuggerStepThrough]
        private static object InternalGetPropertyValue(Range range, string property, Type type)
        {
            try
            {
                // An unknown property name gives a null PropertyInfo, so the call that follows
                // throws a NullReferenceException rather than returning null.
                var nameProperty = type.GetProperty(property);
                return nameProperty.GetValue(range, null);
            }
            catch (System.Reflection.TargetInvocationException)
            {
                // A failure raised inside the property getter, for example from Excel, is
                // swallowed and reported as null, so callers cannot tell a failing read from a
                // null value.
                return null;
            }
        }

        /// <summary>
        /// Gets the <see cref="Microsoft.Office.Interop.Excel.Name"/> string value of Interop COM Object <see cref="Name">Name</see> .
        /// </summary>
        /// <param name="name"><see cref="Microsoft.Office.Interop.Excel.Name"/>is an Excel Range class which has Name property that can be arbitrarily set in the object.</param>
        /// <param name="property">The property name. you can use <see cref="ComProperty.GetPropertyValue(Microsoft.Office.Interop.Excel.Range, string)">GetPropertyValue(Name, string)</see> for that value.</param>
        /// <returns>For a cell in a range of cells, you can set a name
        /// Example: InRange.Item[InRange.Count].SetNameValue("TheName")</returns>
        public static object GetPropertyValue(this Name name, string property)
        {
            if (name == null)
            {
                // Reports the parameter name as "range", not "name", so handlers that filter on
                // ParamName see the same name as the Range overload.
                throw new ArgumentNullException("range", "range parameter cannot be null");
            }
            if (string.IsNullOrEmpty(property))
            {
                throw new ArgumentNullException(nameof(property), "property parameter cannot be null or empty string");
            }

            var type = typeof(Name);
            if (type == null)
            {
                throw new InvalidOperationException("The type could not be retrieved for this range.");
            }

            try
            {
                var nameProperty = type.GetProperty(property);
                return nameProperty.GetValue(name, null);
            }
            catch (System.Reflection.TargetInvocationException)
            {
                // As for ranges, a getter that throws yields null instead of an exception.
                return null;
            }
        }

        /// <summary>
        /// Gets the name of the <see cref="Range">Range</see> if it is the default(0,0) index
        /// </summary>
        /// <param name="range"></param>
        /// <returns>Gets the name of the <see cref="Range">Range</see> if it is the default(0,0) index</returns>
        public static object GetNameValue(this Range range)
        {
            // For a cell with a defined name this returns a Name object, not a string;
            // GetNameObject relies on that and casts the result.
            return GetPropertyValue(range, "Name");
        }

        /// <summary>
        /// Gets the name value
        /// </summary>
        /// <param name="name"></param>
        /// <returns>Gets the name object's Name</returns>
        public static object GetNameValue(this Name name)
        {
            return GetPropertyValue(name, "Name");
        }


        /// <summary>
        /// Used when one cell is selected.
        /// </summary>
        /// <returns>Gets the path of the worksheet (WorkSheet class in MS Office) it's intended if there is one cell selected.</returns>
        public static string GetExcelCellName()
        {
            // Reads the current selection, so the result depends on what the user has selected at
            // the moment of the call.
            var selection = Helpers.ExcelSelection.Instance.SelectedRange;
            if (selection != null)
            {
                // An empty selection yields null; for a larger selection only the top-left cell is
                // looked at.
                if (Helpers.ExcelCOMMethods.Instance.GetColumnsCount(selection) > 0 && Helpers.ExcelCOMMethods.Instance.GetRowsCount(selection) > 0)
                {
                    // Interop indexes are 1-based, so 1, 1 is the first cell of the selection.
                    return GetExcelCellName(Helpers.ExcelCOMMethods.Instance.GetRange(selection, 1, 1));
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the name object of the <see cref="Range">Range</see> if it is the default(0,0) index
        /// </summary>
        /// <param name="range"></param>
        /// <returns>Gets the name object of the <see cref="Range">Range</see> if it is the default(0,0) index</returns>
        public static Name GetNameObject(this Range range)
        {
            if (range == null)
            {
                throw new ArgumentNullException(nameof(range), @"range is null. cannot get name.");
            }


            // Only a single cell is accepted; a multi-cell range throws instead of being reduced
            // to its first cell.
            if (Helpers.ExcelCOMMethods.Instance.GetColumnsCount(range) != 1 || Helpers.ExcelCOMMethods.Instance.GetRowsCount(range) != 1)
            {
                // The arguments are swapped relative to the usual order, so the message holds
                // "range" and the parameter name holds the sentence.
                throw new ArgumentException(nameof(range), "Range consists of more than 1 cell");
            }

            Name name = null;
            // see https://msdn.microsoft.com/en-us/library/wss56bz7(v=vs.100).aspx
            var cellRange = range[1, 1] as Range;
            if (cellRange != null)
            {
                // A cell without a defined name gives a result that is not a Name, so the cast
                // yields null rather than throwing.
                name = cellRange.GetNameValue() as Name;
            }

            return name;
        }

        /// <summary>
        /// Throws for a null or multi-cell range, and returns null when the cell has no defined
        /// name.
        /// </summary>
        public static string GetExcelCellName(Range range)
        {
            var name = GetNameObject(range);
            if (name != null)
            {
                return name.GetNameValue() as string;
            }

            return null;
        }
    }
}
