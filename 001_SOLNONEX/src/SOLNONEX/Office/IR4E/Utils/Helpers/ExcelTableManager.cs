/*
 * Nests a row one outline level below a parent row by copying the parent's outline level onto the
 * row and then grouping it, using ExcelCOMMethods for the row lookup.
 */
using System.Reflection;
using SOLNONEX.Office.IR4E.Utils.ComHelper;
using Excel = Microsoft.Office.Interop.Excel;

namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    public class ExcelTableManager
    {
        #region Members

        private static ExcelTableManager instance;

        #endregion

        #region Properties

        public static ExcelTableManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ExcelTableManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Fills the four optional arguments of Range.Group.
        /// </summary>
        private object missing = Missing.Value;

        #endregion

        #region Constructors

        private ExcelTableManager() { }

        #endregion

        #region Methods

        public void Group(Excel.Range rangeRow, Excel.Range parentRow)
        {
            var row = Helpers.ExcelCOMMethods.Instance.GetEntireRow(rangeRow, 1);
            double outlineLevel = 0;
            // When the parent's OutlineLevel does not come back as a double, 0 is used. With the
            // parent at level 2, the row is set to 2 and Group then raises it to 3.
            object propertyValue = SOLNONEX.Office.IR4E.Utils.ComHelper.ComProperty.GetPropertyValue(parentRow, "OutlineLevel");
            if (propertyValue != null && propertyValue is double)
            {
                outlineLevel = (double)propertyValue;
            }

            row.OutlineLevel = outlineLevel;
            row.Group(missing, missing, missing, missing);
        }

        #endregion
    }
}
