using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Office.Interop.Word;
using Range = Microsoft.Office.Interop.Word.Range;
using SOLNONEX.Office.ApplicationController.Classes;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.IR4W.Utils.WordModels;
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls.Synchronization;
using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.IR4W
{
    /// <summary>
    /// The requirements in a document. A requirement is a building block gallery control titled
    /// with its model's building block title (GetBuildingBlockTitle); its Tag is the element's
    /// UUID and its BuildingBlockCategory "stereotype UUID>template name". The controls inside it
    /// hold the element's values: the Tag is the cell's identifier (its UUID once bound), the
    /// Title the value's type. An anchor is a control of the same title whose Tag starts with
    /// "Anchor" and whose BuildingBlockCategory is the UUID of the container the requirements
    /// below it belong to. An offline requirement carries its template's name as category.
    /// </summary>
    public sealed partial class ThisAddIn
    {
        private const string AnchorTag = "Anchor";

        #region Finding controls

        /// <summary>
        /// "model name/model type/repository": the title of the model's requirements and anchors.
        /// </summary>
        public string GetBuildingBlockTitle(IModel model)
        {
            if (model == null)
                return null;
            return model.Name + "/" + model.ModelType + "/" + model.Repository;
        }

        private static IEnumerable<ContentControl> AllControls(PlugInClone session)
        {
            if (session == null || session.DocumentAttached == null)
                return Enumerable.Empty<ContentControl>();
            return session.DocumentAttached.ContentControls.Cast<ContentControl>();
        }

        private static bool IsAnchor(ContentControl control) => control.Tag != null && control.Tag.StartsWith(AnchorTag);

        public ContentControl GetContentControlByID(PlugInClone session, string id)
        {
            if (string.IsNullOrEmpty(id))
                return null;
            return AllControls(session).FirstOrDefault(c => c.ID == id);
        }

        /// <summary>
        /// The outermost control whose Tag is the UUID: a requirement, not one of its values.
        /// </summary>
        public ContentControl GetContentControlByUUID(PlugInClone session, string uuid)
        {
            if (string.IsNullOrEmpty(uuid))
                return null;
            return AllControls(session).FirstOrDefault(c => uuid.Equals(c.Tag) && c.ParentContentControl == null);
        }

        public ContentControl GetAnchorByID(PlugInClone session, string id)
        {
            var control = GetContentControlByID(session, id);
            return control != null && IsAnchor(control) ? control : null;
        }

        /// <summary>
        /// The outermost control around the given one (itself when it has no parent).
        /// </summary>
        public ContentControl GetParentOfContentControl(ContentControl control)
        {
            while (control != null && control.ParentContentControl != null)
                control = control.ParentContentControl;
            return control;
        }

        /// <summary>
        /// Anchor control ID -> UUID of its container, for the anchors of the model.
        /// </summary>
        public Dictionary<string, string> SearchForAllAnchorsOfModel(PlugInClone session, IModel model)
        {
            var title = GetBuildingBlockTitle(model);
            return AllControls(session).Where(c => IsAnchor(c) && title != null && title.Equals(c.Title))
                .ToDictionary(c => c.ID, c => c.BuildingBlockCategory);
        }

        /// <summary>
        /// The nearest anchor of the logged-in model that ends before the range, or null.
        /// </summary>
        public ContentControl SearchForAnchor(PlugInClone session, Range range)
        {
            var title = GetBuildingBlockTitle(session.TaskPane.Janus.LoggedInModel);
            return AllControls(session).Where(c => IsAnchor(c) && title.Equals(c.Title) && c.Range.End <= range.Start)
                .OrderByDescending(c => c.Range.End).FirstOrDefault();
        }

        /// <summary>
        /// The container the range belongs to (the UUID its nearest anchor names, "" when none) and
        /// the template of the requirement around the range ("" when none).
        /// </summary>
        public void SearchForParent(PlugInClone session, Range range, out string parentUUID, out string sectionUUID)
        {
            var anchor = SearchForAnchor(session, range);
            parentUUID = anchor != null ? anchor.BuildingBlockCategory ?? "" : "";
            var requirement = GetParentOfContentControl(range.ParentContentControl);
            sectionUUID = requirement != null && !IsAnchor(requirement) ? WordDocumentStatusRecorderModel.GetControlDetails(requirement)[1] : "";
        }

        /// <summary>
        /// "stereotype UUID>template name" of the requirement as [stereotype, template].
        /// </summary>
        public List<string> GetBuildingBlockTemplateDetailsByUUID(PlugInClone session, string uuid, IModel model)
        {
            var control = GetContentControlByUUID(session, uuid);
            return control == null ? null : WordDocumentStatusRecorderModel.GetControlDetails(control);
        }

        /// <summary>
        /// The templates the given requirement controls use.
        /// </summary>
        public List<BuildingBlockTemplate> TemplatesUsed(PlugInClone session, Dictionary<string, ContentControl> allControls, IModel model)
        {
            var result = new List<BuildingBlockTemplate>();
            foreach (var control in allControls.Values)
            {
                var details = WordDocumentStatusRecorderModel.GetControlDetails(control);
                var template = Globals.Ribbons.InnoreqRibbon.GetTemplate(session, details[1], details[0]);
                if (template != null && !result.Contains(template))
                    result.Add(template);
            }
            return result;
        }

        /// <summary>
        /// Requirement control ID -> element UUID of the offline requirements below the anchor and
        /// before the next one.
        /// </summary>
        public Dictionary<string, string> GetAllOfflineRequirementsUnderTheAnchor(PlugInClone session, ContentControl anchor)
        {
            var next = AllControls(session).Where(c => IsAnchor(c) && c.Range.Start > anchor.Range.End).Select(c => c.Range.Start).DefaultIfEmpty(int.MaxValue).Min();
            return AllControls(session)
                .Where(c => c.ParentContentControl == null && c.Range.Start > anchor.Range.End && c.Range.End < next
                            && session.TaskPane.Janus.OfflineRequirementsList.ContainsKey(c.ID))
                .ToDictionary(c => c.ID, c => c.Tag);
        }

        /// <summary>
        /// The offline requirement of the element and the offline requirements of its sons, under the anchor.
        /// </summary>
        public Dictionary<string, string> GetAllOfflineSonsUnderTheAnchor(PlugInClone session, ContentControl anchor, ITableElementNode element)
        {
            var uuids = new List<string>();
            void collect(ITableElementNode node)
            {
                if (node.Element != null) uuids.Add(node.Element.UUID);
                foreach (var son in node.Sons) collect(son);
            }
            collect(element);
            return GetAllOfflineRequirementsUnderTheAnchor(session, anchor).Where(p => uuids.Contains(p.Value)).ToDictionary(p => p.Key, p => p.Value);
        }

        /// <summary>
        /// The requirement's range with its control, so that cutting it moves the whole requirement.
        /// </summary>
        public Range GetBuildingBlockRangeForRearrange(PlugInClone session, string uuid)
        {
            var control = GetContentControlByUUID(session, uuid);
            if (control == null)
                return null;
            return session.DocumentAttached.Range(control.Range.Start - 1, control.Range.End + 1);
        }

        /// <summary>
        /// A range that lies outside every control: moved behind the outermost control it falls into.
        /// </summary>
        public Range ValidateRange(PlugInClone session, Range range)
        {
            var outer = GetParentOfContentControl(range.ParentContentControl);
            if (outer == null)
                return range;
            int end = outer.Range.End + 1;
            return session.DocumentAttached.Range(end, end);
        }

        #endregion

        #region Inserting and removing requirements

        /// <summary>
        /// Inserts the template at the range as a requirement of the element, binds its values to
        /// the element's cells and registers it; returns the new control's ID. id names the control
        /// this one replaces, if any.
        /// </summary>
        public string RequirementInsertionMethod(PlugInClone session, Range range, BuildingBlockTemplate template, ITableElement element, string id)
        {
            if (template == null || element == null)
                return null;
            var previous = session.TaskPane.IsBinding;
            try
            {
                session.TaskPane.IsBinding = true;
                range = ValidateRange(session, range);
                range.InsertXML(template.Range);
                var control = session.DocumentAttached.ContentControls.Add(WdContentControlType.wdContentControlBuildingBlockGallery, range);
                control.Title = GetBuildingBlockTitle(element.Model ?? session.TaskPane.Janus.LoggedInModel);
                control.Tag = element.UUID;
                control.BuildingBlockCategory = template.StereotypeUuid + ">" + template.Name;
                foreach (ContentControl value in control.Range.ContentControls)
                {
                    if (value.Tag == null || value.Tag.StartsWith("^") || !element.CellExists(value.Tag))
                        continue;
                    var cell = element.GetCell(value.Tag);
                    value.Tag = cell.UUID ?? value.Tag;
                    if (value.PlaceholderText == null)
                        value.SetPlaceholderText(null, null, cell.Name ?? value.Title ?? "");
                    WriteCell(value, cell);
                }
                if (!string.IsNullOrEmpty(id))
                    session.TaskPane.Janus.ExistingBuildingBlocksInDocument.RemoveByID(id);
                session.TaskPane.Janus.ExistingBuildingBlocksInDocument.AddNewBuildingBlock(element, control.ID);
                return control.ID;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex);
            }
            finally
            {
                session.TaskPane.IsBinding = previous;
            }
            return null;
        }

        /// <summary>
        /// Inserts an anchor for the container at the range.
        /// </summary>
        public ContentControl InsertAnchorBlockInRange(PlugInClone session, Range range, IModel model, ITableElement container)
        {
            try
            {
                range = ValidateRange(session, range);
                range.Text = container.StrName ?? container.UUID;
                var anchor = session.DocumentAttached.ContentControls.Add(WdContentControlType.wdContentControlBuildingBlockGallery, range);
                anchor.Title = GetBuildingBlockTitle(model);
                anchor.Tag = AnchorTag + model.Repository;
                anchor.BuildingBlockCategory = container.UUID;
                anchor.LockContents = true;
                session.TaskPane.Janus.AnchorList.Add(anchor.ID);
                return anchor;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex);
            }
            return null;
        }

        /// <summary>
        /// The cells of a new offline element: its name and its text as the template's type names them.
        /// </summary>
        public Dictionary<string, ITableCell> ExtractCellsFromOfflineElementControl(PlugInClone session, string templateName, ITableElement element, string name, string formatedName)
        {
            var textIdentifier = KnownType.GetFlowFieldIdentifier(templateName, null) ?? KVattrToString.ReqText;
            return new Dictionary<string, ITableCell>
            {
                { KVattrToString.ElNamedElementName, new TableCell(KVattrToString.ElNamedElementName, name, null, TYPE.String, element, false, Guid.NewGuid().ToString()) { Identifier = KVattrToString.ElNamedElementName } },
                { textIdentifier, new TableCell(textIdentifier, formatedName ?? name, null, TYPE.FlowText, element, true, Guid.NewGuid().ToString()) { Identifier = textIdentifier } }
            };
        }

        /// <summary>
        /// Inserts an offline requirement: a control for the element holding one control per cell.
        /// </summary>
        public ContentControl InsertOfflineRequirement(PlugInClone session, ITableElement element, Range range, string templateName)
        {
            try
            {
                var requirement = InsertOfflineControls(session.DocumentAttached, element, ValidateRange(session, range), templateName, GetBuildingBlockTitle(session.TaskPane.Janus.LoggedInModel));
                session.TaskPane.Janus.OfflineRequirementsList[requirement.ID] = element.UUID;
                return requirement;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex);
            }
            return null;
        }

        /// <summary>
        /// The controls of an offline requirement at the range, as its conversion reads them: one
        /// per cell, tagged with the cell's identifier and showing the cell's name while empty, the
        /// text in a gallery control; around them the requirement's control.
        /// </summary>
        public static ContentControl InsertOfflineControls(Document document, ITableElement element, Range range, string templateName, string title)
        {
            int start = range.Start;
            int position = start;
            foreach (var cell in element.Cells.Values.ToList())
            {
                var text = PlainText(cell.Value);
                document.Range(position, position).Text = text;
                var value = document.ContentControls.Add(cell.Type == TYPE.FlowText ? WdContentControlType.wdContentControlBuildingBlockGallery : WdContentControlType.wdContentControlText,
                    document.Range(position, position + text.Length));
                value.Tag = cell.Identifier;
                value.Title = cell.Type.ToString();
                value.SetPlaceholderText(null, null, cell.Name ?? cell.Identifier);
                position = value.Range.End + 1;
            }
            var requirement = document.ContentControls.Add(WdContentControlType.wdContentControlBuildingBlockGallery, document.Range(start, position));
            requirement.Title = title;
            requirement.Tag = element.UUID;
            requirement.BuildingBlockCategory = templateName;
            return requirement;
        }

        /// <summary>
        /// Takes a converted offline requirement out of the list; its caller reads the control's
        /// values and then deletes it.
        /// </summary>
        public void RemoveOfflineRequirement(PlugInClone session, string uuid, string id)
        {
            session.TaskPane.Janus.OfflineRequirementsList.Remove(id);
        }

        /// <summary>
        /// The offline requirement takes another offline template (its category), keeping its values.
        /// </summary>
        public void ChangeOfflineTemplate(PlugInClone session, string id, string templateName)
        {
            var control = GetContentControlByID(session, id);
            if (control == null || string.IsNullOrEmpty(templateName))
                return;
            control.BuildingBlockCategory = templateName;
        }

        public void DeleteContentControlWithID(PlugInClone session, string id)
        {
            var control = GetContentControlByID(session, id);
            if (control == null)
                return;
            foreach (ContentControl inner in control.Range.ContentControls)
            {
                inner.LockContentControl = false;
                inner.LockContents = false;
            }
            control.LockContentControl = false;
            control.LockContents = false;
            control.Delete(true);
            session.TaskPane.Janus.ExistingBuildingBlocksInDocument.RemoveByID(id);
        }

        /// <summary>
        /// Removes the element from the document's stored data.
        /// </summary>
        public void RemoveElementFromXml(PlugInClone session, ITableElement element)
        {
            DocumentStatusRecorder.RemoveElementInDocumentFromXml(element.Model ?? session.TaskPane.Janus.LoggedInModel, element.UUID, session.DocumentAttached.CustomXMLParts);
        }

        /// <summary>
        /// Selects the control's contents.
        /// </summary>
        public void SelectBuildingBlockWithID(PlugInClone session, string id)
        {
            GetContentControlByID(session, id)?.Range.Select();
        }

        /// <summary>
        /// A copy of the requirement, inserted after it, for an element of the given stereotype.
        /// </summary>
        public ContentControl CloneRequirement(PlugInClone session, ContentControl requirement, IModel model, string stereotypeUuid)
        {
            int end = requirement.Range.End + 1;
            var range = session.DocumentAttached.Range(end, end);
            range.InsertXML(session.DocumentAttached.Range(requirement.Range.Start - 1, requirement.Range.End + 1).WordOpenXML);
            var clone = GetParentOfContentControl(session.DocumentAttached.Range(range.Start + 1, range.Start + 1).ParentContentControl);
            if (clone != null)
            {
                var details = WordDocumentStatusRecorderModel.GetControlDetails(requirement);
                clone.BuildingBlockCategory = stereotypeUuid + ">" + details[1];
                clone.Title = GetBuildingBlockTitle(model);
            }
            return clone;
        }

        #endregion

        #region Values

        /// <summary>
        /// Writes the cell's value from the model into its control in the document.
        /// </summary>
        public void DataBindingFromServer(PlugInClone session, ITableCell cell, ITableElement element)
        {
            var requirement = GetContentControlByUUID(session, element.UUID);
            if (requirement == null)
                return;
            var previous = session.TaskPane.IsBinding;
            session.TaskPane.IsBinding = true;
            try
            {
                foreach (ContentControl value in requirement.Range.ContentControls)
                {
                    if (cell.UUID != null && cell.UUID.Equals(value.Tag) || cell.Identifier != null && cell.Identifier.Equals(value.Tag))
                        WriteCell(value, cell);
                }
            }
            finally
            {
                session.TaskPane.IsBinding = previous;
            }
        }

        /// <summary>
        /// Takes the value the user wrote in the control into the cell: the rich text as a flow
        /// document when given, else the control's text; the placeholder counts as empty.
        /// </summary>
        public void DataBindingFromWord(PlugInClone session, ITableCell cell, ITableElementNode node, string openXml, string placeholder, ContentControl control)
        {
            var previous = session.TaskPane.IsBindingFromWord;
            session.TaskPane.IsBindingFromWord = true;
            try
            {
                var text = control.Range.Text;
                if (text != null && text.Equals(placeholder))
                    text = "";
                cell.Value = openXml ?? text;
                node.Element.HasChanged = true;
            }
            finally
            {
                session.TaskPane.IsBindingFromWord = previous;
            }
        }

        /// <summary>
        /// Puts a paragraph mark before the rich text control's value, so that a value written
        /// into it starts on a line of its own.
        /// </summary>
        public void AddValueBeforeOfWordOpenXML(PlugInClone session, ContentControl control, bool isLast)
        {
            if (!isLast && control.Range.Text != null && !control.Range.Text.StartsWith("\r"))
                control.Range.InsertBefore("\r");
        }

        /// <summary>
        /// After the synchronisation gave the requirement another element: its values are bound
        /// to the new element's cells.
        /// </summary>
        public void AttachEventsToNewRequirements(PlugInClone session, ContentControl control, ITableElementNode oldElement, ITableElementNode newElement, BuildingBlockTemplate template)
        {
            foreach (ContentControl value in control.Range.ContentControls)
            {
                var oldCell = oldElement.Element.Cells.Values.FirstOrDefault(c => c.UUID != null && c.UUID.Equals(value.Tag));
                if (oldCell != null && newElement.Element.CellExists(oldCell.Identifier))
                    value.Tag = newElement.Element.GetCell(oldCell.Identifier).UUID;
            }
            session.TaskPane.Settings.AttachPropertyChangeToCells(newElement.Element);
        }

        /// <summary>
        /// Sets each link field (a control whose Title is "URI") to the element's link.
        /// </summary>
        public void UpdateAllURIFields(PlugInClone session)
        {
            foreach (var control in AllControls(session).Where(c => "URI".Equals(c.Title)))
            {
                var requirement = GetParentOfContentControl(control);
                if (requirement == null || requirement == control)
                    continue;
                var node = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots[requirement.Tag];
                if (node != null && node.Element.CellExists(control.Tag))
                    WriteCell(control, node.Element.GetCell(control.Tag));
            }
        }

        private static void WriteCell(ContentControl control, ITableCell cell)
        {
            var locked = control.LockContents;
            control.LockContents = false;
            control.Range.Text = PlainText(cell.Value);
            control.LockContents = locked;
        }

        /// <summary>
        /// The text of a value; a rich text value is a flow document.
        /// </summary>
        internal static string PlainText(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "";
            if (!value.StartsWith("<FlowDocument"))
                return value;
            var xml = new XmlDocument { XmlResolver = null };
            xml.LoadXml(value);
            return string.Join("\r", xml.DocumentElement.ChildNodes.Cast<XmlNode>().Select(n => n.InnerText));
        }

        #endregion

        #region Scanning the document

        /// <summary>
        /// Registers the requirements of the model found in the document and the offline ones;
        /// counts the offline ones.
        /// </summary>
        public void ScanForExistingBuildingBlocks(PlugInClone session, TableElementNodeList allNodes, out int numberOfOfflineBuildingBlocks, Dictionary<string, Dictionary<string, string>> xmlData, WordDocumentStatusRecorderModel documentRecorder)
        {
            numberOfOfflineBuildingBlocks = 0;
            var model = session.TaskPane.Janus.LoggedInModel;
            var title = GetBuildingBlockTitle(model);
            session.TaskPane.Janus.AnchorList.Clear();
            foreach (var control in AllControls(session).Where(c => c.ParentContentControl == null && c.Title != null).ToList())
            {
                if (IsAnchor(control))
                {
                    session.TaskPane.Janus.AnchorList.Add(control.ID);
                    continue;
                }
                if (control.BuildingBlockCategory != null && !control.BuildingBlockCategory.Contains(">"))
                {
                    numberOfOfflineBuildingBlocks++;
                    session.TaskPane.Janus.OfflineRequirementsList[control.ID] = control.Tag;
                    continue;
                }
                if (!control.Title.Equals(title))
                    continue;
                var node = allNodes[control.Tag];
                if (node == null)
                    continue;
                node.IsDisplayed = true;
                session.TaskPane.Janus.ExistingBuildingBlocksInDocument.AddNewBuildingBlock(node.Element, control.ID);
            }
        }

        /// <summary>
        /// Fills the ribbon's template lists with the templates of the session's model.
        /// </summary>
        public void UpdateTemplates(PlugInClone session)
        {
            UpdateTemplates(session, AllControls(session).Where(c => c.ParentContentControl == null && c.Tag != null && !IsAnchor(c))
                .GroupBy(c => c.Tag).ToDictionary(g => g.Key, g => g.First()));
        }

        public void UpdateTemplates(PlugInClone session, Dictionary<string, ContentControl> allContentControls)
        {
            var model = session.TaskPane.Janus.LoggedInModel;
            if (model == null || model.ModelType == ModelType.Offline)
            {
                Globals.Ribbons.InnoreqRibbon.AddOflineTemplates();
                return;
            }
            Globals.Ribbons.InnoreqRibbon._StoreAllTemplateForModel(session, model, allContentControls, true);
        }

        #endregion

        #region Selection and template editing

        /// <summary>
        /// The selection entered a control: the ribbon offers to delete it, to convert the offline
        /// requirements below an anchor, and shows the template of the requirement it belongs to.
        /// </summary>
        public void TriggerVstoDocumentContentControlOnEnter(ContentControl contentControl)
        {
            if (IsConversionBeingMade || contentControl == null)
                return;
            try
            {
                var session = DocumentSessionManager.Instance.SessionGet(GetUUIDOfDocument());
                if (session == null || session.TaskPane == null)
                    return;
                var requirement = GetParentOfContentControl(contentControl);
                session.TaskPane.ValueOnEnter = contentControl.Range.Text;
                var ribbon = Globals.Ribbons.InnoreqRibbon;
                var model = session.TaskPane.Janus.LoggedInModel;
                // Delete takes a field being made for a template, else the requirement or anchor
                // entered, but not the requirement whose template is being edited.
                var fields = session.TaskPane.CreateBuildingBlock.IDsOfCreationFields;
                var target = fields.Contains(contentControl.ID) ? contentControl : requirement;
                if (fields.Contains(target.ID) || target.BuildingBlockCategory != null && !session.TaskPane.CreateBuildingBlock.IsEditingMode)
                    ribbon.ChangeValueOfRibbonControl(session, ribbon.buttonRibbonDeleteRequirement.Id, null, target.ID, true, null, null, ribbon.buttonRibbonDeleteRequirement.GetType().ToString());
                // Convert turns the offline requirements below an anchor of the model into requirements of it.
                if (IsAnchor(requirement) && requirement.Title == GetBuildingBlockTitle(model))
                    ribbon.ChangeValueOfRibbonControl(session, ribbon.buttonRibbonConvertOffline.Id, null, null, true, null, null, ribbon.buttonRibbonConvertOffline.GetType().ToString());
                if (requirement != null && !IsAnchor(requirement) && requirement.BuildingBlockCategory != null)
                {
                    var details = WordDocumentStatusRecorderModel.GetControlDetails(requirement);
                    // The templates it may change to: the offline templates of its type offline,
                    // else the model's templates (of its stereotype when it is a requirement of the model).
                    var offline = !requirement.BuildingBlockCategory.Contains(">");
                    var names = offline && model != null && model.ModelType == ModelType.Offline
                        ? KnownType.GetCompatibleOfflineTemplates(requirement.BuildingBlockCategory) ?? new List<string>()
                        : session.TaskPane.Janus.BuildingBlockTemplates.Keys.Where(t => offline || t.StereotypeUuid == details[0]).Select(t => t.Name).Distinct().ToList();
                    var items = names.Select(name =>
                    {
                        var item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                        item.Label = name;
                        return item;
                    }).ToArray();
                    ribbon.ChangeValueOfRibbonControl(session, ribbon.comboBoxRibbonTemplate.Id, offline ? requirement.BuildingBlockCategory : details[1],
                        offline ? "Offline%" + requirement.ID : requirement.ID, true, items, true, ribbon.comboBoxRibbonTemplate.GetType().ToString());
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex, false);
            }
        }

        /// <summary>
        /// The selection left a control: delete and convert are off again, a changed value goes into its cell.
        /// </summary>
        public void TriggerVstoDocumentContentControlOnExit(ContentControl contentControl)
        {
            if (IsConversionBeingMade || contentControl == null)
                return;
            try
            {
                var session = DocumentSessionManager.Instance.SessionGet(GetUUIDOfDocument());
                if (session == null || session.TaskPane == null)
                    return;
                var ribbon = Globals.Ribbons.InnoreqRibbon;
                ribbon.ChangeValueOfRibbonControl(session, ribbon.buttonRibbonDeleteRequirement.Id, null, "", false, null, null, ribbon.buttonRibbonDeleteRequirement.GetType().ToString());
                ribbon.ChangeValueOfRibbonControl(session, ribbon.buttonRibbonConvertOffline.Id, null, null, false, null, null, ribbon.buttonRibbonConvertOffline.GetType().ToString());
                if (session.TaskPane.IsBinding)
                    return;
                ExitSelectedRequirement(session, contentControl);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex, false);
            }
        }

        /// <summary>
        /// Takes the value of the control into the cell it shows, when it changed.
        /// </summary>
        public void ExitSelectedRequirement(PlugInClone session, ContentControl contentControl)
        {
            if (contentControl == null || contentControl.ParentContentControl == null)
                return;
            var requirement = GetParentOfContentControl(contentControl);
            var node = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots[requirement.Tag];
            if (node == null)
                return;
            var cell = node.Element.Cells.Values.FirstOrDefault(c => c.UUID != null && c.UUID.Equals(contentControl.Tag));
            if (cell == null || (contentControl.Range.Text ?? "").Equals(PlainText(cell.Value)))
                return;
            DataBindingFromWord(session, cell, node, null, contentControl.PlaceholderText?.Value, contentControl);
        }

        /// <summary>
        /// The template being edited becomes editable.
        /// </summary>
        public void UnlockSelectedBuildingBlock(PlugInClone session, ContentControl editedTemplate)
        {
            if (editedTemplate == null)
                return;
            editedTemplate.LockContentControl = false;
            editedTemplate.LockContents = false;
        }

        /// <summary>
        /// Leaves the editing of a template: the edited copy goes and the requirement comes back
        /// (EndEditingTemplate). With ask, the user is asked first and may stay. True when the
        /// editing was left.
        /// </summary>
        public bool ExitingAnEditedTemplate(PlugInClone session, bool ask = false)
        {
            var createBuildingBlock = session.TaskPane.CreateBuildingBlock;
            if (!createBuildingBlock.IsEditingMode || createBuildingBlock.EditedTemplate == null)
                return true;
            if (ask && WindowManager.ShowQuestion(Shared.Internationalization.Resources.MessageTitleUpdateBBTs, Shared.Internationalization.Resources.MessageTitleUpdateBBTs,
                    System.Windows.MessageBoxButton.YesNo) != System.Windows.MessageBoxResult.Yes)
                return false;
            EndEditModeRibbonRefresh(session);
            Globals.Ribbons.InnoreqRibbon.EndEditingTemplate(session);
            return true;
        }

        /// <summary>
        /// The ribbon and the task pane return from editing a template to inserting requirements.
        /// </summary>
        public void EndEditModeRibbonRefresh(PlugInClone session)
        {
            Globals.Ribbons.InnoreqRibbon.EnableRequirementCreation();
            session.TaskPane.tabAddBuildingBlock.IsSelected = true;
        }

        #endregion
    }
}
