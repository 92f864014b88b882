/*
 * Implements the ribbon's edit-group handlers for requirements held as Word content controls:
 * deleting a requirement, rearranging the document by anchors, switching building-block templates
 * from the template combo box or the change-template dialog, converting offline requirements to
 * online ones, and applying an edited conflict. Each handler looks up the per-document session by
 * the document UUID and stops early when VerifyIfOperationIsAllowed rejects it. Task-pane flags
 * such as IsReArrangeOfDocument, IsBindingFromWord, IsInsertingRequirement and IsBinding are
 * raised around document edits and lowered afterwards. DisableDocumentView and EnableDocumentView
 * are used as a pair around longer operations, passing the saved auto-refresh flag from one to the
 * other. The synchronization helpers at the end get a status for each cached root and turn it into
 * the action set on that node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Range = Microsoft.Office.Interop.Word.Range;
using Microsoft.Office.Tools.Ribbon;
using SOLNONEX.Office.ApplicationController.Classes;
using SOLNONEX.Office.Editor;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.IR4W.Windows;
using SOLNONEX.Office.IR4W.UserControls;
using SOLNONEX.Office.IR4W.UserControls.ViewModels;
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Internationalization;
using SOLNONEX.Office.Shared.Controls.Synchronization;
using Microsoft.Extensions.Configuration;

namespace SOLNONEX.Office.IR4W
{
    public partial class InnoreqRibbon : RibbonBase
    {
        /// <summary>
        /// Picks the control to delete from the button's Tag, falling back to the selection's
        /// parent content control. When the selection is inside no control, the selected range
        /// itself is deleted instead. Otherwise three cases follow. A control still being created
        /// is deleted on its own. A non-anchor requirement in an online model is deleted, and its
        /// cache entry is either removed or hidden. An anchor, or any control in an offline model,
        /// is deleted directly, with the anchor list kept in step.
        /// </summary>
        private void buttonRibbonDeleteRequirement_Click(object sender, RibbonControlEventArgs e)
        {
            string strUUIDofDocument = Globals.ThisAddIn.GetUUIDOfDocument();
            PlugInClone session = DocumentSessionManager.Instance.SessionGet(strUUIDofDocument);
            // Returning here skips the try, so the finally below does not run and no flag is
            // touched.
            if (!VerifyIfOperationIsAllowed(session))
            {
                return;
            }
            try
            {
                string strRequirementContentControlIDToDelete = this.buttonRibbonDeleteRequirement.Tag as string;
                if (String.IsNullOrEmpty(strRequirementContentControlIDToDelete))
                {
                    Range checkRange = Globals.ThisAddIn.Application.Selection.Range;
                    if (checkRange.ParentContentControl == null)
                    {


                        // Word will not delete a content control whose LockContentControl is set.
                        // Each locked control inside the selection therefore has both its control
                        // lock and its content lock cleared before the range is removed.
                        foreach (ContentControl contentControlController in Globals.ThisAddIn.Application.Selection.Range.ContentControls)
                        {
                            if (contentControlController.LockContentControl)
                            {
                                contentControlController.LockContentControl = false;
                                contentControlController.LockContents = false;
                            }

                        }
                        // IsReArrangeOfDocument is raised only while the raw range is deleted, and
                        // the handler ends without resetting the ribbon buttons.
                        session.TaskPane.IsReArrangeOfDocument = true;
                        checkRange.Delete(Type.Missing, Type.Missing);
                        session.TaskPane.IsReArrangeOfDocument = false;
                        return;
                    }
                    strRequirementContentControlIDToDelete = Globals.ThisAddIn.Application.Selection.Range.ParentContentControl.ID;
                }

                // The control's Tag holds the requirement name. It is later used as the key into
                // the cached model roots and is checked for the "Anchor" prefix.
                string requirementName = Globals.ThisAddIn.GetContentControlByID(session, strRequirementContentControlIDToDelete).Tag;
                ContentControl controlToDelete = Globals.ThisAddIn.GetContentControlByID(session, strRequirementContentControlIDToDelete);

                // A control counts as still being created when its ID is listed in
                // IDsOfCreationFields and its contents are unlocked. It is deleted together with
                // its contents (Delete(true)) and the button is reset. The model cache and the
                // tree are left untouched.
                if (controlToDelete != null && !controlToDelete.LockContents && session.TaskPane.CreateBuildingBlock.IDsOfCreationFields.Count > 0 && session.TaskPane.CreateBuildingBlock.IDsOfCreationFields.Contains(controlToDelete.ID))
                {
                    ContentControl cc = Globals.ThisAddIn.GetContentControlByID(session, strRequirementContentControlIDToDelete);
                    if (cc != null)
                    {
                        cc.Delete(true);
                    }
                    this.buttonRibbonDeleteRequirement.Tag = null;
                    this.buttonRibbonDeleteRequirement.Enabled = false;
                    return;
                }

                // Only online models with a non-anchor tag take this branch. Anchors, and every
                // control in an offline model, go to the else branch.
                if (session.TaskPane.Janus.LoggedInModel.ModelType != ModelType.Offline && requirementName != null && !requirementName.StartsWith("Anchor"))
                {
                    string tempIDOfControl = strRequirementContentControlIDToDelete;
                    ITableElementNode _innoProperties = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots[requirementName];
                    // A node with status IsNew that has an element has no repository copy yet. Its
                    // control is deleted and its element is removed from the XML. Any other node
                    // keeps its cache entry: it is marked not displayed and the tree is refreshed
                    // for it.
                    if (_innoProperties != null && _innoProperties.Status == SyncronizationStatus.IsNew && _innoProperties.Element != null)
                    {
                        ContentControl cc = Globals.ThisAddIn.GetContentControlByID(session, tempIDOfControl);
                        if (cc != null)
                        {
                            cc.Delete(true);
                        }
                        Globals.ThisAddIn.RemoveElementFromXml(session, _innoProperties.Element);
                    }
                    else
                    {
                        Globals.ThisAddIn.DeleteContentControlWithID(session, tempIDOfControl);
                        if (_innoProperties != null)
                        {
                            _innoProperties.IsDisplayed = false;
                            session.TaskPane.Janus.RefreshJanus(session, _innoProperties);
                        }
                    }
                }
                else
                {
                    // For an anchor whose ID is in AnchorList, the ID is removed before the
                    // control goes, so the list no longer names a deleted anchor.
                    ContentControl checkControl = Globals.ThisAddIn.GetContentControlByID(session, strRequirementContentControlIDToDelete);
                    if (checkControl != null && checkControl.Tag != null && checkControl.Tag.StartsWith("Anchor") && session.TaskPane.Janus.AnchorList.Contains(strRequirementContentControlIDToDelete))
                    {
                        session.TaskPane.Janus.AnchorList.Remove(strRequirementContentControlIDToDelete);
                    }
                    // IsBindingFromWord is raised just for the deletion. The finally block lowers
                    // it again if DeleteContentControlWithID throws.
                    session.TaskPane.IsBindingFromWord = true;
                    Globals.ThisAddIn.DeleteContentControlWithID(session, strRequirementContentControlIDToDelete);
                    session.TaskPane.IsBindingFromWord = false;
                }

                // After successfully deleting the requirement we clean the content of the TemplateComboBox and reset the delete button
                this.comboBoxRibbonTemplate.Items.Clear();
                this.comboBoxRibbonTemplate.Text = "";
                this.buttonRibbonDeleteRequirement.Tag = null;
                this.buttonRibbonDeleteRequirement.Enabled = false;
                // After a deletion the anchor button is enabled only for non-offline models,
                // requirement creation is re-enabled, offline conversion is disabled, and the node
                // is deselected in the tree.
                this.buttonAnchor.Enabled = session.TaskPane.Janus.LoggedInModel.ModelType == ModelType.Offline ? false : true;
                Globals.Ribbons.InnoreqRibbon.EnableRequirementCreation();
                this.buttonRibbonConvertOffline.Enabled = false;
                session.TaskPane.Janus.DeselectNodeFromJanus(session);

            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failed deletion leaves the ribbon
                // state as it was before the failure.
                ApplicationLogManager.AddInError_Ribbon(ex);
            }
            finally
            {
                // This also runs after the early returns inside the try, so IsBindingFromWord is
                // always false when the handler ends past the permission check.
                session.TaskPane.IsBindingFromWord = false;
            }
        }

        /// <summary>
        /// Stores the current AutoRefreshNotAllowed in autoRefresh, then forces it to true and
        /// turns off Word's screen updating. With a null session it only sets autoRefresh to false,
        /// and screen updating stays on. Callers pass the saved value back to EnableDocumentView.
        /// </summary>
        public void DisableDocumentView(PlugInClone session, out bool autoRefresh)
        {
            if (session == null)
            {
                autoRefresh = false;
                return;
            }
            autoRefresh = session.TaskPane.AutoRefreshNotAllowed;
            session.TaskPane.AutoRefreshNotAllowed = true;
            Globals.ThisAddIn.Application.ScreenUpdating = false;
        }

        /// <summary>
        /// Turns screen updating on and, when a value is given, restores AutoRefreshNotAllowed from
        /// it. Passing null leaves the flag as it is. A non-null value needs a non-null session,
        /// because session is dereferenced only in that case.
        /// </summary>
        public void EnableDocumentView(PlugInClone session, bool? autoRefresh)
        {
            Globals.ThisAddIn.Application.ScreenUpdating = true;
            if (autoRefresh.HasValue)
            {
                session.TaskPane.AutoRefreshNotAllowed = autoRefresh.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Asks for confirmation and then rearranges the document around the anchors of the
        /// logged-in model, or warns when there are none. The previous IsReArrangeOfDocument value
        /// is restored in finally. The view is re-enabled after the try, which is reached because
        /// every exception is caught and logged.
        /// </summary>
        private void buttonRibbonArrangeByTitle_Click(object sender, RibbonControlEventArgs e)
        {
            string strUUIDofDocument = Globals.ThisAddIn.GetUUIDOfDocument();
            PlugInClone session = DocumentSessionManager.Instance.SessionGet(strUUIDofDocument);
            if (!VerifyIfOperationIsAllowed(session))
            {
                return;
            }
            bool autoRefresh = false;
            this.DisableDocumentView(session, out autoRefresh);
            bool tempReArange = session.TaskPane.IsReArrangeOfDocument;
            try
            {
                // The anchors found here are checked for emptiness and also passed on to
                // RearrangeDocument.
                Dictionary<string, string> searchForAnchors = Globals.ThisAddIn.SearchForAllAnchorsOfModel(session, session.TaskPane.Janus.LoggedInModel);

                if (searchForAnchors.Count > 0)
                {
                    if (WindowManager.ShowQuestion(Resources.ConfirmRearrangeDocument, Resources.RibbonFeaturesLblArrange, System.Windows.MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        session.TaskPane.IsReArrangeOfDocument = true;
                        this.RearrangeDocument(session, session.TaskPane.Janus.LoggedInModel, searchForAnchors);
                    }
                }
                else
                {
                    WindowManager.ShowWarning(Resources.OtherNoAnchorForReArrange, Resources.RibbonFeaturesLblArrange, MessageBoxButton.OK, false);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex);
            }
            finally
            {
                session.TaskPane.IsReArrangeOfDocument = tempReArange;
            }
            this.EnableDocumentView(session, autoRefresh);
        }

        /// <summary>
        /// Climbs Parent links until the parent's Element is null, and returns the topmost node
        /// that still has an element. Example: from A in the chain A -&gt; B -&gt; C -&gt; root
        /// with null Element, it returns C. Every Parent along the way must be non-null.
        /// </summary>
        private ITableElementNode BuildOfflineHierarchy(ITableElementNode elementToConvert)
        {
            ITableElementNode workingElement = elementToConvert;
            while (workingElement.Parent.Element != null)
            {
                workingElement = workingElement.Parent;
            }
            return workingElement;
        }

        /// <summary>
        /// Applies the template typed or chosen in the combo box. The combo's Tag is either
        /// "Offline%&lt;control ID&gt;" or a string whose part after the first '%' names the
        /// control to position on. An empty text changes nothing.
        /// </summary>
        private void comboBoxRibbonTemplate_TextChanged(object sender, RibbonControlEventArgs e)
        {
            string strUUIDofDocument = Globals.ThisAddIn.GetUUIDOfDocument();
            PlugInClone session = DocumentSessionManager.Instance.SessionGet(strUUIDofDocument);
            if (!VerifyIfOperationIsAllowed(session))
            {
                return;
            }

            // ValueOnEnter is cleared before the selection may be moved out of a field below.
            session.TaskPane.ValueOnEnter = null;
            string buildingBlockTemplate = comboBoxRibbonTemplate.Text;
            string str = comboBoxRibbonTemplate.Tag as string;

            Range checkRange = Globals.ThisAddIn.Application.Selection.Range;
            // Leaving the field can move the selection and trigger the control's exit handling.
            // The combo text and Tag are therefore read beforehand and written back right after,
            // so the chosen template and its Tag are used as they were.
            VerifyIfInsideFieldAndExit(session, checkRange, false);

            comboBoxRibbonTemplate.Text = buildingBlockTemplate;
            comboBoxRibbonTemplate.Tag = str;
            // In an offline model only ChangeOfflineTemplate runs, with the "Offline%" prefix
            // stripped from the Tag. For example, "Offline%42" becomes "42".
            if (session.TaskPane.Janus.LoggedInModel.ModelType == ModelType.Offline)
            {
                if (!buildingBlockTemplate.Equals(""))
                {
                    string controlContentID = (comboBoxRibbonTemplate.Tag as string).Replace("Offline%", "");
                    Globals.ThisAddIn.ChangeOfflineTemplate(session, controlContentID, buildingBlockTemplate);
                }
                return;
            }
            if (!buildingBlockTemplate.Equals(""))
            {
                try
                {
                    bool hasSameCategory = true;
                    Microsoft.Office.Interop.Word.Document doc = session.DocumentAttached;
                    Microsoft.Office.Interop.Word.Selection sel = doc.Application.Selection;
                    Range selRange = sel.Range;

                    Dictionary<string, string> parentCategories = new Dictionary<string, string>();
                    string contentControlIDForPositioning = comboBoxRibbonTemplate.Tag as string;
                    // Keeps what follows the first '%'. "Offline%42" gives "42". A Tag without '%'
                    // gives IndexOf -1, so Substring(0) keeps the whole Tag.
                    contentControlIDForPositioning = contentControlIDForPositioning.Substring(contentControlIDForPositioning.IndexOf("%") + 1);
                    if (!contentControlIDForPositioning.Equals(""))
                    {
                        // Selecting the building block with this ID moves Word's selection, so the
                        // loop below reads the content controls of that block.
                        Globals.ThisAddIn.SelectBuildingBlockWithID(session, contentControlIDForPositioning);
                    }
                    Dictionary<string, string> controlIDs = new Dictionary<string, string>();
                    // Collects building-block gallery controls that have a category, skipping flow
                    // fields, URI tags and controls titled Offline. Each one is unlocked and
                    // recorded twice: its category prefix keyed by control ID, and its control ID
                    // keyed by Tag. A duplicate Tag makes Add throw, which goes to the catch
                    // below.
                    foreach (ContentControl cc in sel.ContentControls)
                    {
                        if (cc.Type == WdContentControlType.wdContentControlBuildingBlockGallery && !KnownType.IsFlowFieldIdentifier(cc.Tag) && !cc.Tag.Equals("URI") && !cc.Title.Equals("Offline"))
                        {
                            // We ignore all content controls that don't come from a building block
                            // We ignore the flow field type and the URI type let them alone
                            // If we don't have a type we won't change anything
                            if (cc.BuildingBlockCategory != null && !cc.BuildingBlockCategory.Equals(""))
                            {
                                cc.LockContents = false;
                                // The prefix is everything before the first '>'. For example,
                                // "Specs>Functional" gives "Specs". A category without '>' makes
                                // IndexOf return -1, Substring throws, and the catch logs it.
                                parentCategories.Add(cc.ID, cc.BuildingBlockCategory.Substring(0, cc.BuildingBlockCategory.IndexOf(">")));
                                controlIDs.Add(cc.Tag, cc.ID);
                            }
                        }
                    }
                    // An offline Tag here means conversion to online. The offline cached node
                    // found by the control's Tag is lifted to its topmost ancestor, and an
                    // enclosing anchor is looked up. A node with children is converted as a whole
                    // tree. A leaf becomes a new requirement, and its ID is dropped from
                    // OfflineRequirementsList. A missing control or anchor ends the handler
                    // quietly.
                    if ((comboBoxRibbonTemplate.Tag as string).Contains("Offline%"))
                    {
                        string controlContentID = (comboBoxRibbonTemplate.Tag as string).Replace("Offline%", "");
                        ContentControl targetControl = Globals.ThisAddIn.GetContentControlByID(session, controlContentID);
                        if (targetControl == null)
                        {
                            return;
                        }
                        string id = targetControl.Tag;
                        ITableElementNode offlineCachedNode = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.OfflineModel].Roots[id];
                        offlineCachedNode = BuildOfflineHierarchy(offlineCachedNode);
                        ContentControl anchor = Globals.ThisAddIn.SearchForAnchor(session, targetControl.Range);
                        if (anchor == null)
                        {
                            return;
                        }
                        if (offlineCachedNode != null && offlineCachedNode.Sons.Count > 0)
                        {
                            ConvertToOnline(session, anchor, offlineCachedNode);
                        }
                        else if (offlineCachedNode != null)
                        {
                            this.CreateNewRequirement(session, controlContentID, session.TaskPane.Janus.LoggedInModel);
                            session.TaskPane.Janus.OfflineRequirementsList.Remove(controlContentID);
                            session.TaskPane.IsChangingTemplate = false;
                        }
                        session.TaskPane.IsChangingTemplate = false;
                        return;
                    }
                    // When a positioning ID was given but no gallery control qualified, the
                    // selection's parent content control is used instead. It must exist and have a
                    // category containing '>'.
                    if (!contentControlIDForPositioning.Equals("") && controlIDs.Count == 0)
                    {
                        ContentControl cc = Globals.ThisAddIn.Application.Selection.Range.ParentContentControl;
                        cc.LockContents = false;
                        parentCategories.Add(cc.ID, cc.BuildingBlockCategory.Substring(0, cc.BuildingBlockCategory.IndexOf(">")));
                        controlIDs.Add(cc.Tag, cc.ID);
                    }
                    if (controlIDs.Count > 0)
                    {
                        // Compares every category prefix with the first one and stops at the first
                        // mismatch. For example, {"A", "A", "B"} clears hasSameCategory at i = 2.
                        for (int i = 1; i < parentCategories.Count; i++)
                        {
                            if (!parentCategories.ElementAt(i).Value.Equals(parentCategories.ElementAt(0).Value))
                            {
                                hasSameCategory = false;
                                break;
                            }
                        }
                        if (hasSameCategory)
                        {
                            // All collected controls share one category prefix. The first
                            // control's prefix is passed with the template name when each control
                            // ID is changed.
                            string parentCategoryID = parentCategories.ElementAt(0).Value;
                            string templateName = buildingBlockTemplate;
                            foreach (RibbonDropDownItem item in Globals.Ribbons.InnoreqRibbon.comboBoxRibbonTemplate.Items)
                            {
                                if (item.Label.Equals(buildingBlockTemplate))
                                {
                                    break;
                                }
                            }
                            foreach (KeyValuePair<string, string> item in controlIDs)
                            {
                                Globals.Ribbons.InnoreqRibbon._ChangeBuildingBlockTemplateOfControl(session, item.Value, templateName, parentCategoryID);
                            }
                        }
                        else
                        {
                            // Controls from different categories are left unchanged, and the combo
                            // box is emptied.
                            comboBoxRibbonTemplate.Text = "";
                            comboBoxRibbonTemplate.Items.Clear();
                        }
                    }

                  
                    session.TaskPane.IsChangingTemplate = false;
                }
                catch (Exception ex)
                {
                    // Errors are logged through AddInError_Document. IsChangingTemplate is still
                    // cleared on the line after the catch.
                    ApplicationLogManager.AddInError_Document(ex);
                }
                session.TaskPane.IsChangingTemplate = false;
            }
        }

        /// <summary>
        /// Extends the stereotype relations with the online parent's hierarchy and with its own
        /// stereotype mapped to its templates. It then shows the offline converter in a modal
        /// window. Returns true once the window closes, and false if any step throws; the exception
        /// is logged. For a single conversion it re-runs the content-control enter handling for the
        /// selection's parent control.
        /// </summary>
        private bool ConvertOfflineToOnline(PlugInClone session, Dictionary<string, string> listOfOffline, string templateName, ITableElementNode onlineParent, bool isMassConvertion)
        {
            try
            {
                session.TaskPane.StereotypeRelations = session.ApplicationController.GetStereotypeHierarchy(onlineParent.Element.Model, onlineParent.Element);

                List<IStereotype> listOFTemplates = session.ApplicationController.GetTemplatesAsIStereotype(onlineParent.Element);
                IStereotype targetIStereotype = session.ApplicationController.GetStereotype(onlineParent);
                session.TaskPane.StereotypeRelations.Add(targetIStereotype, listOFTemplates);
                OfflineConverter offlineConverter = new OfflineConverter(session, session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.OfflineModel].Roots, listOfOffline, templateName, onlineParent, isMassConvertion);
                CustomWindow converterWindow = new CustomWindow(offlineConverter, Resources.MessageTitleOfflineConverter);
                offlineConverter.ParentWindow = converterWindow;
                
                    converterWindow.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
                    converterWindow.ResizeMode = System.Windows.ResizeMode.CanResize;
                    converterWindow.MinWidth = 400;
                    converterWindow.MinHeight = 300;
                    // ParentWindow is set before ShowDialog, which blocks until the converter
                    // window is closed.
                    converterWindow.ShowDialog();

                    if (!isMassConvertion)
                        {
                            Globals.ThisAddIn.TriggerVstoDocumentContentControlOnEnter(Globals.ThisAddIn.Application.Selection.Range.ParentContentControl);
                        }
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex, false);
            }
            return false;
        }

        /// <summary>
        /// Lists the document's building blocks whose template can change, shows the
        /// change-template dialog, and on OK applies each change. A change is applied only when the
        /// block's Name has an entry in the returned changes and GetPositionOfBuildingBlockTemplate
        /// finds that template under the block's StereotypeUuid. Offline models are rejected, and
        /// the document view is suspended for the whole run.
        /// </summary>
        private void groupBearbeiten_DialogLauncherClick(object sender, RibbonControlEventArgs e)
        {
            String strUUIDofDocument = Globals.ThisAddIn.GetUUIDOfDocument();
            PlugInClone session = DocumentSessionManager.Instance.SessionGet(strUUIDofDocument);
            // The extra condition only rejects sessions whose logged-in model is offline. The null
            // checks keep it from failing when the task pane or model is missing.
            if (!VerifyIfOperationIsAllowed(session) || (session != null && session.TaskPane != null && session.TaskPane.Janus.LoggedInModel != null && session.TaskPane.Janus.LoggedInModel.ModelType == ModelType.Offline))
            {
                return;
            }
            bool autoRefresh = false;
            this.DisableDocumentView(session, out autoRefresh);
            try
            {
                Dictionary<string, BuildingBlockTemplate> existingBlocks = session.TaskPane.Janus.ExistingBuildingBlocksInDocument.GetAllBuildingBlocksForChange(session, session.TaskPane.Janus.LoggedInModel);

                ChangeTemplateWindow changeTemplateWindow = new ChangeTemplateWindow();
                CustomWindow wnd = new CustomWindow(changeTemplateWindow, Resources.OtherChangeTemplateWindowTitle);
                ChangeTemplateWindowViewModel viewModel = new ChangeTemplateWindowViewModel(changeTemplateWindow);
                viewModel.ChangeTemplateWindowInitialize(session, existingBlocks);
                changeTemplateWindow.DataContext = viewModel;
                // GetValueOrDefault treats a null dialog result like Cancel, so nothing changes.
                if (wnd.ShowDialog().GetValueOrDefault())
                {
                    Dictionary<string, string> items = viewModel.GetTemplateChanges();
                    foreach (var item in existingBlocks)
                    {
                        if (items.ContainsKey(item.Value.Name) && Globals.Ribbons.InnoreqRibbon.GetPositionOfBuildingBlockTemplate(session, items[item.Value.Name], item.Value.StereotypeUuid) != null)
                        {
                            // The dictionary key of existingBlocks identifies the control to
                            // change. The new template name is looked up by the block's Name.
                            Globals.Ribbons.InnoreqRibbon._ChangeBuildingBlockTemplateOfControl(session, item.Key, items[item.Value.Name], item.Value.StereotypeUuid);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex, true);
            }
            this.EnableDocumentView(session, autoRefresh);
        }

        /// <summary>
        /// Writes each edited property value onto the original local version and finds the cached
        /// root whose Element equals that version. The root is marked ReplaceInModel, validated and
        /// synchronized, and then recorded as Synchronized in LastRepositoryStatus.
        /// IsInsertingRequirement stays raised for the whole run, and finally lowers it whenever
        /// the task pane exists.
        /// </summary>
        public void editor_ConflictEdited(object sender, ConflictEditedEventArgs e)
        {
            string strUUIDofDocument = Globals.ThisAddIn.GetUUIDOfDocument();
            PlugInClone session = DocumentSessionManager.Instance.SessionGet(strUUIDofDocument);
            try
            {
                if (session == null)
                    return;
                session.TaskPane.IsInsertingRequirement = true;
                if (e.Properties != null)
                {
                    foreach (var prop in e.Properties)
                    {
                        // Each key from e.Properties overwrites the Value of the property with the
                        // same key on the local version, so synchronization sends the edited
                        // values.
                        e.originalLocalVersion[prop.Key].Value = prop.Value;
                    }
                }
                ITableElementNode el = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots.FirstOrDefault(p => p.Element.Equals(e.originalLocalVersion));
                el.SyncrAction = SyncronizationAction.ReplaceInModel;
                SynchronizationManager.ValidateTableElementNodeAndSynchronize(session.ApplicationController, el);
                el.LastRepositoryStatus = SyncronizationStatus.Synchronized;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Edit conflict", ex, false);
            }
            finally
            {
                if (session != null && session.TaskPane != null)
                {
                    session.TaskPane.IsInsertingRequirement = false;
                }
            }
        }

        /// <summary>
        /// When the range sits in a content control that has a parent control, the caret is moved
        /// just past the parent. SelectionLocation is reset to (-1, -1), and the exit handling
        /// fires for the inner control. Returns true whether or not anything moved, and false only
        /// when an exception was logged.
        /// </summary>
        public bool VerifyIfInsideFieldAndExit(PlugInClone session, Range selectedRange, bool triggerAutomaticExit)
        {
            try
            {
                if (selectedRange.ParentContentControl != null)
                {
                    ContentControl controlToDisable = selectedRange.ParentContentControl;
                    ContentControl parentControl = Globals.ThisAddIn.GetParentOfContentControl(selectedRange.ParentContentControl);
                    if (parentControl != null)
                    {
                        // Start and end are the same point, so the selection collapses to a caret.
                        // For example, a parent ending at 120 puts the caret at 121.
                        object objectCast = parentControl.Range.End + 1;
                        ((Document)Globals.ThisAddIn.Application.ActiveDocument).Range(ref objectCast, ref objectCast).Select();
                        session.TaskPane.SelectionLocation = new KeyValuePair<int, int>(-1, -1);
                        Globals.ThisAddIn.TriggerVstoDocumentContentControlOnExit(controlToDisable);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex, false);
            }
            return false;
        }

        /// <summary>
        /// RequirementsInWord maps requirement UUIDs to control IDs. Returns true at the first
        /// requirement that belongs to the model's cached roots, whose control still carries that
        /// UUID as its Tag, and whose range has at least one tracked revision. Returns false when
        /// none match or an error is logged.
        /// </summary>
        private bool SearchForActiveRevisionInCurrentModel(PlugInClone session, IModel model)
        {
            try
            {
                foreach (var item in session.TaskPane.Janus.ExistingBuildingBlocksInDocument.RequirementsInWord)
                {
                    if (session.TaskPane.Settings.CachedModels[model].Roots.ContainsUUID(item.Key))
                    {
                        ContentControl tmp = Globals.ThisAddIn.GetContentControlByID(session, item.Value);
                        if (tmp != null && tmp.Tag != null && tmp.Tag.Equals(item.Key) && tmp.Range.Revisions.Count > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex, false);
            }
            return false;
        }

        /// <summary>
        /// Sets TrackRevisions to state and returns the previous value, with IsBinding raised
        /// around the change. For example, if tracking was on and state is false, it returns true,
        /// which a caller can pass back to restore tracking.
        /// </summary>
        private bool ChangeStateOfTrackChanges(PlugInClone session, bool state)
        {
            session.TaskPane.IsBinding = true;
            var canConvert = session.DocumentAttached.TrackRevisions;
            session.DocumentAttached.TrackRevisions = state;
            session.TaskPane.IsBinding = false;
            return canConvert;
        }

        /// <summary>
        /// Walks up from the element's parent and returns true at the first ancestor whose UUID is
        /// missing from roots. The walk stops at a null Parent or a parent with no element. For
        /// example, in C -&gt; B -&gt; A with B missing, it returns true when it reaches B.
        /// </summary>
        private bool HasParentMissing(TableElementNodeList roots, ITableElementNode element)
        {
            ITableElementNode node = element.Parent;
            while (node != null && node.Element != null)
            {
                if (!roots.ContainsUUID(node.Element.UUID))
                {
                    return true;
                }
                node = node.Parent;
            }
            return false;
        }

        /// <summary>
        /// Global settings turn the window choice into one action for all roots: the document
        /// option gives UpdateContent, the auto option means auto-merge, and the third option gives
        /// ReplaceInModel. Statuses for all roots come from one call, and listOfStatus stays
        /// index-aligned with roots throughout. A null or empty result is returned unchanged.
        /// </summary>
        private List<SyncronizationStatus> UpdateActionForAllRequirements(PlugInClone session, SynchronizeWindowModel syncModel, TableElementNodeList roots)
        {
            bool applyToAll = false;
            bool isAutoMerge = false;
            SyncronizationAction actionTobeApplied = SyncronizationAction.None;

            if (syncModel.GlobalSettings)
            {
                applyToAll = true;
                if (syncModel.SyncUpdateDocument)
                {
                    actionTobeApplied = SyncronizationAction.UpdateContent;
                }
                else if (syncModel.SyncUpdateAuto)
                {
                    isAutoMerge = true;
                    actionTobeApplied = SyncronizationAction.None;
                }
                else if (syncModel.SyncUpdateInnovator)
                {
                    actionTobeApplied = SyncronizationAction.ReplaceInModel;
                }
            }
            List<ITableElement> tableElements = new List<ITableElement>();
            foreach (ITableElementNode item in roots)
            {
                tableElements.Add(item.Element);
            }
            List<SyncronizationStatus> listOfStatus = session.ApplicationController.GetSyncronizationStatusForAll(tableElements, session.TaskPane.Janus.LoggedInModel);
            if (listOfStatus == null || listOfStatus.Count == 0)
                return listOfStatus;
            for (int i = 0; i < listOfStatus.Count; i++)
            {
                // A root with a missing ancestor is counted as Synchronized, so no action is
                // assigned to it below.
                if (HasParentMissing(roots, roots[i]))
                {
                    listOfStatus[i] = SyncronizationStatus.Synchronized;
                }
            }
            // The index advances only when nothing was removed, because RemoveAt shifts the next
            // entry into slot i. Both lists shrink together to stay aligned. A root that the
            // repository reports as new, but that is locally Synchronized and hidden, is dropped.
            // If it is displayed, the node becomes IsNew and its status is treated as
            // Synchronized.
            for (int i = 0; i < listOfStatus.Count;)
            {
                if (listOfStatus[i] == SyncronizationStatus.IsNew)
                {
                    if (roots[i].Status == SyncronizationStatus.Synchronized && !roots[i].IsDisplayed)
                    {
                        roots.RemoveTableElement(roots[i]);
                        listOfStatus.RemoveAt(i);
                    }
                    else
                    {
                        if (roots[i].Status == SyncronizationStatus.Synchronized)
                        {
                            roots[i].Status = SyncronizationStatus.IsNew;
                            listOfStatus[i] = SyncronizationStatus.Synchronized;
                        }
                        i++;
                    }
                }
                else
                {
                    i++;
                }
            }

            // With a global explicit choice, every root whose status is not Synchronized gets that
            // action.
            if (applyToAll && !isAutoMerge)
            {
                for (int i = 0; i < roots.Count; i++)
                {
                    if (listOfStatus[i] != SyncronizationStatus.Synchronized && listOfStatus[i] != SyncronizationStatus.Synchronized)
                    {
                        roots[i].SyncrAction = actionTobeApplied;
                    }
                }
            }
            else if (applyToAll && isAutoMerge)
            {
                // With auto-merge, each root gets the default action for its own status. A null
                // default leaves its SyncrAction untouched.
                for (int i = 0; i < roots.Count; i++)
                {
                    SyncronizationAction? defaultAction = this.GetDefaultActionForElement(listOfStatus[i]);
                    if (defaultAction != null)
                    {
                        roots[i].SyncrAction = (SyncronizationAction)defaultAction;
                    }
                }
            }
            return listOfStatus;
        }

        /// <summary>
        /// Maps a status to its default action. Synchronized and unknown statuses return null, so
        /// the caller leaves the node's action alone.
        /// </summary>
        private SyncronizationAction? GetDefaultActionForElement(SyncronizationStatus status)
        {
            if (status == SyncronizationStatus.Synchronized)
            {
                return null; //We don't change anything
            }
            else if (status == SyncronizationStatus.IsNew || status == SyncronizationStatus.ContentConflict)
            {
                return SyncronizationAction.ReplaceInModel; //We update the repository
            }
            else if (status == SyncronizationStatus.OnlyNameModified)
            {
                return SyncronizationAction.UpdateContent; //We update the localVersion
            }
            else if (status == SyncronizationStatus.NameConflict)
            {
                return SyncronizationAction.ReplaceInModel; //We update the repository
            }
            return null; //We don't know what we have regardless of the conflict type
        }
    }
}
