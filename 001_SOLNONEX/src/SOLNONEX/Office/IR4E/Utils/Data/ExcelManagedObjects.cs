/*
 * Tracks which managed objects and anchor objects are placed on one Excel worksheet and keeps the
 * logged-in models' displayed flags in step with that set. Instance hands out one tracker per
 * sheet and workbook pair, created under a shared lock. Items enter through AddedInDocument and
 * leave through RemovedFromDocument, which also clears their monitored cells. When cells are
 * deleted, each tracker probes its items' ranges and drops those whose COM range no longer
 * resolves. GetObjectFromRange maps a selected cell back to its tracked object through
 * ExcelManagedObjectCells.
 */
using SOLNONEX.Office.IR4E.Utils.ComHelper;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using SOLNONEX.Office.IR4E.Utils.Helpers.SheetWatcher;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Interfaces.ExcelInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace SOLNONEX.Office.IR4E.Utils.Data
{
    /// <summary>
    /// Enumerating yields every tracked value, managed objects and anchors alike.
    /// </summary>
    public class ExcelManagedObjects : SheetWatcherBase<ExcelManagedObjects>, IEnumerable<BaseObject>
    {
        /// <summary>
        /// Anchors are stored under their UUID plus this suffix, so an anchor and a managed object
        /// sharing a UUID get separate keys.
        /// </summary>
        public static readonly string AnchorPrefix = "_anchor";
        /// <summary>
        /// Keyed by UUID for managed objects and by UUID plus AnchorPrefix for anchors.
        /// </summary>
        readonly Dictionary<string, BaseObject> _addedInDocument;
        readonly Excel.Worksheet _handledSheet;

        public static ExcelManagedObjects Instance(Excel.Worksheet sheet)
        {
            lock (LockObject)
            {
                if (Instances == null)
                {
                    Instances = new Dictionary<string, ExcelManagedObjects>();
                }
                var workbook = sheet.Parent as Excel.Workbook;

                // Trackers are looked up by sheet name together with the workbook's full name, so
                // equally named sheets in different workbooks get separate trackers.
                var excelManagedObjects = GetTBySheetName(sheet.Name, workbook.FullName);
                if (excelManagedObjects != null)
                {
                    return excelManagedObjects;
                }

                //if we don't have a record for managed objects, create a new one
                var newExcelManagedObjects = new ExcelManagedObjects(sheet);

                Add(sheet.Name, workbook.FullName, newExcelManagedObjects);
                // The instance is read back from the registry after adding rather than returning
                // the new object directly.
                return GetTBySheetName(sheet.Name, workbook.FullName);
            }
        }

        /// <summary>
        /// Each constructed instance subscribes to the global cells-removed notification and gets
        /// every sheet's events; RemovedCellsOccured filters them.
        /// </summary>
        public ExcelManagedObjects(Excel.Worksheet sheet)
        {
            _handledSheet = sheet;
            _addedInDocument = new Dictionary<string, BaseObject>();
            //Get notificaton for removed cells to be able to remove in document element accordingly
            ExcellCellsRemovedNotifier.Instance.CellsRemoved += (s, e) =>
            {
                lock (LockObject)
                {
                    RemovedCellsOccured(e.Sheet);
                }
            };
        }

        public void RemovedCellsOccured(Excel.Worksheet sheetChanged)
        {
            Excel.Workbook sheetChangedWorkbook = sheetChanged.Parent;
            // Sheets are matched by joining workbook full name and sheet name with "?", since the
            // COM worksheet objects are not compared directly.
            if (((Excel.Workbook)_handledSheet.Parent).FullName + "?" + _handledSheet.Name != sheetChangedWorkbook.FullName + "?" + sheetChanged.Name)
            {
                //cells removed were not inside this managed object sheet, no need to care
                return;
            }
            var elementsToRemove = new Dictionary<string, string>();
            //cells removed were inside (this) managed object sheet
            // update the _addedInDocument to not contain the removed items
            foreach (var addedManagedObject in _addedInDocument)
            {
                foreach (var cell in addedManagedObject.Value.Cells)
                {
                    try
                    {
                        // Reading Row only probes the range: for a cell whose range was deleted,
                        // Excel throws, which marks its element for removal.
                        var tryRange = cell.Range.Row;
                    }
                    catch
                    {
                        //!we removed the cells while removing template meanwhile excel throw error at cell.Range being null
                        // accessing any fields from the tryRange will cause excel exception, this easy getter will help detect
                        // which element to remove from added in document list
                        elementsToRemove.Add(addedManagedObject.Key, cell.CellName);
                        // Stopping at the first failed cell keeps one entry per element, so Add
                        // never meets a duplicate key.
                        break;
                    }
                }
            }

            // Removal happens after the scan because RemovedFromDocument edits _addedInDocument,
            // and changing a Dictionary while enumerating it would throw.
            foreach (var elementToRemove in elementsToRemove)
            {
                RemovedFromDocument(elementToRemove.Key, elementToRemove.Value, _handledSheet);
            }
        }
        public void UpdateInDocumentStatuses()
        {
            // Groups placed managed objects by their anchor's model, so each model's roots are
            // looked up only for its own elements.
            var addedManagedObjectModels = new Dictionary<IModel, List<ManagedObject>>();
            foreach (var addedManagedObject in _addedInDocument)
            {
                // Anchor entries are skipped here; only managed objects drive the displayed flags.
                if (addedManagedObject.Key.EndsWith(AnchorPrefix))
                {
                    continue;
                }
                if (addedManagedObject.Value is ManagedObject mo)
                {
                    var addedItemModel = mo.AnchorsModel;
                    if (addedItemModel == null)
                    {
                        continue;
                    }
                    if (addedManagedObjectModels.TryGetValue(addedItemModel, out List<ManagedObject> items))
                    {
                        items.Add(mo);
                    }
                    else
                    {
                        addedManagedObjectModels.Add(addedItemModel, new List<ManagedObject> { mo });
                    }
                }
            }
            // Every root of every logged-in model is first reset to not displayed; the loop below
            // then sets true only for elements still on this sheet, so the reset must come first.
            foreach (var model in LoggedInModels.Instance.Models)
            {
                LoggedInModels.Instance[model].Roots.ToList().ForEach(p => p.IsDisplayed = false);
            }
            foreach (var addedManagedObjectModel in addedManagedObjectModels)
            {
                // Models that are no longer logged in are ignored.
                if (addedManagedObjectModel.Key != null && LoggedInModels.Instance.HasModel(addedManagedObjectModel.Key))
                {
                    foreach (var element in addedManagedObjectModel.Value)
                    {
                        if (LoggedInModels.Instance[addedManagedObjectModel.Key].Roots.ContainsUUID(element.UUID))
                        {
                            LoggedInModels.Instance[addedManagedObjectModel.Key].Roots[element.UUID].IsDisplayed = true;
                        }
                    }
                }
            }
        }
        public void AddedInDocument(string uuid, BaseObject managed)
        {
            // Item types other than ManagedObject and AnchorObject are not tracked.
            if (managed.ItemType == ObjectType.ManagedObject)
            {
                _addedInDocument[uuid] = managed;
                var mag = managed as ManagedObject;
                // The managed object is also linked under its anchor, which RemovedFromDocument
                // undoes.
                mag.Anchor.ItemsUnder.Add(mag);

                //update the datamodel is displayed status
                if (LoggedInModels.Instance[mag.AnchorsModel].Roots.ContainsUUID(uuid))
                {
                    LoggedInModels.Instance[mag.AnchorsModel].Roots[uuid].IsDisplayed = true;
                }
            }
            else if (managed.ItemType == ObjectType.AnchorObject)
            {
                _addedInDocument[uuid + AnchorPrefix] = managed;
            }
        }
        public void CleanDocumentCollection()
        {
            _addedInDocument.Clear();
        }
        /// <summary>
        /// For an anchor, uuid must carry AnchorPrefix, as the stored key does. With updateExisting
        /// false, the entry is removed only if cellName is one of its cells.
        /// </summary>
        public void RemovedFromDocument(string uuid, string cellName, Excel.Worksheet sheet, bool updateExisting = false)
        {
            if (!_addedInDocument.ContainsKey(uuid))
            {
                return;
            }
            // While a template deletion runs, anchor links, model roots and monitored cells are
            // left alone and only the dictionary entry is dropped below.
            if (Globals.ThisAddIn.IsDeleteTemplateInProgress == false)
            {
                var added = _addedInDocument[uuid];
                if (added != null && !updateExisting)
                {
                    //used for newly added item in new column deletion
                    if (added.Cells.FirstOrDefault(p => p.CellName.Equals(cellName)) == null)
                    {
                        return;
                    }
                }
                if (added.ItemType == ObjectType.ManagedObject)
                {
                    var element = added as ManagedObject;
                    element.Anchor.ItemsUnder.Remove(element);
                    if (!updateExisting && LoggedInModels.Instance[element.AnchorsModel].Roots.ContainsUUID(uuid))
                    {
                        TaskPaneHelper.Instance.RemoveNewElementFromRoots(LoggedInModels.Instance[element.AnchorsModel].Roots[uuid]);
                    }
                }
                // A full removal clears the object's cells from monitoring, while an update only
                // clears its element cells so the object can be placed again.
                if (!updateExisting)
                {
                    ExcelManagedObjectCells.Instance(sheet).RemoveObjectCells(uuid, null, sheet);
                }
                else
                {
                    ExcelManagedObjectCells.Instance(sheet).RemoveElementCells(uuid, sheet);
                }
            }

            _addedInDocument.Remove(uuid);
        }

        /// <summary>
        /// With no cellName, any tracked entry for the UUID counts; otherwise that cell must belong
        /// to it. Lookup errors are swallowed and reported as false.
        /// </summary>
        public bool IsInDocument(string uuid, string cellName = null)
        {
            try
            {
                if (_addedInDocument.ContainsKey(uuid))
                {
                    var added = _addedInDocument[uuid];
                    return string.IsNullOrEmpty(cellName) ? true : added.Cells.FirstOrDefault(p => p.CellName.Equals(cellName)) != null;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Gets the managed object with the provided UUID
        /// </summary>
        /// <param name="uuid">UUID to get</param>
        /// <returns>the managed object</returns>
        public BaseObjectResult this[string uuid]
        {
            get
            {
                var result = new BaseObjectResult();
                // A key that already ends with the suffix is read as an anchor key and fills only
                // AnchorObject.
                if (uuid.EndsWith(AnchorPrefix))
                {
                    if (_addedInDocument.TryGetValue(uuid, out BaseObject anchorObject))
                    {
                        result.AnchorObject = anchorObject;
                    }
                }
                else
                {
                    if (_addedInDocument.TryGetValue(uuid, out BaseObject managedObject))
                    {
                        result.ManagedObject = managedObject;
                    }
                    // A plain UUID can yield both the managed object and the anchor stored under
                    // the suffixed key.
                    if (_addedInDocument.TryGetValue(uuid + AnchorPrefix, out BaseObject anchor))
                    {
                        result.AnchorObject = anchor;
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Adds the provided node in the belonging anchor object
        /// </summary>
        /// <param name="newNode">node to add</param>
        /// <param name="anchor">anchor object </param>
        public Excel.Range RequireInsertInDocument(ITableElementNode newNode, IAnchor anchor)
        {
            // Without an anchor there is nowhere to insert, so null is returned and
            // RequirementHelper is not called.
            if (anchor == null)
                return null;         

            return RequirementHelper.Instance.InsertRequirement(newNode, anchor);
        }
        /// <summary>
        /// Resolves whatever object starts at the current Excel selection.
        /// </summary>
        public BaseObject GetCurrentSelectionStartElement()
        {
            return GetObjectFromRange(ExcelSelection.Instance.SelectedRange);
        }
        public BaseObject GetObjectFromRange(Excel.Range insertedRange)
        {
            if (insertedRange == null)
            {
                return null;
            }
            // Only the top-left cell of the range is considered, so a multi-cell selection
            // resolves to the object at its first cell.
            string excelCellName = ComProperty.GetExcelCellName(ExcelCOMMethods.Instance.GetRange(insertedRange, 1, 1));
            if (string.IsNullOrEmpty(excelCellName))
            {
                return null;
            }
            // The cell must be monitored by the cell registry of the range's own worksheet, which
            // can differ from this tracker's sheet.
            if (!ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(insertedRange))
                    .IsMonitoring(excelCellName))
            {
                return null;
            }
            var uuid = ExcelManagedObjectCells.Instance(
                ExcelCOMMethods.Instance.GetWorksheet(insertedRange))[excelCellName].ObjectUuid;
            // Requiring that the cell belong to the tracked object filters out stale cell records
            // whose object is gone.
            if (!ExcelManagedObjects.Instance(
                ExcelCOMMethods.Instance.GetWorksheet(insertedRange)).IsInDocument(uuid, excelCellName))
            {
                return null;
            }
            // When both exist for the UUID, the anchor wins; the managed object is returned only
            // when no anchor is stored.
            if (ExcelManagedObjects.Instance(ExcelCOMMethods.Instance.GetWorksheet(insertedRange))[uuid].AnchorObject == null)
            {
                return ExcelManagedObjects.Instance(ExcelCOMMethods.Instance.GetWorksheet(insertedRange))[uuid].ManagedObject;
            }
            return ExcelManagedObjects.Instance(ExcelCOMMethods.Instance.GetWorksheet(insertedRange))[uuid].AnchorObject;
        }
        public IEnumerator<BaseObject> GetEnumerator()
        {
            return _addedInDocument.Values.GetEnumerator();
        }
        public List<AnchorObject> GetAnchorsForModel(IModel model)
        {
            // Selects anchors whose Model equals the given one, via Equals rather than reference
            // identity.
            return _addedInDocument.Values
                .Where(p => p.ItemType == ObjectType.AnchorObject && ((AnchorObject)p).Model.Equals(model))
                .Select(p => (AnchorObject)p).ToList();
        }
        /// <summary>
        /// The non-generic enumerator returns the same values as the generic one.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _addedInDocument.Values.GetEnumerator();
        }
    }
}
