/*
 * Adapts the shared synchronization manager to one Excel worksheet. The base class receives the
 * model, its logged-in roots, the app controller and the workbook's custom XML parts. The
 * overrides answer its questions from the per-sheet managed-object registry, so every lookup,
 * presence check and replacement works only on the sheet given to the constructor. Replacing an
 * element reuses the old element's cell span, swaps the registry entry, reserves the range and
 * rewrites the template's cells. RefreshGrid then redraws the task pane grid tied to that sheet.
 */
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using SOLNONEX.Office.Shared.Controls.Synchronization;
using SOLNONEX.Office.Shared.EventArgs;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.IR4E.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SOLNONEX.Office.IR4E.Utils.Data
{
    /// <summary>
    ///     The Excel custom <see cref="SynchronizationManager" />.
    /// </summary>
    public class ExcelSynchronizationManager : SynchronizationManager
    {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="ExcelSynchronizationManager" /> class.
        /// </summary>
        /// <param name="excelWorkbook">
        ///     The current workbook.
        /// </param>
        /// <param name="currentSheet">
        ///     The current worksheet.
        /// </param>
        /// <param name="model">
        ///     The <see cref="IModel" /> which has to be synchronized.
        /// </param>
        /// <param name="appController">
        ///     The application's <see cref="IAppController" />.
        /// </param>
        /// <param name="cellChanged">
        ///     The <see cref="EventHandler{ValueUpdatedEventArgs}" /> attached to the cell changed event.
        /// </param>
        public ExcelSynchronizationManager(
            Workbook excelWorkbook,
            Worksheet currentSheet,
            IModel model,
            IAppController appController,
            EventHandler<ValueUpdatedEventArgs> cellChanged)
            : base(
                  model,
                  LoggedInModels.Instance[model].Roots,
                  appController,
                  excelWorkbook.CustomXMLParts)
        {
            // The sheet is stored before the recorder is built, and the recorder receives the same
            // sheet, so both work on one per-sheet registry; no only-in-document list is passed.
            _currentSheet = currentSheet;
            DocRecorder = new Models.ExcelDocumentStatusRecorderModel(excelWorkbook, currentSheet, model, appController, cellChanged, null);
        }

        #endregion Constructor

        /// <inheritdoc />
        protected override List<string> GetElementInfo(string uuid)
        {
            // Null comes back both for uuids not on this sheet and for objects without an
            // AnchorObject anchor; otherwise the list holds exactly two items, the template's
            // stereotype uuid first and its name second.
            if (!ExcelManagedObjects.Instance(_currentSheet).IsInDocument(uuid, null))
            {
                return null;
            }

            BaseObjectResult obj = ExcelManagedObjects.Instance(_currentSheet)[uuid];
            if (obj != null && obj.ManagedObject is ManagedObject)
            {
                if (((ManagedObject)obj.ManagedObject).Anchor is AnchorObject anchor)
                {
                    return new List<string>()
                    {
                        anchor.BuildingBlockTemplate.StereotypeUuid,
                        anchor.BuildingBlockTemplate.Name,
                    };
                }
            }

            return null;
        }

        /// <inheritdoc />
        protected override bool IsElementInDocument(string uuid)
        {
            return ExcelManagedObjects.Instance(_currentSheet).IsInDocument(uuid, null);
        }

        /// <inheritdoc />
        protected override List<KeyValuePair<string, string>> GetCreationTemplates(ITableElement element)
        {
            return AppController.GetTemplates(element);
        }

        /// <inheritdoc />
        protected override bool ValidateIfTemplatesAreGood(IModel model, List<KeyValuePair<string, string>> allTemplates, string titleText, ITableElement element, bool areMessagesSilenced)
        {
            return Globals.Ribbons.ExcelRibbon.ValidateIfTemplatesAreGood(element, model, allTemplates, titleText);
        }

        /// <inheritdoc />
        protected override void DisplayMessage(string message, bool isSilent)
        {
            WindowManager.ShowWarning(message, MessageBoxButton.OK, Shared.Internationalization.Resources.SyncWinBtnSync);
        }

        /// <inheritdoc />
        protected override string GetElementDocumentID(string uuid)
        {
            // Every uuid maps to null; elements on the sheet are located through the registry by
            // uuid instead.
            return null;
        }

        /// <inheritdoc />
        protected override void InsertInDocument(
            ITableElementNode newElement,
            ITableElementNode oldElement,
            string id,
            string templateName)
        {
            // The entry is looked up by the old uuid; if it is missing or is not a ManagedObject,
            // the method returns without changing anything.
            BaseObjectResult obj = ExcelManagedObjects.Instance(_currentSheet)[oldElement.Element.UUID];
            if (obj != null && obj.ManagedObject is ManagedObject)
            {
                // The span is read before the old entry is removed, so the new object occupies
                // exactly the same cells as the old one.
                Range start = obj.ManagedObject.RangeStart;
                Range end = obj.ManagedObject.RangeEnd;

                // The old uuid is unregistered before the new object is added under the new uuid;
                // the new object carries over the old anchor.
                ExcelManagedObjects.Instance(_currentSheet).RemovedFromDocument(oldElement.Element.UUID, null, _currentSheet, true);
                try
                {
                    var managedObject = new ManagedObject(
                        newElement.Element.UUID,
                        templateName,
                        newElement.ElementStereotype.Uuid,
                        start,
                        end,
                        ((ManagedObject)obj.ManagedObject).Anchor);
                    ExcelManagedObjects.Instance(_currentSheet).AddedInDocument(newElement.Element.UUID, managedObject);
                    // The template must match both the name and the stereotype uuid.
                    // FirstOrDefault over key/value pairs yields a default pair with a null Key
                    // when nothing matches, which the bbt null check below relies on.
                    Helpers.SerializableBBT bbt = LoggedInModels.Instance[Model].BuildingBlockTemplates.FirstOrDefault(p => p.Key.Name.Equals(templateName) && p.Key.StereotypeUuid.Equals(newElement.ElementStereotype.Uuid)).Key;
                    var range = Helpers.ExcelCOMMethods.Instance.GetRange(start, end);
                    // The whole span is reserved for the new object even when no template is
                    // found; in that case the cells are claimed but not rewritten.
                    Helpers.RequirementHelper.Instance.ReserveRange(range, managedObject);
                    if (bbt != null)
                    {
                        foreach (var cell in bbt.Cells)
                        {
                            Range newRange;
                            if (!cell.Merged)
                            {
                                // The +1 shifts the template's stored offsets into the coordinates
                                // the helper takes; for example, RelativeStart (0, 2) is passed as
                                // (1, 3) from start.
                                newRange = Helpers.ExcelCOMMethods.Instance.GetRange(start, cell.RelativeStart.Row + 1, cell.RelativeStart.Column + 1);
                            }
                            else
                            {
                                // A merged cell gets its start and end positions the same way, and
                                // the span is merged before the cell's content is written.
                                var newStart = Helpers.ExcelCOMMethods.Instance.GetRange(start, cell.RelativeStart.Row + 1, cell.RelativeStart.Column + 1);
                                var newEnd = Helpers.ExcelCOMMethods.Instance.GetRange(start, cell.RelativeEnd.Row + 1, cell.RelativeEnd.Column + 1);
                                newRange = Helpers.ExcelCOMMethods.Instance.GetRange(newStart, newEnd);
                                newRange.MergeCells = true;
                            }

                            Helpers.RequirementHelper.Instance.ModifyCell(newRange, cell, newElement, false);
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <inheritdoc />
        protected override void RefreshGrid()
        {
            // This redraws the grid for this sheet, unlike the recorder's RefreshData, which
            // refreshes the task pane's shared control.
            Helpers.TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(_currentSheet).RefreshJanus();
        }
    }
}
