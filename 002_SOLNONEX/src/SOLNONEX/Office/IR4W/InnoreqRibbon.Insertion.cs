/*
 * Creates new requirements in a Word document from the ribbon and maintains the add-in's building
 * block template list. CreateNewRequirement finds the parent element around the selection and
 * takes the template and position from the ribbon combo box or from a dialog. It checks the
 * template against the creation templates, adds the new node to the cached model roots, and
 * inserts its building block at a range from GetNewInsertionRange. That range, in turn, uses
 * GetLastChildRange to find the point after a parent's last child content control. Selected plain
 * text can become the new element's name or body and is then removed; free text after the
 * insertion point can be saved as WordOpenXML, deleted, and put back after the new control. The
 * remaining methods add, update or remove entries in
 * session.TaskPane.Janus.BuildingBlockTemplates, delete a model's Word building blocks on the
 * server, and refuse operations while the tree view is loading.
 */
using RenmeNia.API;
using RenmeNia.API.icw2elem;
using RenmeNia.Dialog.Public;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.IR4W.Utils.WordModels;
using SOLNONEX.Office.IR4W.Windows;
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls.NewElement;
using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Internationalization;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.ApplicationController.Classes;
using System.Windows.Forms;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using RenmeNia.Util;
using SOLNONEX.Office.IR4W.Utils.Conversion;
using Word = Microsoft.Office.Interop.Word;

namespace SOLNONEX.Office.IR4W
{
    public partial class InnoreqRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {

        /// <summary>
        /// Returns a collapsed range (start equals end) where a new element placed after
        /// parentUUID's subtree should go, or null when parentUUID is not in the logged-in model's
        /// cached roots. A parent with no sons, or a generic model, goes right after controlRange.
        /// A single son without a content control goes at controlRange's end. A parent with no
        /// existing children also goes right after controlRange. In every other case the content
        /// controls after the parent are scanned for the last matching child.
        /// </summary>
        private Microsoft.Office.Interop.Word.Range GetLastChildRange(PlugInClone session, string parentUUID, Microsoft.Office.Interop.Word.Range controlRange)
        {
            // Placeholder only; it is replaced by the cached node below or the method returns
            // null.
            ITableElementNode parentNode = new TableElementNode();
            object end = null;
            if (session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots.ContainsUUID(parentUUID))
            {
                parentNode = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots[parentUUID];
            }
            else
            {
                return null;
            }

            if (parentNode.Sons.Count == 0 ||
                (parentNode.Element != null && parentNode.Element.Model.ModelType == ModelType.InnovatorGenericModel))
            {
                // Example: the control ends at 120, so the candidate is 121. With a story length
                // of 500 the range collapses at 121.
                int controlRangeEnd = controlRange.End + 1;

                // The bound is the story length of the application's current selection, not of
                // controlRange.
                if (controlRangeEnd < Globals.ThisAddIn.Application.Selection.Range.StoryLength)
                {
                    end = controlRangeEnd;
                }
                else
                {
                    // The candidate reaches the story end, so a space is appended after the
                    // control to make room. The position then falls to the story length read after
                    // that insert.
                    try
                    {
                        controlRange.InsertAfter(" ");
                    }
                    catch (Exception ex)
                    {
                        // An insert failure is only logged; the story-length fallback below still
                        // runs.
                        ApplicationLogManager.AddInError_Ribbon(ex, false);
                    }

                    end = Globals.ThisAddIn.Application.Selection.Range.StoryLength;
                }

                return ((Microsoft.Office.Interop.Word._Document)session.DocumentAttached).Range(ref end, ref end);
            }
            if (parentNode.Sons.Count == 1 ||
                (parentNode.Element != null && parentNode.Element.Model.ModelType == ModelType.InnovatorGenericModel))
            {
                // Only when the single son has no content control in the document does the new
                // element go at the parent control's end. If the son has a control, execution
                // moves on to the scan below.
                if (Globals.ThisAddIn.GetContentControlByUUID(session, parentNode.Sons[0].Element.UUID) == null)
                {

                    // Holds the control's end, not its start.
                    int controlRangeStart = controlRange.End;

                    if (controlRangeStart > 0)
                    {
                        end = controlRangeStart;
                    }
                    else
                    {
                        try
                        {
                            controlRange.InsertBefore(" ");
                        }
                        catch (Exception ex)
                        {
                            ApplicationLogManager.AddInError_Ribbon(ex, false);
                        }
                        end = controlRangeStart - 1;
                    }

                    return ((Microsoft.Office.Interop.Word._Document)session.DocumentAttached).Range(ref end, ref end);
                }
            }
            // UUIDs of the parent's children from ExistingChilds; the scan removes each one it
            // meets, so the list works as a countdown.
            List<string> ExistingChildsUUIDs = ExistingChilds(parentNode, true);

            // No existing children: same placement as an empty parent, one character past the
            // control.
            if (ExistingChildsUUIDs.Count == 0)
            {
                int controlRangeEnd = controlRange.End + 1;
                if (controlRangeEnd < Globals.ThisAddIn.Application.Selection.Range.StoryLength)
                {
                    end = controlRangeEnd;
                }
                else
                {
                    try
                    {
                        controlRange.InsertAfter(" ");
                    }
                    catch (Exception ex)
                    {
                        ApplicationLogManager.AddInError_Ribbon(ex, false);
                    }
                    end = Globals.ThisAddIn.Application.Selection.Range.StoryLength;
                }

                return ((Microsoft.Office.Interop.Word._Document)session.DocumentAttached).Range(ref end, ref end);
            }

            // The scan window runs from one past the parent control to the story end; both bounds
            // are objects because Range takes them by ref.
            object controlStart = controlRange.End + 1;
            object controlEnd = controlRange.StoryLength;

            // Only building block gallery controls that have a category, carry the logged-in
            // model's building block title and are tagged with a cached UUID count. Each match
            // moves end to one past its range. Example: matching children ending at 200 and 350
            // leave end at 351.
            foreach (Microsoft.Office.Interop.Word.ContentControl currentControl in ((Microsoft.Office.Interop.Word._Document)session.DocumentAttached).Range(ref controlStart, ref controlEnd).ContentControls)
            {
                if (currentControl.Type == Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlBuildingBlockGallery &&
                    !string.IsNullOrEmpty(currentControl.BuildingBlockCategory) &&
                    currentControl.Title != null && currentControl.Title.Equals(Globals.ThisAddIn.GetBuildingBlockTitle(session.TaskPane.Janus.LoggedInModel)))
                {
                    string uuid = currentControl.Tag;
                    if (session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots.ContainsUUID(uuid))
                    {
                        ITableElementNode node = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots[uuid];
                        if (node.Element != null && ExistingChildsUUIDs.Contains(node.Element.UUID))
                        {
                            ExistingChildsUUIDs.Remove(node.Element.UUID);
                        }

                        Word.Range currentControlRange = currentControl.Range;

                        // Range ends are never negative, so the else branch below is not reached
                        // in practice.
                        int contentControlEnd = currentControlRange.End + 1;

                        if (contentControlEnd > 0)
                        {
                            end = contentControlEnd;
                        }
                        else
                        {
                            currentControlRange.InsertBefore(" ");
                            end = contentControlEnd - 1;
                        }
                        // Stops as soon as every expected child has been met, so controls of
                        // unrelated elements further down do not push the position past the
                        // subtree.
                        if (ExistingChildsUUIDs.Count == 0)
                        {
                            break;
                        }
                    }
                }
            }
            // end is only set inside the loop at this point; with no matching control the range
            // falls back to one past the parent control.
            if (end == null)
            {
                end = controlStart;
            }
            return ((Microsoft.Office.Interop.Word._Document)session.DocumentAttached).Range(ref end, ref end);
        }


        /// <summary>
        /// Returns the new node, or null on cancel, validation failure or error. The parent comes
        /// from the selection, and the position from the argument or the dialog. MightHaveFreeText
        /// chooses between inserting at the original selection start (moving any following free
        /// text) and inserting after existing siblings.
        /// </summary>
        private ITableElementNode CreateNewRequirement(PlugInClone session, RequirementPositionAtCreate position, bool MightHaveFreeText)
        {
            string brotherUUID = "";
            ITableElementNode node = null;
            string parentUUID = "", sectionUUID = "";

            try
            {
                // SearchForParent fills both UUIDs from the selection; an empty parentUUID means
                // no enclosing element was found.
                Globals.ThisAddIn.SearchForParent(session, Globals.ThisAddIn.Application.Selection.Range, out parentUUID, out sectionUUID);
                if (!parentUUID.Equals(""))
                {
                    node = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots[parentUUID];
                    if (node == null)
                    {
                        WindowManager.ShowWarning(Resources.ExItemNotInModel, Resources.MessageTitleNewRequirement, MessageBoxButton.OK, false);
                        return null;
                    }
                }
                else
                {
                    WindowManager.ShowWarning(Resources.MessageNoParentFound, Resources.MessageTitleNewRequirement, MessageBoxButton.OK, false);
                    return null;
                }
                string selectedTemplateKey = "";
                string selectedTemplate = this.comboBoxRibbonNewReqTemplate.Text;
                // Computed before sectionUUID is overwritten by the combo box text. When no
                // section was found, the model is built in template mode and the position is
                // forced to OnlyInDocument.
                bool isTemplateEmpty = string.IsNullOrEmpty(sectionUUID);
                sectionUUID = String.IsNullOrEmpty(selectedTemplate) ? sectionUUID : selectedTemplate;

                Word.Range callerRange = Globals.ThisAddIn.Application.Selection.Range;

                // Captured before any deletion. The collapsed range at the original selection
                // start is the insertion point for OnlyInDocument and the fallback target for
                // reinserted free text.
                object start = Globals.ThisAddIn.Application.Selection.Range.Start;
                var range = ((Microsoft.Office.Interop.Word._Document)session.DocumentAttached).Range(ref start, ref start);


                NewWordElementModel newReqDialog = null;
                // With the window hidden, the model is still built, so the UseSelectedTextAs flags
                // and position come without user input.
                if (Globals.ThisAddIn.CurrentModelSettings.HideNewElementWindow == false)
                {
                    NewElementView view = new NewElementView(true);
                    if (isTemplateEmpty == false)
                    { newReqDialog = new NewWordElementModel(session, node, position, sectionUUID, false); }
                    else
                    {
                        newReqDialog = new NewWordElementModel(session, node, comboBoxRibbonNewReqTemplate.Text, true);

                        position = RequirementPositionAtCreate.OnlyInDocument;
                    }
                    CustomWindow dialog = new CustomWindow(view, Resources.OtherNewReqTitle);

                    newReqDialog.ViewModelUIParent = dialog;
                    view.DataContext = newReqDialog;
                    // If PopulateWithData fails, the method returns before the dialog is shown.
                    if (newReqDialog.PopulateWithData() == false)
                    {
                        return null;

                    }
                    // ShowDialog returns bool?; both false and null count as cancel.
                    bool? result = dialog.ShowDialog();
                    if (result != true)
                    {
                        return null;
                    }
                    // The dialog's choice overrides any position set above, including a forced
                    // OnlyInDocument.
                    position = newReqDialog.SelectedElementPosition.Position;
                    if (newReqDialog.SelectedTemplate != null)
                    {
                        selectedTemplate = newReqDialog.SelectedTemplate.Name;
                    }
                }
                else if (isTemplateEmpty == false)
                {
                    newReqDialog = new NewWordElementModel(session, node, position, sectionUUID, false);
                }
                else
                {
                    newReqDialog = new NewWordElementModel(session, node, comboBoxRibbonNewReqTemplate.Text, true);
                    position = RequirementPositionAtCreate.OnlyInDocument;
                }
                if (String.IsNullOrEmpty(selectedTemplate))
                {
                    WindowManager.ShowInformation(Resources.NewReqNoTemplateSelected, Resources.MessageTitleNewRequirement, MessageBoxButton.OK);
                    return null;
                }

                var lookupTableDictionary = this.comboBoxRibbonNewReqTemplate.Items;

                // Maps the template name to its key. The first item whose label matches and whose
                // Tag is not a List<string> supplies the key via Tag as string. With no match the
                // key stays empty.
                foreach (Microsoft.Office.Tools.Ribbon.RibbonDropDownItem r in lookupTableDictionary)
                {
                    if (r.Label.Equals(selectedTemplate))
                    {
                        if (!(r.Tag is List<string>))
                        {
                            selectedTemplateKey = r.Tag as string;
                            break;
                        }
                    }
                }

                // OnlyInDocument creates under node, so node's templates apply; brother positions
                // create under node's parent. Example: AsBrotherAfter on X under P checks P's
                // templates.
                List<KeyValuePair<string, string>> templates = GetCreationTemplates(session, position == RequirementPositionAtCreate.OnlyInDocument ? node.Element : node.Parent.Element);

                if (!ValidateIfTemplatesAreGood(session, session.TaskPane.Janus.LoggedInModel, templates, Resources.MessageTitleNewRequirement, position == RequirementPositionAtCreate.OnlyInDocument ? node.Element : node.Parent.Element, false))
                {
                    return null;
                }
                string msIdKey = "";
                // The first template whose value equals the key supplies msIdKey, which here only
                // confirms that the key belongs to an allowed creation template.
                foreach (KeyValuePair<string, string> pair in templates)
                {
                    if (pair.Value.Equals(selectedTemplateKey))
                    {
                        msIdKey = pair.Key;
                        break;
                    }
                }
                if (string.IsNullOrEmpty(msIdKey))
                {
                    WindowManager.ShowWarning(Resources.OtherDoNotInsertInWord, Resources.MessageTitleNewRequirement, MessageBoxButton.OK, false);
                    return null;
                }
                // Every exit after this line resets the flag to false, including both catch paths.
                session.TaskPane.NewRequirementInProgress = true;
                this.buttonAsName.Checked = newReqDialog.UseSelectedTextAsName;
                this.buttonAsText.Checked = newReqDialog.UseSelectedTextAsText;


                // After the switch, OnlyInDocument gives 0, AsBrotherAfter gives node's index + 1
                // and AsBrotherBefore gives node's own index. Example: node third among its
                // siblings (index 2) gives 3 or 2. Any other value keeps -1 and the blank node.
                int insertIndex = -1;

                ITableElementNode newNode = new TableElementNode();
                switch (position)
                {
                    case RequirementPositionAtCreate.OnlyInDocument:
                        {
                            insertIndex = 0;
                            newNode = CreateNewTableElementNodeOnlyInDocument(session, node, selectedTemplateKey, false);

                            break;
                        }
                    case RequirementPositionAtCreate.AsBrotherAfter:
                        {
                            insertIndex = node.Parent.Sons.IndexOf(node) + 1;
                            brotherUUID = node.Element.UUID;
                            newNode = CreateNewTableElementNodeOnlyInDocument(session, node, selectedTemplateKey, true);
                            break;
                        }
                    case RequirementPositionAtCreate.AsBrotherBefore:
                        {
                            insertIndex = node.Parent.Sons.IndexOf(node);
                            brotherUUID = node.Element.UUID;
                            newNode = CreateNewTableElementNodeOnlyInDocument(session, node, selectedTemplateKey, true);
                            break;
                        }
                }
                // Only a plain-text selection is consumed: one that holds no content control and
                // sits inside none, so existing requirements are never taken as name or text.
                if (callerRange.Text != null && callerRange.ContentControls.Count == 0 && callerRange.ParentContentControl == null)
                {
                    string freeText = "";
                    FlowDocument selectedFlowDocument = null;
                    if (newReqDialog.UseSelectedTextAsText)
                    {
                        freeText = callerRange.Text;

                        // The selection is converted to a FlowDocument, serialized as XAML and
                        // passed through AddSpacePreservation. If the conversion returns null, the
                        // raw selection text stays as freeText.
                        selectedFlowDocument = ((IConvertDocument)new ConvertDocumentUtil()).WordToFlowDocumentConversion(session, callerRange);
                        if (selectedFlowDocument != null)
                        {
                            freeText = System.Windows.Markup.XamlWriter.Save(selectedFlowDocument);
                            freeText = AddSpacePreservation(freeText);
                        }

                        // The text is stored only when the element's type has a flow field
                        // identifier; otherwise it is dropped after the selection is deleted.
                        string suuid = KnownType.GetFlowFieldIdentifierForOnline(newNode.ElementStereotype.TypeOfElement, newNode.Element);
                        if (!string.IsNullOrEmpty(suuid))
                        {
                            newNode.Element.Cells[suuid].Value = freeText;
                        }
                    }
                    else if (newReqDialog.UseSelectedTextAsName)
                    {
                        // Carriage returns are removed, then leading and trailing spaces are
                        // stripped one at a time. Example: " Pump speed \r" becomes "Pump speed".
                        // Tabs and other whitespace are kept.
                        freeText = callerRange.Text;

                        //切除頭尾空格
                        freeText = freeText.Replace("\r", "");

                        while (freeText.StartsWith(" "))
                            freeText = freeText.Substring(1);

                        while (freeText.EndsWith(" "))
                            freeText = freeText.Substring(0, freeText.LastIndexOf(" "));

                        newNode.Element.GetCell(KVattrToString.ElNamedElementName).Value = freeText;
                    }

                    // A trailing paragraph mark is left out of the deletion so the paragraph
                    // itself survives; the collapsed range is then selected.
                    if (callerRange.Text.EndsWith("\r"))
                    {
                        callerRange.End = callerRange.End - 1;
                        callerRange.Delete(ref _missing, ref _missing);
                        callerRange.Select();
                    }
                    else
                    {
                        callerRange.Delete(ref _missing, ref _missing);
                    }


                }

                if (callerRange != null)
                {
                    // Clears list numbering from the caller range's paragraphs so that the
                    // inserted block does not inherit it.
                    callerRange.Duplicate.ListFormat.RemoveNumbers();
                }

                // Index 0 or an index past the last son uses the appending path. Without free
                // text, OnlyInDocument takes the short overload. The boolean is true except for
                // AsBrotherBefore. An index of -1 takes the positional overload.
                if (insertIndex == 0 || (insertIndex >= newNode.Parent.Sons.Count))
                {
                    if (MightHaveFreeText == true || position != RequirementPositionAtCreate.OnlyInDocument)
                    {


                        session.TaskPane.Settings._AddNewRequirementToRoots(session, newNode, node, insertIndex, position != RequirementPositionAtCreate.AsBrotherBefore);
                    }
                    else
                    {
                        session.TaskPane.Settings._AddNewRequirementToRoots(session, newNode, true);
                    }
                }
                else
                {
                    session.TaskPane.Settings._AddNewRequirementToRoots(session, newNode, node, insertIndex, position != RequirementPositionAtCreate.AsBrotherBefore);
                }



                // A null result means the template has no building block position. The message is
                // only logged, nothing is inserted, and the node already added to the roots is
                // still returned.
                if (Globals.Ribbons.InnoreqRibbon.GetPositionOfBuildingBlockTemplate(session, selectedTemplate, "") == null)
                {
                    ApplicationLogManager.LogWindowMessage("Template invalid in CreateNewRequirement(position)");
                }
                else
                {
                    try
                    {

                        if (MightHaveFreeText)//Input has Text
                        {
                            // OnlyInDocument, or AsBrotherAfter on a node without sons, inserts at
                            // the original selection start. All other cases first move the free
                            // text that follows.
                            if (position == RequirementPositionAtCreate.OnlyInDocument || (position == RequirementPositionAtCreate.AsBrotherAfter && (node.Sons.Count == 0 || node.Sons.Select(p => p.IsDisplayed).Count() == 0)))
                            {
                                callerRange = range;
                                BuildingBlockTemplate selectedTemplateValue = GetTemplate(session, selectedTemplate, selectedTemplateKey);
                                Globals.ThisAddIn.RequirementInsertionMethod(session, callerRange, selectedTemplateValue, newNode.Element, "");

                                _SetElementNodeToInWordMode(session, newNode);


                                this.comboBoxRibbonNewReqTemplate.Text = selectedTemplate;

                            }
                            else
                            {
                                // The first computation only serves before the deletion. The range
                                // is recomputed afterwards because deleting text shifts every
                                // later position.
                                callerRange = GetNewInsertionRange(session, callerRange, position, brotherUUID, newNode);


                                object child_start = range.End;
                                object child_end = range.StoryLength;
                                Word.Range selectedRangeText = ((Microsoft.Office.Interop.Word._Document)session.DocumentAttached).Range(ref child_start, ref child_end);

                                // The text after the original start, narrowed by
                                // GetRangeWithFreeText, is saved as WordOpenXML so that it can be
                                // reinserted after the new control.
                                selectedRangeText = GetRangeWithFreeText(session, selectedRangeText);

                                string oldText = selectedRangeText.FormattedText.WordOpenXML;


                                // The previous flag value is restored in finally, so a failing
                                // delete cannot leave IsInsertingRequirement stuck at true.
                                bool isInerting = session.TaskPane.IsInsertingRequirement;
                                try
                                {
                                    session.TaskPane.IsInsertingRequirement = true;
                                    // Empty text or a lone paragraph mark is not moved; oldText
                                    // becomes null, which skips reinsertion.
                                    if (!string.IsNullOrEmpty(selectedRangeText.Text) && selectedRangeText.Text.Equals("\r") == false)
                                    {

                                        selectedRangeText.Delete();

                                    }
                                    else
                                    {
                                        oldText = null;
                                    }
                                }
                                finally
                                {
                                    session.TaskPane.IsInsertingRequirement = isInerting;
                                }
                                callerRange = GetNewInsertionRange(session, callerRange, position, brotherUUID, newNode);

                                BuildingBlockTemplate selectedTemplateValue = GetTemplate(session, selectedTemplate, selectedTemplateKey);
                                Globals.ThisAddIn.RequirementInsertionMethod(session, callerRange, selectedTemplateValue, newNode.Element, "");



                                _SetElementNodeToInWordMode(session, newNode);


                                this.comboBoxRibbonNewReqTemplate.Text = selectedTemplate;


                                // Reinsertion needs the new building block's content control ID;
                                // with no ID the deleted text is not put back.
                                string KeyValue = session.TaskPane.Janus.ExistingBuildingBlocksInDocument.GetIDofUUID(newNode.Element.UUID);

                                if (!string.IsNullOrEmpty(KeyValue))
                                {
                                    if (oldText != null)
                                    {
                                        try
                                        {
                                            Word.ContentControl cc = Globals.ThisAddIn.GetContentControlByID(session, KeyValue);
                                            if (cc != null)
                                            {
                                                if (oldText != null)
                                                {
                                                    // Collapsed at the new control's end, checked by
                                                    // ValidateRange, and the saved XML goes there.
                                                    object ccStart = cc.Range.End;
                                                    object end = cc.Range.End;
                                                    Word.Range newRange = ((Microsoft.Office.Interop.Word._Document)session.DocumentAttached).Range(ref ccStart, ref end);

                                                    newRange = Globals.ThisAddIn.ValidateRange(session, newRange);
                                                    newRange.InsertXML(oldText);

                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ApplicationLogManager.AddInError_Ribbon(ex, false);
                                            // The saved free text is put back at the original selection start instead.
                                            try
                                            {
                                                range.InsertXML(oldText);
                                            }
                                            catch (Exception insertEx)
                                            {
                                                ApplicationLogManager.AddInError_Ribbon(insertEx, true);
                                            }
                                        }
                                    }
                                }

                            }
                        }
                        else
                        {
                            // Without free text the range comes from the sibling layout. The range
                            // is moved only when free text starts after it.
                            callerRange = GetNewInsertionRange(session, callerRange, position, brotherUUID, newNode);


                            if (callerRange != null)
                            {
                                // The window starts one past the computed point; at the story end
                                // it is empty and the check below skips it.
                                object child_start = callerRange.End + 1;
                                object child_end = callerRange.StoryLength;
                                if ((int)child_start < (int)child_end)
                                {

                                    Word.Range selectedRangeText = ((Microsoft.Office.Interop.Word._Document)session.DocumentAttached).Range(ref child_start, ref child_end);

                                    var freeRange = GetRangeWithFreeText(session, selectedRangeText);

                                    // Example: callerRange ends at 100 and the free text range
                                    // ends at 150 with text, so insertion moves to 149, one before
                                    // its end. A free range ending at 103 or earlier is ignored.
                                    if (freeRange.End > callerRange.End + 3 && !string.IsNullOrEmpty(freeRange.Text)) //if this is not a Free Text Requirement --> Insert before
                                    {
                                        callerRange = freeRange;

                                        if (!freeRange.Text.Equals("\r"))
                                        {
                                            var Client_end = (callerRange.End - 1);
                                            callerRange.SetRange(Client_end, Client_end);
                                        }

                                    }
                                }

                            }
                            BuildingBlockTemplate selectedTemplateValue = GetTemplate(session, selectedTemplate, selectedTemplateKey);
                            Globals.ThisAddIn.RequirementInsertionMethod(session, callerRange, selectedTemplateValue, newNode.Element, "");

                            _SetElementNodeToInWordMode(session, newNode);
                            this.comboBoxRibbonNewReqTemplate.Text = selectedTemplate;

                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions whose type lives in the RenmeNia.Globalization namespace are
                        // shown to the user, using the inner message when present. All others are
                        // only logged.
                        if (e.GetType().Namespace.Equals("RenmeNia.Globalization"))
                        {
                            if (e.InnerException != null)
                            {
                                WindowManager.ShowError(e.InnerException.Message, Resources.MessageTitleNewRequirement, MessageBoxButton.OK);
                            }
                            else
                            {
                                WindowManager.ShowError(Resources.MessageUnknownError, Resources.MessageTitleNewRequirement, MessageBoxButton.OK);
                            }
                        }
                        else
                        {
                            ApplicationLogManager.AddInError_Ribbon(e, false);
                        }

                        // The row added for the new node is deselected and deleted from the Janus
                        // tree, so a failed insertion leaves no orphan row.
                        if (newNode != null && newNode.Element != null)
                        {
                            session.TaskPane.Janus.DeselectNodeFromJanus(session);

                            session.TaskPane.Janus.DeleteRowFromJanus(session, newNode);

                        }
                        session.TaskPane.NewRequirementInProgress = false;
                        return null;
                    }

                }

                session.TaskPane.NewRequirementInProgress = false;
                return newNode;
            }
            catch (Exception ex)
            {
                // Failures outside the insertion block, such as a missing parent in the roots, end
                // here and return null.
                ApplicationLogManager.AddInError_Ribbon(ex, true);
            }

            session.TaskPane.NewRequirementInProgress = false;

            return null;
        }



        /// <summary>
        /// Gives the insertion point for each position. AsBrotherBefore goes just before the
        /// brother's control, and AsBrotherAfter goes after the brother's last child. Other
        /// positions go after the last child of the new node's parent. If a control or range is
        /// missing, insertionRange is used. A point inside a table is moved outside it.
        /// </summary>
        private Microsoft.Office.Interop.Word.Range GetNewInsertionRange(PlugInClone session, Microsoft.Office.Interop.Word.Range insertionRange, RequirementPositionAtCreate position, string brotherUUID, ITableElementNode elementNode)
        {
            if (position == RequirementPositionAtCreate.AsBrotherBefore)
            {
                Microsoft.Office.Interop.Word.ContentControl cc = Globals.ThisAddIn.GetContentControlByUUID(session, brotherUUID);
                if (cc != null)
                {
                    // Example: the brother's control starts at 40, so the point is 39.
                    int start = cc.Range.Start - 1;
                    object begin = null;
                    if (start > 0)
                    {
                        begin = start;
                    }
                    else
                    {
                        // This branch runs only when start is 0 or less, so the condition always
                        // picks 0. A space goes at the document start; if that throws, a paragraph
                        // is added instead.
                        object inputStart = cc.Range.Start - 1 <= 0 ? 0 : cc.Range.Start;
                        var newControlRange = ((Microsoft.Office.Interop.Word._Document)session.DocumentAttached).Range(ref inputStart, ref inputStart);
                        try
                        {
                            newControlRange.InsertBefore(" ");
                        }
                        catch
                        {
                            newControlRange.InsertParagraphAfter();
                        }
                        begin = newControlRange.Start;
                    }
                    Microsoft.Office.Interop.Word.Range range = ((Microsoft.Office.Interop.Word._Document)session.DocumentAttached).Range(ref begin, ref begin);
                    // A point inside a table is moved to one before the table's start. Example: a
                    // table starting at 80 gives 79.
                    if (range.Tables.Count > 0)
                    {
                        if (position == RequirementPositionAtCreate.AsBrotherBefore)
                        {
                            int Start_Row = range.Tables[1].Range.Start - 1;
                            int End_Row = range.Tables[1].Range.Start - 1;

                            range.SetRange(Start_Row, End_Row);  // 初始化insert的位置
                        }
                        else
                        {
                            int Start_Row = range.Tables[1].Range.End + 1;
                            int End_Row = range.Tables[1].Range.End + 1;

                            range.SetRange(Start_Row, End_Row);  // 初始化insert的位置
                        }
                    }
                    return range;
                }
            }
            else if (position == RequirementPositionAtCreate.AsBrotherAfter)
            {
                Microsoft.Office.Interop.Word.ContentControl cc = Globals.ThisAddIn.GetContentControlByUUID(session, brotherUUID);
                if (cc != null)
                {
                    // Uses the brother's UUID, so the new sibling lands after the brother's whole
                    // subtree. A null result means the brother is not in the cached roots, and the
                    // fallback at the end applies.
                    Microsoft.Office.Interop.Word.Range modifiedRange = GetLastChildRange(session, brotherUUID, cc.Range);
                    if (modifiedRange != null)
                    {
                        if (modifiedRange.Tables.Count > 0)
                        {
                            if (position == RequirementPositionAtCreate.AsBrotherBefore)
                            {
                                int Start_Row = modifiedRange.Tables[1].Range.Start - 1;
                                int End_Row = modifiedRange.Tables[1].Range.Start - 1;

                                modifiedRange.SetRange(Start_Row, End_Row); // 初始化insert的位置
                            }
                            else
                            {
                                // After the table: one past its end. Example: a table ending at
                                // 300 gives 301.
                                int Start_Row = modifiedRange.Tables[1].Range.End + 1;
                                int End_Row = modifiedRange.Tables[1].Range.End + 1;

                                modifiedRange.SetRange(Start_Row, End_Row);  // 初始化insert的位置
                            }
                        }
                        return modifiedRange;
                    }
                }
            }
            else if (elementNode.Parent.Element != null)
            {
                Microsoft.Office.Interop.Word.ContentControl cc = Globals.ThisAddIn.GetContentControlByUUID(session, elementNode.Parent.Element.UUID);
                if (cc != null)
                {
                    Microsoft.Office.Interop.Word.Range modifiedRange = GetLastChildRange(session, elementNode.Parent.Element.UUID, cc.Range);
                    if (modifiedRange != null)
                    {
                        if (modifiedRange.Tables.Count > 0)
                        {
                            if (position == RequirementPositionAtCreate.AsBrotherBefore)
                            {
                                int Start_Row = modifiedRange.Tables[1].Range.Start - 1;
                                int End_Row = modifiedRange.Tables[1].Range.Start - 1;

                                modifiedRange.SetRange(Start_Row, End_Row);  // 初始化insert的位置
                            }
                            else
                            {
                                int Start_Row = modifiedRange.Tables[1].Range.End + 1;
                                int End_Row = modifiedRange.Tables[1].Range.End + 1;

                                modifiedRange.SetRange(Start_Row, End_Row);  // 初始化insert的位置
                            }
                        }
                        return modifiedRange;
                    }
                }
            }
            // The fallback when no content control or last-child range was found; the same table
            // adjustment applies to the caller's range.
            if (insertionRange.Tables.Count > 0)
            {
                if (position == RequirementPositionAtCreate.AsBrotherBefore)
                {
                    int Start_Row = insertionRange.Tables[1].Range.Start - 1;
                    int End_Row = insertionRange.Tables[1].Range.Start - 1;

                    insertionRange.SetRange(Start_Row, End_Row); // 初始化insert的位置
                }
                else
                {
                    int Start_Row = insertionRange.Tables[1].Range.End + 1;
                    int End_Row = insertionRange.Tables[1].Range.End + 1;

                    insertionRange.SetRange(Start_Row, End_Row); // 初始化insert的位置
                }
            }
            return insertionRange;
        }

        /// <summary>
        /// Adds the template to the session's template collection, or updates the entry with the
        /// same Name and StereotypeUuid. Errors are logged and not rethrown.
        /// </summary>
        public void _AddNewTypeEntry(PlugInClone session, BuildingBlockTemplate template, IModel model)
        {
            try
            {
                // put the new BBT in the current model 
                BuildingBlockTemplate newBBT = template;
                newBBT.Model = model.Name;
                newBBT.ModelType = model.ModelType;

                bool templateExist = false;
                // Linear scan by position; the first entry matching both Name and StereotypeUuid
                // is updated and the scan stops.
                for (int i = 0; i < session.TaskPane.Janus.BuildingBlockTemplates.Count; i++)
                {
                    var entry = session.TaskPane.Janus.BuildingBlockTemplates.ElementAt(i);
                    if (entry.Key.Name.Equals(template.Name) && entry.Key.StereotypeUuid.Equals(template.StereotypeUuid))
                    {

                        // Only DateCreated, Image, Model, ModelType and Range are copied; the
                        // entry's other members stay as they were.
                        entry.Key.DateCreated = template.DateCreated;
                        entry.Key.Image = template.Image;
                        entry.Key.Model = template.Model;
                        entry.Key.ModelType = template.ModelType;
                        entry.Key.Range = template.Range;
                        templateExist = true;
                        break;
                    }
                }
                if (templateExist == false)
                {
                    // A new entry's value is the collection size before the add. Example: with 3
                    // entries it gets 3.
                    session.TaskPane.Janus.BuildingBlockTemplates.Add(newBBT, session.TaskPane.Janus.BuildingBlockTemplates.Count);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex, true);
            }
        }

        /// <summary>
        /// Returns true only when an entry matching both Name and StereotypeUuid was removed. No
        /// match and any exception both give false; model is not used.
        /// </summary>
        public bool _RemoveBBTFromAddIn(PlugInClone session, BuildingBlockTemplate template, IModel model)
        {
            try
            {
                int index = -1;
                for (int i = 0; i < session.TaskPane.Janus.BuildingBlockTemplates.Count; i++)
                {
                    var entry = session.TaskPane.Janus.BuildingBlockTemplates.ElementAt(i);
                    if (entry.Key.Name.Equals(template.Name) && entry.Key.StereotypeUuid.Equals(template.StereotypeUuid))
                    {
                        index = i;
                        break;
                    }
                }
                if (index == -1) return false;
                // Removes by the stored key object from the matching entry, not by the template
                // argument.
                return session.TaskPane.Janus.BuildingBlockTemplates.Remove(session.TaskPane.Janus.BuildingBlockTemplates.ElementAt(index).Key);

            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex, true);
            }
            return false;
        }


        /// <summary>
        /// Collects every Word building block owned by each stereotype of the cached model and only
        /// then deletes them. A failed delete shows a warning and the loop continues.
        /// </summary>
        private void _ClearAllBuildingBlocksFromServer(PlugInClone session, IModel model)
        {
            try
            {
                Dictionary<IBuildingBlock, IStereotype> bbDictionary = new Dictionary<IBuildingBlock, IStereotype>();

                foreach (IStereotype stereotype in session.TaskPane.Settings.CachedModels[model].Stereotypes)

                {
                    Dictionary<IBuildingBlock, IStereotype> bbList = session.ApplicationController.GetOwnerBuildingBlocks(stereotype, model, K_OFFICE.K_WORD);

                    foreach (KeyValuePair<IBuildingBlock, IStereotype> val in bbList)
                    {
                        // Dictionary.Add throws on a repeated key; a building block returned for
                        // two stereotypes ends the method in the catch before any deletion.
                        bbDictionary.Add(val.Key, val.Value);
                    }
                }

                foreach (KeyValuePair<IBuildingBlock, IStereotype> bbPair in bbDictionary)
                {
                    if (!session.ApplicationController.DeleteBuildingBlock(bbPair.Key, bbPair.Value))
                    {
                        WindowManager.ShowWarning(Resources.OtherMessageDeleteTemplate, Resources.MessageTitleDeleteTemplate, MessageBoxButton.OK, false);
                    }
                }

            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex, true);
            }
        }

        /// <summary>
        /// Returns true only with a session and task pane present and the tree view not loading.
        /// Loading shows a warning, and any exception, such as a null Janus, is logged and gives
        /// false.
        /// </summary>
        private bool VerifyIfOperationIsAllowed(PlugInClone session)
        {
            try
            {
                if (session == null) return false;
                if (session.TaskPane == null) return false;
                if (session.TaskPane.Janus.treeView.IsLoadingAnimation)
                {
                    WindowManager.ShowWarning(Resources.MessageOperationNotAllowedWhileLoading, Resources.MessageTitleLoading, MessageBoxButton.OK, false);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex, false);
            }
            return false;
        }
    }
}
