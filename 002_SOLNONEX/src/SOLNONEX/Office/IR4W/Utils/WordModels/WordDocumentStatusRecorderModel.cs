/*
 * Keeps a loaded model's elements in step with the Word content controls that carry their UUIDs.
 * Each control stores a "stereotype>template" pair in its BuildingBlockCategory; this code splits
 * that pair, rewrites old display-name entries to stereotype UUIDs, and uses the stereotype part
 * to rebuild elements found only in the document. ScanDocumentForValues walks the displayed
 * elements, finds each element's control, and pulls edited text from nested cell controls back
 * into the cells. Plain cells take the text directly, while rich-text cells go through a
 * FlowDocument conversion and DataBindingFromWord. All Word lookups, cached stereotypes and grid
 * refreshes go through the session kept by the constructor.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using static SOLNONEX.Office.IR4W.Globals;
using Globals = SOLNONEX.Office.IR4W.Globals;
using SOLNONEX.Office.IR4W.Utils.Conversion;
using System.Xml;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
using TableElement = SOLNONEX.Office.Shared.Classes.TableElement;
using SOLNONEX.Office.Shared.Controls.Synchronization;

namespace SOLNONEX.Office.IR4W.Utils.WordModels
{
    public partial class WordDocumentStatusRecorderModel : DocumentStatusRecorder
    {
        /// <summary>
        /// Passes the session's application controller to the base recorder and keeps the session
        /// for Word lookups and task-pane calls.
        /// </summary>
        public WordDocumentStatusRecorderModel(PlugInClone session,
            IModel model,
            Shared.Classes.TableElementNodeList roots,
            EventHandler<Shared.EventArgs.ValueUpdatedEventArgs> cellValueChanged,
            Dictionary<string, ITableElementNode> onlyInDocumentList,
            Microsoft.Office.Core.CustomXMLParts xmlParts)
           : base(model, roots, session.ApplicationController, cellValueChanged, onlyInDocumentList, xmlParts)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            _session = session;
        }

        /// <summary>
        /// A model counts as alternative only when both hold: the controller's model list does not
        /// contain it, and its type is Alternative.
        /// </summary>
        protected override bool IsAlternativeModel() => _session.ApplicationController.Models.IndexOf(_loadingModel) == -1 &&
                _loadingModel.ModelType == Shared.Enums.ModelType.Alternative;   

        /// <summary>
        /// The state is invalid when no Word document is open, no model is loading, or the element
        /// list is empty.
        /// </summary>
        protected override bool IsValidDocumentState()
        {
            if (ThisAddIn.Application.Documents.Count == 0 ||
                                      _loadingModel == null || _elementsList.Count == 0)
                return false;

            return true;
        }       

        protected override void AddToVisibleItems(string uuid, bool isRequirement, bool showAll)
        {
            _session.TaskPane.Settings.AddToVisibleItems(_session, uuid, isRequirement, showAll);
        }
               
        /// <summary>
        /// Refreshes the task pane grid so it shows the recorded changes.
        /// </summary>
        protected override void RefreshData()
        {
            _session.TaskPane.Janus.RefreshJanus(_session);
        }

        /// <summary>
        /// Returns null when no control carries the UUID or the control's stereotype part is empty.
        /// Otherwise the stereotype is resolved, and as a side effect the control's category is
        /// rewritten in the "uuid&gt;template" form.
        /// </summary>
        protected override IStereotype GetElementStereotype(string uuid)
        {
            ContentControl cc = ThisAddIn.GetContentControlByUUID(_session, uuid);
            if (cc == null)
                return null;

            var controlDetails = GetControlDetails(cc);

            if (string.IsNullOrEmpty(controlDetails[0]))
                return null;

            IStereotype validStereotype;
            // When the cached model has no stereotype list, the corrected value is null, so the
            // category is set to null and no stereotype is returned.
            cc.BuildingBlockCategory = CorrectStereotypeInElements(controlDetails, out validStereotype);

            return validStereotype;
        }

        /// <summary>
        /// to correct the stereotype transformation, the old way to save the stereotype, was by display name. It was changed to UUID.
        /// So to correct and preserva the older ones, we need to check for their type by searching in the model to get the correct stereotype.
        /// </summary>
        private string CorrectStereotypeInElements(List<string> controlDetails, out IStereotype validStereotype)
        {
            if (_session.TaskPane.Settings.CachedModels[_loadingModel].Stereotypes == null)
            {
                validStereotype = null;
                return null;
            }

            // The legacy lookup comes first: the stored part is matched against stereotype names
            // before it is treated as a UUID.
            IStereotype validStereotypeByUUID =
                    _session.TaskPane.Settings.CachedModels[_loadingModel].Stereotypes.
                    FirstOrDefault(p => p.Name.Equals(controlDetails[0]));

            if (validStereotypeByUUID != null)
            {
                validStereotype = validStereotypeByUUID;

                var templates = _session.TaskPane.Settings.CachedModels[_loadingModel].Stereotypes.
                        Where(p => p.Name.Equals(controlDetails[0])).ToList();

                // Several stereotypes may share a name, so the template name decides between them.
                // Break leaves only the inner loop, so the last stereotype whose supported
                // templates include the name is the one kept.
                if (templates.Count > 1)
                {
                    foreach (var template in templates)
                    {
                        var templatesAvailable = _session.TaskPane.GetSupportedTemplatesName(template.Uuid);

                        foreach (var templateAvailable in templatesAvailable)
                        {
                            if (templateAvailable.Equals(controlDetails[1]))
                            {
                                validStereotype = template;

                                break;
                            }
                        }
                    }
                }
                //Does not exist, try search by uuid
            }
            else
            {
                // No stereotype has that name, so the stored part is taken to be a UUID already.
                validStereotype = _session.TaskPane.Settings.CachedModels[_loadingModel].Stereotypes.
                    FirstOrDefault(p => p.Uuid.Equals(controlDetails[0]));
            }

            // With no match, the original text is returned unchanged. For example, "Req>Simple"
            // stays "Req>Simple", while a match named "Req" with UUID "u1" gives "u1>Simple".
            if (validStereotype == null)
                return controlDetails[0] + ">" + controlDetails[1];

            return validStereotype.Uuid + ">" + controlDetails[1];
        }

        /// <summary>
        /// Splits at the first '&gt;' only, so "a&gt;b&gt;c" gives ["a", "b&gt;c"]. With no '&gt;',
        /// IndexOf returns -1 and Substring throws before either slot is set, and the catch leaves
        /// both entries as "". A null control or category also yields ["", ""].
        /// </summary>
        internal static List<string> GetControlDetails(ContentControl control)
        {
            List<string> controlDetails = new List<string> { "", "" };

            try
            {
                if (control != null &&
                    control.BuildingBlockCategory != null)
                {
                    controlDetails[0] = control.BuildingBlockCategory.Substring(0, control.BuildingBlockCategory.IndexOf(">"));
                    controlDetails[1] = control.BuildingBlockCategory.Substring(control.BuildingBlockCategory.IndexOf(">") + 1);
                }
            }
            catch { }

            return controlDetails;
        }

        /// <summary>
        /// Synchronizes all elements in the loaded model that are added to the Model via Word.
        /// It compares the placeholder text of the content control with its value. If the text is different, attaches the new value and updates the requirement.
        /// </summary>
        public override void ScanDocumentForValues()
        {
            //if the document should be in view, set it to no to change the text
            bool isItInView = false;

            try
            {
                // Document view is switched off so control text can be changed. The finally block
                // restores it from the saved state even when an exception occurs.
                IR4W.Globals.Ribbons.InnoreqRibbon.DisableDocumentView(_session, out isItInView);

                // Displayed elements from both the model list and the document-only list are
                // scanned. Union also drops any node that appears in both.
                var elementsDisplayed = _elementsList.Where(p => p.IsDisplayed)
                                   .Union(OnlyInDocElements.Values.Where(p => p.IsDisplayed));

                // The last node is remembered so that its rich-text update avoids adding a
                // trailing paragraph.
                ITableElementNode lastElement = elementsDisplayed.LastOrDefault();

                foreach (ITableElementNode node in elementsDisplayed)
                {
                    try
                    {
                        if (node.Element != null)
                        {
                            var cc = ThisAddIn.GetContentControlByUUID(_session, node.Element.UUID);
                            if (cc == null)
                            {
                                // An element whose control has been deleted from the document is
                                // marked as not displayed and skipped.
                                node.IsDisplayed = false;
                                continue;
                            }

                            foreach (ContentControl control in cc.Range.ContentControls)
                            {
                                if (control.Title == null || control.Tag == null) continue;

                                // A caret-prefixed tag marks a special element, such as a comment,
                                // and is skipped.
                                if (control.Tag.StartsWith("^")) continue; // Special Element of IR4W (e.g. Comments)

                                //Check if the cell was deleted
                                if (!node.Element.CellExists(control.Tag)) continue;

                                ITableCell cell = node.Element.GetCell(control.Tag);
                                // The tag is rewritten to the cell UUID so it matches the cell
                                // that GetCell found.
                                control.Tag = cell.UUID;

                                // No update is made when the control still shows its placeholder
                                // or its text already equals the stored value.
                                if ((control.PlaceholderText != null && control.Range.Text.Equals(control.PlaceholderText.Value)) ||
                                    control.Range.Text.Equals(cell.Value)) //No changes need to be made
                                    continue;

                                if (cell.Type == TYPE.RichText)
                                {
                                    string value;
                                    // The cell's plain text is derived for comparison. A null
                                    // value becomes "" and non-XAML text is used as is.
                                    // FlowDocument XAML is parsed, then CRLFs, trailing CRs and
                                    // bullet markers are stripped so it can match Word's range
                                    // text.
                                    if (cell.Value == null)
                                        value = "";
                                    else if (cell.Value != null && !cell.Value.StartsWith("<FlowDocument"))
                                        value = cell.Value;
                                    else
                                    {
                                        var flowDocument = XamlReader.Load(XmlReader.Create(new StringReader(cell.Value))) as FlowDocument;

                                        TextRange range = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
                                        value = range.Text.Replace("\r\n", "");
                                        if (value.EndsWith("\r"))
                                        {
                                            value = value.TrimEnd('\r');
                                            if (value.Contains("\r\n "))
                                                value = value.Replace("\r\n ", "");
                                        }

                                        if (value.Contains("•\t")) //To restore 'bullets'
                                            value = value.Replace("•\t", "");
                                    }

                                    // Compared by UUID. Only the last displayed element gets the
                                    // extra call with the flag set to true.
                                    if (node.Element.UUID.Equals(lastElement.Element.UUID)) //last node no new paragraph
                                        ThisAddIn.AddValueBeforeOfWordOpenXML(_session, control, true);

                                    string documentText;
                                    // Word ends paragraphs with "\r", so carriage returns are
                                    // removed before comparing.
                                    if (control.Range.Text != null && control.Range.Text.Contains("\r")) //Remove new line                                
                                        documentText = control.Range.Text.Replace("\r", "");
                                    else
                                        documentText = control.Range.Text;

                                    // Converts the Word range to a FlowDocument and serializes it
                                    // as XAML, then adds space preservation so the XAML can be
                                    // read back as OpenXML.
                                    string openXMLDoc = XamlWriter.Save(new ConvertDocumentUtil().WordToFlowDocumentConversion(_session, control.Range));
                                    //Added just for OpenXML read
                                    openXMLDoc = IR4W.Globals.Ribbons.InnoreqRibbon.AddSpacePreservation(openXMLDoc);

                                    // Binding runs only when the texts differ and the document
                                    // text does not already contain the stored text, unless the
                                    // stored text is empty. For example, stored "Hello" against
                                    // "Hello world" is skipped, while stored "" against "x" is
                                    // bound.
                                    if ((value == null && documentText != null || (value != null && documentText == null) || (value != null && documentText != null &&
                                            !value.Equals(documentText))) && //Last added to remove when adding table,image,... and text is placeholder
                                            (string.IsNullOrEmpty(value) || !documentText.Contains(value)))
                                    {
                                        IR4W.Globals.ThisAddIn.DataBindingFromWord(_session, cell, node, openXMLDoc, control.PlaceholderText?.Value ?? "", control);
                                    }
                                }
                                else
                                {
                                    // Cells that are not rich text take the control's raw text,
                                    // "\r" included.
                                    cell.Value = control.Range.Text;
                                }
                            }
                            // Property-change handlers are re-attached to the element's cells
                            // after their values may have changed.
                            _session.TaskPane.Settings.AttachPropertyChangeToCells(node.Element);
                        }
                    }
                    catch (Exception exc)
                    {
                        // A failure in one element is logged, and the loop continues with the next
                        // element.
                        Shared.ApplicationLog.ApplicationLogManager.AddInError_Document(exc);
                    }
                }
            }
            catch (Exception exc)
            {
                Shared.ApplicationLog.ApplicationLogManager.AddInError_Document(exc);
            }
            finally
            {
                IR4W.Globals.Ribbons.InnoreqRibbon.EnableDocumentView(_session, isItInView);
            }
        }

        /// <summary>
        /// Returns null when no control carries the UUID. Otherwise the stereotype part before
        /// '&gt;' in the control's category and the cached model stereotypes are used to build a
        /// document-only node from the XML data.
        /// </summary>
        protected override ITableElementNode CreateOnlyInDocElementFromXml(string elementUuid, Dictionary<string, string> xmlData)
        {
            var cc = ThisAddIn.GetContentControlByUUID(_session, elementUuid);
            if (cc == null)
                return null;

            var details = cc.BuildingBlockCategory;
            details = details.Substring(0, details.IndexOf(">"));

            return CreateNewTableElementNodeOnlyInDocument(details, xmlData, _session.TaskPane.Settings.CachedModels[_loadingModel].Stereotypes,
                _loadingModel);
        }
    }
}
