/*
 * Keeps the link between worksheet cells and model elements in a workbook custom XML part whose
 * root element is StateSerialization. Save reads any state already stored, replaces the part under
 * the matching Workbook/Sheet/Model element with the anchors and items now on the sheet, and
 * writes the encoded XML back into that part. Load reads the same part and, for each saved sheet,
 * clears that sheet's tracking collections. It then rebuilds anchors, items and monitored cells
 * for the logged-in model and writes template labels and model values back through ModifyCell. The
 * static MissingTemplates and LoadingModel are shared across Load calls, so a deleted template is
 * reported only once until the model being loaded changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SOLNONEX.Office.Shared;
using Excel = Microsoft.Office.Interop.Excel;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using SOLNONEX.Office.Shared.Interfaces;
using System.Reflection;
using SOLNONEX.Office.Shared.Enums;
using System.Windows;
using SOLNONEX.Office.Shared.Internationalization;
using SOLNONEX.Office.IR4E.Utils.Data.Models;
using SOLNONEX.Office.IR4E.Windows;
using SOLNONEX.Office.IR4E.Utils.FlowConversion;
using SOLNONEX.Office.Shared.FlowDocumentRelated;
using SOLNONEX.Office.Shared.ApplicationLog;
using Office = Microsoft.Office.Core;
using ExcelHelpers = SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers;

namespace SOLNONEX.Office.IR4E.Utils.Data
{
    /// <summary>
    /// Static, so MissingTemplates and LoadingModel last for the whole add-in session and are
    /// shared by every workbook passed to Load.
    /// </summary>
    public static class StateManager
    {
        /// <summary>
        /// Names of templates already reported missing while loading LoadingModel; null until
        /// NeedsTemplateClear first runs, and Load's Contains and Add rely on it being set by then.
        /// </summary>
        static List<string> MissingTemplates { get; set; }
        /// <summary>
        /// Model passed to the most recent Load call; NeedsTemplateClear compares it with Equals to
        /// decide whether MissingTemplates is emptied.
        /// </summary>
        static IModel LoadingModel { get; set; }

        /// <summary>
        /// Looks up a control in the "Worksheet Menu Bar" command bar by the fixed type and id
        /// values below and reads a disabled control as cell edit mode; a missing control or any
        /// exception from the lookup gives false.
        /// </summary>
        public static bool IsEditingCell()
        {
            int id = 18;
            int idx = 1;
            object index = Type.Missing;

            try
            {
                Microsoft.Office.Core.CommandBarControl menuItem = Globals.ThisAddIn.Application
                    .CommandBars["Worksheet Menu Bar"].FindControl(idx, id, index, index, true);
                if (menuItem != null)
                {
                    // An enabled control means Excel is not editing a cell, so the method answers
                    // false.
                    return !menuItem.Enabled;
                }
            }
            catch
            { }

            return false;
        }

        /// <summary>
        /// Writes one template cell into a named range and records that range's role in the sheet's
        /// ExcelManagedObjectCells, which is keyed by the range name; Load passes isAnchorName true
        /// for anchor cells and false for item cells.
        /// </summary>
        private static void ModifyCell(Excel.Range range, SerializableCell cell, ITableElementNode node,
            bool isAnchorName = false)
        {
            var rangeName = ComHelper.ComProperty.GetExcelCellName(range);
            // The name is the key into ExcelManagedObjectCells, so an unnamed range throws before
            // anything on the sheet is touched.
            if (string.IsNullOrEmpty(rangeName))
            {
                throw new ArgumentException("Cannot modify a cell that does not have a name set", "range");
            }

            // Null comes from Load's FirstOrDefault when no template cell has the monitored
            // PropertyName as Identifier; nothing is written and WrapText is left as it was.
            if (cell == null)
            {
                return;;
            }

            // Cells the element does not define are skipped the same way, also without touching
            // WrapText.
            if (!node.Element.CellExists(cell.Identifier))
            {
                return;
            }

            var worksheet = ExcelCOMMethods.Instance.GetWorksheet(range);

            // Model values are written only for item cells that are not property-name cells;
            // anchor cells and property-name cells take the other branch and show the template's
            // own text.
            if (!isAnchorName && !cell.IsPropertyNameCell)
            {
                //Values
                var tableCell = node.Element.GetCell(cell.Identifier);

                // When the element cell offers a list of possible values, a combobox is placed on
                // the range first, given the current value as well.
                if (tableCell.PossibleValues != null && tableCell.PossibleValues.Count > 0)
                {
                    ExcelMethods.Instance.CreateCombobox(range, tableCell.PossibleValues, tableCell.Value);
                }

                // The writes happen inside a DisableEvents scope, which the using block ends on
                // exit even when an exception is thrown.
                using (new ExcelHelpers.DisableEvents())
                {
                    try
                    {
                        // The element cell is looked up by the PropertyName already stored for
                        // this range name, not by cell.Identifier, so the record must exist; Load
                        // creates it with StartMonitor just before calling here. Any exception in
                        // this block is swallowed, so the record updates below still run.
                        var propTableCell = node.Element.GetCell(ExcelManagedObjectCells.Instance(worksheet)[rangeName].PropertyName);
                        // Rich text is stored as XAML: it is turned into a flow document and
                        // converted into the range, and when no document can be extracted the raw
                        // text, or an empty string, is written to the record's Range instead.
                        if (propTableCell.Type == TYPE.RichText)
                        {
                            var flowDoc = FlowDocumentConverter.ExtractFlowDocumentFromXAML(propTableCell.Value, false);
                            if (flowDoc != null)
                            {
                                IConvertDocument convertDoc = new ConvertDocumentUtil();
                                convertDoc.FlowDocumentToWordConversion(range, flowDoc, false);
                            }
                            else
                            {
                                ExcelMethods.Instance.SetValue(ExcelManagedObjectCells.Instance(worksheet)[rangeName].Range,
                                    !string.IsNullOrEmpty(propTableCell.Value) ? propTableCell.Value : string.Empty);
                            }
                        }
                        else
                        {
                            // Plain cells get the value of the element cell named by
                            // cell.Identifier, not the one found through the stored PropertyName.
                            ExcelMethods.Instance.SetValue(range, tableCell.Value);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                //End disable events

                ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[rangeName].CellType = ManagedObjectCellType.PropertyValue;
                // After a value is written the record is marked PropertyValue and its PropertyName
                // is replaced with the template cell's Identifier.
                ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[rangeName].PropertyName = cell.Identifier;
            }
            else
            {
                // Here the template's own text (cell.Value) is written, so anchor cells and
                // property-name cells show labels from the template rather than values from the
                // model.
                using (new ExcelHelpers.DisableEvents())
                {
                    ExcelMethods.Instance.SetValue(range, cell.Value);
                }

                // Property-name cells keep their identifier as PropertyName; other cells in this
                // branch are marked Ignorable and their PropertyName is left unchanged.
                if (cell.IsPropertyNameCell)
                {
                    ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[rangeName].CellType = ManagedObjectCellType.PropertyName;
                    ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[rangeName].PropertyName = cell.Identifier;
                }
                else
                {
                    ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[rangeName].CellType = ManagedObjectCellType.Ignorable;
                }
            }

            // Wrapping is copied from the template cell for every cell that got past the early
            // returns.
            range.WrapText = cell.Wraped;
        }

        /// <summary>
        /// Returns the complete decoded state XML, or an empty string when the model or workbook is
        /// null. A null or empty sheetName saves every sheet, otherwise only the sheet with that
        /// name; other sheets' and other models' elements already in the state are kept.
        /// </summary>
        public static string Save(Excel.Workbook workbook, IModel model, string sheetName = null)
        {
            if (model == null || workbook == null)
            {
                return "";
            }

            //Get The Serialization
            string currentState = null;

            try
            {
                // Uses the first part whose root is StateSerialization; the wrapper tags are
                // stripped and DecodeName reverses the EncodeName applied on write. Any exception
                // while reading leaves currentState null and Save starts from an empty document.
                foreach (Microsoft.Office.Core.CustomXMLPart xmlPart in workbook.CustomXMLParts)
                {
                    if (xmlPart.DocumentElement.BaseName.Equals("StateSerialization"))
                    {
                        currentState = xmlPart.DocumentElement.XML;
                        currentState = currentState.Replace("<StateSerialization>", "").Replace("</StateSerialization>", "");
                        currentState = XmlConvert.DecodeName(currentState);
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }

            var document = new XmlDocument();
            XmlElement workbookElement = null;

            if (!string.IsNullOrEmpty(currentState))
            {
                // Parsing happens outside any try block, so malformed stored state makes Save
                // throw.
                document.InnerXml = currentState;
            }

            // When more than one top-level Workbook element is found, the last one is used;
            // without one, a new Workbook element is created below.
            foreach (XmlElement element in document.ChildNodes)
            {
                if (element.Name == "Workbook")
                {
                    workbookElement = element;
                }
            }

            if (workbookElement == null)
            {
                workbookElement = (XmlElement)document.AppendChild(document.CreateElement("Workbook"));
            }

            // FullName is rewritten on every save, so it follows the workbook's current path.
            workbookElement.SetAttribute("FullName", workbook.FullName);

            foreach (Excel.Worksheet worksheet in workbook.Worksheets)
            {
                if (string.IsNullOrEmpty(sheetName) || sheetName.Equals(worksheet.Name))
                {
                    XmlElement sheetElement = null;

                    // Sheet elements are matched by their Name attribute, the last match winning;
                    // a renamed worksheet gets a new Sheet element and the element under the old
                    // name is left in place.
                    foreach (XmlElement element in workbookElement.ChildNodes)
                    {
                        if (element.Attributes["Name"].InnerText == worksheet.Name)
                        {
                            sheetElement = element;
                        }
                    }

                    if (sheetElement == null)
                    {
                        sheetElement = (XmlElement)workbookElement.AppendChild(document.CreateElement("Sheet"));
                        sheetElement.SetAttribute("Name", worksheet.Name);
                    }

                    //The anchors in the list
                    var list = ExcelManagedObjects.Instance(worksheet).ToList();
                    // The sheet's managed list is split by runtime type: anchors become Anchor
                    // elements and managed objects become the Item elements listed under their
                    // anchor.
                    var anchorList = list.OfType<AnchorObject>().ToList();
                    var managedObjects = list.OfType<ManagedObject>().ToList();


                    XmlElement modelElement = null;

                    //Sobrescreve o modelo no caso de ser diferente dentro da mesma sessão
                    foreach (XmlElement element in sheetElement.ChildNodes)
                    {
                        if (element.GetAttribute("Model") != null)
                        {
                            // A Model element matches only when name, repository and ModelType
                            // text are all equal; otherwise a new one is appended, so several
                            // models can share one Sheet element.
                            if (element.Attributes["Model"].InnerText == model.Name && element.Attributes["Repository"].InnerText == model.Repository)
                            {
                                if (element.Attributes["ModelType"].InnerText == model.ModelType.ToString())
                                    modelElement = element;
                            }
                        }

                    }

                    if (modelElement == null)
                    {
                        modelElement = (XmlElement)sheetElement.AppendChild(document.CreateElement("Model"));
                        modelElement.SetAttribute("Model", model.Name);
                        modelElement.SetAttribute("Repository", model.Repository);
                        modelElement.SetAttribute("ModelType", model.ModelType.ToString());
                    }

                    //BEGIN - to overwrite the last load state. This is used because box of WITSML is not releaved from excel document
                    while (modelElement.HasChildNodes)

                        modelElement.RemoveChild(modelElement.FirstChild);
                    //END

                    foreach (var anchor in anchorList.Where(p => p.Model.Equals(model)))
                    {
                        // The matching Model element was emptied just above, so after this loop it
                        // holds only the anchors of this model now on the sheet, each written with
                        // its template name, UUID, Cells and ItemsUnder.
                        var anchorElement = (XmlElement)modelElement.AppendChild(document.CreateElement("Anchor"));
                        // An empty template name is written when there is no template; Load then
                        // skips both the missing-template notice and ModifyCell for that anchor.
                        anchorElement.SetAttribute("SerializableBBTName", anchor.BuildingBlockTemplate != null ? anchor.BuildingBlockTemplate.Name : string.Empty);
                        anchorElement.SetAttribute("UUID", anchor.UUID);

                        // Cells must stay the first child and ItemsUnder the second, because Load
                        // reads them by position as ChildNodes[0] and ChildNodes[1].
                        var cellsElement = (XmlElement)anchorElement.AppendChild(document.CreateElement("Cells"));

                        foreach (var cell in anchor.Cells)
                        {
                            var cellElement = (XmlElement)cellsElement.AppendChild(document.CreateElement("Cell"));
                            cellElement.SetAttribute("CellName", cell.CellName);
                            cellElement.SetAttribute("PropertyName", cell.PropertyName);
                            cellElement.SetAttribute("CellType", cell.CellType.ToString());
                        }

                        var itemsUnderElement = (XmlElement)anchorElement.AppendChild(document.CreateElement("ItemsUnder"));

                        // Only managed objects whose Anchor is this anchor object are written
                        // under it.
                        foreach (var item in managedObjects.Where(p => p.Anchor == anchor))
                        {
                            var itemElement = (XmlElement)itemsUnderElement.AppendChild(document.CreateElement("Item"));
                            itemElement.SetAttribute("Template", item.Template);
                            itemElement.SetAttribute("Stereotype", item.StereotypeUuid);
                            itemElement.SetAttribute("UUID", item.UUID);

                            // Cells must stay the item's first child, because Load reads it as
                            // itemNode.FirstChild.
                            var cellsItemElement = (XmlElement)itemElement.AppendChild(document.CreateElement("Cells"));

                            foreach (var itemCell in item.Cells)
                            {
                                var cellItemElement = (XmlElement)cellsItemElement.AppendChild(document.CreateElement("Cell"));
                                cellItemElement.SetAttribute("CellName", itemCell.CellName);
                                cellItemElement.SetAttribute("PropertyName", itemCell.PropertyName);
                                cellItemElement.SetAttribute("CellType", itemCell.CellType.ToString());
                            }
                        }

                        try
                        {
                            // The document state recorder runs once per saved anchor and only
                            // while the model is logged in; its failures are logged and do not
                            // stop the save.
                            if (LoggedInModels.Instance[model] != null)
                            {
                                new ExcelDocumentStatusRecorderModel(workbook, worksheet, model, Globals.Ribbons.ExcelRibbon.AppController)
                                    .RecordDocumentState();
                            }
                        }
                        catch (Exception ex)
                        {
                            ApplicationLogManager.ProcessError(ex, "Document State Recorder", false);
                        }
                    }
                }
            }

            try
            {
                bool hasBeenSerialized = false;

                foreach (Microsoft.Office.Core.CustomXMLPart xmlPart in workbook.CustomXMLParts)
                {
                    if (xmlPart.DocumentElement.BaseName.Equals("StateSerialization"))
                    {
                        // EncodeName escapes characters that are not valid in XML names, such as <
                        // and >, so the whole state is kept as a single text value of the part's
                        // root; DecodeName in Save and Load reverses it.
                        xmlPart.DocumentElement.Text = XmlConvert.EncodeName(document.InnerXml);
                        hasBeenSerialized = true;
                        break;
                    }
                }

                if (!hasBeenSerialized)
                {
                    var missing = Type.Missing;
                    // When the workbook has no state part yet, a new one is added holding the
                    // encoded text; an exception while writing is swallowed and the XML string is
                    // still returned.
                    var xml = "<StateSerialization>" + XmlConvert.EncodeName(document.InnerXml) + "</StateSerialization>";
                    workbook.CustomXMLParts.Add(xml, missing);
                }
            }
            catch
            {
            }
            // The returned string is the plain, not encoded, XML.
            return document.InnerXml;
        }

        /// <summary>
        /// Method that checks if the last loaded model is the same as the loadingModel
        /// If not it clears the missingtemplate list
        /// </summary>
        private static void NeedsTemplateClear(IModel loadingModel) {
            try
            {
                // The first call, or any call while the list or LoadingModel is null, creates a
                // new list and stores the model. A model that differs by Equals empties the list,
                // while the same model keeps it, so a template reported in one load of that model
                // is not reported again in later loads.
                if (LoadingModel == null || MissingTemplates == null) {
                    MissingTemplates = new List<string>();
                    LoadingModel = loadingModel;
                }
                else if (LoadingModel != null && !LoadingModel.Equals(loadingModel))
                {
                    MissingTemplates.Clear();
                    LoadingModel = loadingModel;
                }
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds a sheet's tracked anchors, items and cells from the saved state for the
        /// logged-in model; a null or empty sheetToLoadName loads every saved sheet.
        /// NeedsTemplateClear runs before the null checks, so the missing-template list is set up
        /// even when Load returns early.
        /// </summary>
        public static void Load(Excel.Workbook workbook, IModel modelLoggedIn, string sheetToLoadName)
        {

            NeedsTemplateClear(modelLoggedIn);

            if (workbook == null)
            {
                return;
            }

            if (modelLoggedIn == null)
            {
                return;
            }

            string currentState = null;

            try
            {
                // Unlike Save, a failed or empty read makes Load return without clearing or
                // changing any sheet.
                foreach (Microsoft.Office.Core.CustomXMLPart xmlPart in workbook.CustomXMLParts)
                {
                    if (xmlPart.DocumentElement.BaseName.Equals("StateSerialization"))
                    {
                        currentState = xmlPart.DocumentElement.XML;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }


            if (string.IsNullOrEmpty(currentState))
            {
                return;
            }

            // Same unwrapping and decoding as in Save.
            currentState = currentState.Replace("<StateSerialization>", "").Replace("</StateSerialization>", "");
            currentState = XmlConvert.DecodeName(currentState); 

            var document = new XmlDocument();
            // Malformed state is not caught here and the parse exception reaches the caller.
            document.InnerXml = currentState;

            if (document.FirstChild == null)
            {
                return;
            }

            // The first child is taken as the Workbook element, and each of its children as a
            // Sheet element with a Name attribute.
            foreach (XmlNode node in document.FirstChild.ChildNodes)
            {
                var nameOfSheet = node.Attributes["Name"].InnerText;

                if (string.IsNullOrEmpty(sheetToLoadName) || sheetToLoadName.Equals(nameOfSheet))
                {
                    Excel.Worksheet sheet = null;

                    // The worksheet is found by name; Excel sheet names are unique within a
                    // workbook, so at most one matches.
                    foreach (Excel.Worksheet worksheet in workbook.Worksheets)
                    {
                        if (worksheet.Name == nameOfSheet)
                        {
                            sheet = worksheet;
                        }
                    }

                    if (sheet == null)
                    {
                        WindowManager.ShowError(
                            string.Format(Resources.ExcelSheetNotFound, nameOfSheet),
                            MessageBoxButton.OK, Resources.MessageTitleLoading);
                        // A missing sheet is skipped. Sheets that come after it in the saved
                        // state are still rebuilt.
                        continue;
                    }

                    // Both collections are cleared before the model filter below, so every tracked
                    // object on the sheet is dropped even when none of the saved Model elements
                    // belongs to the logged-in model.
                    ExcelManagedObjects.Instance(sheet).CleanDocumentCollection();
                    ExcelManagedObjectCells.Instance(sheet).Clear();

                    foreach (XmlNode innerNode in node.ChildNodes)
                    {
                        var modelName = innerNode.Attributes["Model"].InnerText;
                        var repository = innerNode.Attributes["Repository"].InnerText;
                        var modelType = innerNode.Attributes["ModelType"].InnerText;

                        // Model elements of other models are skipped here, and Load never changes
                        // them in the stored XML.
                        if ((modelLoggedIn.ModelType.ToString() != modelType) || modelLoggedIn.Repository != repository ||
                            modelLoggedIn.Name != modelName)
                        {//Se o modelo é diferente passa para o próximo
                            continue;
                        }

                        foreach (XmlNode anchorNode in innerNode.ChildNodes)
                        {
                            SerializableBBT template = null;
                            var bbtName = anchorNode.Attributes["SerializableBBTName"].InnerText;

                            string stereotypeId = null;
                            try
                            {
                                // The stereotype is taken from the first item under the anchor
                                // (ItemsUnder is ChildNodes[1]) and stays null when the anchor has
                                // no items.
                                if (anchorNode.ChildNodes[1].ChildNodes.Count > 0)
                                {
                                    stereotypeId = anchorNode.ChildNodes[1].ChildNodes[0].Attributes["Stereotype"].InnerText;
                                }
                            }
                            // this catch exists to prevent the trigger of NullReferenceException. Said exception is trigged when objects are in the serialization but not on the table.
                            catch { }//do nothing
                            
                            // The template is looked up by its saved name and that stereotype, and
                            // is null when the model no longer has it.
                            template = LoggedInModels.Instance[modelLoggedIn].GetBuildingBlockTemplate(bbtName, stereotypeId);
                            
                            //to catch out of context BBT
                            var uuid = anchorNode.Attributes["UUID"].InnerText;
                            
                            // Anchors whose UUID is no longer among the model's roots are skipped,
                            // so none of their cells are monitored again.
                            ITableElementNode rootNode = LoggedInModels.Instance[modelLoggedIn].Roots[uuid];
                            
                            if (rootNode == null)
                            {
                                continue;
                            }

                            // An unnamed template is never reported and a name already in
                            // MissingTemplates is not reported again. The anchor is still rebuilt
                            // without a template, but ModifyCell is then skipped for all its
                            // cells.
                            if (template == null && !MissingTemplates.Contains(bbtName) && !string.IsNullOrEmpty(bbtName))
                            {
                                WindowManager.ShowInformation(
                                    string.Format(Resources.ExcelTemplateDeleted, bbtName),
                                    MessageBoxButton.OK, Resources.MessageTitleLoading);
                                MissingTemplates.Add(bbtName);
                            }

                            var correctRange = true;
                            Excel.Range range = null;

                            // The anchor's range is the union of the ranges of all its saved cell
                            // names; if any name no longer resolves, the whole anchor is skipped.
                            // For example, names resolving to A1 and B1 give the range A1,B1.
                            foreach (XmlNode mocNode in anchorNode.ChildNodes[0].ChildNodes)
                            {
                                var cellRange = mocNode.Attributes["CellName"].InnerText;

                                if (ExcelCOMMethods.Instance.GetRange(cellRange) == null)
                                {
                                    correctRange = false;
                                    break;
                                }

                                if(range == null)
                                {
                                    range = ExcelCOMMethods.Instance.GetRange(cellRange);
                                }
                                else
                                {
                                    range = ExcelCOMMethods.Instance.Union(range,
                                                                           ExcelCOMMethods.Instance.GetRange(cellRange));
                                }
                            }

                            if (!correctRange)
                            {
                                // out of bounds cells
                                continue;
                            }

                            // The union range is passed in both range positions of the new anchor,
                            // which is registered under the root element's UUID.
                            ExcelManagedObjects.Instance(sheet).AddedInDocument(rootNode.Element.UUID,
                                   new AnchorObject(rootNode.Element.UUID, range, range,
                                                    rootNode.Element.Model, true, null));

                            ((AnchorObject)ExcelManagedObjects.Instance(sheet)[rootNode.Element.UUID].AnchorObject).BuildingBlockTemplate = template;

                            // Each cell's record is rebuilt with StartMonitor before ModifyCell
                            // runs, because ModifyCell and the FirstOrDefault lambda both read the
                            // PropertyName stored in that record under the cell name.
                            foreach (XmlNode cellNode in anchorNode.ChildNodes[0].ChildNodes)
                            {
                                var cellName = cellNode.Attributes["CellName"].InnerText;
                                var propertyName = cellNode.Attributes["PropertyName"].InnerText;
                                var cellType = cellNode.Attributes["CellType"].InnerText;

                                //The Properites will be checked when the root node is added into the document
                                ExcelManagedObjectCells.Instance(sheet).StartMonitor(rootNode.Element.UUID,
                                   ExcelCOMMethods.Instance.GetRange(cellName),
                                    (ManagedObjectCellType)Enum.Parse(typeof(ManagedObjectCellType), cellType),
                                        propertyName,
                                        ExcelManagedObjects.Instance(sheet)[rootNode.Element.UUID].AnchorObject, cellName);

                                // Anchor cells are written with isAnchorName true, so they get
                                // only template text and never model values.
                                if (!string.IsNullOrEmpty(bbtName) && template != null)
                                {
                                    ModifyCell(ExcelCOMMethods.Instance.GetRange(cellName),
                                        template.Cells.FirstOrDefault(p => (p.Identifier == ExcelManagedObjectCells.Instance(sheet)[cellName].PropertyName)), rootNode, true);
                                }
                            }

                            //now the items under
                            range = null;

                            // Checks first that every item cell name still resolves; one that does
                            // not drops all items of this anchor and leaves its TableRange unset,
                            // while the anchor added above stays registered.
                            foreach (XmlNode itemNode in anchorNode.ChildNodes[1].ChildNodes)
                            {
                                foreach (XmlNode mocNode in itemNode.FirstChild.ChildNodes)
                                {
                                    var cellRange = mocNode.Attributes["CellName"].InnerText;

                                    if (ExcelCOMMethods.Instance.GetRange(cellRange) == null)
                                    {
                                        correctRange = false;
                                        break;
                                    }

                                    if (range == null)
                                    {
                                        range = ExcelCOMMethods.Instance.GetRange(cellRange);
                                    }
                                    else
                                    {
                                        range = ExcelCOMMethods.Instance.Union(range,
                                                                               ExcelCOMMethods.Instance.GetRange(cellRange));
                                    }
                                }
                            }

                            if (!correctRange)
                            {
                                // out of bounds items not added
                                continue;
                            }

                            // tableRange is built per item from the item's range and its column
                            // count, starting with an extra band for the first item, and is stored
                            // on the anchor as TableRange after the loop.
                            Excel.Range tableRange = null;
                            foreach (XmlNode itemNode in anchorNode.ChildNodes[1].ChildNodes)
                            {
                                var bbt = itemNode.Attributes["Template"].InnerText;
                                var uuidTable = itemNode.Attributes["UUID"].InnerText;
                                
                                range = null;

                                foreach (XmlNode mocNode in itemNode.FirstChild.ChildNodes)
                                {
                                    var cellRange = mocNode.Attributes["CellName"].InnerText;

                                    if (ExcelCOMMethods.Instance.GetRange(cellRange) == null)
                                    {
                                        correctRange = false;
                                        break;
                                    }

                                    if (range == null)
                                    {
                                        range = ExcelCOMMethods.Instance.GetRange(cellRange);
                                    }
                                    else
                                    {
                                        range = ExcelCOMMethods.Instance.Union(range,
                                                                               ExcelCOMMethods.Instance.GetRange(cellRange));
                                    }
                                }

                                // An item with no saved cells has no range and adds nothing to
                                // tableRange.
                                if (range == null)
                                {
                                    continue;
                                }

                                if (tableRange == null)
                                {
                                    tableRange = ExcelCOMMethods.Instance.GetRange(ExcelCOMMethods.Instance.GetRange(range, 0, 1), ExcelCOMMethods.Instance.GetRange(range, 0, ExcelCOMMethods.Instance.GetColumnsCount(range)));
                                }

                                tableRange = ExcelCOMMethods.Instance.Union(tableRange, ExcelCOMMethods.Instance.GetRange(ExcelCOMMethods.Instance.GetRange(range, 1, 1), ExcelCOMMethods.Instance.GetRange(range, 0, ExcelCOMMethods.Instance.GetColumnsCount(range))));

                                // tableRange was already extended, so an item whose element is no
                                // longer a root still counts toward the table range but is not
                                // registered.
                                ITableElementNode rootNodeTable = LoggedInModels.Instance[modelLoggedIn].Roots[uuidTable];


                                if (rootNodeTable == null)
                                {
                                    continue;
                                }

                                // The item is registered with its saved template name, the
                                // stereotype of the live element and start and end cells taken
                                // from its range, and it is attached to the anchor built above.
                                ExcelManagedObjects.Instance(sheet).AddedInDocument(rootNodeTable.Element.UUID,
                                    new ManagedObject(rootNodeTable.Element.UUID, bbt, rootNodeTable.ElementStereotype.Uuid, 
                                    ExcelCOMMethods.Instance.GetRange(range, 1, 1), 
                                    ExcelCOMMethods.Instance.GetRange(range, 1, ExcelCOMMethods.Instance.GetColumnsCount(range)), 
                                    ExcelManagedObjects.Instance(sheet)[rootNode.Element.UUID].AnchorObject as Shared.Interfaces.ExcelInterfaces.IAnchor));


                                foreach (XmlNode cellNode in itemNode.FirstChild.ChildNodes)
                                {
                                    var cellName = cellNode.Attributes["CellName"].InnerText;
                                    var propertyName = cellNode.Attributes["PropertyName"].InnerText;
                                    var cellType = cellNode.Attributes["CellType"].InnerText;

                                    //The properties will be checked when the root node is added into the document
                                    ExcelManagedObjectCells.Instance(sheet).StartMonitor(rootNodeTable.Element.UUID,
                                       ExcelCOMMethods.Instance.GetRange(cellName),
                                        (ManagedObjectCellType)Enum.Parse(typeof(ManagedObjectCellType), cellType),
                                       propertyName,
                                       ExcelManagedObjects.Instance(sheet)[rootNodeTable.Element.UUID].ManagedObject, cellName);

                                    // Item cells are filled from the anchor's template, not from
                                    // the item's own Template attribute, and with isAnchorName
                                    // false, so their model values are written.
                                    if (!string.IsNullOrEmpty(bbtName) && template != null)
                                    {
                                        ModifyCell(ExcelCOMMethods.Instance.GetRange(cellName),
                                            template.Cells.FirstOrDefault(p => (p.Identifier == ExcelManagedObjectCells.Instance(sheet)[cellName].PropertyName)), rootNodeTable);
                                    }
                                }
                            }

                            ((AnchorObject)ExcelManagedObjects.Instance(sheet)[rootNode.Element.UUID].AnchorObject).TableRange = tableRange;                            
                        }

                    }
                }
            }
        }
    }
}
