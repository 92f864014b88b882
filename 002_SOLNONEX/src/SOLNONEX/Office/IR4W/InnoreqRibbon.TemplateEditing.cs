/*
 * Manages the Word ribbon's enabled state and the editing of building-block templates for one
 * document session. The create and edit ribbon clicks look up the session by the active document's
 * UUID and stop unless VerifyIfOperationIsAllowed passes. They then toggle the task pane's
 * creation tab through TabCreateVisibility or CleanBuildingBlockForEditing, and finish with
 * PopulateTemplateTabWithData. The three _ChangeBuildingBlockTemplateOfControl overloads delete a
 * requirement content control and reinsert it with another template, taking the element from the
 * cached model's Roots by the control's tag. All of them share the session's task pane flags
 * (IsTemplateChanging, IsChangingTemplate, IsEditingMode, IsConfigurator) and the cached model
 * selected by Janus.LoggedInModel.
 */
#pragma warning restore 1591

namespace SOLNONEX.Office.IR4W
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using SC = System.ComponentModel;
    using Microsoft.Office.Tools.Ribbon;
    using Microsoft.Office.Tools;
    using Microsoft.Office.Interop.Word;
    using System.Windows;
    using SOLNONEX.Office.Shared.Interfaces;
    using System.Collections.Generic;
    using SOLNONEX.Office.ApplicationController;
    using SOLNONEX.Office.Shared.Internationalization;
    using System.Windows.Controls;
    using SOLNONEX.Office.IR4W.Utils;
    using SOLNONEX.Office.IR4W.Windows;
    using SOLNONEX.Office.Shared;
    using SOLNONEX.Office.Shared.ApplicationLog;
    using SOLNONEX.Office.IR4W.UserControls;
    using static SOLNONEX.Office.IR4W.UserControls.Settings;
    using System.Windows.Input;
    using Microsoft.Office.Core;
    using Windows;
    using Office.Shared;
    using ContentControl = Microsoft.Office.Interop.Word.ContentControl;
    using Range = Microsoft.Office.Interop.Word.Range;
#pragma warning restore 1591

    /// <summary>
    /// The Ribbon Plug-In
    /// </summary>
    public partial class InnoreqRibbon : RibbonBase
    {
        /// <summary>
        /// Method to obtain all building blocks from inside the offline Stereotype.xml file
        /// </summary>
        /// <param name="session">Session data container</param>
        /// <param name="templateName">template name</param>
        /// <param name="stereotypeUuid">stereotypeUuid</param>
        /// <returns></returns>
        public BuildingBlockTemplate GetBuildingBlockTemplate(PlugInClone session, string templateName, string stereotypeUuid)
        {
            // Matches the name with a case-sensitive Equals and the stereotype by UUID. A null or
            // empty stereotypeUuid accepts any stereotype, so for example ("Default", "") returns
            // the first template named "Default" in the collection's enumeration order.
            return session.TaskPane.Janus.BuildingBlockTemplates.FirstOrDefault(p => p.Key.Name.Equals(templateName) && (p.Key.StereotypeUuid.Equals(stereotypeUuid) || string.IsNullOrEmpty(stereotypeUuid))).Key;
        }

        /// <summary>
        /// Method to reset the ribbon, disabling/enabling its buttons.
        /// </summary>
        public void ResetRibbon()
        {
            // Every control in every group of the features tab is disabled, and each combo box
            // loses its text and items. SetDefaultRibbonState then re-enables the controls that
            // must stay usable, so the two steps have to run in this order.
            foreach (RibbonGroup group in this.tabFeatures.Groups)
            {
                foreach (RibbonControl ctrl in group.Items)
                {
                    ctrl.Enabled = false;

                    if (ctrl is RibbonComboBox comboBox)
                    {
                        comboBox.Text = null;
                        comboBox.Items.Clear();
                    }
                }
            }
            // Runs after the loop because it enables requirement creation and the login button
            // again; run first, those would be disabled again by the loop.
            this.SetDefaultRibbonState();
        }

        /// <summary>
        /// Method to set the ribbon to a default state.
        /// </summary>
        private void SetDefaultRibbonState()
        {
            this.EnableRequirementCreation();

            ApplicationController.Instance.Reset();
            // Runs after the controller reset, while the combo boxes are still empty from
            // ResetRibbon.
            this.AddOflineTemplates();
            this.buttonRibbonLogin.Enabled = true;
        }

        /// <summary>
        /// Compares the active document's UUID with the UUID of the document attached to the
        /// session. A null session counts as current, while a session whose attached document
        /// yields no UUID counts as not current. For example, active "A" and session "A" gives
        /// true, and active "A" and session "B" gives false.
        /// </summary>
        public bool VerifyIfCurrentSession(PlugInClone session)
        {
            if (session == null)
                return true;

            // check COM
            var documentUuid = Globals.ThisAddIn.GetUUIDOfDocument();

            // The second argument differs from the call above; it is passed as false only for the
            // session's attached document.
            var sessionUuid = Globals.ThisAddIn.GetUUIDOfDocument(session.DocumentAttached, false);

            if (sessionUuid == null)
                return false;

            if (documentUuid.Equals(sessionUuid))
                return true;
            return false;
        }

        #region Ribbon interface methods
        /// <summary>
        /// Method to set the ribbon enabled or disabled if innovator is enabled
        /// </summary>
        public void IsInnovatorEnabled(PlugInClone session, bool value)
        {
            // Exceptions are logged and swallowed, so a failure part-way leaves some controls
            // changed and others not.
            try
            {
                foreach (RibbonGroup group in this.tabFeatures.Groups)
                {
                    // The configuration and insert groups are skipped here; SetCreationMode sets
                    // the configuration group separately.
                    if (group.Id.Equals(this.groupKonfigurieren.Id) || group.Id.Equals(this.groupEinfügen.Id))
                        continue;

                    foreach (RibbonControl ctrl in group.Items)
                    {
                        // The as-text button and the template combo box are always enabled,
                        // whatever value is. The login button is left untouched, and every other
                        // control follows value.
                        if (ctrl.Id.Equals(this.buttonAsText.Id) || ctrl.Id.Equals(this.comboBoxRibbonTemplate.Id))
                            ChangeValueOfRibbonControl(session, ctrl.Id, null, null, true, null, null, ctrl.GetType().ToString());
                        else if (!ctrl.Id.Equals(this.buttonRibbonLogin.Id))
                            ChangeValueOfRibbonControl(session, ctrl.Id, null, null, value, null, null, ctrl.GetType().ToString());
                    }
                }

                // These three calls run after the loop, so they override whatever the loop set.
                // Settings follows value, and delete and convert-offline are forced off.
                ChangeValueOfRibbonControl(session, this.buttonRibbonEinstellungen.Id, null, null, value, null, null, this.buttonRibbonEinstellungen.GetType().ToString());
                ChangeValueOfRibbonControl(session, this.buttonRibbonDeleteRequirement.Id, null, null, false, null, null, this.buttonRibbonDeleteRequirement.GetType().ToString());
                ChangeValueOfRibbonControl(session, this.buttonRibbonConvertOffline.Id, null, null, false, null, null, this.buttonRibbonConvertOffline.GetType().ToString());
            }
            catch (Exception ex)
            {

                ApplicationLogManager.AddInError_Ribbon(ex);
            }
        }

        /// <summary>
        /// Method to get if the creation tab can be set
        /// </summary>
        public bool IsCreationModeAllowed(PlugInClone session)
        {
            // default value
            return session.TaskPane.IsConfigurator;
        }

        /// <summary>
        /// Method to set the tab "Create Building Block" in the task pane visible or hidden state.
        /// </summary>
        /// <param name="value">Determines the desired value for the content control</param>
        public void SetCreationMode(PlugInClone session, bool value)
        {
            // Nothing can be changed while the add-in instance is not yet available.
            if (Globals.ThisAddIn == null)
                return;

            var isCurrentSession = VerifyIfCurrentSession(session);
            InnoreqTaskPane currentTaskPane = null;

            // For a session whose document is not the active one, its own task pane is used
            // directly. For the active document the pane is looked up by the hash code the session
            // stored.
            if (!isCurrentSession)
                currentTaskPane = session.TaskPane;
            else
            {
                var taskPane = this.GetCustomTaskPane(session.CustomTaskPaneHashCode);
                var taskPaneLocal = GetTaskPane(taskPane);

                // A pane not found by its hash code falls back to the one the session keeps.
                currentTaskPane = taskPaneLocal ?? session.TaskPane;
            }

            if (currentTaskPane == null)
                return;

            // IsConfigurator is set first, because IsCreationModeAllowed reads it as the answer to
            // whether creation mode may be used.
            currentTaskPane.IsConfigurator = value;
            foreach (var control in this.groupKonfigurieren.Items)
            {
                // The settings button stays enabled in either mode; every other control in the
                // configuration group follows value.
                if (!control.Id.Equals(this.buttonRibbonEinstellungen.Id))
                    ChangeValueOfRibbonControl(session, control.Id, null, null, value, null, null, control.GetType().ToString());
                else
                    ChangeValueOfRibbonControl(session, control.Id, null, null, true, null, null, control.GetType().ToString());
            }

            // The task pane is a WPF element and may only be changed on its dispatcher's thread,
            // so calls from another thread are marshalled with a synchronous Invoke.
            if (!currentTaskPane.Dispatcher.CheckAccess())
            {
                currentTaskPane.Dispatcher.Invoke(() =>
                {
                    SetCreationTabState(value, currentTaskPane);
                });
            }
            else
            {
                SetCreationTabState(value, currentTaskPane);
            }
        }

        /// <summary>
        /// Showing sets the CreateBuildingBlock control visible, while hiding collapses
        /// tabCreateBuildingBlock.
        /// </summary>
        private void SetCreationTabState(bool value, InnoreqTaskPane currentTaskPane)
        {
            if (value && currentTaskPane != null)
            {
                currentTaskPane.CreateBuildingBlock.Visibility = Visibility.Visible;
            }
            else
            {
                if (currentTaskPane != null)
                {
                    // When the tab about to be collapsed is the selected one, selection moves to
                    // the add tab first, so the pane is not left showing a hidden tab.
                    if (currentTaskPane.tabCreateBuildingBlock.IsSelected)
                        currentTaskPane.tabAddBuildingBlock.IsSelected = true;
                    currentTaskPane.tabCreateBuildingBlock.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Replaces the template of the requirement control with the given id. When the control's
        /// tag is not found in the cached model's Roots, the control stays deleted and nothing is
        /// inserted.
        /// </summary>
        public void _ChangeBuildingBlockTemplateOfControl(PlugInClone session, string id, string templateName, string templateStereotypeUuid)
        {
            try
            {
                var contentControlById = Globals.ThisAddIn.GetContentControlByID(session, id);
                if (contentControlById == null || contentControlById.Tag == null)
                    return;
                // Range and tag are read before the deletion, because the control object can no
                // longer be used once deleted.
                var range = contentControlById.Range;

                var tag = contentControlById.Tag;

                // IsTemplateChanging is true only while the deletion runs, so code that reads the
                // flag treats the removal as part of a template change.
                session.TaskPane.IsTemplateChanging = true;
                contentControlById.Delete(deleteContents: true);
                session.TaskPane.IsTemplateChanging = false;

                var bbTemplate = GetTemplate(session, templateName, templateStereotypeUuid);

                // The insert only happens when the tag exists in the logged-in model's cached
                // roots; the element stored there is what gets reinserted at the saved range.
                var hasMultiple = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots.ContainsUUID(tag);

                if (hasMultiple)
                {
                    var hits = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots[tag];
                    var itemRef = hits.Element;

                    if (itemRef != null)
                    {
                        Globals.ThisAddIn.RequirementInsertionMethod(session, range, bbTemplate, itemRef, id);

                        // After the reinsertion the template combo box is updated, with true
                        // passed in the seventh argument slot.
                        ChangeValueOfRibbonControl(session, this.comboBoxRibbonTemplate.Id, null, null, null, null, true, this.comboBoxRibbonTemplate.GetType().ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex);
            }
        }

        /// <summary>
        /// Replaces the template of a given content control, keeping its ID, tag and position.
        /// Failures are logged with false as the second argument.
        /// </summary>
        public void _ChangeBuildingBlockTemplateOfControl(PlugInClone session, BuildingBlockTemplate templateBB, ContentControl control)
        {
            try
            {
                if (control == null || control.Tag == null)
                    return;

                var controlID = control.ID;
                var tag = control.Tag;
                var range = control.Range;

                session.TaskPane.IsTemplateChanging = true;
                control.Delete(deleteContents: true);
                session.TaskPane.IsTemplateChanging = false;

                // After the control is gone, any parent control around its range is deleted with
                // its contents. Otherwise, any text left in a non-collapsed range is cleared, so a
                // range with Start 10 and End 25 loses those 15 characters before the insertion.
                if (range.ParentContentControl != null)
                {
                    range.ParentContentControl.Delete(true);
                }
                else if (range.Start != range.End)
                {
                    range.Delete(ref _missing, ref _missing);
                }

                // Unlike the id overload, the tag is looked up without a ContainsUUID check. If
                // the lookup throws, the exception is logged and the control stays deleted.
                var b = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots[tag].Element;

                Globals.ThisAddIn.RequirementInsertionMethod(session, range, templateBB, b, controlID);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex, false);
            }
        }

        public void _ChangeBuildingBlockTemplateOfControl(PlugInClone session, BuildingBlockTemplate templateBB, string uuid)
        {
            // A UUID that resolves to no control ends in the null check of the overload it
            // delegates to.
            var requirementCC = Globals.ThisAddIn.GetContentControlByUUID(session, uuid);

            this._ChangeBuildingBlockTemplateOfControl(session, templateBB, requirementCC);
        }

        /// <summary>
        /// Toggles the creation tab. When the tab is visible, the pane leaves editing or creation
        /// mode; when it is hidden, the tab is shown and a fresh creation starts with the
        /// stereotype and type selectors unlocked.
        /// </summary>
        public void TabCreateVisibility(PlugInClone session)
        {
            var tabCreate = session.TaskPane.tabCreateBuildingBlock;

            if (tabCreate.IsVisible)
            {
                // An existing template being edited is handed to ExitingAnEditedTemplate.
                // Otherwise the creation fields placed so far are removed from the document.
                if (session.TaskPane.CreateBuildingBlock.IsEditingMode && session.TaskPane.CreateBuildingBlock.EditedTemplate != null)
                {
                    Globals.ThisAddIn.ExitingAnEditedTemplate(session);
                }
                else
                {
                    // The previous IsChangingTemplate value is kept and restored in the finally
                    // block, so a caller that had already set the flag keeps its own value.
                    var t = session.TaskPane.IsChangingTemplate;
                    try
                    {
                        session.TaskPane.IsChangingTemplate = true;
                        if (session.TaskPane.CreateBuildingBlock.IDsOfCreationFields.Any())
                        {
                            // The IDs are copied with ToArray, so the loop does not run over the
                            // live collection while controls are deleted. A field that fails to
                            // delete is skipped, so the remaining ones are still removed.
                            foreach (var IDOfCreation in session.TaskPane.CreateBuildingBlock.IDsOfCreationFields.ToArray())
                            {
                                try
                                {
                                    var bbw = Globals.ThisAddIn.GetContentControlByID(session, IDOfCreation);
                                    if (bbw != null)
                                        bbw.Delete(true);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    finally
                    {
                        session.TaskPane.IsChangingTemplate = t;
                    }
                }
                // Leaving the mode re-enables the edit button, collapses the tab, selects the add
                // tab, clears IsEditingMode and disables the delete button.
                ChangeValueOfRibbonControl(session, this.buttonRibbonEditTemplate.Id, null, null, true, null, null, this.buttonRibbonEditTemplate.GetType().ToString());
                tabCreate.Visibility = Visibility.Collapsed;
                session.TaskPane.tabControl.SelectedItem =  session.TaskPane.tabAddBuildingBlock;
                session.TaskPane.CreateBuildingBlock.IsEditingMode = false;

                ChangeValueOfRibbonControl(session, this.buttonRibbonDeleteRequirement.Id, null, "", false, null, null, this.buttonRibbonDeleteRequirement.GetType().ToString());
            }
            else
            {
                // Entering creation disables the edit button until the tab is closed again.
                ChangeValueOfRibbonControl(session, this.buttonRibbonEditTemplate.Id, null, null, false, null, null, this.buttonRibbonEditTemplate.GetType().ToString());

                tabCreate.Visibility = Visibility.Visible;
                session.TaskPane.CreateBuildingBlock.IsEditingMode = true;

                session.TaskPane.tabControl.SelectedItem = session.TaskPane.tabCreateBuildingBlock;
                // The stereotype selection is cleared and the tab is filled with no stereotype, so
                // both selectors are enabled and empty.
                session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.SelectedIndex = -1;
                PopulateTemplateTabWithData(session, null);
            }
        }

        /// <summary>
        /// With a stereotype UUID, the stereotype combo box lists only that stereotype, selects it
        /// and locks both combo boxes. Without one, both are unlocked and emptied.
        /// </summary>
        private void PopulateTemplateTabWithData(PlugInClone session, string stereotypeUuid)
        {
            try
            {
                session.TaskPane.CreateBuildingBlock.UpdateTypesList(session, stereotypeUuid);

                if (!string.IsNullOrEmpty(stereotypeUuid))
                {
                    // Only the cached stereotype whose UUID matches is listed, and index 0 then
                    // selects it.
                    session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.ItemsSource = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Stereotypes.Where(p => p.Uuid.Equals(stereotypeUuid));
                    session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.SelectedIndex = 0;
                    session.TaskPane.CreateBuildingBlock.comboBoxTypes.IsEnabled = false;
                    session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.IsEnabled = false;
                }
                else
                {
                    session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.IsEnabled = true;
                    // The selection is cleared before ItemsSource is set to null.
                    session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.SelectedIndex = -1;
                    session.TaskPane.CreateBuildingBlock.comboBoxTypes.IsEnabled = true;
                    session.TaskPane.CreateBuildingBlock.comboBoxTypes.SelectedIndex = -1;
                    session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.ItemsSource = null;
                }
            }
            catch { /*just an error in the GUI, ignore it */}
        }

        /// <summary>
        /// Because TabCreateVisibility toggles, clicking while the creation tab is visible ends
        /// creation mode instead of starting it.
        /// </summary>
        private void buttonRibbonCreateTemplate_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                var docUuid = Globals.ThisAddIn.GetUUIDOfDocument();

                var session = DocumentSessionManager.Instance.SessionGet(docUuid);

                // Clicks for a session that fails VerifyIfOperationIsAllowed end here.
                if (!VerifyIfOperationIsAllowed(session))
                    return;

                // Existing creation fields get deleted by the toggle, so the user must confirm
                // first; any answer other than Yes cancels the click.
                if (session.TaskPane.CreateBuildingBlock.IDsOfCreationFields != null && session.TaskPane.CreateBuildingBlock.IDsOfCreationFields.Count > 0)
                {
                    var result = WindowManager.ShowQuestion(Resources.CreateBBMessageEndEditingMode, Resources.CreateBBMessageTitle, MessageBoxButton.YesNo);
                    if (result != MessageBoxResult.Yes)
                        return;
                }

                // The stereotype list is cleared before the toggle and the name box after it, so
                // both start empty either way.
                session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.ItemsSource = null;

                this.TabCreateVisibility(session);

                session.TaskPane.CreateBuildingBlock.textBoxName.Text = "";
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex);
            }
        }

        /// <summary>
        /// Method to remove from session.CreateBuildingBlocks.IDsOfCreationFields all the fields which are not in the stereotype.
        /// </summary>
        /// <param name="session">The current session</param>
        /// <param name="stereotype">The current stereotype in combo box</param>
        /// <returns></returns>
        private bool RemoveMissingFields(PlugInClone session, IStereotype stereotype)
        {
            // Returns true when the pass completes and false when an exception was logged; a null
            // stereotype throws on Cells and so returns false.
            try
            {
                var removeList = new List<string>();
                string tag;
                foreach (var id in session.TaskPane.CreateBuildingBlock.IDsOfCreationFields)
                {
                    var contentControlById = Globals.ThisAddIn.GetContentControlByID(session, id);
                    // Only field controls are checked, meaning controls that have a tag and an
                    // empty building-block category.
                    if (contentControlById != null && contentControlById.Tag != null && string.IsNullOrEmpty(contentControlById.BuildingBlockCategory))
                    {
                        tag = contentControlById.Tag;
                        // A leading "^" is ignored when comparing with the stereotype's cells, so
                        // a tag "^Priority" is looked up as "Priority" and queued when Cells lacks
                        // that key.
                        if (tag.StartsWith("^"))
                            tag = tag.Substring(1);

                        if (!stereotype.Cells.ContainsKey(tag))
                            removeList.Add(id);
                    }
                }
                // Deletion runs in a second pass, so the loop over IDsOfCreationFields never runs
                // while controls are being removed.
                foreach (var idRemove in removeList)
                {
                    var contentControlById = Globals.ThisAddIn.GetContentControlByID(session, idRemove);
                    if (contentControlById != null)
                    {
                        contentControlById.Delete(deleteContents: true);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex, false);
            }
            return false;
        }

        /// <summary>
        /// Function to clean a Building Block from the content controls that are locked for the 
        /// edit purpose.
        /// </summary>
        /// <param name="editedTemplate">the building block ContentControl to edit</param>
        /// <returns></returns>
        public bool CleanBuildingBlockForEditing(PlugInClone session, ContentControl editedTemplate)
        {
            // Returns false when the category is empty or has nothing before its first ">". The
            // unlock and IsEditingMode = true have already been applied by then and stay in
            // effect.
            try
            {
                string templateName;

                session.TaskPane.CreateBuildingBlock.UpdateTypesList(session, "");
                editedTemplate.LockContents = false;
                session.TaskPane.CreateBuildingBlock.IsEditingMode = true;
                var stereotypeUuid = "";
                var category = editedTemplate.BuildingBlockCategory;

                if (string.IsNullOrEmpty(category))
                    return false;

                templateName = "";
                // The category is read as stereotype UUID and template name split at the first
                // ">", so "abc>Spec>v2" gives stereotype "abc" and name "Spec>v2". A category
                // without ">" leaves the stereotype empty.
                if (category.Contains(">"))
                {
                    stereotypeUuid = category.Substring(0, category.IndexOf(">"));
                    templateName = category.Substring(category.IndexOf(">") + 1);
                }

                if (string.IsNullOrEmpty(stereotypeUuid))
                    return false;

                session.TaskPane.CreateBuildingBlock.PopulateControlForStereotype(session, stereotypeUuid);

                // The edit button receives the template's tag in the fourth argument slot.
                ChangeValueOfRibbonControl(session, this.buttonRibbonEditTemplate.Id, null, editedTemplate.Tag, null, null, null, this.buttonRibbonEditTemplate.GetType().ToString());

                session.TaskPane.CreateBuildingBlock.EditedTemplateAssign(editedTemplate);

                Globals.ThisAddIn.UnlockSelectedBuildingBlock(session, editedTemplate);

                // The name box is a WPF control, so it is set through its dispatcher when called
                // off its thread.
                if (!session.TaskPane.CreateBuildingBlock.textBoxName.Dispatcher.CheckAccess())
                {
                    session.TaskPane.CreateBuildingBlock.textBoxName.Dispatcher.Invoke(
                                                                           () =>
                                                                           {
                                                                               session.TaskPane.CreateBuildingBlock.textBoxName.Text = templateName;
                                                                           });
                }
                else
                {
                    session.TaskPane.CreateBuildingBlock.textBoxName.Text = templateName;
                }
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex, false);
            }
            return false;
        }
        /// <summary>
        /// Finds the building block at the selection and handles three cases. When the title
        /// matches the model's building-block title, it is edited in place. When the title differs,
        /// the user picks a stereotype and a clone is edited. Otherwise a warning is shown.
        /// </summary>
        private void buttonRibbonEditTemplate_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                var docUuid = Globals.ThisAddIn.GetUUIDOfDocument();
                var session = DocumentSessionManager.Instance.SessionGet(docUuid);

                if (!VerifyIfOperationIsAllowed(session))
                    return;

                var cache = session.TaskPane.Settings.CachedModels;
                var loggedInModle = session.TaskPane.Janus.LoggedInModel;
                var cacheCurrentModel = cache[loggedInModle];

                var userCanExitTemplate = false;

                Selection selection = Globals.ThisAddIn.Application.Selection;
                ContentControl fileContent = null;
                // When the cursor is inside a control, its parent control is used. Otherwise the
                // first building-block gallery control whose range lies within the selection is
                // taken.
                if (selection.ParentContentControl != null)
                {
                    fileContent = Globals.ThisAddIn.GetParentOfContentControl(selection.ParentContentControl);
                }
                else
                {
                    foreach (ContentControl ctrl in selection.Document.Content.ContentControls)
                    {
                        if (ctrl.Range.InRange(selection.Range) && ctrl.Type == WdContentControlType.wdContentControlBuildingBlockGallery)
                        {
                            fileContent = ctrl;
                            break;
                        }
                    }
                }
                string stereotypeUuid = null;

                // Controls whose tag starts with "Anchor" are never treated as templates.
                if (fileContent != null && fileContent.Title != null && !fileContent.Tag.StartsWith("Anchor")
                    && fileContent.Title.Equals(Globals.ThisAddIn.GetBuildingBlockTitle(loggedInModle)))
                {
                    // The result of CleanBuildingBlockForEditing is not checked; the tab is shown
                    // and editing mode is entered even when it returns false.
                    CleanBuildingBlockForEditing(session, fileContent);

                    // The stereotype UUID is the part of the category before ">", and it is passed
                    // later to PopulateTemplateTabWithData to lock the selectors.
                    if (!string.IsNullOrEmpty(fileContent.BuildingBlockCategory))
                        stereotypeUuid = fileContent.BuildingBlockCategory.Substring(0, fileContent.BuildingBlockCategory.IndexOf(">"));

                    session.TaskPane.tabCreateBuildingBlock.Visibility = Visibility.Visible;
                    session.TaskPane.tabCreateBuildingBlock.IsSelected = true;
                    userCanExitTemplate = true;
                }
                else if (fileContent != null && fileContent.Title != null && !fileContent.Tag.StartsWith("Anchor"))
                {
                    var oldStereotypeUuid = fileContent.BuildingBlockCategory.Substring(0, fileContent.BuildingBlockCategory.IndexOf(">"));
                    var win = new TemplateSelectionWindow(false, fileContent.Title, Globals.ThisAddIn.GetBuildingBlockTitle(loggedInModle),
                                                                                            Resources.TmpltSelLblWord);
                    CustomWindow currentWindow = new CustomWindow(win, Resources.OtherChangeTemplateWindowTitleStereotype);

                    // When the old stereotype is found in the cache, the choices are narrowed to
                    // stereotypes with the same TypeOfElement. Otherwise every cached stereotype
                    // is offered.
                    var similarStereotype = cacheCurrentModel.Stereotypes.FirstOrDefault(p => p.Uuid.Equals(oldStereotypeUuid));
                    var stereotypesCollection = cacheCurrentModel.Stereotypes;

                    if (similarStereotype != null)
                        stereotypesCollection = cacheCurrentModel.Stereotypes.Where(p => p.TypeOfElement.Equals(similarStereotype.TypeOfElement)).ToList();

                    win.ChangeTemplateWindowInitialize(stereotypesCollection.Select(p => p.Name).ToList());

                    // The selector is filled with stereotype names and pre-selected with the name
                    // of the current stereotype when it is listed.
                    if (similarStereotype != null && win.comboboxTemplateSelector.Items.Contains(similarStereotype.Name))
                        win.comboboxTemplateSelector.SelectedItem = similarStereotype.Name;

                    win.CustomParent = currentWindow;
                    var result = currentWindow.ShowDialog();

                    // ShowDialog returns a nullable bool, and only an explicit true proceeds; a
                    // cancelled dialog returns without the warning.
                    if (result == true)
                    {
                        var selectedStereotypeName = win.comboboxTemplateSelector.SelectedItem as string;
                        // The chosen name is mapped back to a UUID by the first stereotype with
                        // that name.
                        stereotypeUuid = stereotypesCollection.FirstOrDefault(p => p.Name == selectedStereotypeName)?.Uuid;
                        // The clone replaces fileContent, so the cleaning and field removal below
                        // act on the new control.
                        fileContent = Globals.ThisAddIn.CloneRequirement(session, fileContent, loggedInModle, stereotypeUuid);

                        CleanBuildingBlockForEditing(session, fileContent);

                        session.TaskPane.tabCreateBuildingBlock.Visibility = Visibility.Visible;
                        session.TaskPane.tabCreateBuildingBlock.IsSelected = true;
                        userCanExitTemplate = true;

                        // Fields not in the stereotype that the combo box holds after
                        // CleanBuildingBlockForEditing are deleted from the clone.
                        RemoveMissingFields(session, session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.SelectedItem as IStereotype);

                    }
                    else
                    {
                        return;
                    }
                }

                if (userCanExitTemplate)
                {
                    // While a template is being edited, the create and edit buttons are disabled.
                    // The delete button is relabelled and disabled, and the selectors are locked
                    // to the template's stereotype.
                    ChangeValueOfRibbonControl(session, this.buttonRibbonCreateTemplate.Id, null, null, false, null, null, this.buttonRibbonCreateTemplate.GetType().ToString());
                    ChangeValueOfRibbonControl(session, this.buttonRibbonEditTemplate.Id, null, null, false, null, null, this.buttonRibbonEditTemplate.GetType().ToString());

                    ChangeValueOfRibbonControl(session, this.buttonRibbonDeleteRequirement.Id, Resources.RibbonTemplateLblDelete, "", false, null, null, this.buttonRibbonDeleteRequirement.GetType().ToString());
                    PopulateTemplateTabWithData(session, stereotypeUuid);
                }
                else
                {
                    fileContent = null;
                    WindowManager.ShowWarning(Resources.OtherNoValidTemplateEdited, Resources.CreateBBMessageTitle, MessageBoxButton.OK, false);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex);
            }
        }

        private void SetLockContentControl(ContentControl content, bool value)
        {
            content.LockContents = value;
        }

        /// <summary>
        /// Range and stereotype are passed unchanged to the task pane's CreateBuildingBlock
        /// control.
        /// </summary>
        private void SetLockContentControls(PlugInClone session, Range range, IStereotype stereotype)
        {
            session.TaskPane.CreateBuildingBlock.SetLockContentControls(range, stereotype);
        }
        #endregion
    }
}
