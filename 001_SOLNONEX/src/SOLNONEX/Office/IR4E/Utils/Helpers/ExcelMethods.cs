 /*
  * Wraps Excel interop calls used to write cell content and shape ranges. It sets values while
  * skipping writes that would not change the cell, and renders flow-format rich text through
  * ConvertDocumentUtil. It also replaces text between a font capture and restore, adds
  * list-validation dropdowns, and turns a range into a named table. Application and worksheet
  * access goes through the ExcelCOMMethods singleton, and a shared instance is exposed through
  * Instance.
  */
 using Microsoft.Office;
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.FlowDocumentRelated;
using SOLNONEX.Office.IR4E.Utils.FlowConversion;
using SOLNONEX.Office.IR4E.Utils.ComHelper;
using SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers;


namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    public class ExcelMethods
    {
        /// <summary>
        /// Prefix for generated table names; ToTable appends an underscore and a new GUID.
        /// </summary>
        public static readonly string TableName = "table";
        /// <summary>
        /// Cell-count ceiling read by ExcelSelection.AreCellsFromSameRequirement, which returns
        /// false for ranges larger than this.
        /// </summary>
        public static readonly long IgnoreCellCount = 10000;
        private readonly ConvertDocumentUtil _flowDocumentConverter = new ConvertDocumentUtil();

        #region Singleton
        private static ExcelMethods _instance;
        /// <summary>
        /// Created on first read and then reused; the public constructor still lets callers make
        /// separate instances.
        /// </summary>
        public static ExcelMethods Instance
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new ExcelMethods(); 
                }
                return _instance;
            }
        }
        #endregion

        #region Constructor

        public ExcelMethods()
        {

        }
        #endregion
        

        #region Public Interface
        public void ChangeCursor(Excel.XlMousePointer newMouse)
        {
            ExcelCOMMethods.Instance.Application.Cursor = newMouse;
        }
        /// <summary>
        /// Runs only when Find reports at least one matching cell. xlPart matches substrings, so
        /// replacing "ab" with "x" turns "cab" into "cx". The range's fonts are read before the
        /// replace and reapplied after it, and the helper is disposed when the block ends.
        /// </summary>
        public void Replace(Excel.Range range, string toReplace, string with)
        {
            Excel.Range found = ExcelCOMMethods.Instance.Find(range, toReplace);
            if (found != null && ExcelCOMMethods.Instance.GetCells(found).Count > 0)
            {
                using (FormatCopyHelper helper = new FormatCopyHelper())
                {
                    helper.GetMixedFont(range);
                    range.Replace(toReplace, with, Excel.XlLookAt.xlPart, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    helper.SetMixedForn(range);
                }
            }
        }
        /// <summary>
        /// Rich-text values in flow format are rendered with formatting through the converter, and
        /// the method returns. Other rich-text values have null turned into an empty string, and
        /// all other cell types are written as their raw string.
        /// </summary>
        public void SetValue(Excel.Range range, ITableCell cell, bool wrapText)
        {
            if (cell.Type == Shared.Enums.TYPE.RichText)
            {
                if (FlowDocumentConverter.IsFlowFormat(cell.Value))
                {
                    var fld = FlowDocumentConverter.ExtractFlowDocumentFromXAML(cell.Value, false);
                    _flowDocumentConverter.FlowDocumentToWordConversion(range, fld, wrapText);
                    return;
                }
                Instance.SetValue(range, !string.IsNullOrEmpty(cell.Value) ? cell.Value : string.Empty);
            }
            else
            {
                Instance.SetValue(range, cell.Value);
            }
        }
        /// <summary>
        /// Skips the write when the cell would not change: no old value and empty new text, a
        /// numeric cell whose new text parses to the same double (5.0 and "5"), or a string cell
        /// holding identical text. Parsing uses the current culture. Any other old value counts as
        /// unequal to non-null text.
        /// </summary>
        public void SetValue(Excel.Range range, String newValue)
        {
            if (range == null)
            {
                return;
            }
            var beforValue = GetValue(range);
            if (beforValue == null && string.IsNullOrEmpty(newValue))
            {
                return;
            }
            if (beforValue is double)
            {
                if (double.TryParse(newValue, out double parsedDouble) && beforValue.Equals(parsedDouble))
                {
                    return;
                }
                else
                {
                    range.set_Value(Missing.Value, newValue);
                }
            }
            else if ((beforValue as string) != newValue)
            {
                range.set_Value(Missing.Value, newValue);
            }
        }
        public object GetValue(Excel.Range range)
        {
            if (range == null)
            {
                return null;
            }
            return range.get_Value(Type.Missing);
        }

        public Excel.XlMousePointer GetCurrentCursor()
        {
            return ExcelCOMMethods.Instance.Application.Cursor;
        }
        /// <summary>
        /// Each call builds a fresh GUID-based name, so repeated conversions do not collide on
        /// table names.
        /// </summary>
        public void ToTable(Excel.Range range)
        {
            this.FormatAsTable(range, ExcelMethods.TableName + "_" + Guid.NewGuid().ToString());
        }
        /// <summary>
        /// Items are joined with semicolons into one list formula, so ["A","B"] becomes "A;B".
        /// Exceptions from Validation.Add are caught and discarded, and the selected value is
        /// written whether or not the dropdown was added.
        /// </summary>
        public void CreateCombobox(Excel.Range range, List<string> values, String selected)
        {
            String[] list = new String[values.Count];
            for (int i = 0; i < values.Count; i++)
            {
                list[i] = values[i];
            }


            String valuesToAdd = String.Join(";", list);
            object missingValue = System.Reflection.Missing.Value;
            try
            {
                range.Validation.Add(Excel.XlDVType.xlValidateList, Excel.XlDVAlertStyle.xlValidAlertStop, missingValue, valuesToAdd, missingValue);
                
            }
            catch (Exception exc)
            {

            }
            range.set_Value(missingValue, selected);
            

        }
        #endregion

        #region Private Functions
        /// <summary>
        /// The first row of the range becomes the table's header row (xlYes); afterwards the range
        /// is selected in Excel.
        /// </summary>
        private void FormatAsTable(Excel.Range range, string tableName)
        {
            Excel.Worksheet ws = ExcelCOMMethods.Instance.GetWorksheet(range);
            Excel.ListObject table = ws.ListObjects.AddEx(
                SourceType: Excel.XlListObjectSourceType.xlSrcRange,
                Source: range,
                XlListObjectHasHeaders: Excel.XlYesNoGuess.xlYes);
            table.Name = tableName;
            range.Select();
        }
        #endregion
    }
}
