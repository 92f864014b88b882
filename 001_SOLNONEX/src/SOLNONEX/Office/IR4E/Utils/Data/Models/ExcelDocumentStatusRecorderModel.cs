/*
 * Records and restores worksheet cell values, and resolves element data, for document
 * synchronization on one Excel sheet. ScanDocumentForValues runs in two modes. When nothing is
 * stored, it snapshots every named cell in the used range. Otherwise it writes changed stored
 * values back into managed-object cells and clears the snapshot, so calls alternate between the
 * two modes. Stereotypes come from the loaded element list first, then from the workbook's custom
 * XML parts, where a stored stereotype name is rewritten as its uuid. The remaining overrides gate
 * synchronization on document state, adjust repository status and update the task pane.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using RenmeNia.Util;
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.Controls.Synchronization;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.EventArgs;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.IR4E.Utils.ComHelper;
using SOLNONEX.Office.IR4E.Utils.Data;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using ListObject = Microsoft.Office.Interop.Excel.ListObject;
using ExcelHelpers = SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers;

namespace SOLNONEX.Office.IR4E.Utils.Data.Models
{
    /// <summary>
    ///     The excel custom <see cref="DocumentStatusRecorder" />.
    /// </summary>
    internal class ExcelDocumentStatusRecorderModel : DocumentStatusRecorder
    {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="ExcelDocumentStatusRecorderModel" /> class.
        /// </summary>
        /// <param name="workingWorkbook">
        ///     The current workbook.
        /// </param>
        /// <param name="currentSheet">
        ///     The current worksheet.
        /// </param>
        /// <param name="model">
        ///     The <see cref="IModel" /> whose syncronization will be done.
        /// </param>
        /// <param name="appController">
        ///     The <see cref="IAppController" /> of the Add-In.
        /// </param>
        /// <param name="cellValueChanged">
        ///     The <see cref="EventHandler{ValueUpdatedEventArgs}" /> attached to the cell changed event of the worksheet.
        /// </param>
        /// <param name="onlyInDocumentList">
        ///     The list of elements only present in the document, not in the repository.
        /// </param>
        public ExcelDocumentStatusRecorderModel(
            Workbook workingWorkbook,
            Worksheet currentSheet,
            IModel model,
            IAppController appController,
            EventHandler<ValueUpdatedEventArgs> cellValueChanged = null,
            Dictionary<string, ITableElementNode> onlyInDocumentList = null)
            : base(
                  model,
                  LoggedInModels.Instance[model].Roots,
                  appController,
                  cellValueChanged,
                  onlyInDocumentList,
                  workingWorkbook.CustomXMLParts)
        {
            if (workingWorkbook == null)
            {
                throw new ArgumentNullException("workingWorkbook");
            }
            
            if (currentSheet == null)
            {
                throw new ArgumentNullException("currentSheet");
            }

            // The custom XML parts are kept so that stereotype lookups can read element data
            // stored in the workbook.
            _currentSheet = currentSheet;
            _xmlDocumentParts = workingWorkbook.CustomXMLParts;
            // An empty dictionary puts ScanDocumentForValues into snapshot mode on its first call.
            _storedDocumentValues = new Dictionary<string, object>();
        }

        #endregion Constructor

        #region Public and Internal Methods

        /// <inheritdoc />
        public override void ScanDocumentForValues()
        {
            try
            {
                // The DisableUpdate scope wraps every cell read and write of the scan and is
                // disposed even when an exception leaves it.
                using (new ExcelHelpers.DisableUpdate())
                {
                    if (_storedDocumentValues.Count == 0)
                    {
                        // Snapshot mode stores each cell with a non-empty name under that name.
                        // Add throws on a repeated name, and the outer catch then ends the scan
                        // with only the cells stored so far.
                        foreach (Range item in _currentSheet.UsedRange.Cells)
                        {
                            string name = ComProperty.GetExcelCellName(item);
                            if (!string.IsNullOrEmpty(name))
                            {
                                _storedDocumentValues.Add(name, ExcelMethods.Instance.GetValue(item));
                            }
                        }
                    }
                    else
                    {
                        // If there are no managed cells, the method returns without clearing, so
                        // the snapshot stays for a later call.
                        var content = ExcelManagedObjectCells.Instance(_currentSheet).AllCellsInDocument;
                        if (content == null || content.Count == 0 || _storedDocumentValues.Count == 0)
                        {
                            return;
                        }

                        foreach (var item in content)
                        {
                            // Only cells owned by a managed object are restored; cells with any
                            // other owner keep their current value.
                            if (item.Value.ParentObject.ItemType != ObjectType.ManagedObject)
                            {
                                continue;
                            }

                            string uuid = item.Key;
                            object value = ExcelMethods.Instance.GetValue(item.Value.Range);
                            if (!string.IsNullOrEmpty(uuid) && _storedDocumentValues.ContainsKey(uuid))
                            {
                                // Values are compared as strings, so a stored 5 and a cell reading
                                // "5" are equal and nothing is written. A null on one side matches
                                // only a null on the other.
                                string thisDocumentValue = value != null ? value.ToString() : null;
                                string storedValue = _storedDocumentValues[uuid] != null ? _storedDocumentValues[uuid].ToString() : null;
                                if (!Equals(storedValue, thisDocumentValue))
                                {
                                    // The stored value is written back in its string form, not as
                                    // the original object.
                                    ExcelMethods.Instance.SetValue(item.Value.Range, storedValue);
                                }
                            }
                        }

                        // Clearing returns the recorder to snapshot mode for the next scan.
                        _storedDocumentValues.Clear();
                    }
                }
            }
            catch
            {
            }
        }

        #endregion Public and Internal methods

        #region Protected and Private Methods

        /// <inheritdoc />
        protected override bool IsValidDocumentState()
        {
            // The document state is valid only with at least one worksheet open, a loading model
            // set and a non-empty element list.
            if (Globals.ThisAddIn.Application.Worksheets.Count == 0 || _loadingModel == null ||
                _elementsList.Count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <inheritdoc />
        protected override bool IsAlternativeModel()
        {
            // A model counts as alternative only when it is absent from the controller's model
            // list and its type is Alternative; a listed model of that type does not.
            return Globals.Ribbons.ExcelRibbon.AppController.Models.IndexOf(_loadingModel) == -1 &&
                    _loadingModel.ModelType == ModelType.Alternative;
        }

        /// <inheritdoc />
        protected override void RefreshData()
        {
            TaskPaneHelper.Instance.JanusControl.RefreshJanus();
        }

        /// <inheritdoc />
        protected override IStereotype GetElementStereotype(string uuid)
        {
            // Loaded elements take precedence; the XML parts are read only for uuids outside the
            // list.
            if (_elementsList.ContainsUUID(uuid))
            {
                return _elementsList[uuid].ElementStereotype;
            }
            else
            {
                string xmlStereotype = GetElementStereotypeFromXml(uuid, _loadingModel);
                if (!string.IsNullOrEmpty(xmlStereotype))
                {
                    // The XML value is matched by uuid against the logged-in stereotypes; the
                    // result is null if none matches.
                    return LoggedInModels.Instance[_loadingModel].Stereotypes.FirstOrDefault(p =>
                            p.Uuid.Equals(xmlStereotype));
                }

                return null;
            }
        }

        /// <inheritdoc />
        protected override void AddToVisibleItems(string uuid, bool isRequirement, bool showAll)
        {
            // Uuids that are not in the loaded element list are ignored and never reach the task
            // pane.
            if (!_elementsList.ContainsUUID(uuid))
            {
                return;
            }

            TaskPaneHelper.Instance.AddToVisibleItems(_elementsList[uuid], isRequirement);
        }

        /// <inheritdoc />
        protected override ITableElementNode CreateOnlyInDocElementFromXml(
            string elementUuid,
            Dictionary<string, string> xmlData)
        {
            string stereotypeUUID = null;
            // Without a stereotype tag, the uuid stays null and the node is still built from the
            // remaining XML data.
            if (xmlData.ContainsKey(DocumentStatusRecorder.StereotypeXmlTag))
            {
                stereotypeUUID = xmlData[DocumentStatusRecorder.StereotypeXmlTag];
            }

            return CreateNewTableElementNodeOnlyInDocument(stereotypeUUID, xmlData,
                LoggedInModels.Instance[_loadingModel].Stereotypes, _loadingModel);
        }

        /// <inheritdoc />
        protected override SyncronizationStatus GetCorrectedLastRepositoryStatus(
            ITableElementNode element,
            SyncronizationStatus layerStatus)
        {
            // An Updated layer status gives way to an element already marked Deleted or Added; for
            // example, Updated on a Deleted element yields Deleted. Every other combination keeps
            // the layer status.
            if (layerStatus == SyncronizationStatus.Updated)
            {
                switch (element.Status)
                {
                    case SyncronizationStatus.Deleted:
                        return SyncronizationStatus.Deleted;

                    case SyncronizationStatus.Added:
                        return SyncronizationStatus.Added;
                }
            }

            return layerStatus;
        }

        /// <summary>
        ///     Gets the stereotype of the element represented by the given uuid.
        /// </summary>
        /// <param name="uuid">
        ///     The element's uuid.
        /// </param>
        /// <param name="model">
        ///     The model the element belongs to.
        /// </param>
        /// <returns>
        ///     The element's stereotype uuid.
        /// </returns>
        private string GetElementStereotypeFromXml(string uuid, IModel model)
        {
            // Parts are scanned in order, and the first stereotype node among the direct children
            // of a matching root's first child wins.
            string xmlTag = GetElementXmlTag(uuid, model, true);
            foreach (CustomXMLPart item in _xmlDocumentParts)
            {
                if (item.DocumentElement.BaseName.Equals(xmlTag))
                {
                    foreach (CustomXMLNode reqNode in item.DocumentElement.FirstChild.ChildNodes)
                    {
                        if (reqNode.BaseName.Equals(DocumentStatusRecorder.StereotypeXmlTag))
                        {
                            // The node text is overwritten inside the workbook's own XML part, so
                            // a stored stereotype name becomes its uuid for later reads.
                            reqNode.Text = ConvertXmlStereotypeNameToUuid(reqNode.Text, model);
                            return reqNode.Text;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        ///     Converts the element stereotype name to the uuid.
        /// </summary>
        /// <param name="stereotypeUuid">
        ///     The element stereotype uuid or name.
        /// </param>
        /// <param name="model">
        ///     The model the stereotypes belong to.
        /// </param>
        /// <returns>
        ///     The element's stereotype uuid.
        /// </returns>
        private string ConvertXmlStereotypeNameToUuid(string stereotypeUuid, IModel model)
        {
            // Text that already equals a stereotype uuid is returned unchanged. Otherwise the
            // first stereotype with exactly that name supplies its uuid. Text matching neither a
            // uuid nor a name is also returned as is.
            if (LoggedInModels.Instance[model].Stereotypes.FirstOrDefault(p => p.Uuid.Equals(stereotypeUuid)) == null)
            {
                var stereotypes = LoggedInModels.Instance[model].Stereotypes.Where(p => p.Name.Equals(stereotypeUuid)).ToList();
                if (stereotypes.Count > 0)
                {
                    return stereotypes[0].Uuid;
                }
            }

            return stereotypeUuid;
        }

        #endregion Protected and Private Methods
    }
}
