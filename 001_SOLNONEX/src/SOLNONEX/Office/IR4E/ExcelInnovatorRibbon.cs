/*
 * Drives the Excel ribbon of the add-in: it enables buttons by login state, refreshes and
 * synchronizes the per-model list of requirement nodes (LoggedInModels.Instance[model].Roots)
 * against the server through _appController, and edits or swaps building-block templates placed
 * under worksheet anchors. Most state is shared through singletons such as
 * TaskPaneHelper.Instance, LoggedInModels.Instance, RequirementHelper.Instance and
 * ExcelSelection.Instance, so handlers read the current model and selection at the moment they
 * run. Refresh and synchronization follow the same sequence: record the grid state, suspend grid
 * binding, merge server status into Roots with GetStatus, then resume binding, restore the state
 * and clear the per-run node flags. Template editing and template changes also follow a fixed
 * sequence: TemplateRecorder.BuildRecorder captures an anchor and its items,
 * DeleteAnchorAndElementsUnder removes their rows, and InsertAnchorWithElements rebuilds them at
 * the selection.
 */
namespace SOLNONEX.Office.IR4E
{
    using RenmeNia.API.icw2elem;
    using JanusView.Controls;
    using Microsoft.Office.Interop.Excel;
    using Range = Microsoft.Office.Interop.Excel.Range;
    using Microsoft.Office.Tools.Ribbon;
    using Office.Editor;
    using Shared.ApplicationLog;
    using Shared.Classes;
    using Shared.Controls.Synchronization;
    using Shared.Converters;
    using Shared.Enums;
    using Shared.Interfaces;
    using Shared.Interfaces.BaseInterfaces;
    using Shared.Interfaces.ExcelInterfaces;
    using Shared.Internationalization;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Utils;
    using Utils.ComHelper;
    using Utils.Data;
    using Utils.Data.Models;
    using Utils.Helpers;
    using CustomWindow = Windows.CustomWindow;
    using ThreadExecutor = IR4W.Thread.ThreadExecutor;
    using ExcelHelpers = Utils.Helpers.ExcelHelpers;

    public partial class ExcelInnovatorRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase, Microsoft.Office.Tools.Ribbon.OfficeRibbon, Microsoft.Office.Tools.Ribbon.RibbonComponent, System.ComponentModel.IComponent, IDisposable
    {
        #region Properties

        /// <summary>
        /// Read-only access to the controller field; the refresh thread and the sync window code
        /// reach the controller through this property instead of the field.
        /// </summary>
        public ApplicationController.ApplicationController AppController => _appController;

        #endregion Properties

        #region Events

        // that code is used when the ribbon gets loaded
        private void OnExcelRibbonLoad(object sender, Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs e)
        {
        }

        /// <summary>
        /// Resets the template-change combobox to no text and no items. With null text, the
        /// TextChanged handler finds no item whose label equals it and returns without changing
        /// anything.
        /// </summary>
        public void ClearTemplatesForChange()
        {
            ribbonCmbChangeTemplates.Text = null;
            ribbonCmbChangeTemplates.Items.Clear();
        }

        /// <summary>
        /// Fills the template-change combobox with every template that has the same stereotype as
        /// the anchor at the insert position, then shows the anchor's current template name. Any
        /// failure, including an anchor with no items, is logged and leaves the combobox empty.
        /// </summary>
        public void PopulateTemplatesForChange()
        {
            try
            {
                // Clears first, so that an early return or an exception does not leave items from
                // a previously selected anchor in the list.
                ClearTemplatesForChange();

                AnchorObject anchor = RequirementHelper.Instance.GetAnchorForInsert();
                // No anchor at the insert position means nothing can be changed, so the cleared
                // combobox is left as it is.
                if (anchor == null)
                {
                    return;
                }

                string stereotypeUUID = null;
                string templateName = null;

                // If the anchor has items but no template, the stereotype comes from the cached
                // root node of its first item, and templateName stays null, so no entry is
                // preselected. If the anchor has no items at all, neither branch runs.
                if (anchor.BuildingBlockTemplate == null && anchor.ItemsUnder.Count > 0)
                {
                    // Roots is indexed by the UUID of the first item, which is reached through a
                    // cast to IADClientAble.
                    ITableElementNode rootNode = TaskPaneHelper.Instance.GetCurrentCache.Roots[((IADClientAble)anchor.ItemsUnder[0]).UUID];

                    if (rootNode != null)
                    {
                        stereotypeUUID = rootNode.ElementStereotype.Uuid;
                    }
                }
                else if (anchor.ItemsUnder.Count > 0)
                {
                    stereotypeUUID = anchor.BuildingBlockTemplate.StereotypeUuid;
                    templateName = anchor.BuildingBlockTemplate.Name;
                }

                // This is reached when the anchor is empty or no root node was found. The throw
                // jumps to the catch below, so the combobox keeps the cleared state from the start
                // of the method.
                if (stereotypeUUID == null)
                {
                    throw new ArgumentNullException("anchorTemplate");
                }

                List<SerializableBBT> templates = TaskPaneHelper.Instance.GetCurrentCache.GetBuildingBlockTemplatesForStereotype(stereotypeUUID);
                foreach (SerializableBBT template in templates)
                {
                    // Each entry's Tag holds its SerializableBBT.
                    // ribbonCmbChangeTemplates_TextChanged reads it back after matching the entry
                    // by its label.
                    RibbonDropDownItem item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                    item.Tag = template;
                    item.Label = template.Name;
                    ribbonCmbChangeTemplates.Items.Add(item);
                }

                // Selects the current template by name. If the TextChanged handler runs for this
                // value, ChangeTemplate returns early, because the name equals the anchor's
                // current template.
                ribbonCmbChangeTemplates.Text = templateName;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        /// <summary>
        /// Applies one enabled state to the editing controls. The create and edit template buttons
        /// are turned on only for a configurator login on the shown model. The method also updates
        /// the stored role of the matching login entry. Every call empties the template-change
        /// combobox, whatever the state.
        /// </summary>
        public void SetEnabled(bool state)
        {
            try
            {
                toggleBtnAsName.Enabled = state;
                toggleBtnAsText.Enabled = state;
                btnBrotherBefore.Enabled = state;
                btnBrotherAfter.Enabled = state;
                btnChildBelow.Enabled = state;
                buttonRibbonRefreshStatus.Enabled = state;
                buttonRibbonSynchronizeRequirements.Enabled = state;

                // Both template buttons are forced off first, so the configurator check below is
                // the only path that can turn them back on.
                this.buttonRibbonCreateTemplate.Enabled = false;
                this.buttonRibbonEditTemplate.Enabled = false;
                this.ribbonCmbTemplates.Enabled = state;
                this.buttonAnchor.Enabled = state;
                this.ribbonCmbChangeTemplates.Enabled = state;
                // The items are discarded even when enabling; PopulateTemplatesForChange has to be
                // called again to refill them.
                this.ribbonCmbChangeTemplates.Items.Clear();

                // Guards each link of the task-pane chain before asking the controller whether the
                // login is a configurator. The edit button mirrors the create button's result.
                if (state && TaskPaneHelper.Instance != null &&
                    TaskPaneHelper.Instance.TaskPane != null && TaskPaneHelper.Instance.TaskPane.CurrentShownModel != null)
                {
                    buttonRibbonCreateTemplate.Enabled = _appController.IsLoginAsConfigurator(TaskPaneHelper.Instance.TaskPane.CurrentShownModel);
                    buttonRibbonEditTemplate.Enabled = buttonRibbonCreateTemplate.Enabled;
                }

                // Role sync: only the first login entry that matches the shown model name, has
                // status IsLoggedIn and a non-empty controller role is considered. Its role is
                // overwritten when it differs, and the loop stops at that entry either way.
                if (TaskPaneHelper.Instance.TaskPane.CurrentShownModel != null &&
                    state)
                {
                    string role = _appController.GetRole(TaskPaneHelper.Instance.TaskPane.CurrentShownModel);
                    foreach (LogInDataInSettings logInData in TaskPaneHelper.Instance.TaskPane.Settings.LogInData)
                    {
                        if (logInData.ModelName.Equals(TaskPaneHelper.Instance.TaskPane.CurrentShownModel.Name) &&
                            logInData.Status == SessionStatus.IsLoggedIn &&
                            !String.IsNullOrEmpty(role))
                        {
                            if (logInData.Role.Equals(role))
                            {
                                break;
                            }

                            logInData.Role = role;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        /// <summary>
        /// Applies SetEnabled(state) first, then sets the task-pane tabs. WPF elements may only be
        /// touched on their dispatcher's thread, so the tab changes are marshalled through
        /// Dispatcher.Invoke when called from another thread.
        /// </summary>
        public void SetEnabled(bool state, bool tabVisibility)
        {
            try
            {
                SetEnabled(state);

                // Both branches carry the same body, so any change to the tab logic has to be made
                // in both places.
                if (!TaskPaneHelper.Instance.TaskPane.Dispatcher.CheckAccess())
                {
                    TaskPaneHelper.Instance.TaskPane.Dispatcher.Invoke(() =>
                    {
                        if (tabVisibility)
                        {
                            // Example: tabVisibility true shows the add-building-block tab; false
                            // collapses it and selects the settings tab, so a collapsed tab does
                            // not stay selected.
                            TaskPaneHelper.Instance.TaskPane.tabAddBuildingBlock.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            TaskPaneHelper.Instance.TaskPane.tabAddBuildingBlock.Visibility = Visibility.Collapsed;
                            TaskPaneHelper.Instance.TaskPane.tabSettings.IsSelected = true;
                        }

                        // The create-building-block tab is collapsed on every call, which leaves
                        // any open template editing view. The type filter's visibility follows the
                        // enabled state.
                        TaskPaneHelper.Instance.TaskPane.tabCreateBuildingBlock.Visibility = Visibility.Collapsed;
                        TaskPaneHelper.Instance.JanusControl.cbTypeFilter.Visibility = state
                            ? Visibility.Visible
                            : Visibility.Collapsed;
                    });
                }
                else
                {
                    if (tabVisibility)
                    {
                        TaskPaneHelper.Instance.TaskPane.tabAddBuildingBlock.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        TaskPaneHelper.Instance.TaskPane.tabAddBuildingBlock.Visibility = Visibility.Collapsed;
                        TaskPaneHelper.Instance.TaskPane.tabSettings.IsSelected = true;
                    }

                    TaskPaneHelper.Instance.TaskPane.tabCreateBuildingBlock.Visibility = Visibility.Collapsed;
                    // Same steps as the dispatcher branch above, run directly because the caller
                    // is already on the pane's thread.
                    TaskPaneHelper.Instance.JanusControl.cbTypeFilter.Visibility = state
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        /// <summary>
        /// Replaces the literal labels set in InitializeComponent with strings from Resources. Each
        /// SuperTip uses the key of its label with the _TT suffix. Groups and the tab get only
        /// labels.
        /// </summary>
        private void UpdateRibbonLabels()
        {
            this.buttonAnchor.Label = Resources.RibbonFeaturesLblAnchor;
            this.buttonAnchor.SuperTip = Resources.RibbonFeaturesLblAnchor_TT;
            this.buttonRibbonCreateTemplate.Label = Resources.RibbonFeaturesLblCreate;
            this.buttonRibbonCreateTemplate.SuperTip = Resources.RibbonFeaturesLblCreate_TT;

            this.btnBrotherAfter.Label = Resources.RibbonFeaturesBtnAsBrAft;
            this.btnBrotherAfter.SuperTip = Resources.RibbonFeaturesBtnAsBrAft_TT;
            this.toggleBtnAsName.Label = Resources.RibbonFeaturesTextAsName;
            this.toggleBtnAsName.SuperTip = Resources.RibbonFeaturesTextAsName_TT;
            this.toggleBtnAsText.Label = Resources.RibbonFeaturesTextAsText;
            this.toggleBtnAsText.SuperTip = Resources.RibbonFeaturesTextAsText_TT;
            this.btnBrotherBefore.Label = Resources.RibbonFeaturesBtnAsBrBef;
            this.btnBrotherBefore.SuperTip = Resources.RibbonFeaturesBtnAsBrBef_TT;
            this.btnChildBelow.Label = Resources.RibbonFeaturesBtnAsCh;
            this.btnChildBelow.SuperTip = Resources.RibbonFeaturesBtnAsCh_TT;
            this.buttonRibbonEditTemplate.Label = Resources.RibbonFeaturesLblEdit;
            this.buttonRibbonEditTemplate.SuperTip = Resources.RibbonFeaturesLblEdit_TT;
            this.buttonRibbonLogin.Label = Resources.RibbonFeaturesLblLogin;
            this.buttonRibbonLogin.SuperTip = Resources.RibbonFeaturesLblLogin_TT;
            this.buttonRibbonRefreshStatus.Label = Resources.RibbonFeaturesLblRefresh;
            this.buttonRibbonRefreshStatus.SuperTip = Resources.RibbonFeaturesLblRefresh_TT;
            this.buttonRibbonSynchronizeRequirements.Label = Resources.RibbonFeaturesLblSync;
            this.buttonRibbonSynchronizeRequirements.SuperTip = Resources.RibbonFeaturesLblSync_TT;
            this.buttonRibbonEinstellungen.Label = Resources.RibbonFeaturesLblSettings;
            this.buttonRibbonEinstellungen.SuperTip = Resources.RibbonFeaturesLblSettings_TT;
            this.ribbonCmbChangeTemplates.Label = Resources.RibbonFeaturesLblEditTemplate;
            this.ribbonCmbChangeTemplates.SuperTip = Resources.RibbonFeaturesLblEditTemplate_TT;

            this.groupBearbeiten.Label = Resources.RibbonFeaturesBgEdit;
            this.groupEinfügen.Label = Resources.RibbonFeaturesBg;
            this.groupModell.Label = Resources.RibbonFeaturesBgModel;
            this.groupKonfigurieren.Label = Resources.RibbonFeaturesBgConfig;
            this.tabInnovator4Excel.Label = Resources.RibbonFeaturesHd;
        }

        /// <summary>
        /// Login handler, also wired to the Modell group's dialog launcher. On first use, when the
        /// grid control does not exist yet, it initializes the add-in, shows the task pane on every
        /// sheet and then on the selected one, and loads the stored logins from the active
        /// workbook.
        /// </summary>
        private void OnButtonRibbonLoginClick(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            ImageProvider.Instance.UseAlternativeOutgoing = true;

            // The current Excel cursor is saved so the finally block can restore it after the wait
            // cursor, on success or on failure.
            XlMousePointer cursor = Globals.ThisAddIn.Application.Cursor;
            try
            {
                //show busy cursor
                Globals.ThisAddIn.Application.Cursor = XlMousePointer.xlWait;

                if (TaskPaneHelper.Instance.JanusControl == null)
                {
                    Globals.ThisAddIn.InitializeAddIn();

                    Action<Worksheet> showTaskPane = (Worksheet sheet) => { TaskPaneHelper.Instance.ShowTaskPane(sheet); };
                    ExcelCOMMethods.Instance.ExecuteEachSheet(showTaskPane);
                    // The selected sheet is shown after the loop over all sheets, so it ends up as
                    // the pane that was handled last.
                    TaskPaneHelper.Instance.ShowTaskPane(ExcelSelection.Instance.SelectedSheet);

                    LogInDataInSettings.LoadLoginsDataFromXML(Globals.ThisAddIn.Application.ActiveWorkbook);
                }

                // Scrolling is enabled and the first custom task pane is made visible on every
                // click, not only on the first one.
                TaskPaneHelper.IsScrollEnabled = true;

                Globals.ThisAddIn.CustomTaskPanes[0].Visible = true;
                // After a successful run, login is disabled and settings become available. On any
                // exception the catch below only re-enables login so the user can retry; the
                // exception is not logged.
                buttonRibbonLogin.Enabled = false;
                buttonRibbonEinstellungen.Enabled = true;
            }
            catch
            {
                buttonRibbonLogin.Enabled = true;
            }
            finally
            {
                Globals.ThisAddIn.Application.Cursor = cursor;
            }

        }

        /// <summary>
        /// Wired to the create-template button. It toggles the create-building-block tab. When the
        /// tab is open, it closes it, returns to the add tab, re-enables editing and clears the
        /// cells the creation pane used. When the tab is closed, it opens it with the current
        /// model's types and empty selections.
        /// </summary>
        private void OnButton3Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                Worksheet sheet = ExcelSelection.Instance.SelectedSheet;
                if (!VerifyIfOperationIsAllowed(sheet, Resources.CreateBBMessageTitle))
                {
                    return;
                }

                // A visible create tab means a creation is in progress, so this click ends it
                // instead of starting a new one.
                if (TaskPaneHelper.Instance.TaskPane.tabCreateBuildingBlock.Visibility == Visibility.Visible)
                {
                    TaskPaneHelper.Instance.TaskPane.tabCreateBuildingBlock.Visibility = Visibility.Collapsed;
                    TaskPaneHelper.Instance.TaskPane.tabAddBuildingBlock.IsSelected = true;
                    buttonRibbonEditTemplate.Enabled = true;
                    TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.ClearUsedCells();
                }
                else
                {
                    TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.comboBoxStereoTypes.IsEnabled = true;
                    TaskPaneHelper.Instance.TaskPane.tabCreateBuildingBlock.Visibility = Visibility.Visible;
                    TaskPaneHelper.Instance.TaskPane.tabCreateBuildingBlock.IsSelected = true;
                    // The type list comes from the model cache of the grid control's current
                    // model.
                    TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.comboBoxTypes.ItemsSource = LoggedInModels.Instance.GetModelCache(TaskPaneHelper.Instance.JanusControl.CurrentModel).GetTypeConnection;
                    // Type and stereotype both start unselected, and the stereotype list is
                    // emptied, so no stale choice from an earlier creation carries over. Editing
                    // is disabled while creating.
                    TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.comboBoxTypes.SelectedIndex = -1;
                    TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.comboBoxStereoTypes.SelectedIndex = -1;
                    TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.comboBoxStereoTypes.ItemsSource = null;
                    buttonRibbonEditTemplate.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        /// <summary>
        /// Re-reads the server status of every root for the model and updates the grids. It always
        /// returns true. Errors in GetStatus are logged and swallowed, but errors in the
        /// fullRefresh part propagate to the caller after the outer finally runs.
        /// </summary>
        public bool RefreshGrid(IModel model, bool fullRefresh, Worksheet sheet)
        {
            // The recorders capture selection and scroll state before any change, so RestoreState
            // can put them back after binding resumes.
            StateRecorder gridViewState = new StateRecorder(TaskPaneHelper.Instance.JanusControl.gridView);
            StateRecorder treeViewState = new StateRecorder(TaskPaneHelper.Instance.JanusControl.treeView);
            try
            {
                try
                {
                    // Binding is suspended so the grids do not redraw for every node GetStatus
                    // adds or marks visible.
                    TaskPaneHelper.Instance.JanusControl.treeView.SuspendGridBinding();
                    TaskPaneHelper.Instance.JanusControl.gridView.SuspendGridBinding();

                    GetStatus(model, sheet);
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.AddInError_Ribbon(ex, false);
                }
                finally
                {
                    // Resuming in finally keeps the grids from staying frozen when GetStatus
                    // throws.
                    TaskPaneHelper.Instance.JanusControl.treeView.ResumeGridBinding(_appController);
                    TaskPaneHelper.Instance.JanusControl.gridView.ResumeGridBinding(_appController);

                    gridViewState.RestoreState();
                    treeViewState.RestoreState();

                    // After the status pass, DeletedFromServer and UpdateFromServer are cleared on
                    // every root, so the next operation starts without them.
                    this.ResetDeletedFlagInRoots(model);

                }

                // A full refresh also rebuilds the containers list for the sheet and syncs the
                // stored role. Unlike SetEnabled, a changed role is also pushed through
                // ChangeLogginRole.
                if (fullRefresh)
                {
                    var role = this._appController.GetRole(model);

                    TaskPaneHelper.Instance.TaskPane.Settings.UpdateItemSourceForContainersList(model, sheet);

                    foreach (LogInDataInSettings logInData in TaskPaneHelper.Instance.TaskPane.Settings.LogInData)
                    {
                        if (logInData.ModelName.Equals(model.Name) &&
                            logInData.Status == SessionStatus.IsLoggedIn &&
                            !String.IsNullOrEmpty(role))
                        {
                            if (logInData.Role.Equals(role))
                            {
                                break;
                            }

                            logInData.Role = role;
                            TaskPaneHelper.Instance.TaskPane.Settings.ChangeLogginRole(model, role, sheet);
                            break;
                        }
                    }
                }
            }
            finally
            {
                // The state is restored a second time here, which reapplies it after the container
                // and role updates and also when they throw.
                gridViewState.RestoreState();
                treeViewState.RestoreState();
            }
            
            return true;
        }

        /// <summary>
        /// Runs the refresh on a new background thread so Excel stays responsive. The loading
        /// overlay is shown on all panels and hidden in finally, whatever the outcome.
        /// </summary>
        private void buttonRefresh_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            if (this.VerifyIfOperationIsAllowed(Globals.ThisAddIn.Application.ActiveSheet, Resources.RibbonFeaturesLblRefresh))
            {
                System.Threading.Thread refreshExecution = new System.Threading.Thread(() =>
                {
                    // The model is read inside the thread when it starts, so it is whichever cache
                    // is current at that moment.
                    IModel model = TaskPaneHelper.Instance.GetCurrentCache.Model;
                    try
                    {
                        UserPanels.AppControllerHandlers.Instance.ShowLoadingOnAll(false);

                        AppController.ValidateModelLogin(model);
                        this.RefreshGrid(model, true, ExcelSelection.Instance.SelectedSheet);
                    }
                    catch (Exception ex)
                    {
                        // Server errors go to CheckForServerError, which ends the session. Other
                        // errors are reported under the refresh title.
                        if (!(CheckForServerError(ex)))
                        {
                            ApplicationLogManager.ProcessError(ex, Resources.RibbonFeaturesLblRefresh);
                        }
                    }
                    finally
                    {
                        UserPanels.AppControllerHandlers.Instance.HideLoadingOnAll();
                    }
                });
                refreshExecution.Start();
            }
        }


        /// <summary>
        /// Delegates directly to the overload without a window model on the calling thread.
        /// </summary>
        private List<SyncronizationStatus> UpdateActionForAllRequirementsWithThread(
            TableElementNodeList roots, IModel model)
        {
            return this.UpdateActionForAllRequirements(roots, model);
        }

        /// <summary>
        /// Computes the sync status of every root and assigns actions with fixed settings:
        /// globalSetting true, autoMode false, action ReplaceLocaly. Example: a root with
        /// IncomingChanges or OutgoingChanges gets ReplaceLocaly, while Synchronized and Unknown
        /// roots keep their action. It may remove roots, and it returns the status list aligned
        /// with the remaining roots.
        /// </summary>
        private List<SyncronizationStatus> UpdateActionForAllRequirements(TableElementNodeList roots, IModel model)
        {
            bool globalSetting = true;
            bool autoMode = false;
            SyncronizationAction automaticAction = SyncronizationAction.ReplaceLocaly;

            // Elements are collected in roots order. From here on syncStatus[i] belongs to
            // roots[i], and each loop below depends on that alignment.
            List<ITableElement> automaticElements = new List<ITableElement>();
            foreach (ITableElementNode element in roots)
            {
                automaticElements.Add(element.Element);
            }

            List<SyncronizationStatus> syncStatus = this._appController.GetSyncronizationStatusForAll(
                automaticElements, model);

            // A null or empty result is returned unchanged and no node's action is touched.
            if (syncStatus == null || syncStatus.Count == 0)
            {
                return syncStatus;
            }

            // A node with an ancestor missing from roots is treated as Synchronized, so it gets no
            // automatic action.
            for (int count = 0; count < syncStatus.Count; count++)
            {
                if (this.HasParentMissing(roots, roots[count]))
                {
                    syncStatus[count] = SyncronizationStatus.Synchronized;
                }
            }

            // A while loop is used because removing a node shortens both lists. Example: statuses
            // [Synchronized, ChangedOnInnovatorToRemove, IncomingChanges] where root 1 is
            // synchronized and hidden: it is removed, both lists drop to two entries, and i stays
            // 1 so the former third entry is checked next.
            int i = 0;
            while (i < syncStatus.Count)
            {
                if (syncStatus[i] == SyncronizationStatus.ChangedOnInnovatorToRemove)
                {
                    // A hidden node that is synchronized locally but deleted on the server is
                    // dropped from roots. A visible one stays: its own status is switched to
                    // ChangedOnInnovatorToRemove, while its list entry becomes Synchronized so no
                    // automatic action is applied to it below.
                    if (roots[i].Status == SyncronizationStatus.Synchronized && roots[i].IsDisplayed == false)
                    {
                        roots.RemoveTableElement(roots[i]);
                        syncStatus.RemoveAt(i);
                    }
                    else
                    {
                        if (roots[i].Status == SyncronizationStatus.Synchronized)
                        {
                            roots[i].Status = SyncronizationStatus.ChangedOnInnovatorToRemove;
                            syncStatus[i] = SyncronizationStatus.Synchronized;
                        }

                        i++;
                    }
                }
                else
                {
                    i++;
                }
            }

            // With the fixed values above only this first branch runs. It gives every root whose
            // status is neither Synchronized nor Unknown the automatic action.
            if ((globalSetting && !(autoMode)))
            {
                for (int count = 0; count < roots.Count; count++)
                {
                    if (syncStatus[count] != SyncronizationStatus.Synchronized &&
                        syncStatus[count] != SyncronizationStatus.Unknown)
                    {
                        roots[count].SyncrAction = automaticAction;
                    }
                }
            }
            else if ((globalSetting && autoMode))
            {
                // Auto mode chooses the action per status: OutgoingChanges,
                // ChangedOnInnovatorToRemove and BothChanged map to ReplaceInModel,
                // IncomingChanges maps to ReplaceLocaly, and any other status leaves the action as
                // it is.
                for (int count = 0; count < roots.Count; count++)
                {
                    if (syncStatus[count] != SyncronizationStatus.Unknown)
                    {
                        if (syncStatus[count] == SyncronizationStatus.OutgoingChanges ||
                            syncStatus[count] == SyncronizationStatus.ChangedOnInnovatorToRemove)
                        {
                            roots[count].SyncrAction = SyncronizationAction.ReplaceInModel;
                        }
                        else if (syncStatus[count] == SyncronizationStatus.IncomingChanges)
                        {
                            roots[count].SyncrAction = SyncronizationAction.ReplaceLocaly;
                        }
                        else if (syncStatus[count] == SyncronizationStatus.BothChanged)
                        {
                            roots[count].SyncrAction = SyncronizationAction.ReplaceInModel;
                        }
                    }
                }
            }

            return syncStatus;
        }

        /// <summary>
        /// Handles only exceptions whose exact runtime type is SrvErrorException; the GetType
        /// comparison does not match derived types. It shows the session-lost error, logs it and
        /// logs out of the current cache's model, then returns true so the caller skips its own
        /// error report.
        /// </summary>
        public bool CheckForServerError(Exception ex)
        {
            if (ex.GetType() == typeof(RenmeNia.API.srv.SrvErrorException))
            {
                Windows.WindowManager.ShowError(Resources.OtherLoginSessionLost, MessageBoxButton.OK,
                    Resources.MessageTitleLoading);

                ApplicationLogManager.AddInError_Ribbon(ex, false);

                TaskPaneHelper.Instance.TaskPane.Settings.LogOutFromModel(TaskPaneHelper.Instance.GetCurrentCache.Model, true, true);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the per-run flags on every root of the model. A failure, such as the model not
        /// being in LoggedInModels, is logged and not rethrown.
        /// </summary>
        private void ResetDeletedFlagInRoots(IModel model)
        {
            try
            {
                foreach (ITableElementNode node in LoggedInModels.Instance[model].Roots)
                {
                    node.DeletedFromServer = false;
                    node.UpdateFromServer = false;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        /// <summary>
        /// Asks the controller for the status of all roots, attaches change handlers to the
        /// results, then merges each result into Roots. Nodes whose UUID is not yet in Roots are
        /// added; the others are marked visible by IsElementSupported. Only entries with a false
        /// value are also recorded in the active workbook's custom XML parts. The grid control is
        /// refreshed once at the end.
        /// </summary>
        private void GetStatus(IModel model, Worksheet sheet)
        {
            Dictionary<ITableElementNode, bool> resultStatus = _appController.GetStatus(
                LoggedInModels.Instance[model].Roots, model, true);

            TaskPaneHelper.Instance.AttachChangedEventToUpdateSyncStatus(resultStatus);

            foreach (KeyValuePair<ITableElementNode, bool> statusTableElement in resultStatus)
            {
                // Entries with a true value go through the same add-or-show step, then skip the
                // XML recording through continue.
                if (statusTableElement.Value)
                {
                    if (!LoggedInModels.Instance[model].Roots.ContainsUUID(statusTableElement.Key.Element.UUID))
                    {
                        TaskPaneHelper.Instance.AddNewRequirementToRoots(statusTableElement.Key, model, true, sheet);
                    }
                    else
                    {
                        TaskPaneHelper.Instance.AddToVisibleItems(statusTableElement.Key,
                            statusTableElement.Key.IsElementSupported);
                    }

                    continue;
                }

                if (!(LoggedInModels.Instance[model].Roots.ContainsUUID(statusTableElement.Key.Element.UUID)))
                {
                    TaskPaneHelper.Instance.AddNewRequirementToRoots(statusTableElement.Key, model, true, sheet);
                }
                else
                {
                    TaskPaneHelper.Instance.AddToVisibleItems(statusTableElement.Key,
                        statusTableElement.Key.IsElementSupported);
                }

                // Recording uses the active workbook, not a workbook derived from the sheet
                // parameter.
                DocumentStatusRecorder.AddElementInDocumentToXml(statusTableElement.Key, model,
                    Globals.ThisAddIn.Application.ActiveWorkbook.CustomXMLParts);
            }
            TaskPaneHelper.Instance.JanusControl.RefreshJanus();
        }

        /// <summary>
        /// Walks up the parent chain and returns true at the first ancestor whose UUID is not in
        /// roots. The walk stops at a null parent or at a parent without an Element. Example: chain
        /// C to B to A with C and A in roots but not B returns true at B.
        /// </summary>
        private bool HasParentMissing(TableElementNodeList roots, ITableElementNode element)
        {
            for (ITableElementNode parent = element.Parent; parent != null && parent.Element != null; parent = parent.Parent)
            {
                if (!roots.ContainsUUID(parent.Element.UUID))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Same status pass as the overload without a window model, but the settings come from the
        /// sync window. Order of choice: SyncUpdateDocument gives ReplaceLocaly, else
        /// SyncUpdateAuto turns on auto mode, else SyncUpdateInnovator gives ReplaceInModel.
        /// Without GlobalSettings no action is assigned and nodes keep what the user set. With
        /// GlobalSettings but none of the three flags, changed nodes receive None.
        /// </summary>
        private List<SyncronizationStatus> UpdateActionForAllRequirements(ExcelSynchronizationWindowModel syncModel, TableElementNodeList roots, IModel model)
        {
            bool globalSetting = false;
            bool autoMode = false;
            SyncronizationAction automaticAction = SyncronizationAction.None;
            if (syncModel.GlobalSettings)
            {
                globalSetting = true;
                if (syncModel.SyncUpdateDocument) automaticAction = SyncronizationAction.ReplaceLocaly;
                else if (syncModel.SyncUpdateAuto)
                {
                    autoMode = true;
                    automaticAction = SyncronizationAction.None;
                }
                else if (syncModel.SyncUpdateInnovator) automaticAction = SyncronizationAction.ReplaceInModel;
            }

            List<ITableElement> automaticElements = new List<ITableElement>();
            foreach (ITableElementNode element in roots)
            {
                automaticElements.Add(element.Element);
            }

            // The status list is aligned by index with roots, as in the other overload, and the
            // removal loop below keeps that alignment.
            List<SyncronizationStatus> syncStatus = this._appController.GetSyncronizationStatusForAll(automaticElements, model);

            if (syncStatus == null || syncStatus.Count == 0)
            {
                return syncStatus;
            }

            for (int count = 0; count < syncStatus.Count; count++)
            {
                if (this.HasParentMissing(roots, roots[count]))
                {
                    syncStatus[count] = SyncronizationStatus.Synchronized;
                }
            }

            int i = 0;
            while (i < syncStatus.Count)
            {
                if (syncStatus[i] == SyncronizationStatus.ChangedOnInnovatorToRemove)
                {
                    if (roots[i].Status == SyncronizationStatus.Synchronized && roots[i].IsDisplayed == false)
                    {
                        roots.RemoveTableElement(roots[i]);
                        syncStatus.RemoveAt(i);
                    }
                    else
                    {
                        if (roots[i].Status == SyncronizationStatus.Synchronized)
                        {
                            roots[i].Status = SyncronizationStatus.ChangedOnInnovatorToRemove;
                            syncStatus[i] = SyncronizationStatus.Synchronized;
                        }

                        i++;
                    }
                }
                else
                {
                    i++;
                }
            }

            // Manual mode applies the single chosen action to every root that has a real change.
            if ((globalSetting && !(autoMode)))
            {
                for (int count = 0; count < roots.Count; count++)
                {
                    if (syncStatus[count] != SyncronizationStatus.Synchronized && syncStatus[count] != SyncronizationStatus.Unknown)
                    {
                        roots[count].SyncrAction = automaticAction;
                    }
                }
            }
            else if ((globalSetting && autoMode))
            {
                for (int count = 0; count < roots.Count; count++)
                {
                    if (syncStatus[count] != SyncronizationStatus.Unknown)
                    {
                        if (syncStatus[count] == SyncronizationStatus.OutgoingChanges || syncStatus[count] == SyncronizationStatus.ChangedOnInnovatorToRemove)
                        {
                            roots[count].SyncrAction = SyncronizationAction.ReplaceInModel;
                        }
                        else if (syncStatus[count] == SyncronizationStatus.IncomingChanges)
                        {
                            roots[count].SyncrAction = SyncronizationAction.ReplaceLocaly;
                        }
                        else if (syncStatus[count] == SyncronizationStatus.BothChanged)
                        {
                            roots[count].SyncrAction = SyncronizationAction.ReplaceInModel;
                        }
                    }
                }
            }

            return syncStatus;
        }

        /// <summary>
        /// Returns the nodes in roots that come after the given node up to the deepest last
        /// descendant of its parent. That is the node's following siblings with their descendants,
        /// provided roots is in depth-first order. Example: parent P with sons [X, Y], Y with son
        /// Z, roots [P, X, Y, Z]; for X, lastNode is Z (index 3), so Skip(2).Take(2) gives [Y, Z].
        /// </summary>
        private List<ITableElementNode> GetAllBrothersAndTheirChilds(TableElementNodeList roots, ITableElementNode node)
        {
            if (node.Parent != null)
            {
                // A node with no parent, or one that is its parent's last son, has no following
                // siblings, so the method returns the empty list at the end.
                bool isLastElementFromParent = ((node.Parent.Sons.IndexOf(node)) == node.Parent.Sons.Count - 1);

                if (!isLastElementFromParent)
                {
                    ITableElementNode lastNode = null;
                    // Starting at the parent, the loop repeatedly follows the last son until a
                    // node has none. That final node closes the slice.
                    for (ITableElementNode element = node.Parent; element != null; element = element.Sons.LastOrDefault())
                    {
                        lastNode = element;
                    }

                    if (lastNode != null)
                    {
                        int indexOfNode = roots.IndexOf(node);
                        int indexOfParentUpAfterBrother = roots.IndexOf(lastNode);
                        return roots.Skip(indexOfNode + 1).Take(indexOfParentUpAfterBrother - indexOfNode).ToList();
                    }
                }
            }

            return new List<ITableElementNode>();
        }

        /// <summary>
        /// Maps a status to its automatic action: OutgoingChanges, ChangedOnInnovatorToRemove and
        /// BothChanged give ReplaceInModel, IncomingChanges gives ReplaceLocaly. Unknown and any
        /// other status return null, which callers read as leaving the action unchanged.
        /// </summary>
        private SyncronizationAction? GetDefaultActionForElement(SyncronizationStatus status)
        {
            if (status == SyncronizationStatus.Unknown)
            {
                return null;
            }
            else if (status == SyncronizationStatus.OutgoingChanges || status == SyncronizationStatus.ChangedOnInnovatorToRemove)
            {
                return SyncronizationAction.ReplaceInModel;
            }
            else if (status == SyncronizationStatus.IncomingChanges)
            {
                return SyncronizationAction.ReplaceLocaly;
            }
            else if (status == SyncronizationStatus.BothChanged)
            {
                return SyncronizationAction.ReplaceInModel;
            }

            return null;
        }

        /// <summary>
        /// After one node is synchronized, re-reads the status of the nodes that follow it in its
        /// parent (GetAllBrothersAndTheirChilds) and resets their actions. An explicit action
        /// overrides each node; None derives the action per status. Without a value, only
        /// IncomingChanges nodes that have no action get ReplaceLocaly. Nodes marked
        /// ChangedOnInnovatorToRemove are left alone.
        /// </summary>
        public void UpdateTheStatusOfTheBrothers(TableElementNodeList roots, ITableElementNode node, List<SyncronizationStatus> syncStatus, SyncronizationAction? automaticAction, IModel model)
        {
            List<ITableElementNode> brothers = GetAllBrothersAndTheirChilds(roots, node);
            foreach (ITableElementNode brother in brothers)
            {
                if (brother.Status != SyncronizationStatus.ChangedOnInnovatorToRemove)
                {
                    // The new status is written at the node's roots index, which relies on
                    // syncStatus staying aligned with roots.
                    int indexOfBrother = roots.IndexOf(brother);
                    syncStatus[indexOfBrother] = this._appController.GetStatus(brother, model);
                    if (automaticAction.HasValue)
                    {
                        if (automaticAction.Value == SyncronizationAction.None)
                        {
                            SyncronizationAction? newAction = GetDefaultActionForElement(syncStatus[indexOfBrother]);
                            if (newAction.HasValue)
                            {
                                brother.SyncrAction = newAction.Value;
                            }
                        }
                        else
                        {
                            brother.SyncrAction = automaticAction.Value;
                        }
                    }
                    else if (syncStatus[indexOfBrother] == SyncronizationStatus.IncomingChanges && brother.SyncrAction == SyncronizationAction.None)
                    {
                        brother.SyncrAction = SyncronizationAction.ReplaceLocaly;
                    }
                }
            }
        }
        /// <summary>
        /// Full synchronization of one sheet's roots with the model, run with screen updating
        /// disabled. It marks all roots for update, merges server status, assigns actions from the
        /// window settings, and synchronizes each element while recording details. It then offers
        /// the conflict editor, reorders roots into tree order and reloads the templates. A null
        /// status list ends it early.
        /// </summary>
        public void SynchronizeAll(IModel currentModel, ExcelSynchronizationWindowModel syncModel, TableElementNodeList roots, bool? result,
           Worksheet sheet)
        {
            using (new ExcelHelpers.DisableUpdate())
            {
                string typeOfOperation = null;

                ExcelSynchronizationManager synchronizationManager;
                // A fresh manager is built per call from the active workbook, the sheet, the model
                // and the cell-change callback of the shared handlers.
                synchronizationManager = new ExcelSynchronizationManager(Globals.ThisAddIn.Application.ActiveWorkbook, sheet, 
                    currentModel, AppController,UserPanels.AppControllerHandlers.Instance.OnItemCellValueChanged);

                StateRecorder gridViewState = new StateRecorder(TaskPaneHelper.Instance.JanusControl.gridView);
                StateRecorder treeViewState = new StateRecorder(TaskPaneHelper.Instance.JanusControl.treeView);

                // Finds the first visible UUID of the sheet's grid control. DefaultIfEmpty
                // supplies (null, false), so when nothing is visible the Value test fails and no
                // row is selected.
                var firsElementUUID = TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(sheet).VisibleItems.Where(p=> p.Value).DefaultIfEmpty(new KeyValuePair<string,bool>(null,false)).FirstOrDefault();
                if (firsElementUUID.Value)
                {
                    // The row selection runs on the add-in dispatcher when this method is called
                    // from another thread.
                    if (!Globals.ThisAddIn.Dispatcher.CheckAccess())
                    {
                        Globals.ThisAddIn.Dispatcher.Invoke(() => {
                            TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(sheet).SelectInTreeRowWithUUID(firsElementUUID.Key);
                        });
                    }
                    else {
                        TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(sheet).SelectInTreeRowWithUUID(firsElementUUID.Key);
                    }
                }

                TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(sheet).treeView.SuspendGridBinding();
                TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(sheet).gridView.SuspendGridBinding();

                List<ITableElementNode> requirementsWithConflicts = new List<ITableElementNode>();
                List<SyncronizationStatus> syncStatus = null;
                SyncronizationAction? defaultActionSetByUser = null;

                try
                {
                    // Every root gets UpdateFromServer before the status pass.
                    // ResetDeletedFlagInRoots clears it again in the finally block further down.
                    foreach (ITableElementNode root in roots)
                    {
                        root.UpdateFromServer = true;
                    }

                    GetStatus(currentModel, sheet);

                    syncStatus = UpdateActionForAllRequirements(syncModel, roots, currentModel);
                    // The user's chosen action is kept separately, so UpdateTheStatusOfTheBrothers
                    // can reapply it after each element changes the tree.
                    defaultActionSetByUser = syncModel.GetSynchronizationAction;
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.ProcessError(ex, Resources.MessageTitleSynchronization, true);
                }

                // A null list means the status pass threw or the controller returned nothing.
                // Binding and state are restored, the loading overlay is hidden, and the method
                // returns without syncing or reloading templates. An empty list does not stop it:
                // the element loop is skipped and reordering still runs.
                if (syncStatus == null)
                {
                    TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(sheet).treeView.ResumeGridBinding(_appController);
                    TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(sheet).gridView.ResumeGridBinding(_appController);
                    gridViewState.RestoreState();
                    treeViewState.RestoreState();

                    UserPanels.AppControllerHandlers.Instance.HideLoadingOnAll();

                    return;
                }

                // Any entry other than Synchronized, Unknown included, is enough to enter the
                // element loop.
                int notExistingChangesCount = syncStatus.Where(p => p != SyncronizationStatus.Synchronized).Count();

                if (notExistingChangesCount > 0)
                {
                    for (int count = 0; count < roots.Count; count++)
                    {
                        SyncronizationStatus status = syncStatus[count];
                        // Status and action are captured before the call, because synchronizing
                        // and the sibling updates can change the node's own values.
                        SyncronizationAction typeOfAction = roots[count].SyncrAction;

                        // Nodes deleted on the server are skipped entirely: no sync, no details
                        // row.
                        if (!roots[count].DeletedFromServer)
                        {
                            // typeOfOperation is declared once outside the loop and passed by ref,
                            // so each details row gets whatever value the most recent call left in
                            // it.
                            bool? syncResult = synchronizationManager.SynchronizeElement(roots[count], syncStatus[count], count,
                                ref typeOfOperation);

                            // && binds tighter than ||: siblings are re-evaluated when a
                            // removed-on-server node synced with a true result, or when the caller
                            // passed no result value and the node had an action.
                            if (status == SyncronizationStatus.ChangedOnInnovatorToRemove &&
                                syncResult.GetValueOrDefault() ||
                                !result.HasValue && typeOfAction != SyncronizationAction.None)
                            {
                                UpdateTheStatusOfTheBrothers(roots, roots[count], syncStatus, defaultActionSetByUser, currentModel);
                            }

                            // A false result on a changed node with an action counts as a
                            // conflict. The row is reported as BothChanged, the node is queued
                            // once (the UUID check avoids duplicates), and syncResult becomes null
                            // so the details row shows it as not done.
                            if (syncResult == false && status != SyncronizationStatus.Synchronized &&
                                typeOfAction != SyncronizationAction.None)
                            {
                                status = SyncronizationStatus.BothChanged;

                                if (requirementsWithConflicts.Where(p => p.Element.UUID.Equals(roots[count].Element.UUID)).Count() == 0)
                                {
                                    requirementsWithConflicts.Add(roots[count]);
                                }

                                syncResult = null;
                            }


                            // Only nodes that had a real status and an action produce a details
                            // row.
                            if (status != SyncronizationStatus.Synchronized &&
                                status != SyncronizationStatus.Unknown &&
                                typeOfAction != SyncronizationAction.None)
                            {
                                string uuid = roots[count].Element.UUID;
                                string reqName = null;
                                // The name cell is optional. When it exists but is empty, the
                                // NewReqNoNameParent placeholder is shown; when it is missing, the
                                // name stays null.
                                if (roots[uuid].Element.CellExists(KVattrToString.ElNamedElementName))
                                {
                                    reqName =
                                        roots[uuid].Element.GetCell(KVattrToString.ElNamedElementName).Value;

                                    if (String.IsNullOrEmpty(reqName))
                                    {
                                        reqName = Resources.NewReqNoNameParent;
                                    }
                                }

                                string reqId = null;
                                if (roots[uuid].Element.CellExists(KVattrToString.ReqId))
                                    reqId = roots[uuid].Element.GetCell(KVattrToString.ReqId).Value;

                                syncModel.AddElementToSynchronizationDetails(status, typeOfAction, reqName, reqId, uuid,
                                    typeOfOperation,
                                    syncResult != null, roots[uuid].Element.StrDisplayBitmap);
                            }
                        }
                    }

                    // Conflicts are handled after all elements, one dialog per node. Yes marks the
                    // conflict solved, No stores the returned message, Cancel records nothing, and
                    // None (an error) stops the loop so the remaining conflicts are not offered.
                    foreach (ITableElementNode element in requirementsWithConflicts)
                    {
                        string syncMessage = "";
                        MessageBoxResult dialogResult = EditConflictsFromSynchronization(element, out syncMessage);

                        string requirementUUID = null;
                        string requirementName = null;
                        if (element.Element != null)
                        {
                            if (element.Element.CellExists(KVattrToString.ReqId))
                            {
                                // The variable named requirementUUID holds the ReqId cell value,
                                // not the node's UUID.
                                requirementUUID = element.Element.GetCell(KVattrToString.ReqId).Value;
                            }

                            if (element.Element.CellExists(KVattrToString.ElNamedElementName))
                            {
                                requirementName =
                                    element.Element.GetCell(KVattrToString.ElNamedElementName).Value;
                            }
                        }

                        if (dialogResult == MessageBoxResult.None)
                        {
                            break;
                        }

                        if (dialogResult == MessageBoxResult.Yes)
                        {
                            syncModel.DetailsSolveConflict(element.Element.UUID, requirementName, requirementUUID);
                        }
                        else if (dialogResult == MessageBoxResult.No)
                        {
                            syncModel.UpdateConflictedElementSyncMessage(element.Element.UUID, requirementName,
                                requirementUUID, syncMessage);
                        }
                    }
                }

                // Moves each supported node to the position given by the tree's pre-order. The +1
                // offset reflects that OrderedUuid omits the root node it starts from, so position
                // 0 is never a target. Example: ordered [X, Y, Z] with X at index 3 gives Move(3,
                // 1).
                try
                {
                    List<String> ordered = this.OrderedUuid(currentModel);
                    TableElementNodeList localRoots = LoggedInModels.Instance[currentModel].Roots;
                    for (int requirementOrder = 0; requirementOrder < ordered.Count; requirementOrder++)
                    {
                        ITableElementNode nowElement = localRoots[ordered[requirementOrder]];
                        // Missing or unsupported nodes are skipped, and the bound check keeps the
                        // target index inside the list.
                        if (nowElement != null && nowElement.IsElementSupported &&
                            requirementOrder + 1 < localRoots.Count)
                        {
                            int actualIndex = localRoots.IndexOf(nowElement as TableElementNode);

                            if (actualIndex != (requirementOrder + 1))
                            {
                                localRoots.Move(actualIndex, requirementOrder + 1);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.ProcessError(ex, Resources.MessageTitleSynchronization);
                }
                finally
                {
                    // The finally block resumes binding, clears the run flags, refreshes the grid
                    // control and restores the recorded state, even when reordering threw.
                    TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(sheet).treeView.ResumeGridBinding(_appController);
                    TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(sheet).gridView.ResumeGridBinding(_appController);

                    this.ResetDeletedFlagInRoots(currentModel);

                    TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(sheet).RefreshJanus();

                    // restore grids
                    gridViewState.RestoreState();
                    treeViewState.RestoreState();
                }
                
                try
                {
                    // Templates are reloaded after the sync in their own try, so a failure here is
                    // logged without undoing the synchronization.
                    LoggedInModels.Instance[currentModel].ReloadBuildingBlockTemplates();
                    Globals.ThisAddIn.UpdateTemplates(currentModel);
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.ProcessError(ex, null, false);
                }
            }
        }

        /// <summary>
        /// Returns the pre-order UUID list of the descendants of the first root that has no parent
        /// and at least one son; that root itself is not in the list. Without such a root the list
        /// is empty.
        /// </summary>
        private List<String> OrderedUuid(IModel model)
        {
            List<String> ordered = new List<string>();
            ITableElementNode rootNode = LoggedInModels.Instance[model].Roots.Where(p => (p.Parent == null && p.Sons.Count != 0)).FirstOrDefault();
            if (rootNode != null)
            {
                this.IterateThroughTree(rootNode, ordered);
            }

            return ordered;
        }

        /// <summary>
        /// Returns the given requirements sorted by their position in the tree's pre-order.
        /// Requirements whose UUID is not in the tree are dropped. Example: tree order [A, B, C]
        /// and input [C, X, A] give [A, C].
        /// </summary>
        public List<IRequirement> SortElements(List<IRequirement> elementsToOrder, IModel model)
        {
            List<KeyValuePair<IRequirement, int>> ord = new List<KeyValuePair<IRequirement, int>>();
            List<String> ordered = this.OrderedUuid(model);

            foreach (IRequirement requirement in elementsToOrder)
            {
                int requirementOrder = ordered.IndexOf(requirement.UUID);
                if (requirementOrder > -1)
                {
                    ord.Add(new KeyValuePair<IRequirement, int>(requirement, requirementOrder));
                }
            }

            // List.Sort is not stable, but equal keys only arise when the same UUID appears twice
            // in the input.
            ord.Sort(order);

            return ord.Select(p => p.Key).ToList();
        }

        /// <summary>
        /// Ascending comparison of the stored pre-order positions.
        /// </summary>
        private static int order(KeyValuePair<IRequirement, int> a, KeyValuePair<IRequirement, int> b)
        {
            if (a.Value == b.Value)
            {
                return 0;
            }

            if (a.Value > b.Value)
            {
                return 1;
            }

            return -1;
        }

        /// <summary>
        /// Recursive pre-order: each son is added before its own sons. The recursion depth equals
        /// the tree depth.
        /// </summary>
        private void IterateThroughTree(ITableElementNode rootNode, List<String> ordered)
        {
            foreach (ITableElementNode element in rootNode.Sons)
            {
                ordered.Add(element.Element.UUID);
                this.IterateThroughTree(element, ordered);
            }
        }

        /// <summary>
        /// Returns true when at least one template is given. Otherwise it warns that no creation
        /// templates exist for the element's name and the user's role, and returns false. The role
        /// is the guest or administrator name for those users, else the stored role. NewReqNoRole
        /// is used when no login entry matches.
        /// </summary>
        public bool ValidateIfTemplatesAreGood(ITableElement referenceElement,
            IModel model,
            List<KeyValuePair<string, string>> templates,
            string messageTitle)
        {
            if (templates != null && templates.Count > 0)
            {
                return true;
            }

            string name = Resources.NewReqNoNameParent;
            string role = Resources.NewReqNoRole;

            try
            {
                if (referenceElement.CellExists(KVattrToString.ElNamedElementName))
                {
                    name = referenceElement.GetCell(KVattrToString.ElNamedElementName).Value;
                }

                // The login entry must match repository, model type and model name. The first
                // match wins.
                LogInDataInSettings result = TaskPaneHelper.Instance.TaskPane.Settings.LogInData.FirstOrDefault(
                    p => p.RepositoryName.Equals(model.Repository) &&
                         p.ModelType.Equals(model.ModelType) &&
                         p.ModelName.Equals(model.Name));

                if (result != null)
                {
                    if (result.UserName.Equals(Resources.GuestName))
                    {
                        role = Resources.GuestName;
                    }
                    else if (result.UserName.Equals(Resources.AdministratorName))
                    {
                        role = Resources.AdministratorName;
                    }
                    else
                    {
                        role = result.Role;
                    }
                }

                Windows.WindowManager.ShowWarning(String.Format(Resources.NewReqMessageNoCreationTemplates, name, role),
                    messageTitle);
            }
            catch (Exception ex)
            {
                // If building the message fails, a generic warning is shown instead; the method
                // still returns false.
                Windows.WindowManager.ShowWarning(Resources.OtherDoNotInsertInWord, messageTitle);
                ApplicationLogManager.AddInError_Document(ex, false);
            }

            return false;
        }

        /// <summary>
        /// True only when the type string equals the name of K_VATTR.NumberedBranch, compared
        /// case-sensitively.
        /// </summary>
        private bool IsStructuringNumberCell(string type)
        {
            if (type.Equals(K_VATTR.NumberedBranch.ToString()))
            {
                return true;
            }

            return false;
        }

        private MessageBoxResult EditConflictsFromSynchronization(ITableElementNode element, out string syncMessage)
        {
            //FIRST ask the user if he/she wants to correct the conflicts
            MessageBoxResult dialogResult = MessageBoxResult.None;
            // errorWhileSync and outMessage are set inside the closures below and read after
            // ThreadExecutor.Execute, so only values written by the time Execute returns reach the
            // caller.
            bool errorWhileSync = false;
            string outMessage = Resources.SyncDetailsStatusConflict;
            string requirementName = element.Element.StrName;
            if (element.Element != null && element.Element.CellExists(KVattrToString.ElNamedElementName))
            {
                requirementName = element.Element.GetCell(KVattrToString.ElNamedElementName).Value;
            }

            // The question and the conflict editor run through ThreadExecutor.Execute. Yes opens
            // the editor, No and Cancel return at once, and any other answer also falls through to
            // the editor.
            ThreadExecutor.Execute(() =>
            {
                try
                {
                    switch (
                        Windows.WindowManager.ShowQuestion(
                            string.Format(Resources.MessageSyncConflict, requirementName), MessageBoxButton.YesNoCancel,
                            Resources.MessageSyncConflictTitle))
                    {
                        case MessageBoxResult.Yes:
                            dialogResult = MessageBoxResult.Yes;
                            break;

                        case MessageBoxResult.No:
                            dialogResult = MessageBoxResult.No;
                            return;

                        case MessageBoxResult.Cancel:
                            dialogResult = MessageBoxResult.Cancel;
                            return;
                    }

                    // The override cursor is cleared while the user works in the dialogs. The
                    // finally block sets the wait cursor again.
                    Mouse.OverrideCursor = null;

                    ITableElementNode node;

                    node = element;

                    if (node == null)
                    {
                        throw new ArgumentException(Resources.MessageSyncArgument, "rowData");
                    }

                    //Get local version
                    ITableElement local = node.Element;

                    ConflictEditor window = new ConflictEditor();
                    CustomWindow windowWrapper = new CustomWindow(window, Resources.ConflictEditorTitle);
                    // The editor is hosted in a resizable CustomWindow with a minimum size of 1000
                    // by 300 and no size-to-content.
                    windowWrapper.Closed += delegate (object sender, EventArgs e) { };
                    windowWrapper.ResizeMode = ResizeMode.CanResize;
                    windowWrapper.SizeToContent = SizeToContent.Manual;
                    windowWrapper.MinWidth = 1000;
                    windowWrapper.MinHeight = 300;

                    ITableElement remote;
                    // The controller returns the per-cell differences and fills the remote version
                    // through the out parameter. A null result means the element could not be
                    // compared, and the user gets the missing-element message with a No result.
                    Dictionary<String, bool> remDifferences = this._appController.GetDiffCellStatus(node.Element, out remote);

                    if (remDifferences != null)
                    {
                        // Get info from cloud version get their differences with local version

                        window.ConflictEdited +=
                            delegate (object sender, ConflictEditedEventArgs e)
                            {
                                try
                                {
                                    IModel model = e.originalLocalVersion.Model;
                                    if (e.originalLocalVersion == null || model == null)
                                    {
                                        return;
                                    }

                                    if (e.Properties != null)
                                    {
                                        foreach (
                                            KeyValuePair<String, String> property in e.Properties
                                        )
                                        {
                                            // Each edited property is copied into the local
                                            // element's cell with the same key.
                                            e.originalLocalVersion[property.Key].Value = property.Value;
                                        }
                                    }

                                    ITableElementNode chosenTableElementNode = LoggedInModels.Instance[model].Roots
                                        .FirstOrDefault(p => p.Element.Equals(e.originalLocalVersion));

                                    // The chosen node is forced to ReplaceInModel so the edited
                                    // local version is pushed to the model, then marked
                                    // Synchronized as its last repository status.
                                    chosenTableElementNode.SyncrAction = SyncronizationAction.ReplaceInModel;
                                    this.ValidateTableElementNodeAndSynchronize(chosenTableElementNode, model);
                                    chosenTableElementNode.LastRepositoryStatus = SyncronizationStatus.Synchronized;
                                }
                                catch (Exception ex)
                                {
                                    ApplicationLogManager.AddInError_TaskPane("Edit conflict", ex, false);
                                    outMessage = ex.Message;
                                    dialogResult = MessageBoxResult.None;
                                    errorWhileSync = true;
                                }
                            };

                        window.DisplayTableCell(local, remote, remDifferences);

                        // The editor starts with the node's current action.
                        window.SyncAction = element.SyncrAction;

                        windowWrapper.ShowDialog();
                        // The wrapper window's DialogResult decides: true gives Yes, false or null
                        // gives No.
                        if (!(window.Parent as System.Windows.Window).DialogResult.GetValueOrDefault())
                        {
                            dialogResult = MessageBoxResult.No;
                        }
                        else
                        {
                            dialogResult = MessageBoxResult.Yes;
                        }
                    }
                    else
                    {
                        Windows.WindowManager.ShowInformation(Resources.MessageMissingElement, MessageBoxButton.OK,
                            Resources.MessageSyncConflictTitle);
                        dialogResult = MessageBoxResult.No;
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.AddInError_Ribbon(ex, false);
                    dialogResult = MessageBoxResult.None;
                    outMessage = ex.Message;
                    errorWhileSync = true;
                }
                finally
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                }
            });

            syncMessage = outMessage;
            // An error with a non-empty message turns any answer into None. Otherwise the answer
            // collected above is returned.
            if (errorWhileSync && !String.IsNullOrEmpty(outMessage))
            {
                return MessageBoxResult.None;
            }

            return dialogResult;
        }

        /// <summary>
        /// Editor callback with the same steps as the inline handler in
        /// EditConflictsFromSynchronization. Errors are only logged; no result flags exist here.
        /// </summary>
        public void editor_ConflictEdited(object sender, ConflictEditedEventArgs e)
        {
            try
            {
                IModel model = e.originalLocalVersion.Model;
                if (e.originalLocalVersion == null || model == null)
                {
                    return;
                }

                if (e.Properties != null)
                {
                    foreach (
                        KeyValuePair<String, String> property in e.Properties
                    )
                    {
                        e.originalLocalVersion[property.Key].Value = property.Value;
                    }
                }

                ITableElementNode chosenTableElementNode = LoggedInModels.Instance[model].Roots
                    .FirstOrDefault(p => p.Element.Equals(e.originalLocalVersion));

                chosenTableElementNode.SyncrAction = SyncronizationAction.ReplaceInModel;
                this.ValidateTableElementNodeAndSynchronize(chosenTableElementNode, model);
                chosenTableElementNode.LastRepositoryStatus = SyncronizationStatus.Synchronized;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, "Edit conflict", false);
            }
        }

        /// <summary>
        /// Trims spaces (only the space character) from both ends of the name cell, for example "
        /// Foo " becomes "Foo", then synchronizes the node through the controller. If the element
        /// is placed in the selected sheet, the document is updated as well.
        /// </summary>
        public void ValidateTableElementNodeAndSynchronize(ITableElementNode element, IModel model)
        {
            ITableCell name = element.Element.GetCell(KVattrToString.ElNamedElementName);
            if (name != null && !String.IsNullOrEmpty(name.Value))
            {
                name.Value = name.Value.Trim(new char[] { ' ' });
            }

            this._appController.Syncronize(element,  true);

            if (ExcelManagedObjects.Instance(ExcelSelection.Instance.SelectedSheet).IsInDocument(element.Element.UUID, null))
            {
                RequirementHelper.Instance.UpdateInDocumentChanges(element,ExcelSelection.Instance.SelectedSheet);
            }
        }

        /// <summary>
        /// Gate used by every ribbon action. It returns false when the task-pane helper does not
        /// exist, while the tree shows its loading animation, or while a cell is being edited (with
        /// a warning titled for the caller). Any exception is logged and also gives false.
        /// </summary>
        private bool VerifyIfOperationIsAllowed(Microsoft.Office.Interop.Excel.Worksheet sheet, string title)
        {
            try
            {
                if (TaskPaneHelper.Instance == null)
                {
                    return false;
                }

                if (TaskPaneHelper.Instance.JanusControl.treeView.IsLoadingAnimation)
                {
                    Windows.WindowManager.ShowWarning(Resources.MessageOperationNotAllowedWhileLoading,
                        MessageBoxButton.OK, title);
                    return false;
                }

                if (StateManager.IsEditingCell())
                {
                    Windows.WindowManager.ShowWarning(Resources.ExcelCellBeingEdited,
                        MessageBoxButton.OK, title);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }

            return false;
        }

        /// <summary>
        /// Checks that the action is allowed and that the model login is valid, then opens the
        /// synchronization window modally over the current model's roots.
        /// IsSynchronizationInProgress stays true while the window is open and is reset in finally,
        /// including on the early return for empty roots.
        /// </summary>
        private void OnButtonSyncClick(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            Microsoft.Office.Interop.Excel.Worksheet sheet = ExcelSelection.Instance.SelectedSheet;
            if (!VerifyIfOperationIsAllowed(sheet, Resources.MessageTitleSynchronization))
            {
                return;
            }

            try
            {
                IModel currentModel = TaskPaneHelper.Instance.GetCurrentCache.Model;

                AppController.ValidateModelLogin(currentModel);

                ExcelSynchronizationManager.IsSynchronizationInProgress = true;

                TaskPaneHelper.Instance.IsSelectingEntireRequirement = false;
                TableElementNodeList roots = LoggedInModels.Instance[currentModel].Roots;

                if (roots.Count == 0)
                {
                    Windows.WindowManager.ShowInformation(Resources.OtherMessageNoRequirementsInRoots,
                        MessageBoxButton.OK, Resources.MessageTitleSynchronization);
                    return;
                }

                // The window model gets the roots and the sheet, and its CustomParent is set to
                // the wrapper window before ShowDialog.
                ExcelSynchronizationWindowModel syncWinModel =
                    new ExcelSynchronizationWindowModel(roots, sheet);

                SyncronizeWindow win = new SyncronizeWindow();
                win.DataContext = syncWinModel;
                CustomWindow wpfForm = new CustomWindow(win, Resources.SyncWinBtnSync);
                wpfForm.Topmost = false;
                wpfForm.ShowInTaskbar = true;
                syncWinModel.CustomParent = wpfForm;
                wpfForm.ShowDialog();
            }
            catch (Exception ex)
            {
                if (!(CheckForServerError(ex)))
                {
                    ApplicationLogManager.ProcessError(ex, Resources.MessageTitleSynchronization, true);
                }
            }
            finally
            {
                ExcelSynchronizationManager.IsSynchronizationInProgress = false;
            }
        }

        /// <summary>
        /// Handler for button1, which sits in the hidden group2. It builds a combobox in the
        /// selected range from a fixed list of three strings, with the first one as the chosen
        /// value. The range is registered with COMObjectReleaser for later release.
        /// </summary>
        private void button1_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            List<string> source = new List<string>() { "asda", "Asdasda", "dddddd" };
            Range xlSourceRange = ExcelSelection.Instance.SelectedRange;
            COMObjectReleaser.Instance.KeepForRelease(xlSourceRange);

            ExcelMethods.Instance.CreateCombobox(xlSourceRange, source, "asda");
        }

        /// <summary>
        /// Inserts an anchor at the selected sheet after the gate check. Errors are reported
        /// through the ribbon error log with the flag set to true.
        /// </summary>
        private void OnBtnDefineAnchorClick(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                if (!VerifyIfOperationIsAllowed(Globals.ThisAddIn.Application.ActiveSheet,
                    Resources.MessageTitleInsertAnchor))
                {
                    return;
                }

                RequirementHelper.Instance.InsertAnchor(ExcelSelection.Instance.SelectedSheet);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex, true);
            }
        }

        /// <summary>
        /// With a current model, opens the column settings initialized from the roots' labels. On
        /// OK, each checkbox sets the column's visibility in both grids and in the model's stored
        /// JanusColumns, adding a column when none has that identifier. Without a model the same
        /// window opens in offline mode and its result is ignored.
        /// </summary>
        private void buttonSettings_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                if (!VerifyIfOperationIsAllowed(Globals.ThisAddIn.Application.ActiveSheet,
                    Resources.OtherSettingsTitle))
                {
                    return;
                }

                IModel model = TaskPaneHelper.Instance.JanusControl.CurrentModel;
                if (model != null)
                {
                    TaskPaneHelper.Instance.ColumnsDefined.InitializeDefaultValues(TaskPaneHelper.Instance.GetCurrentCache.Roots.Labels);
                    TaskPaneHelper.Instance.ColumnsDefined.MakeSettingsAvailableOffline(false);
                    CustomWindow settingsWindow = new CustomWindow(TaskPaneHelper.Instance.ColumnsDefined, Resources.ColumnsDefineSettings);
                    if (settingsWindow.ShowDialog().GetValueOrDefault())
                    {
                        foreach (KeyValuePair<string, bool> checkedBox in TaskPaneHelper.Instance.ColumnsDefined.CheckedBoxes)
                        {
                            TaskPaneHelper.Instance.JanusControl.treeView.SetColVisibility(checkedBox.Key, checkedBox.Value);
                            TaskPaneHelper.Instance.JanusControl.gridView.SetColVisibility(checkedBox.Key, checkedBox.Value);

                            GridColumn column = LoggedInModels.Instance[model].JanusColumns.FirstOrDefault(p => p.Identifier.Equals(checkedBox.Key));
                            if (column != null)
                            {
                                column.Visible = checkedBox.Value;
                            }
                            else
                            {
                                GridColumn newColumn = new GridColumn(TaskPaneHelper.Instance.GetCurrentCache.Roots.Labels[checkedBox.Key], checkedBox.Key, checkedBox.Value);
                                LoggedInModels.Instance[model].JanusColumns.Add(newColumn);
                            }
                        }
                    }
                }
                else
                {
                    CustomWindow settingsWindow = new CustomWindow(TaskPaneHelper.Instance.ColumnsDefined, Resources.ColumnsDefineSettings);
                    TaskPaneHelper.Instance.ColumnsDefined.MakeSettingsAvailableOffline(true);
                    settingsWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        /// <summary>
        /// Toggles template editing. If editing is already open, it asks to end it, clears the used
        /// cells and rebuilds the stored anchor with its elements. Otherwise it validates the
        /// selection, captures the anchor's template in a recorder, prepares the type and
        /// stereotype choices, removes the anchor and its rows, and lays the template cells out for
        /// editing.
        /// </summary>
        private void buttonRibbonEditTemplate_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                // The flag stays set for the whole handler and is cleared in finally, including on
                // every early return.
                Globals.ThisAddIn.IsDeleteTemplateInProgress = true;
                Worksheet sheet = ExcelSelection.Instance.SelectedSheet;
                if (!VerifyIfOperationIsAllowed(sheet, Resources.CreateBBMessageTitle))
                {
                    return;
                }

                if (TaskPaneHelper.Instance.TaskPane.tabCreateBuildingBlock.Visibility == Visibility.Visible)
                {
                    if (Windows.WindowManager.ShowQuestion(Resources.CreateBBMessageEndEditingMode, Resources.MessageTitleUpdateBBTs) != MessageBoxResult.Yes)
                    {
                        return;
                    }

                    TaskPaneHelper.Instance.TaskPane.tabCreateBuildingBlock.Visibility = Visibility.Collapsed;
                    TaskPaneHelper.Instance.TaskPane.tabAddBuildingBlock.IsSelected = true;
                    TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.comboBoxStereoTypes.IsEnabled = true;
                    buttonRibbonCreateTemplate.Enabled = true;

                    using (new ExcelHelpers.DisableUpdate())
                    {
                        TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.ClearUsedCells();
                        // Rebuilding uses TemplateRecorder.StoredRecorder, the recorder captured
                        // when editing started.
                        InsertAnchorWithElements(TemplateRecorder.StoredRecorder);
                    }

                    return;
                }

                try
                {
                    Range selectedRange = ExcelSelection.Instance.SelectedRange;
                    if (!RequirementHelper.Instance.DetermineInValidTemplateEditRange(selectedRange))
                    {
                        Windows.WindowManager.ShowInformation(Resources.OtherNoValidTemplateEdited, Resources.CreateBBMessageTitle);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.ProcessError(ex, null, false);
                    return;
                }

                // Editing needs an anchor at the insert position that has a template; each missing
                // piece ends the handler with a message.
                AnchorObject anchor = RequirementHelper.Instance.GetAnchorForInsert();
                if (anchor == null)
                {
                    Windows.WindowManager.ShowInformation(Resources.OtherNoValidTemplateEdited, Resources.CreateBBMessageTitle);
                    return;
                }

                if (anchor.BuildingBlockTemplate == null)
                {
                    Windows.WindowManager.ShowError(Resources.ExcelInvalidTemplateEdit, Resources.CreateBBMessageTitle);
                    return;
                }

                // The recorder is stored statically, so the later end-of-editing branch above can
                // rebuild the same anchor.
                TemplateRecorder.StoredRecorder = TemplateRecorder.BuildRecorder(anchor, null);
                if (TemplateRecorder.StoredRecorder == null)
                {
                    return;
                }

                // Only the first type interpreter whose stereotypes include the template's
                // stereotype is used. Without one, the handler stops silently.
                TypeInterpreter typeInterpreter = LoggedInModels.Instance.GetModelCache(TaskPaneHelper.Instance.JanusControl.CurrentModel).GetTypeConnection
                    .FirstOrDefault(p => p.Stereotypes.Contains(anchor.BuildingBlockTemplate.StereotypeUuid));
                if (typeInterpreter == null)
                {
                    return;
                }

                TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.comboBoxTypes.ItemsSource = new List<TypeInterpreter>() { typeInterpreter };
                TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.comboBoxTypes.SelectedIndex = 0;

                // The stereotype list is read after the type is selected. When it is empty or
                // lacks the template's stereotype, editing stops before any cell is changed.
                IEnumerable<IStereotype> stereotypes = TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.comboBoxStereoTypes.ItemsSource as IEnumerable<IStereotype>;
                IStereotype stereotype;
                if (stereotypes != null && stereotypes.Count() > 0)
                {
                    stereotype = stereotypes.FirstOrDefault(p => p.Uuid.Equals(anchor.BuildingBlockTemplate.StereotypeUuid));
                    if (stereotype == null)
                    {
                        return;
                    }

                    TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.comboBoxStereoTypes.SelectedItem = stereotype;
                }
                else
                {
                    TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.comboBoxStereoTypes.SelectedIndex = -1;
                    return;
                }

                TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.comboBoxStereoTypes.IsEnabled = false;
                TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.textBoxName.Text = anchor.BuildingBlockTemplate.Name;
                TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.IsTableTemplate = true;

                // Range item indexes are relative and 1-based, so on a table in rows 5 to 8,
                // [Rows.Count + 2, 1] is row 10. A whole row is inserted there, and [-1, 1] then
                // addresses the cell two rows above the referenced one.
                Range insertionRange = anchor.TableRange[anchor.TableRange.Rows.Count + 2, 1];
                insertionRange.EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, Type.Missing);
                insertionRange = insertionRange[-1, 1];

                try
                {
                    // Row [0, 1] is the row just above the table; its text is kept as the anchor
                    // text. A failure leaves it unset.
                    TemplateRecorder.StoredRecorder.AnchorText = anchor.TableRange[0, 1].Text;
                }
                catch
                {
                }

                // Template mode removes the table rows and the anchor row. The selection that
                // deletion leaves behind becomes the recorder's insertion range.
                DeleteAnchorAndElementsUnder(anchor, true);
                TemplateRecorder.StoredRecorder.InsertionRange = ExcelSelection.Instance.SelectedRange;
                TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.CellNamesUsedInDocument = new Dictionary<string, Range>();

                using (new ExcelHelpers.DisableUpdate())
                {
                    foreach (SerializableCell cell in TemplateRecorder.StoredRecorder.CurrentTemplate.Cells)
                    {
                        Range cellRange = null;
                        // A plain cell is one position from RelativeStart. A merged cell spans
                        // RelativeStart to RelativeEnd and is merged again.
                        if (!cell.Merged)
                        {
                            cellRange = ExcelCOMMethods.Instance.GetRange(insertionRange, cell.RelativeStart.Row + 1, cell.RelativeStart.Column + 1);
                        }
                        else
                        {
                            Range startRange = ExcelCOMMethods.Instance.GetRange(insertionRange, cell.RelativeStart.Row + 1, cell.RelativeStart.Column + 1);
                            Range endRange = ExcelCOMMethods.Instance.GetRange(insertionRange, cell.RelativeEnd.Row + 1, cell.RelativeEnd.Column + 1);
                            cellRange = ExcelCOMMethods.Instance.GetRange((object)startRange, (object)endRange);
                            cellRange.MergeCells = true;
                        }

                        // Only cells with an identifier get a named template copy. The
                        // name-to-range map lets the creation pane find those cells later.
                        if (cell.Identifier != null)
                        {
                            string cellName = RequirementHelper.Instance.CreateCopyTemplate(cellRange, cell, stereotype);
                            if (cellName != null)
                            {
                                TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.CellNamesUsedInDocument.Add(cellName, cellRange);
                            }
                        }
                    }
                }

                TaskPaneHelper.Instance.TaskPane.tabCreateBuildingBlock.Visibility = Visibility.Visible;
                TaskPaneHelper.Instance.TaskPane.tabCreateBuildingBlock.IsSelected = true;
                buttonRibbonCreateTemplate.Enabled = false;
            }
            catch (Exception ex)
            {
                // On failure the creation tab is closed and the add tab selected, so the pane does
                // not stay in a half-open editing state.
                TaskPaneHelper.Instance.TaskPane.tabCreateBuildingBlock.Visibility = Visibility.Collapsed;
                TaskPaneHelper.Instance.TaskPane.tabAddBuildingBlock.IsSelected = true;
                ApplicationLogManager.ProcessError(ex, null, false);
            }
            finally
            {
                Globals.ThisAddIn.IsDeleteTemplateInProgress = false;
            }
        }

        /// <summary>
        /// Applies a template chosen in the change combobox. The first item whose label equals the
        /// text exactly is used, and its Tag must be a SerializableBBT. Typed text without a
        /// matching item does nothing. The delete-in-progress flag is held during the change.
        /// </summary>
        private void ribbonCmbChangeTemplates_TextChanged(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                Globals.ThisAddIn.IsDeleteTemplateInProgress = true;
                RibbonComboBox combobox = sender as RibbonComboBox;
                if (combobox == null)
                {
                    return;
                }

                RibbonDropDownItem selectedItem = combobox.Items.FirstOrDefault(p => p.Label.Equals(combobox.Text));
                if (selectedItem == null)
                {
                    return;
                }

                SerializableBBT template = selectedItem.Tag as SerializableBBT;
                if (template == null)
                {
                    return;
                }

                AnchorObject anchor = RequirementHelper.Instance.GetAnchorForInsert();
                ChangeTemplate(anchor, template);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
            finally
            {
                Globals.ThisAddIn.IsDeleteTemplateInProgress = false;
            }
        }

        /// <summary>
        /// Nothing happens without an anchor or when the anchor already uses a template of that
        /// name. Otherwise a recorder is built with the new template, the anchor and its rows are
        /// deleted outside template mode, and everything is re-inserted at the resulting selection.
        /// </summary>
        private void ChangeTemplate(AnchorObject anchor, SerializableBBT template)
        {
            try
            {
                if (anchor == null)
                {
                    return;
                }

                if (anchor.BuildingBlockTemplate != null && anchor.BuildingBlockTemplate.Name.Equals(template.Name))
                {
                    return;
                }

                using (new ExcelHelpers.DisableUpdate())
                {
                    TemplateRecorder recorder = TemplateRecorder.BuildRecorder(anchor, template);
                    if (recorder == null)
                    {
                        return;
                    }

                    if (DeleteAnchorAndElementsUnder(anchor, false))
                    {
                        recorder.InsertionRange = ExcelSelection.Instance.SelectedRange;
                        InsertAnchorWithElements(recorder);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        /// <summary>
        /// Removes an anchor's table rows and its anchor row. Excel's alert prompts are turned off
        /// meanwhile and restored in finally. It returns true when deletion finishes, or false when
        /// any step outside the inner try blocks throws. Template mode deletes the table rows as
        /// whole rows shifted up; the other mode first unmerges and clears the rows.
        /// </summary>
        public bool DeleteAnchorAndElementsUnder(AnchorObject anchor, bool templateMode = true)
        {
            using (new ExcelHelpers.DisableUpdate())
            {
                bool displayAlerts = Globals.ThisAddIn.Application.DisplayAlerts;
                try
                {
                    Globals.ThisAddIn.Application.DisplayAlerts = false;

                    // The anchor row is looked for first at offset 0 from the table's first row;
                    // if that row is not merged, offset -1 is tried. Whichever is merged gets
                    // unmerged before deletion.
                    Range anchorRow = ExcelCOMMethods.Instance.GetRange(anchor.TableRange[1, Type.Missing], 0, 1);
                    anchorRow.Select();
                    if (anchorRow.MergeCells)
                    {
                        anchorRow.UnMerge();
                    }
                    else
                    {
                        anchorRow = ExcelCOMMethods.Instance.GetRange(anchor.TableRange[1, Type.Missing], -1, 1);
                        if (anchorRow.MergeCells)
                        {
                            anchorRow.UnMerge();
                        }
                    }

                    if (templateMode)
                    {
                        // The column A address is built before any row is deleted, since anchorRow
                        // may no longer be usable afterwards. It is used as the selection when
                        // deleting the anchor row fails.
                        string fallbackAddress = "A" + anchorRow.Row.ToString();
                        anchor.TableRange.Select();
                        ExcelSelection.Instance.SelectedRange.ClearContents();
                        ExcelSelection.Instance.SelectedRange.ClearOutline();
                        ExcelSelection.Instance.SelectedRange.EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
                        if (anchorRow != null)
                        {
                            try
                            {
                                anchorRow.EntireRow.Select();
                                ExcelSelection.Instance.SelectedRange.Delete(XlDeleteShiftDirection.xlShiftUp);
                            }
                            catch
                            {
                                Globals.ThisAddIn.Application.Range[fallbackAddress, _missing].Select();
                            }
                        }

                        return true;
                    }

                    Range tableRange = anchor.TableRange;
                    tableRange.Select();
                    if (tableRange.Rows.MergeCells)
                    {
                        tableRange.Rows.UnMerge();
                    }

                    try
                    {
                        // Clearing errors are ignored so the row deletion below still runs.
                        tableRange.Rows.ClearContents();
                        tableRange.Rows.ClearOutline();
                    }
                    catch
                    {
                    }

                    tableRange.Rows.Select();
                    tableRange.Rows.EntireRow.Delete(Type.Missing);
                    try
                    {
                        if (anchorRow != null)
                        {
                            anchorRow.EntireRow.Select();
                            ExcelSelection.Instance.SelectedRange.Delete(XlDeleteShiftDirection.xlShiftUp);
                        }
                    }
                    catch (Exception)
                    {
                        // If the anchor row cannot be deleted, the cell above the current
                        // selection is selected instead.
                        ExcelSelection.Instance.SelectedRange[0, 1].Select();
                    }

                    return true;
                }
                catch (Exception)
                {
                }
                finally
                {
                    Globals.ThisAddIn.Application.DisplayAlerts = displayAlerts;
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds an anchor and its elements from a recorder. It inserts the anchor at the
        /// insertion range, writes the recorded anchor cell into the row above, and re-inserts each
        /// recorded element that is still in the cache roots. It then switches each re-inserted
        /// node to in-document mode and finally restores the anchor text. A null recorder does
        /// nothing.
        /// </summary>
        public void InsertAnchorWithElements(TemplateRecorder recorder)
        {
            try
            {
                if (recorder == null)
                {
                    return;
                }

                using (new ExcelHelpers.DisableUpdate())
                {
                    Range insertionRange = recorder.InsertionRange;
                    insertionRange.Select();
                    RequirementHelper.Instance.InsertAnchor(recorder.AnchorNode, true);
                    // The selection is moved to the last row of the insertion range before the new
                    // anchor is read, because GetAnchorForInsert works from the selection.
                    ExcelCOMMethods.Instance.GetRange(insertionRange, ExcelCOMMethods.Instance.GetRowsCount(insertionRange), 1).Select();
                    AnchorObject anchor = RequirementHelper.Instance.GetAnchorForInsert();

                    RequirementHelper.Instance.ModifyCell(insertionRange[0, 1], recorder.AnchorCellRange, null, true);

                    foreach (ITableElementNode element in recorder.ElementsUnder)
                    {
                        if (TaskPaneHelper.Instance.GetCurrentCache.Roots.ContainsUUID(element.Element.UUID))
                        {
                            Range insertedRange = RequirementHelper.Instance.InsertRequirement(element, anchor.Model, recorder.CurrentTemplate, anchor);
                            if (insertedRange == null)
                            {
                                // A failed insertion ends the method at once; later elements are
                                // not inserted and the anchor text is not restored.
                                return;
                            }

                            if (recorder.ElementsUnder.Count > 1)
                            {
                                // With more than one element, the selection moves two rows below
                                // the inserted block so the next element lands after it.
                                ExcelCOMMethods.Instance.GetRange(insertedRange, ExcelCOMMethods.Instance.GetRowsCount(insertedRange) + 2, 1).Select();
                            }

                            TaskPaneHelper.Instance.JanusControl.SetElementNodeToInWordMode(element);
                        }
                    }

                    anchor.TableRange[0, 1].Value = recorder.AnchorText;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, "", false);
            }
        }

        /// <summary>
        /// Each insertion button calls CreateNewElement with its position: after, before, or as the
        /// last child of the nearest element.
        /// </summary>
        private void btnBrotherAfter_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            CreateNewElement(RequirementPositionAtCreate.AsBrotherAfter);
        }

        private void btnBrotherBefore_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            CreateNewElement(RequirementPositionAtCreate.AsBrotherBefore);
        }

        private void btnChildBelow_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            CreateNewElement(RequirementPositionAtCreate.AsChildLast);
        }

        /// <summary>
        /// The two toggles act as a pair, with exactly one checked after a click. Both are hidden
        /// in InitializeComponent, which starts with the text toggle checked.
        /// </summary>
        private void toggleBtnAsName_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            toggleBtnAsName.Checked = true;
            toggleBtnAsText.Checked = false;
        }

        private void toggleBtnAsText_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            toggleBtnAsName.Checked = false;
            toggleBtnAsText.Checked = true;
        }

        /// <summary>
        /// Creates a new element in the document only, next to or under the element nearest the
        /// selection. It returns silently when the gate fails, when the current model has no
        /// templates, or when no nearest element is found. An anchor with items but no template is
        /// refused with an error.
        /// </summary>
        private void CreateNewElement(RequirementPositionAtCreate position)
        {
            try
            {
                if (!VerifyIfOperationIsAllowed(Globals.ThisAddIn.Application.ActiveSheet, Resources.OtherNewReqTitle))
                {
                    return;
                }

                if (LoggedInModels.Instance.GetModelCache(TaskPaneHelper.Instance.JanusControl.CurrentModel).BuildingBlockTemplates.Count == 0)
                {
                    return;
                }

                Range selectedRange = ExcelSelection.Instance.SelectedRange;
                Worksheet sheet = ExcelCOMMethods.Instance.GetWorksheet(selectedRange);
                BaseObject nearestElement = GetNearestElement(selectedRange, sheet);
                if (nearestElement == null)
                {
                    return;
                }

                AnchorObject anchor;
                // The anchor comes from the nearest element itself or from a managed object's
                // Anchor. Any other kind of element ends the method.
                if (nearestElement is AnchorObject)
                {
                    anchor = nearestElement as AnchorObject;
                }
                else if (nearestElement is ManagedObject)
                {
                    anchor = (nearestElement as ManagedObject).Anchor as AnchorObject;
                }
                else
                {
                    return;
                }

                // An anchor with no template and no items passes, so the element is then created
                // with null template name and stereotype.
                if (anchor == null || (anchor.BuildingBlockTemplate == null && anchor.ItemsUnder.Count > 0))
                {
                    Windows.WindowManager.ShowError(Resources.ExcelCreateElementUnderInvalidTemplate, MessageBoxButton.OK,
                        Resources.MessageTitleNewRequirement);
                    return;
                }

                // The node is looked up by the nearest element's UUID, which for an anchor is the
                // anchor's own UUID.
                ITableElementNode node = LoggedInModels.Instance.GetModelCache(TaskPaneHelper.Instance.JanusControl.CurrentModel).Roots[nearestElement.UUID];
                if (node == null || anchor == null)
                {
                    Windows.WindowManager.ShowError(Resources.ExcelNotSutableRange, Resources.MessageTitleNewRequirement);
                    return;
                }

                string templateName = anchor.BuildingBlockTemplate != null ? anchor.BuildingBlockTemplate.Name : null;
                string stereotypeUuid = anchor.BuildingBlockTemplate != null ? anchor.BuildingBlockTemplate.StereotypeUuid : null;
                ElementCreationHelper.CreateNewOnlyInDocumentElement(node, nearestElement.ItemType == ObjectType.AnchorObject,
                    position, anchor, templateName, stereotypeUuid);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, "", false);
            }
        }

        /// <summary>
        /// Returns the element at the start of the selection if there is one. Otherwise it takes
        /// the current model's anchor at the insert position: an empty anchor is returned itself,
        /// else the managed item whose RowEnd is the largest that does not exceed the selected row.
        /// Example: items ending at rows 5, 9 and 14 with row 10 selected give the item ending at
        /// 9.
        /// </summary>
        private BaseObject GetNearestElement(Range selectedRange, Worksheet sheet)
        {
            try
            {
                BaseObject selectionStart = ExcelManagedObjects.Instance(sheet).GetCurrentSelectionStartElement();
                if (selectionStart != null)
                {
                    return selectionStart;
                }

                AnchorObject anchor = RequirementHelper.Instance.GetAnchorForInsert();
                if (anchor == null || anchor.Model != TaskPaneHelper.Instance.GetCurrentCache.Model)
                {
                    return null;
                }

                if (anchor.ItemsUnder.Count == 0)
                {
                    return anchor;
                }

                int selectedRow = selectedRange.Row;
                ManagedObject nearest = null;
                foreach (IRequirement requirement in anchor.ItemsUnder)
                {
                    if (requirement is ManagedObject)
                    {
                        if (nearest == null)
                        {
                            // When the selection is above every item, nearest stays null. On equal
                            // RowEnd the later item wins because the test uses >=.
                            if (requirement.RowEnd <= selectedRow)
                            {
                                nearest = requirement as ManagedObject;
                            }
                        }
                        else if (requirement.RowEnd >= nearest.RowEnd && requirement.RowEnd <= selectedRow)
                        {
                            nearest = requirement as ManagedObject;
                        }
                    }
                }

                return nearest;
            }
            catch
            {
            }

            return null;
        }

        #endregion Events

        #region "Microsoft.Office.Tools.Ribbon.OfficeRibbon Members"

        /// <summary>
        /// The OfficeRibbon events and properties are implemented explicitly and forward to the
        /// RibbonBase members of the same name.
        /// </summary>
        event EventHandler Microsoft.Office.Tools.Ribbon.OfficeRibbon.Close
        {
            add => Close += value;
            remove => Close -= value;
        }

        event RibbonUIEventHandler Microsoft.Office.Tools.Ribbon.OfficeRibbon.Load
        {
            add => Load += value;
            remove => Load -= value;
        }

        event RibbonLoadImageEventHandler Microsoft.Office.Tools.Ribbon.OfficeRibbon.LoadImage
        {
            add => LoadImage += value;
            remove => LoadImage -= value;
        }

        object Microsoft.Office.Tools.Ribbon.OfficeRibbon.Context => base.Context;

        bool Microsoft.Office.Tools.Ribbon.OfficeRibbon.Global
        {
            get => base.Global;
            set => base.Global = value;
        }

        Microsoft.Office.Tools.Ribbon.RibbonOfficeMenu Microsoft.Office.Tools.Ribbon.OfficeRibbon.OfficeMenu => base.OfficeMenu;

        global::System.String Microsoft.Office.Tools.Ribbon.OfficeRibbon.RibbonId => base.RibbonId;

        bool Microsoft.Office.Tools.Ribbon.OfficeRibbon.StartFromScratch
        {
            get => base.StartFromScratch;
            set => base.StartFromScratch = value;
        }

        System.Collections.Generic.IList<Microsoft.Office.Tools.Ribbon.RibbonTab> Microsoft.Office.Tools.Ribbon.OfficeRibbon.Tabs => base.Tabs;

        global::System.String Microsoft.Office.Tools.Ribbon.OfficeRibbon.RibbonType
        {
            get => base.RibbonType;
            set => base.RibbonType = value;
        }

        #endregion "Microsoft.Office.Tools.Ribbon.OfficeRibbon Members"

        #region "Microsoft.Office.Tools.Ribbon.RibbonBase Members"

        /// <summary>
        /// Both extension properties always return null, and Ribbon returns Base.
        /// </summary>
        public Microsoft.Office.Tools.Ribbon.IRibbonExtension DefaultExtension => null;

        public Microsoft.Office.Tools.Ribbon.IRibbonExtension Extension => null;

        public Microsoft.Office.Tools.Ribbon.OfficeRibbon Ribbon => Base;

        #endregion "Microsoft.Office.Tools.Ribbon.RibbonBase Members"

        #region "Microsoft.Office.Tools.Ribbon.RibbonComponent Members"

        /// <summary>
        /// The RibbonComponent members forward to the base implementation, layout calls included.
        /// </summary>
        Microsoft.Office.Tools.Ribbon.RibbonComponent Microsoft.Office.Tools.Ribbon.RibbonComponent.Parent => base.Parent;

        global::Microsoft.Office.Core.IRibbonUI Microsoft.Office.Tools.Ribbon.RibbonComponent.RibbonUI => base.RibbonUI;

        object Microsoft.Office.Tools.Ribbon.RibbonComponent.Tag
        {
            get => base.Tag;
            set => base.Tag = value;
        }

        global::System.String Microsoft.Office.Tools.Ribbon.RibbonComponent.Name
        {
            get => base.Name;
            set => base.Name = value;
        }

        void Microsoft.Office.Tools.Ribbon.RibbonComponent.ResumeLayout(bool performLayout)
        {
            base.ResumeLayout(performLayout);
        }

        void Microsoft.Office.Tools.Ribbon.RibbonComponent.PerformDynamicLayout()
        {
            base.PerformDynamicLayout();
        }

        void Microsoft.Office.Tools.Ribbon.RibbonComponent.PerformLayout()
        {
            base.PerformLayout();
        }

        void Microsoft.Office.Tools.Ribbon.RibbonComponent.ResumeLayout()
        {
            base.ResumeLayout();
        }

        void Microsoft.Office.Tools.Ribbon.RibbonComponent.SuspendLayout()
        {
            base.SuspendLayout();
        }

        #endregion "Microsoft.Office.Tools.Ribbon.RibbonComponent Members"

        #region globals

        /// <summary>
        /// Saves the state of the current workbook for the model and sheet name, records the model
        /// in loggingIn, then loads stereotypes before table elements for that sheet. The
        /// dummy-loading flag is set only after both loads succeed. Any exception is swallowed,
        /// leaving the flag unset.
        /// </summary>
        public void GenerateForcefullRefresh(IModel model, Worksheet workSheet)
        {
            try
            {
                StateManager.Save(ExcelCOMMethods.Instance.GetWorkbook(Globals.ThisAddIn.Application), model, workSheet.Name);

                loggingIn = model;
                this._appController.LoadIStereotypeList(model, workSheet);
                this._appController.LoadITableElementsList(model, workSheet);
                UserPanels.AppControllerHandlers.IsDummyLoading = true;
            }
            catch (Exception)
            {
            }
        }

        #endregion globals

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer components container when disposing, then the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the ribbon controls through Factory, assigns the literal labels that
        /// UpdateRibbonLabels later replaces, and wires the handlers. Most buttons start disabled
        /// until SetEnabled runs; login stays enabled. The Modell group's dialog launcher reuses
        /// the login handler. group2 with button1 and both text toggles are hidden. Layout is
        /// suspended while the controls are built and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            Microsoft.Office.Tools.Ribbon.RibbonDialogLauncher dialogLauncher = this.Factory.CreateRibbonDialogLauncher();
            this.tabInnovator4Excel = this.Factory.CreateRibbonTab();
            this.groupEinfügen = this.Factory.CreateRibbonGroup();
            this.ribbonCmbTemplates = this.Factory.CreateRibbonComboBox();
            this.separator1 = this.Factory.CreateRibbonSeparator();
            this.btnBrotherAfter = this.Factory.CreateRibbonButton();
            this.btnBrotherBefore = this.Factory.CreateRibbonButton();
            this.btnChildBelow = this.Factory.CreateRibbonButton();
            this.groupBearbeiten = this.Factory.CreateRibbonGroup();
            this.ribbonCmbChangeTemplates = this.Factory.CreateRibbonComboBox();
            this.groupModell = this.Factory.CreateRibbonGroup();
            this.buttonRibbonSynchronizeRequirements = this.Factory.CreateRibbonButton();
            this.buttonRibbonLogin = this.Factory.CreateRibbonButton();
            this.buttonAnchor = this.Factory.CreateRibbonButton();
            this.buttonRibbonRefreshStatus = this.Factory.CreateRibbonButton();
            this.groupKonfigurieren = this.Factory.CreateRibbonGroup();
            this.buttonRibbonCreateTemplate = this.Factory.CreateRibbonButton();
            this.buttonRibbonEditTemplate = this.Factory.CreateRibbonButton();
            this.buttonRibbonEinstellungen = this.Factory.CreateRibbonButton();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.button1 = this.Factory.CreateRibbonButton();
            this.toggleBtnAsName = this.Factory.CreateRibbonToggleButton();
            this.toggleBtnAsText = this.Factory.CreateRibbonToggleButton();
            this.tabInnovator4Excel.SuspendLayout();
            this.groupEinfügen.SuspendLayout();
            this.groupBearbeiten.SuspendLayout();
            this.groupModell.SuspendLayout();
            this.groupKonfigurieren.SuspendLayout();
            this.group2.SuspendLayout();
            // 
            // tabInnovator4Excel
            // 
            this.tabInnovator4Excel.Groups.Add(this.groupEinfügen);
            this.tabInnovator4Excel.Groups.Add(this.groupBearbeiten);
            this.tabInnovator4Excel.Groups.Add(this.groupModell);
            this.tabInnovator4Excel.Groups.Add(this.groupKonfigurieren);
            this.tabInnovator4Excel.Groups.Add(this.group2);
            this.tabInnovator4Excel.Label = "Innovator";
            this.tabInnovator4Excel.Name = "tabInnovator4Excel";
            // 
            // groupEinfügen
            // 
            this.groupEinfügen.Items.Add(this.ribbonCmbTemplates);
            this.groupEinfügen.Items.Add(this.toggleBtnAsName);
            this.groupEinfügen.Items.Add(this.toggleBtnAsText);
            this.groupEinfügen.Items.Add(this.separator1);
            this.groupEinfügen.Items.Add(this.btnBrotherAfter);
            this.groupEinfügen.Items.Add(this.btnBrotherBefore);
            this.groupEinfügen.Items.Add(this.btnChildBelow);
            this.groupEinfügen.Label = "Einfügen";
            this.groupEinfügen.Name = "groupEinfügen";
            // 
            // ribbonCmbTemplates
            // 
            this.ribbonCmbTemplates.Enabled = false;
            this.ribbonCmbTemplates.Image = Properties.Resources.Template;
            this.ribbonCmbTemplates.Label = "Verwende Schablone";
            this.ribbonCmbTemplates.Name = "ribbonCmbTemplates";
            this.ribbonCmbTemplates.ShowImage = true;
            this.ribbonCmbTemplates.ShowLabel = false;
            this.ribbonCmbTemplates.SizeString = "Innovator for Excel";
            this.ribbonCmbTemplates.Text = null;
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            // 
            // btnBrotherAfter
            // 
            this.btnBrotherAfter.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnBrotherAfter.Enabled = false;
            this.btnBrotherAfter.Image = Properties.Resources.InsertAfter32;
            this.btnBrotherAfter.Label = "Danach";
            this.btnBrotherAfter.Name = "btnBrotherAfter";
            this.btnBrotherAfter.ShowImage = true;
            this.btnBrotherAfter.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnBrotherAfter_Click);
            // 
            // btnBrotherBefore
            // 
            this.btnBrotherBefore.Enabled = false;
            this.btnBrotherBefore.Image = Properties.Resources.InsertBefore;
            this.btnBrotherBefore.Label = "Davor";
            this.btnBrotherBefore.Name = "btnBrotherBefore";
            this.btnBrotherBefore.ShowImage = true;
            this.btnBrotherBefore.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnBrotherBefore_Click);
            // 
            // btnChildBelow
            // 
            this.btnChildBelow.Enabled = false;
            this.btnChildBelow.Image = Properties.Resources.InsertWithin;
            this.btnChildBelow.Label = "Darunter";
            this.btnChildBelow.Name = "btnChildBelow";
            this.btnChildBelow.ShowImage = true;
            this.btnChildBelow.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnChildBelow_Click);
            // 
            // groupBearbeiten
            // 
            this.groupBearbeiten.Items.Add(this.ribbonCmbChangeTemplates);
            this.groupBearbeiten.Label = "Bearbeiten";
            this.groupBearbeiten.Name = "groupBearbeiten";
            // 
            // ribbonCmbChangeTemplates
            // 
            this.ribbonCmbChangeTemplates.Enabled = false;
            this.ribbonCmbChangeTemplates.Image = Properties.Resources.Template;
            this.ribbonCmbChangeTemplates.Label = "Zugewiesene Schablone";
            this.ribbonCmbChangeTemplates.Name = "ribbonCmbChangeTemplates";
            this.ribbonCmbChangeTemplates.ShowImage = true;
            this.ribbonCmbChangeTemplates.SizeString = "Innovator for Excel";
            this.ribbonCmbChangeTemplates.Text = null;
            this.ribbonCmbChangeTemplates.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ribbonCmbChangeTemplates_TextChanged);
            // 
            // groupModell
            // 
            this.groupModell.DialogLauncher = dialogLauncher;
            this.groupModell.Items.Add(this.buttonRibbonSynchronizeRequirements);
            this.groupModell.Items.Add(this.buttonRibbonLogin);
            this.groupModell.Items.Add(this.buttonAnchor);
            this.groupModell.Items.Add(this.buttonRibbonRefreshStatus);
            this.groupModell.Label = "Modell";
            this.groupModell.Name = "groupModell";
            this.groupModell.DialogLauncherClick += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.OnButtonRibbonLoginClick);
            // 
            // buttonRibbonSynchronizeRequirements
            // 
            this.buttonRibbonSynchronizeRequirements.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonRibbonSynchronizeRequirements.Enabled = false;
            this.buttonRibbonSynchronizeRequirements.Image = Properties.Resources.SyncInnovator32;
            this.buttonRibbonSynchronizeRequirements.Label = "Synchronisieren";
            this.buttonRibbonSynchronizeRequirements.Name = "buttonRibbonSynchronizeRequirements";
            this.buttonRibbonSynchronizeRequirements.ShowImage = true;
            this.buttonRibbonSynchronizeRequirements.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.OnButtonSyncClick);
            // 
            // buttonRibbonLogin
            // 
            this.buttonRibbonLogin.Image = Properties.Resources.Login16;
            this.buttonRibbonLogin.Label = "Verbinden";
            this.buttonRibbonLogin.Name = "buttonRibbonLogin";
            this.buttonRibbonLogin.ShowImage = true;
            this.buttonRibbonLogin.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.OnButtonRibbonLoginClick);
            // 
            // buttonAnchor
            // 
            this.buttonAnchor.Enabled = false;
            this.buttonAnchor.Image = Properties.Resources.Anchor;
            this.buttonAnchor.Label = "Anker definieren";
            this.buttonAnchor.Name = "buttonAnchor";
            this.buttonAnchor.ShowImage = true;
            this.buttonAnchor.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.OnBtnDefineAnchorClick);
            // 
            // buttonRibbonRefreshStatus
            // 
            this.buttonRibbonRefreshStatus.Enabled = false;
            this.buttonRibbonRefreshStatus.Image = Properties.Resources.Refresh;
            this.buttonRibbonRefreshStatus.Label = "Update";
            this.buttonRibbonRefreshStatus.Name = "buttonRibbonRefreshStatus";
            this.buttonRibbonRefreshStatus.ShowImage = true;
            this.buttonRibbonRefreshStatus.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRefresh_Click);
            // 
            // groupKonfigurieren
            // 
            this.groupKonfigurieren.Items.Add(this.buttonRibbonCreateTemplate);
            this.groupKonfigurieren.Items.Add(this.buttonRibbonEditTemplate);
            this.groupKonfigurieren.Items.Add(this.buttonRibbonEinstellungen);
            this.groupKonfigurieren.Label = "Konfigurieren";
            this.groupKonfigurieren.Name = "groupKonfigurieren";
            // 
            // buttonRibbonCreateTemplate
            // 
            this.buttonRibbonCreateTemplate.Enabled = false;
            this.buttonRibbonCreateTemplate.Image = Properties.Resources.TemplateNew;
            this.buttonRibbonCreateTemplate.Label = " Anforderungsschablone erstellen";
            this.buttonRibbonCreateTemplate.Name = "buttonRibbonCreateTemplate";
            this.buttonRibbonCreateTemplate.ShowImage = true;
            this.buttonRibbonCreateTemplate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.OnButton3Click);
            // 
            // buttonRibbonEditTemplate
            // 
            this.buttonRibbonEditTemplate.Enabled = false;
            this.buttonRibbonEditTemplate.Image = Properties.Resources.TemplateEdit;
            this.buttonRibbonEditTemplate.Label = " Anforderungsschablone bearbeiten";
            this.buttonRibbonEditTemplate.Name = "buttonRibbonEditTemplate";
            this.buttonRibbonEditTemplate.ShowImage = true;
            this.buttonRibbonEditTemplate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRibbonEditTemplate_Click);
            // 
            // buttonRibbonEinstellungen
            // 
            this.buttonRibbonEinstellungen.Enabled = false;
            this.buttonRibbonEinstellungen.Image = Properties.Resources.Settings;
            this.buttonRibbonEinstellungen.Label = "Einstellungen ändern";
            this.buttonRibbonEinstellungen.Name = "buttonRibbonEinstellungen";
            this.buttonRibbonEinstellungen.ShowImage = true;
            this.buttonRibbonEinstellungen.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonSettings_Click);
            // 
            // group2
            // 
            this.group2.Items.Add(this.button1);
            this.group2.Label = "group2";
            this.group2.Name = "group2";
            this.group2.Visible = false;
            // 
            // button1
            // 
            this.button1.Label = "button1";
            this.button1.Name = "button1";
            this.button1.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.button1_Click);
            // 
            // toggleBtnAsName
            // 
            this.toggleBtnAsName.Enabled = false;
            this.toggleBtnAsName.Image = Properties.Resources.InsertAsName;
            this.toggleBtnAsName.Label = "Als Anforderungsname";
            this.toggleBtnAsName.Name = "toggleBtnAsName";
            this.toggleBtnAsName.ShowImage = true;
            this.toggleBtnAsName.Visible = false;
            this.toggleBtnAsName.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.toggleBtnAsName_Click);
            // 
            // toggleBtnAsText
            // 
            this.toggleBtnAsText.Checked = true;
            this.toggleBtnAsText.Enabled = false;
            this.toggleBtnAsText.Image = Properties.Resources.InsertAsText;
            this.toggleBtnAsText.Label = "Als Anforderungstext";
            this.toggleBtnAsText.Name = "toggleBtnAsText";
            this.toggleBtnAsText.ShowImage = true;
            this.toggleBtnAsText.Visible = false;
            this.toggleBtnAsText.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.toggleBtnAsText_Click);
            // 
            // ExcelInnovatorRibbon
            // 
            this.Name = "ExcelInnovatorRibbon";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.tabInnovator4Excel);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.OnExcelRibbonLoad);
            this.tabInnovator4Excel.ResumeLayout(false);
            this.tabInnovator4Excel.PerformLayout();
            this.groupEinfügen.ResumeLayout(false);
            this.groupEinfügen.PerformLayout();
            this.groupBearbeiten.ResumeLayout(false);
            this.groupBearbeiten.PerformLayout();
            this.groupModell.ResumeLayout(false);
            this.groupModell.PerformLayout();
            this.groupKonfigurieren.ResumeLayout(false);
            this.groupKonfigurieren.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
        }

        #endregion Component Designer generated code

    }
}
