/*
 * Keeps, for each worksheet, a registry of the named Excel cells that belong to managed and anchor
 * objects. Instance returns the single registry for a sheet, keyed by sheet name and workbook
 * path, and creates it on first use. StartMonitor builds a ManagedObjectCell, which can add a
 * workbook name and attaches itself to its parent, and records it here. The Remove methods find
 * the object through ExcelManagedObjects for the same sheet, drop its cells from the registry,
 * delete sheet content and workbook names, and dispose the objects.
 */
using Microsoft.Office.Interop.Excel;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SOLNONEX.Office.IR4E.Utils.Helpers.SheetWatcher;

namespace SOLNONEX.Office.IR4E.Utils.Data
{
  public class ExcelManagedObjectCells : SheetWatcherBase<ExcelManagedObjectCells>,IEnumerable<ManagedObjectCell>
    {
        #region Data Members

        /// <summary>
        /// Keyed by each cell's Excel name, not by object UUID, so an object with several cells has
        /// one entry per cell.
        /// </summary>
        private Dictionary<string, ManagedObjectCell> _cellsInDocument;

        #endregion

        #region Public Properties

        public static ExcelManagedObjectCells Instance(Worksheet sheet)
        {
            // The lock is the inherited shared LockObject, so lookup and creation of registries
            // for all sheets are serialized.
            lock (LockObject)
            {
                if (Instances == null)
                {
                    Instances = new Dictionary<string, ExcelManagedObjectCells>();
                }
                // The workbook's full path is part of the key, so sheets with the same name in
                // different open workbooks get separate registries.
                string fileName = ((Workbook)sheet.Parent).FullName;

                ExcelManagedObjectCells retVal = GetTBySheetName(sheet.Name, fileName);

                if (retVal != null)
                {
                    return retVal;
                }
                retVal = new ExcelManagedObjectCells(sheet);
                Add(sheet.Name, fileName, retVal);

                // The registry is read back after Add, so the caller gets whatever instance is
                // stored under that key.
                return GetTBySheetName(sheet.Name, fileName);
            }
        }

        public Dictionary<string, ManagedObjectCell> AllCellsInDocument => _cellsInDocument;

        #endregion

        #region Constructors

        public ExcelManagedObjectCells(Worksheet sheet)
        {
            _cellsInDocument = new Dictionary<string, ManagedObjectCell>();
        }

        #endregion

        #region Public Methods

        public void Clear()
        {
            _cellsInDocument.Clear();
        }

        public string StartMonitor(string objectUUID, Range range,ManagedObjectCellType type,string propertyName,BaseObject parentObject,string cellName = "")
        {
            lock (LockObject)
            {
                // The ManagedObjectCell constructor sets CellType to Ignorable, and the
                // initializer then overwrites it with the given type. An entry with the same cell
                // name is replaced.
                ManagedObjectCell newCell = new ManagedObjectCell(range,objectUUID,propertyName,parentObject,cellName)
               {CellType = type};
                _cellsInDocument[newCell.CellName] = newCell;
                return newCell.CellName;
            }

        }

        /// <summary>
        /// For an anchor, removes its own cells and then the cells of each managed object under it;
        /// otherwise removes the managed object's cells. Nothing happens if ExcelManagedObjects
        /// does not report the UUID and cell name as in the document.
        /// </summary>
        public void RemoveObjectCells(string uuid,string cellName,Worksheet sheet)
        {
            lock (LockObject)
            {
                if (!ExcelManagedObjects.Instance(sheet).IsInDocument(uuid, cellName))
                {
                    return;
                }
                if (ExcelManagedObjects.Instance(sheet)[uuid].AnchorObject != null)
                {
                    var anchor = (AnchorObject) ExcelManagedObjects.Instance(sheet)[uuid].AnchorObject;

                    // Each anchor cell's range is unmerged and its whole rows are deleted, so the
                    // rows holding the anchor disappear from the sheet.
                    foreach (var cell in anchor.Cells)
                    {
                        _cellsInDocument.Remove(cell.CellName);
                        try
                        {
                            // The inner try lets the name still be deleted when the range lookup
                            // or row deletion fails; the outer one swallows a failed name
                            // deletion.
                            try
                            {
                                var range = ExcelCOMMethods.Instance.GetRange(cell.CellName);
                                if (range != null)
                                {
                                    range.UnMerge();
                                    range.EntireRow.Delete();
                                }
                            }
                            catch (System.Exception)
                            {
                                //ignored
                                //if this fails the named range was already deleted
                            }
                            ExcelCOMMethods.Instance.GetNames(sheet).Item(cell.CellName).Delete();
                        }
                        catch (System.Exception)
                        {
                            //ignored
                            //if this fails the named range was already deleted
                        }
                    }

                    // ToList takes a snapshot, so the loop does not enumerate ItemsUnder itself
                    // while objects are disposed.
                    foreach (var item in anchor.ItemsUnder.ToList())
                    {
                        if (ExcelManagedObjects.Instance(sheet)[item.UUID].ManagedObject != null)
                        {
                            ManagedObject mObj = (ManagedObject)ExcelManagedObjects.Instance(sheet)[item.UUID].ManagedObject;
                            // For items under an anchor, only the rows of each cell's own range
                            // are deleted. Items without a managed object are skipped.
                            foreach (var cell in mObj.Cells)
                            {
                                _cellsInDocument.Remove(cell.CellName);
                                try
                                {
                                    try
                                    {
                                        var range = ExcelCOMMethods.Instance.GetRange(cell.CellName);
                                        if (range != null)
                                            range.Rows.Delete();
                                    }

                                    catch (System.Exception)
                                    {
                                        //ignored
                                        //if this fails the named range was already deleted
                                    }
                                    ExcelCOMMethods.Instance.GetNames(sheet).Item(cell.CellName).Delete();
                                }
                                catch (System.Exception)
                                {
                                    //ignored
                                    //if this fails the named range was already deleted
                                }
                            }
                            mObj.Dispose();
                        }
                    }

                    anchor.Dispose();

                }
                else if (ExcelManagedObjects.Instance(sheet)[uuid].ManagedObject != null)
                {
                    var mObj = (ManagedObject) ExcelManagedObjects.Instance(sheet)[uuid].ManagedObject;
                    foreach (var cell in mObj.Cells)
                    {
                        _cellsInDocument.Remove(cell.CellName);
                        try
                        {
                            try
                            {
                                // For a standalone managed object the cell range itself is
                                // deleted, with Excel choosing the shift direction, not whole
                                // rows.
                                var range = ExcelCOMMethods.Instance.GetRange(cell.CellName);
                                if (range != null)
                                    range.Delete();
                            }
                            catch
                            {
                                //ignored
                                //if this fails the named range was already deleted
                            }
                            ExcelCOMMethods.Instance.GetNames(sheet).Item(cell.CellName).Delete();
                        }
                        catch
                        {
                            //ignored
                            //if this fails the named range was already deleted
                        }
                    }

                    mObj.Dispose();
                }
            }
        }

        /// <summary>
        /// Unlike RemoveObjectCells, this takes no lock, leaves sheet content in place and removes
        /// only the registry entries and workbook names. It returns early when the UUID has no
        /// managed object.
        /// </summary>
        public void RemoveElementCells(string uuid,Worksheet sheet)
        {
            if (ExcelManagedObjects.Instance(sheet)[uuid].ManagedObject == null) return;
            var mObj = (ManagedObject)ExcelManagedObjects.Instance(sheet)[uuid].ManagedObject;
            foreach (var cell in mObj.Cells)
            {
                _cellsInDocument.Remove(cell.CellName);
                try
                {
                    ExcelCOMMethods.Instance.GetNames(sheet).Item(cell.CellName).Delete();
                }
                catch
                {
                    //ignored
                    //if this fails the named range was already deleted
                }
            }
            mObj.Dispose();
        }

        /// <summary>
        /// The dictionary is keyed by cell name, so this is true only for a cell name that is
        /// currently registered.
        /// </summary>
        public bool IsMonitoring(string uuid)
        {
            return _cellsInDocument.ContainsKey(uuid);
        }

        #endregion

        #region Indexers

        /// <summary>
        /// Returns null for an unknown cell name instead of throwing.
        /// </summary>
        public ManagedObjectCell this[string uuid]
        {
            get
            {
                ManagedObjectCell retVal;
                if (_cellsInDocument.TryGetValue(uuid, out retVal))
                {
                    return retVal;
                }
                return null;
            }
        }

        #endregion

        #region IEnumerable

        /// <summary>
        /// Enumerates the live dictionary values, so adding or removing cells during a foreach over
        /// this registry throws.
        /// </summary>
        public IEnumerator<ManagedObjectCell> GetEnumerator()
        {
            return _cellsInDocument.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _cellsInDocument.Values.GetEnumerator();
        }
        #endregion
    }
}
