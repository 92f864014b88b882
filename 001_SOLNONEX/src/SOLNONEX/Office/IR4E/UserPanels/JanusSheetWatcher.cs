namespace SOLNONEX.Office.IR4E.UserPanels
{
    using Microsoft.Office.Interop.Excel;
    using SOLNONEX.Office.IR4E.Utils.Helpers.SheetWatcher;

    /// <summary>
    /// Provides global access to task panel controls for all worksheets.
    /// </summary>
    public class JanusSheetWatcher : SheetWatcherBase<JanusPanelControl>
    {
        /// <summary>
        /// Get the task panel for a specific sheet of a workbook.
        /// </summary>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public JanusPanelControl GetBySheet(Worksheet sheetName)
        {
            // A worksheet's Parent is its workbook; the cast throws if it is anything else.
            var worksheet = sheetName.Parent;
            var w = (Workbook) worksheet;
            // Panels are keyed by sheet name together with the workbook's full path, so sheets
            // with the same name in different workbooks get different panels.
            return GetTBySheetName(sheetName.Name, w.FullName);
        }

        /// <summary>
        /// Get the task panel for a specific sheet of a workbook.
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="workbookName"></param>
        /// <returns></returns>
        public JanusPanelControl GetBySheet(string sheetName, string workbookName)
        {
            return GetTBySheetName(sheetName, workbookName);
        }

        /// <summary>
        /// Add a worksheet and task panel
        /// </summary>
        /// <param name="sheet">Worksheet</param>
        /// <param name="item">Task panel associated with worksheet</param>
        public void Add(Worksheet sheet, JanusPanelControl item)
        {
            // Uses the same sheet name and workbook full path key as GetBySheet, so a panel added
            // here can be found by either overload.
            var worksheet = sheet.Parent;
            var w = (Workbook) worksheet;
            Add(sheet.Name, w.FullName, item);
        }
    }
}
