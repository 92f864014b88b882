/*
 * Keeps a map from "workbook full path?sheet name" keys to Worksheet objects, and when
 * CheckForNameChanges is polled, compares that map with Excel's current state to raise
 * WatchedSheetChanged for added, removed or renamed sheets. The map is filled when
 * ExcelApplication is set or SetupWorksheets is called for a workbook, and trimmed by
 * CloseWorksheet. Each check first replays workbooks queued by WorkbookSaveHandler, then compares
 * the active workbook's sheets with its stored keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace SOLNONEX.Office.IR4E.Utils.Helpers.SheetWatcher
{
    public class ExcelSheetNameWatcher
    {
        #region Singleton

        private static ExcelSheetNameWatcher _instance;

        public static ExcelSheetNameWatcher Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ExcelSheetNameWatcher();
                }
                return _instance;
            }
        }

        #endregion
        /// <summary>
        /// Each raise fills in one kind of change: an added Worksheet, a removed key, or a renamed
        /// Worksheet with its old key.
        /// </summary>
        public EventHandler<SheetWatcherEventArgs> WatchedSheetChanged;

        Application _excelApplication;

        /// <summary>
        /// Keys look like C:\a\Book1.xlsx?Sheet1, so one workbook's entries can be found with a
        /// StartsWith on its FullName plus ?.
        /// </summary>
        private readonly Dictionary<string, Worksheet> _knownWorksheets = new Dictionary<string, Worksheet>();

        private ExcelSheetNameWatcher()
        {
        }

        private void FireWatchedSheetChanged(Worksheet addedSheet, string removedSheet, Worksheet renamedSheet, string renamedSheetOldName)
        {
            if ((WatchedSheetChanged != null))
            {
                WatchedSheetChanged(this, new SheetWatcherEventArgs(addedSheet,removedSheet,renamedSheet,renamedSheetOldName));
            }
        }

        /// <summary>
        /// Dictionary.Remove ignores keys that are not stored, so unregistered sheets are skipped.
        /// </summary>
        internal void CloseWorksheet(Workbook wb)
        {
            foreach (Worksheet w in wb.Worksheets)
                _knownWorksheets.Remove(wb.FullName + "?" + w.Name);
        }

        /// <summary>
        /// Dictionary.Add throws on a key already stored, so a workbook can be registered only once
        /// until CloseWorksheet removes it.
        /// </summary>
        public void SetupWorksheets(Workbook workbook)
        {
            foreach (Worksheet w in workbook.Worksheets)
                _knownWorksheets.Add(workbook.FullName + "?" + w.Name,w);

        }

        private void SetupWorksheets()
        {
            foreach (Worksheet w in ExcelApplication.Worksheets)
            {
                Workbook book = w.Parent as Workbook;
                _knownWorksheets.Add(book.FullName + "?" + w.Name,w);
            }

        }
        public Worksheet this[string name,string workbookName]
        {
            get
            {
                Worksheet result;
                // The arguments are joined directly, so the ? must be inside one of them to match
                // a stored key; a miss returns null.
                if (_knownWorksheets.TryGetValue(workbookName + name, out result))
                    return result;
                else
                    return null;
            }
        }

        public List<string> SheetNames
        {
            get { return _knownWorksheets.Keys.ToList(); }
        }

        public void CheckForNameChanges()
        {
            SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers.WorkbookSave savedWorkbook = SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers.WorkbookSaveHandler.Dequeue();
            bool alive = true;
            try
            {
                if (savedWorkbook != null)
                {
                    // Reading FullName is a probe: if it throws, the workbook is marked not alive
                    // and the loop below is skipped.
                    string test = savedWorkbook.Workbook.FullName;
                }
            }
            catch
            {
                alive = false;
            }
            // Ends at the first dequeued entry that is null or kept its name; only the first entry
            // gets the alive probe.
            while (alive && savedWorkbook != null && savedWorkbook.Workbook.FullName != savedWorkbook.BeforeFullName)
            {
                // Keys are copied to a list because the dictionary changes inside the loop; before
                // C:\a\Book1.xlsx and now C:\b\Report.xlsx turns C:\a\Book1.xlsx?Sheet1 into
                // C:\b\Report.xlsx?Sheet1.
                var keys = _knownWorksheets.Keys.Where(p => p.StartsWith(savedWorkbook.BeforeFullName + "?")).ToList();
                foreach (var key in keys)
                {
                    var newKey = key.Replace(savedWorkbook.BeforeFullName + "?", savedWorkbook.Workbook.FullName + "?");
                    _knownWorksheets.Add(newKey, _knownWorksheets[key]);
                    _knownWorksheets.Remove(key);
                    FireWatchedSheetChanged(null, null, _knownWorksheets[newKey], key);
                }
                savedWorkbook = SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers.WorkbookSaveHandler.Dequeue();
            }


            Workbook selWorkbook = ExcelApplication.ActiveWorkbook;
            int SheetsCount = ExcelApplication.Worksheets.Count;
            // This local list is not changed below, so exactly one of the three count branches
            // runs.
            List<string> SheetNames = _knownWorksheets.Where(p => p.Key.StartsWith(selWorkbook.FullName + "?")).Select(o => o.Key).ToList();
            // Only the active workbook is compared, because Application.Worksheets and the key prefix
            // both refer to it. Fewer sheets than keys means sheets were removed.
            if (SheetsCount < SheetNames.Count)
            {
                List<string> names = new List<string>();
                foreach (Worksheet foundWorksheet in ExcelApplication.Worksheets)
                {
                    Workbook book = foundWorksheet.Parent as Workbook;
                    names.Add(book.FullName + "?" + foundWorksheet.Name);
                }
                var removed = SheetNames.Except(names).ToList();
                foreach (var key in removed)
                {
                    _knownWorksheets.Remove(key);
                    FireWatchedSheetChanged(null, key,null,null);
                }
            }
            //check if a sheetname changed
            if (SheetsCount == SheetNames.Count)
            {
                List<string> names = new List<string>();
                foreach (Worksheet foundWorksheet in ExcelApplication.Worksheets)
                {
                    Workbook book = foundWorksheet.Parent as Workbook;
                    names.Add(book.FullName + "?" + foundWorksheet.Name);
                }
                var renamedFrom = SheetNames.Except(names).ToList();
                var renamedTo = names.Except(SheetNames).ToList();
                // With equal counts and unique names both differences have the same size, so an
                // empty one means nothing changed.
                if (renamedFrom.Count == 0) return;
                // Only the first old/new pair is handled per call, e.g. ...?Sheet1 renamed to
                // ...?Data.
                string oldName = renamedFrom[0];
                string newName = renamedTo[0];
                _knownWorksheets.Add(newName, _knownWorksheets[oldName]);
                _knownWorksheets.Remove(oldName);
                FireWatchedSheetChanged(null, null, _knownWorksheets[newName], oldName);
            }
            if (SheetsCount > SheetNames.Count)
            {
                List<string> names = new List<string>();
                foreach (Worksheet foundWorksheet in ExcelApplication.Worksheets)
                {
                    Workbook book = foundWorksheet.Parent as Workbook;
                    names.Add(book.FullName + "?" + foundWorksheet.Name);
                }
                var addedSheets = names.Except(SheetNames).ToList();
                // A second pass gets the Worksheet objects behind the new keys so they can be
                // stored and sent with the event.
                foreach (Worksheet foundWorksheet in ExcelApplication.Worksheets)
                {
                    Workbook book = foundWorksheet.Parent as Workbook;
                    if (addedSheets.Contains(book.FullName + "?" + foundWorksheet.Name))
                    {
                        _knownWorksheets.Add(book.FullName + "?" + foundWorksheet.Name, foundWorksheet);
                        FireWatchedSheetChanged(foundWorksheet,null,null,null);
                    }
                }
            }
        }




        public Application ExcelApplication
        {
            get { return _excelApplication; }
            set
            {
                // Only a different Application triggers registration; null clears the reference
                // but leaves the map unchanged.
                if (_excelApplication != value)
                {
                    _excelApplication = value;
                    if (_excelApplication == null)
                        return;
                    SetupWorksheets();
                }
            }
        }
    }

}
