/*
 * Wraps Excel interop calls used by the add-in so that the COM objects it fetches (the
 * application, collections, ranges, cells, workbooks and outlines) are passed to
 * COMObjectReleaser.Instance.KeepForRelease before they reach the caller. One shared instance,
 * reached through Instance, serves all callers. Range lookups by address, Intersect and Union go
 * through the add-in's Application object. Most methods are single property reads, while GetNames,
 * GetCells, GetWorkbooks and ExecuteEachSheet loop over collections.
 */
using SOLNONEX.Office.IR4E.Utils.ComHelper;
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    public class ExcelCOMMethods
    {
        #region Properties

        /// <summary>
        /// Created by Instance on first access and reused after that.
        /// </summary>
        private static ExcelCOMMethods _instance;

        public static ExcelCOMMethods Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ExcelCOMMethods();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Private so that Instance is the only way to obtain the object.
        /// </summary>
        private ExcelCOMMethods()
        {

        }

        public Excel.Application Application
        {
            get
            {
                // The host application is read from the add-in globals and registered again on
                // every read of this property.
                var app = Globals.ThisAddIn.Application;
                COMObjectReleaser.Instance.KeepForRelease(app);
                return app;
            }
        }

        public Excel.Sheets Sheets
        {
            get
            {
                // Taken from the active workbook, and the collection holds worksheets only, so
                // chart sheets never reach ExecuteEachSheet.
                var sheets = Instance.Application.Worksheets;
                COMObjectReleaser.Instance.KeepForRelease(sheets);
                return sheets;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Deletes every name on the sheet whose RefersToRange cannot be read and whose reference
        /// is broken, then returns the sheet's names.
        /// </summary>
        public Excel.Names GetNames(Excel.Worksheet sheet)
        {
            var names = sheet.Names;
            COMObjectReleaser.Instance.KeepForRelease(names);

            //Hotfix for invalid Names
            var deleteNames = new List<Excel.Name>();
            foreach (Excel.Name name in names)
            {
                try
                {
                    // Reading RefersToRange throws for names that do not resolve to a range; of
                    // those, names with a broken reference are collected for deletion.
                    var range = name.RefersToRange;
                }
                catch
                {
                    // Only names whose RefersTo text contains "#REF!" are removed; a name that
                    // fails RefersToRange for another reason, such as one referring to a constant
                    // or a formula, is kept.
                    if (Convert.ToString(name.RefersTo).Contains("#REF!"))
                    {
                        deleteNames.Add(name);
                    }
                }
            }
            // Deletion runs after the enumeration has finished, so the Names collection is not
            // changed while it is being iterated.
            foreach (Excel.Name deleteName in deleteNames)
            {
                deleteName.Delete();
            }

            // Read again from the sheet so the returned collection comes after the deletions.
            names = sheet.Names;

            return names;
        }

        public Excel.Worksheet GetWorksheet(Excel.Range range)
        {
            var worksheet = range.Worksheet;
            COMObjectReleaser.Instance.KeepForRelease(worksheet);
            return worksheet;
        }

        public Excel.Range Find(Excel.Range range, string str)
        {
            // Only the search direction is set and the other options are left as Type.Missing, so
            // Excel applies the settings kept from its previous Find, such as match case or
            // whole-cell matching. The result is null when no cell matches, so callers need to
            // check it.
            var r = range.Find(str, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
              Excel.XlSearchDirection.xlNext, Type.Missing,
              Type.Missing, Type.Missing);
            COMObjectReleaser.Instance.KeepForRelease(r);
            return r;
        }

        public Excel.Range GetColumns(Excel.Range range)
        {
            var columns = range.Columns;
            COMObjectReleaser.Instance.KeepForRelease(columns);
            return columns;
        }

        /// <summary>
        /// For B2:D5 this gives 3, and GetRowsCount gives 4.
        /// </summary>
        public int GetColumnsCount(Excel.Range range)
        {
            var columns = range.Columns;
            COMObjectReleaser.Instance.KeepForRelease(columns);
            return columns.Count;
        }

        public int GetRowsCount(Excel.Range range)
        {
            Excel.Range rows = range.Rows;
            COMObjectReleaser.Instance.KeepForRelease(rows);
            return rows.Count;
        }

        public Excel.Range GetActiveCell(Excel.Application app)
        {
            var activeCell = app.ActiveCell;
            COMObjectReleaser.Instance.KeepForRelease(activeCell);
            return activeCell;
        }

        public void Merge(Excel.Range range)
        {
            var cells = range.Cells;
            COMObjectReleaser.Instance.KeepForRelease(cells);
            // Type.Missing leaves Across at its default, so the whole block becomes one merged
            // cell rather than one merge per row.
            cells.Merge(Type.Missing);
        }

        public Excel.Range GetRows(Excel.Range range)
        {
            var rows = range.Rows;
            COMObjectReleaser.Instance.KeepForRelease(rows);
            return rows;
        }

        public List<Excel.Range> GetCells(Excel.Range range)
        {
            var cells = new List<Excel.Range>();
            // Excel enumerates cells row by row, so for A1:B2 the list is A1, B1, A2, B2; each
            // cell is registered as it is added.
            foreach (Excel.Range c in range.Cells)
            {
                cells.Add(c);
                COMObjectReleaser.Instance.KeepForRelease(c);
            }

            return cells;
        }

        public Excel.Range GetCell(Excel.Worksheet sheet, int i, int j)
        {
            var cells = sheet.Cells;
            COMObjectReleaser.Instance.KeepForRelease(cells);
            // i is the 1-based row and j the 1-based column, so (2, 3) yields C2.
            var item = cells[i, j] as Excel.Range;
            COMObjectReleaser.Instance.KeepForRelease(item);
            return item;
        }
        public Excel.Range GetCell(Excel.Range relativeTo, int i, int j)
        {
            var cells = relativeTo.Cells;
            COMObjectReleaser.Instance.KeepForRelease(cells);
            // Indices count from the top-left cell of relativeTo: with relativeTo at B2, (1, 1) is
            // B2 and (2, 3) is D3, and they may reach past the range's own size.
            var item = cells[i, j] as Excel.Range;
            COMObjectReleaser.Instance.KeepForRelease(item);
            return item;
        }

        public Excel.Range GetEntireRow(Excel.Range relativeTo, int row)
        {
            var rows = relativeTo.EntireRow;
            COMObjectReleaser.Instance.KeepForRelease(rows);
            // row is 1-based over the rows spanned by relativeTo, so row 1 is the full-width row
            // of its first row, which is what ExcelTableManager.Group asks for.
            var item = rows.EntireRow[row] as Excel.Range;
            COMObjectReleaser.Instance.KeepForRelease(item);
            return item;
        }

        public Excel.Range GetColumn(Excel.Range relativeTo, int col)
        {

            // col is 1-based within relativeTo, so for B2:D5 col 2 is C2:C5.
            var item = relativeTo.Columns[col] as Excel.Range;
            COMObjectReleaser.Instance.KeepForRelease(item);
            return item;
        }

        public Excel.Range GetRow(Excel.Range relativeTo, int row)
        {
            // row is 1-based within relativeTo, so for B2:D5 row 2 is B3:D3.
            var item = relativeTo.Rows[row] as Excel.Range;
            COMObjectReleaser.Instance.KeepForRelease(item);
            return item;
        }

        public Excel.Range Intersect(Excel.Range r1, Excel.Range r2)
        {
            // Only the first two of Excel's thirty range slots are filled and the rest are
            // Type.Missing. Excel returns null when the two ranges do not overlap.
            var item = Application.Intersect(r1, r2, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            COMObjectReleaser.Instance.KeepForRelease(item);
            return item;
        }

        // Bereich auswählen
        public Excel.Range GetRange(Excel.Range relativeTo, int i, int j)
        {
            // The range's default indexer addresses cells the same way as GetCell(relativeTo, i,
            // j).
            var item = relativeTo[i, j] as Excel.Range;
            COMObjectReleaser.Instance.KeepForRelease(item);
            return item;
        }

        public Excel.Range GetRange(object r1, object r2)
        {
            // r1 and r2 mark opposite corners and can be addresses or Range objects, so ("A1",
            // "C3") gives A1:C3. String addresses resolve on the active sheet.
            var item = Application.Range[r1, r2];
            COMObjectReleaser.Instance.KeepForRelease(item);
            return item;
        }

        public Excel.Range GetRange(string adress)
        {
            // The address, such as "A1:B3" or a defined name, is resolved on the active sheet.
            var item = Application.Range[adress, Type.Missing];
            COMObjectReleaser.Instance.KeepForRelease(item);
            return item;
        }

        public Excel.Workbook GetWorkbook(Excel.Application app)
        {
            var workbook = app.ActiveWorkbook;
            COMObjectReleaser.Instance.KeepForRelease(workbook);
            return workbook;
        }

        public List<Excel.Workbook> GetWorkbooks(Excel.Application app)
        {
            // The collection itself is registered only after the loop, once each open workbook has
            // been copied into the list and registered.
            var workbooks = app.Workbooks;

            var workbookLst = new List<Excel.Workbook>();
            foreach (Excel.Workbook workbook in workbooks)
            {
                workbookLst.Add(workbook);
                COMObjectReleaser.Instance.KeepForRelease(workbook);
            }

            COMObjectReleaser.Instance.KeepForRelease(workbooks);

            return workbookLst;
        }

        public Excel.Outline GetOutline(Excel.Worksheet wh)
        {
            var outline = wh.Outline;
            COMObjectReleaser.Instance.KeepForRelease(outline);
            return outline;
        }

        public void ExecuteEachSheet(Action<Excel.Worksheet> action)
        {
            var sheet = ExcelCOMMethods.Instance.Sheets;
            COMObjectReleaser.Instance.KeepForRelease(sheet);
            // Excel sheet indexes start at 1, so the loop runs from 1 to Count inclusive. Each
            // worksheet is fetched and registered even when action is null.
            for (int i = 1; i <= sheet.Count; i++)
            {
                var wh = sheet[i] as Excel.Worksheet;
                COMObjectReleaser.Instance.KeepForRelease(wh);
                if (action != null)
                {
                    action(wh);
                }
            }

        }

        public Excel.Range Union(Excel.Range range, Excel.Range range2)
        {
            // As with Intersect, only two slots are filled; the result covers both ranges and can
            // have several areas when they do not touch.
            var item = Application.Union(range, range2, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            COMObjectReleaser.Instance.KeepForRelease(item);
            return item;
        }
        #endregion
    }
}
