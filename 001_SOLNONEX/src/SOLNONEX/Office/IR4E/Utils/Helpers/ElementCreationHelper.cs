/*
 * Builds a new requirement row for an Excel workbook from a dialog the user fills in, then adds it
 * to the task pane model and to the document. The public method runs the whole chain. The dialog
 * returns a model holding the chosen template, connected node and position. A node is built from
 * the cells of the chosen stereotype, inserted into the cached task pane model for the selected
 * worksheet, and then passed to the requirement helper. A null or false result at any step ends
 * the chain with false, and exceptions are caught rather than passed up.
 */
using SOLNONEX.Office.IR4E.Utils.Data;
using SOLNONEX.Office.IR4E.Utils.Data.Models;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls.Window;
using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Interfaces.ExcelInterfaces;
using SOLNONEX.Office.Shared.Internationalization;
using SOLNONEX.Office.IR4E.Windows;
using System;
using System.Linq;

namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    /// <summary>
    /// Methods used for element creation
    /// </summary>
    public static class ElementCreationHelper
    {
        #region Public methods

        /// <summary>
        /// Creates a new element, insert it after the anchor inside document.
        /// </summary>
        /// <param name="connectionNode">The element which the new one will be connected to.</param>
        /// <param name="connectedToAnchor">Indicates if is connected to an anchor</param>
        /// <param name="position">The position at create.</param>
        /// <param name="nearestAnchor">The nearest anchor.</param>
        /// <param name="enforcedTemplateName">Name of the enforced template.</param>
        /// <param name="enforcedStereotypeUuid">The enforced stereotype uuid.</param>
        /// <returns>
        /// The success.
        /// </returns>
        public static bool CreateNewOnlyInDocumentElement(ITableElementNode connectionNode,
                                                bool connectedToAnchor,
                                                RequirementPositionAtCreate position,
                                                IAnchor nearestAnchor,
                                                string enforcedTemplateName,
                                                string enforcedStereotypeUuid)
        {
            // Exceptions from any step are swallowed here, and the method falls through to the
            // final false.
            try
            {
                // Find all the needed details for the new element
                NewExcelElementModel modelNewElement = DisplayNewElementWindow(connectionNode,
                                               connectedToAnchor,
                                               enforcedStereotypeUuid,
                                               enforcedTemplateName,
                                               ref position);

                // Null covers a cancelled dialog, a failed data load, and an exception raised
                // while showing the window.
                if (modelNewElement == null)
                {
                    return false;
                }

                // Used in the insert
                if (modelNewElement.SelectedTemplate != null && String.IsNullOrEmpty(enforcedTemplateName))
                {
                    // This only takes effect when the caller passed no template name; a name the
                    // caller passed is kept and given to the final insert.
                    enforcedTemplateName = modelNewElement.SelectedTemplate.Name;
                }

                // Create the element
                ITableElementNode newElement = CreateNewTableElementNodeOnlyInDocument(modelNewElement.ConnectedElementNode,
                                                                           modelNewElement.SelectedTemplate.StereotypeUuid,
                                                                           modelNewElement.SelectedElementPosition.Position != RequirementPositionAtCreate.AsChildLast);

                // Check if the element was correctly created
                if (newElement == null)
                {
                    // A null result here means the selected template had an empty stereotype uuid.
                    return false;
                }

                // Find the selected worksheet
                Microsoft.Office.Interop.Excel.Range selectedRange = ExcelSelection.Instance.SelectedRange;
                // The worksheet is taken from the current Excel selection, and the model insertion
                // is bound to that sheet.
                Microsoft.Office.Interop.Excel.Worksheet selectedWs = ExcelCOMMethods.Instance.GetWorksheet(selectedRange);

                // Insert in the taskpane model
                if (!InsertNewElementInModel(newElement,
                                              modelNewElement.SelectedElementPosition.Position,
                                              modelNewElement.ConnectedElementNode,
                                              newElement.Parent,
                                              TaskPaneHelper.Instance.GetCurrentCache.Model,
                                              selectedWs))
                {
                    // Nothing has reached the document yet at this point, so a failure here leaves
                    // only the new node object unused.
                    return false;
                }

                // Insert the element
                return (RequirementHelper.Instance.InsertRequirement(newElement, nearestAnchor, enforcedTemplateName) == null);
            }
            catch
            {
            }

            // This is reached only after an exception in the try block.
            return false;
        }

        #endregion Public methods

        #region Private Methods

        /// <summary>
        /// Displays the new element window.
        /// </summary>
        /// <param name="connectionNode">The connection node.</param>
        /// <param name="connectedToAnchor">Indicates if the element will connect to an anchor</param>
        /// <param name="enforcedStereotypeUuid">The enforced stereotype uuid.</param>
        /// <param name="enforcedTemplateName">Name of the enforced template.</param>
        /// <param name="position">The position.</param>
        /// <returns>The model with user data</returns>
        private static NewExcelElementModel DisplayNewElementWindow(ITableElementNode connectionNode,
                                                    bool connectedToAnchor,
                                                    string enforcedStereotypeUuid,
                                                    string enforcedTemplateName,
                                                    ref RequirementPositionAtCreate position)
        {
            // Any exception is logged without a context string, and null is returned.
            try
            {
                SOLNONEX.Office.Shared.Controls.NewElement.NewElementView newElementViewToUse = new SOLNONEX.Office.Shared.Controls.NewElement.NewElementView(false);
                NewExcelElementModel newElementModelToUse;

                // Element is created at a certain position
                if (!connectedToAnchor)
                {
                    // In the non-anchor case, the caller's position is passed into the model as
                    // the starting choice.
                    newElementModelToUse = new NewExcelElementModel(connectionNode,
                                                           position,
                                                           enforcedTemplateName,
                                                           enforcedStereotypeUuid);
                }
                else // Element is created below/after an anchor
                {
                    // For an anchor, the position is not taken from the caller; the next line sets
                    // the ref value to AsChildLast.
                    newElementModelToUse = new NewExcelElementModel(connectionNode,
                                                                    enforcedTemplateName,
                                                                    true,
                                                                    enforcedStereotypeUuid);
                    position = RequirementPositionAtCreate.AsChildLast;
                }

                CustomWindow newElementWindow = new CustomWindow(newElementViewToUse, Resources.OtherNewReqTitle);
                newElementViewToUse.DataContext = newElementModelToUse;
                newElementModelToUse.ViewModelUIParent = newElementWindow;

                // Data is loaded before the window opens, so a failed load returns null without
                // showing a dialog.
                if (!newElementModelToUse.PopulateWithData())
                {
                    return null;
                }

                // ShowDialog returns a nullable bool, and both null and false count as cancel.
                if (!newElementWindow.ShowDialog().GetValueOrDefault())
                {
                    return null;
                }

                // This overwrites the caller's ref position with the position the user picked, and
                // CreateNewOnlyInDocumentElement reads that choice from the returned model.
                position = newElementModelToUse.SelectedElementPosition.Position;
                enforcedTemplateName = newElementModelToUse.SelectedTemplate.Name;

                return newElementModelToUse;
            }
            catch (Exception exc)
            {
                ApplicationLogManager.ProcessError(exc, null, false);
            }

            return null;
        }

        /// <summary>
        /// Creates a new table element node - brother or son of the connectionNode parameter only in the document.
        /// </summary>
        /// <param name="connectionNode">The element which the new one will be connected to.</param>
        /// <param name="stereotypeUuid">The stereotype UUID.</param>
        /// <param name="isBrother">if set to <c>true</c> [is brother].</param>
        /// <returns>the newly created element</returns>
        private static ITableElementNode CreateNewTableElementNodeOnlyInDocument(ITableElementNode connectionNode,
                                                                                string stereotypeUuid,
                                                                                bool isBrother)
        {
            // An empty or null uuid gives null, and the caller treats that as failure.
            if (String.IsNullOrEmpty(stereotypeUuid))
            {
                return null;
            }

            // The stereotype is looked up by exact uuid in the task pane cache.
            var modelToAdd = TaskPaneHelper.Instance.GetCurrentCache.Stereotypes.FirstOrDefault(p => p.Uuid.Equals(stereotypeUuid));

            ITableElementNode newNode = new TableElementNode();
            ITableElement newTableElement = new TableElement();
            newTableElement.Cells = new System.Collections.Generic.Dictionary<string, ITableCell>();

            // For a brother, the parent is the connection node's parent; for a son, it is the
            // connection node itself.
            ITableElementNode parent = isBrother ? connectionNode.Parent : connectionNode;

            newNode.ElementStereotype = modelToAdd;
            foreach (var item in modelToAdd.Cells)
            {
                // Each stereotype cell becomes a new TableCell owned by newTableElement, with the
                // same name, type, uuid and flags.
                var colCurrent = new TableCell(item.Value.Name,
                                                null,
                                                "Info",
                                                item.Value.Type,
                                                newTableElement,
                                                item.Value.AcceptsNewLine,
                                                item.Value.UUID)
                {
                    Identifier = item.Value.Identifier,
                    IsNull = item.Value.IsNull,
                    IsReadOnly = item.Value.IsReadOnly
                };

                newTableElement.Cells.Add(item.Key, colCurrent);
                // Composite and enumeration cells take over the stereotype's possible values and
                // default to the first one, so the list must have at least one entry.
                if (item.Value.Type == TYPE.Composite || item.Value.Type == TYPE.Enumeration)
                {
                    newTableElement.Cells[item.Key].PossibleValues = item.Value.PossibleValues;
                    newTableElement.Cells[item.Key].Value = item.Value.PossibleValues[0];
                }
            }
            if (newTableElement.CellExists(KVattrToString.ReqId))
            {
                // When the stereotype has a requirement id cell, it is given the fixed value
                // "???".
                newTableElement.GetCell(KVattrToString.ReqId).Value = "???";
            }

            // The new element shares its model with the parent element.
            newTableElement.Model = parent.Element.Model;
            newNode.Parent = parent;
            newNode.Status = SyncronizationStatus.IsNew;
            newNode.SyncrAction = SyncronizationAction.Add;
            // A fresh GUID string gives each created element its own UUID.
            newTableElement.UUID = Guid.NewGuid().ToString();
            newNode.Element = newTableElement;
            return newNode;
        }

        /// <summary>
        /// Inserts the new element in taskpane model.
        /// </summary>
        /// <param name="elementToAdd">The element to add.</param>
        /// <param name="position">The position.</param>
        /// <param name="nearestDocumentElement">The nearest document element.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="model">The model.</param>
        /// <param name="sheet">The sheet.</param>
        /// <returns></returns>
        private static bool InsertNewElementInModel(ITableElementNode elementToAdd, RequirementPositionAtCreate position, ITableElementNode nearestDocumentElement, ITableElementNode parent, IModel model, Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            try
            {
                // The meaning of the index depends on the case: for AsChildLast it is a position
                // in the flat roots list of the logged-in model, while for the brother cases it is
                // a position in the parent's Sons list.
                int indexInModel;
                switch (position)
                {
                    case RequirementPositionAtCreate.AsChildLast:
                        // Example: if the connected node is at roots index 4 and its last son is
                        // at index 6, the new node goes at index 7, after the last son; with no
                        // sons it goes at index 5.
                        if (nearestDocumentElement.Sons.Count > 0)
                        {
                            indexInModel = (LoggedInModels.Instance[model].Roots.IndexOf(nearestDocumentElement.Sons.Last()) + 1);
                        }
                        else
                        {
                            indexInModel = (LoggedInModels.Instance[model].Roots.IndexOf(nearestDocumentElement) + 1);
                        }

                        // The current son count is passed along with the roots index, so the new
                        // node is handled as the next son.
                        TaskPaneHelper.Instance.AddNewRequirementToRoots(elementToAdd, indexInModel, nearestDocumentElement.Sons.Count, null, true, model, sheet);
                        break;

                    case RequirementPositionAtCreate.AsBrotherAfter:
                        // If the node is not found among the parent's sons, IndexOf returns -1 and
                        // the index becomes 0.
                        indexInModel = parent.Sons.IndexOf(nearestDocumentElement) + 1;
                        TaskPaneHelper.Instance.AddNewRequirementToRoots(elementToAdd, nearestDocumentElement, indexInModel, true, model, sheet);
                        break;

                    case RequirementPositionAtCreate.AsBrotherBefore:
                        // Math.Max clamps a missing node (IndexOf -1) to index 0; otherwise the
                        // new node takes the node's own index and pushes it down one place.
                        indexInModel = Math.Max(0, parent.Sons.IndexOf(nearestDocumentElement));
                        TaskPaneHelper.Instance.AddNewRequirementToRoots(elementToAdd, nearestDocumentElement, indexInModel, false, model, sheet);
                        break;
                }
                // A position with no case above skips insertion and still returns true.
                return true;
            }
            catch (Exception exc)
            {
                // The error is logged with an Excel element-creation context, and the method
                // returns false.
                ApplicationLogManager.ProcessError(exc, "Element create Excel", false);
            }

            return false;
        }

        #endregion Private Methods
    }
}
