/*
 * Keeps one shared helper that builds the Excel custom task pane once, with a WPF InnoreqTaskPane
 * hosted in a WinForms ElementHost, and picks or creates one JanusPanelControl per worksheet whose
 * tree and grid views show a logged-in model's Roots. ShowTaskPane builds the host on first use
 * and selects the sheet's panel. Fill then sets up columns, widths, read-only state and visible
 * items for a model, and replays recorded document state. The AddNewRequirementToRoots overloads,
 * RemoveNewElementFromRoots and the visible-item methods keep Roots, the parents' Sons lists and
 * each sheet's VisibleItems dictionary in step. ApplyContainerFilter rebuilds VisibleItems for a
 * chosen container. Static fields (_taskPane, _hostCreated) and the last shown _janusControl are
 * shared, so Fill and ApplyContainerFilter rely on ShowTaskPane having run for the sheet first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Janus.Windows.GridEX;
using RenmeNia.API;
using RenmeNia.IconLibrary;
using SOLNONEX.Office.ApplicationController;
using SOLNONEX.Office.IR4E.Utils.Data;
using SOLNONEX.Office.IR4E.Utils.Data.Models;
using SOLNONEX.Office.IR4E.UserPanels;
using SOLNONEX.Office.JanusView;
using SOLNONEX.Office.Shared;
using static SOLNONEX.Office.JanusView.JanusTree;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Internationalization;
using SOLNONEX.Office.Shared.Interfaces;
using System.IO;
using ExcelTools = Microsoft.Office.Tools.Excel;
using SOLNONEX.Office.Shared.EventArgs;
using System.Windows;
using Microsoft.Office.Interop.Excel;
using System.Drawing;


namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    /// <summary>
    /// Singleton helper class for Excel
    /// </summary>
    public class TaskPaneHelper
    {
        #region Fields

        /// <summary>
        /// Taken only by CreateHost. Because it is static, every TaskPaneHelper instance shares it
        /// along with the static pane fields.
        /// </summary>
        private static readonly object LOCK_OBJECT = new object(); // thread safety

        /// <summary>
        /// Filled lazily by the Instance getter.
        /// </summary>
        private static TaskPaneHelper _instance;  // Singleton instance

        /// <summary>
        /// Plain flag exposed through IsSelectingEntireRequirement; nothing in this class reads it.
        /// </summary>
        private bool _mIsSelectingEntireRequirement;
        /// <summary>
        /// Set from outside through IsRemovingTaskPane. While it is true, host_Disposed returns at
        /// once without saving state or logging out.
        /// </summary>
        private bool _isRemovingTaskPane;

        /// <summary>
        /// The main JanusPanelControl (contains TreeView & GridView)
        /// </summary>        
        private JanusPanelControl _janusControl;


        /// <summary>
        /// Contains the cache for the CurrentWorkbook
        /// </summary>
        public ExcelGridLayoutHelper CurrentModelSettings = new ExcelGridLayoutHelper();

        /// <summary>
        /// Contains the columns that we chan change for special cases.
        /// Concept, ProjectRequirement, DerivationRequirement
        /// </summary>
        private readonly ColumnsDefine _columnsDefined = new ColumnsDefine();
        /// <summary>
        /// Indicates whether the host pane has already been created.
        /// </summary>
        private static bool _hostCreated;
        /// <summary>
        /// Contains the TaskPane
        /// </summary>
        private static InnoreqTaskPane _taskPane;
       
        /// <summary>
        /// ApplicationController object.
        /// </summary>
        private readonly SOLNONEX.Office.ApplicationController.ApplicationController _appController = AppControllerHandlers.Instance.AppController;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Singleton static instance
        /// </summary>
        public static TaskPaneHelper Instance
        {
            // Builds the helper on the first read. Unlike CreateHost, this getter does not take
            // LOCK_OBJECT.
            get
            {
                if (_instance == null)
                {                    
                    _instance = new TaskPaneHelper();
                }
                return _instance;
            }
        }

        public bool IsSelectingEntireRequirement
        {
            get { return _mIsSelectingEntireRequirement; }
            set { _mIsSelectingEntireRequirement = value; }
        }

        /// <summary>
        /// Taskpane
        /// </summary>        
        public InnoreqTaskPane TaskPane
        {
            // Returns the static pane, which stays null until CreateHost has run.
            get { return _taskPane; }
        }

        /// <summary>
        /// Returns the current Shown Model's cache.
        /// </summary>
        public ModelCacheElement GetCurrentCache
        {
            get
            {
                // Needs TaskPane to be non-null. Returns null when no model is shown or when the
                // shown model is not in LoggedInModels.
                IModel cModel = TaskPane.CurrentShownModel;
                if (cModel != null && LoggedInModels.Instance.HasModel(cModel))
                    return LoggedInModels.Instance.GetModelCache(cModel);

                return null;
            }
        }

        /// <summary>
        /// Gets the ColumnsDefined.
        /// </summary>
        /// <value>
        /// The columns defined.
        /// </value>
        public ColumnsDefine ColumnsDefined
        {
            get { return _columnsDefined; }
        }

        public bool IsRemovingTaskPane
        {
            get { return _isRemovingTaskPane; }
            set { _isRemovingTaskPane = value; }
        }

        /// <summary>
        /// Holds the panel most recently chosen by ShowTaskPane. It is not necessarily the panel of
        /// a sheet passed to the other methods.
        /// </summary>
        public JanusPanelControl JanusControl
        {
            get { return _janusControl; }
        }

        /// <summary>
        /// Static auto-property; nothing in this class reads it.
        /// </summary>
        public static bool IsScrollEnabled
        {
            get;
            set;
        }

        #endregion Properties

        #region Constructors

        public TaskPaneHelper()
        {
        }

        #endregion Constructors

        #region Methods

        #region Private

        /// <summary>
        /// Creates the host Pane. Once created this method does nothing.
        /// </summary>        
        private void CreateHost()
        {
            // After the first successful run, later calls only take the lock and return.
            lock (LOCK_OBJECT)
            {
                if (_hostCreated)
                    return;
                // The WPF pane is kept across calls, so a retry after a failed run reuses it
                // instead of building a new one.
                if (_taskPane == null)
                {
                    _taskPane = new InnoreqTaskPane();
                }


                // CustomTaskPanes.Add takes a WinForms UserControl, so the WPF pane is wrapped in
                // an ElementHost, which in turn goes inside a UserControl that fills the pane.
                System.Windows.Forms.Integration.ElementHost elementHost = new System.Windows.Forms.Integration.ElementHost();
                elementHost.Child = _taskPane;
                elementHost.Dock = System.Windows.Forms.DockStyle.Fill;

                System.Windows.Forms.UserControl userControlHost = new System.Windows.Forms.UserControl();
                userControlHost.Controls.Add(elementHost);
                userControlHost.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
                userControlHost.Dock = System.Windows.Forms.DockStyle.Fill;

                Microsoft.Office.Tools.CustomTaskPane myCustomTaskPane = Globals.ThisAddIn.CustomTaskPanes.Add(userControlHost, Resources.OtherApplicationExcelTitle);
                myCustomTaskPane.Control.HorizontalScroll.Enabled = true;
                // NoChange stops the user from moving the pane to another dock position.
                myCustomTaskPane.DockPositionRestrict = Microsoft.Office.Core.MsoCTPDockPositionRestrict.msoCTPDockPositionRestrictNoChange;
                myCustomTaskPane.Visible = true;
               

                // Disposing the host runs host_Disposed. Hiding the pane runs
                // m_Pane_VisibleChanged, which turns the login button back on.
                elementHost.Disposed += new System.EventHandler(host_Disposed);
                myCustomTaskPane.VisibleChanged += new System.EventHandler(m_Pane_VisibleChanged);
                myCustomTaskPane.Control.AutoSize = true;
                // Width is set after the pane is made visible.
                myCustomTaskPane.Width = 500;
                // Set only after the pane has been added. If a step above throws, the flag stays
                // false and the next ShowTaskPane call builds the host again.
                _hostCreated = true;
            }
        }

        private void m_Pane_VisibleChanged(object sender, System.EventArgs e)
        {
            // Sender is the custom task pane. Hiding it re-enables the ribbon login button;
            // showing it changes nothing.
            if (!(sender as Microsoft.Office.Tools.CustomTaskPane).Visible)
            {
                Globals.Ribbons.ExcelRibbon.buttonRibbonLogin.Enabled = true;
            }            
        }
        
        //TaskPane Disposed - this should never happen
        private void host_Disposed(object sender, System.EventArgs e)
        {
            // Deliberate removals set IsRemovingTaskPane, which skips both the state save and the
            // logout below.
            if (IsRemovingTaskPane) return;
            #region just in case
            try
            {
                // Finds the pane through the first custom task pane's first control, which
                // CreateHost set up as the ElementHost. If that layout differs, the cast or the
                // index throws and the catch logs the error.
                var currPane = (Globals.ThisAddIn.CustomTaskPanes[0].Control.Controls[0] as System.Windows.Forms.Integration.ElementHost).Child as InnoreqTaskPane;
                if (currPane != null)
                {
                    // The Saved flag is read before StateManager.Save writes the state. The
                    // workbook is saved again only if it had no pending changes before, so a
                    // workbook with unsaved edits is left for the user to save.
                    var isSaved = Globals.ThisAddIn.Application.ActiveWorkbook.Saved;
                    StateManager.Save(Globals.ThisAddIn.Application.ActiveWorkbook, currPane.CurrentShownModel);
                    if (isSaved)
                        Globals.ThisAddIn.Application.ActiveWorkbook.Save();
                }
                // Runs even when no pane was found, so models are logged out and the license
                // released in either case.
                ExitAllModels();
                
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex);
            }
            #endregion
        }

        /// <summary>
        /// Exits all the models
        /// </summary>
        private void ExitAllModels()
        {
            try
            {
                // Logs out only when the controller still holds models. The license is
                // unregistered either way, and errors here go to AddInError_Document instead of
                // ProcessError.
                if (_appController.Models.Count != 0)
                    LogHelper.Instance.LogoutFromModel(null, false, false);

                SOLNONEX.Office.ApplicationController.LicenseHelper.UnregisterLicense();
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex);
            }
        }
        #endregion Private

        #region Public


        /// <summary>
        /// Shows the task pane with the panel that belongs to the given sheet
        /// </summary>
        /// <param name="sheet">the sheet whose panel is shown</param>
        /// <returns>true if the pane was shown and the icons were added</returns>
        public bool ShowTaskPane(Worksheet sheet)
        {
            try
            {
                CreateHost();
                // Each sheet keeps its own panel. An existing one is shown again; otherwise a new
                // one is created for the sheet and shown.
                JanusPanelControl existingJanus = _taskPane.GetJanusForSheet(sheet);
                if (existingJanus == null)
                {
                    _janusControl = _taskPane.CreateJanusControl(sheet);
                    _taskPane.SetShownJanus(_janusControl);
                }
                else
                {
                    _taskPane.SetShownJanus(existingJanus);
                    _janusControl = existingJanus;
                }
                // Both ribbon flags follow whether the shown panel already has a model.
                Globals.Ribbons.ExcelRibbon.SetEnabled(_janusControl.CurrentModel != null, _janusControl.CurrentModel != null);
                // AddIconsToApplication returns false only when it throws. Any exception in the
                // steps above is swallowed here and also gives false.
                if (AddIconsToApplication())
                    return true;
            }
            catch
            {
            }
            return false;
        }


        /// <summary>
        /// Fills the Data
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="model"></param>
        public void Fill(IModel model, Worksheet sheet)
        {
            // Returns silently when the model is not logged in or its cache has no Roots or no
            // Stereotypes.
            if (!LoggedInModels.Instance.HasModel(model) || LoggedInModels.Instance[model].Roots == null
                || LoggedInModels.Instance[model].Stereotypes == null) return;
            try
            {
                // Replaces any earlier JanusColumns with five fixed columns, whose identifiers are
                // the second constructor argument.
                LoggedInModels.Instance[model].JanusColumns = new ObservableCollection<GridColumn>
                    {
                        new GridColumn("Name", "ELNamedElement_Name", true),
                        new GridColumn("ID", "MERequirement_ReqId", true),
                        new GridColumn("Icon", "Icon", true),
                        new GridColumn("Status", "RequirementStatus", true),
                        new GridColumn("Action", "SyncrAction", true)
                    };


                // First removes the fixed identifiers, then inserts them at index 0 from last to
                // first. This puts them at the front in listed order without duplicates. Example:
                // [X, Icon, Y] becomes [X, Y], then [ELNamedElement_Name, MERequirement_ReqId,
                // Icon, RequirementStatus, SyncrAction, X, Y].
                foreach (var column in LoggedInModels.Instance[model].JanusColumns)
                {
                    LoggedInModels.Instance[model].Roots.Columns.Remove(column.Identifier);
                }


                for (int i = LoggedInModels.Instance[model].JanusColumns.Count - 1; i >= 0; i--)
                {
                    LoggedInModels.Instance[model].Roots.Columns.Insert(0, LoggedInModels.Instance[model].JanusColumns.ElementAt(i).Identifier);
                }



                // Uses the given sheet's panel. If ShowTaskPane has not run for that sheet, this
                // is null and the catch below logs the failure.
                var janus = TaskPane.GetJanusForSheet(sheet);
                // The second argument is true only for Concept models, on both the tree and the
                // grid.
                janus.treeView.Fill(LoggedInModels.Instance[model].Roots, model.ModelType == ModelType.Concept);
                janus.gridView.Fill(LoggedInModels.Instance[model].Roots, model.ModelType == ModelType.Concept);
                AppControllerHandlers.Instance.AttachChangedEventToUpdateSyncStatus(LoggedInModels.Instance[model].Roots);
                // SyncrAction gets a combo of SyncronizationAction values and is the only column
                // left editable in both views.
                janus.treeView.AddEnumValuesToCombo("SyncrAction", typeof(SyncronizationAction));
                janus.gridView.AddEnumValuesToCombo("SyncrAction", typeof(SyncronizationAction));

                janus.gridView.SetAllReadOnlyExcept(
                    new List<string> { "SyncrAction" });
                janus.treeView.SetAllReadOnlyExcept(
                    new List<string> { "SyncrAction" });

                // When a saved layout loads, it decides column visibility. Otherwise every column
                // is hidden first and the loop below shows only the fixed ones.
                bool loadedWithSuccess = ExcelGridLayoutHelper.LoadJanusLayoutFromXml(model, janus);

                if (!loadedWithSuccess)
                {
                    janus.gridView.SetColVisibility(false);
                    janus.treeView.SetColVisibility(false);
                }
                janus.treeView.ChangeHierarchical(SOLNONEX.Office.JanusView.JanusTree.HierarchicalType.TreeWithUUID);
                janus.SetItemSourceForContainersList(model);

                // Columns in Roots that are not among the fixed five are appended to JanusColumns
                // with the flag false. The fixed five were created with true.
                foreach (string column in LoggedInModels.Instance[model].Roots.Columns)
                {
                    if (LoggedInModels.Instance[model].JanusColumns.Where(p => p.Identifier == column).Count() == 0)
                    {
                       
                        LoggedInModels.Instance[model].JanusColumns.Add(
                            new GridColumn(LoggedInModels.Instance[model].Roots.Labels[column], column, false));
                    }
                    else // the column exists in the db, but if not CoreConstants.GRID_PROPERTY_VISIBLE we need to apply the important properties
                    {
                        if (!loadedWithSuccess)
                        {
                            janus.treeView.SetColVisibility(column, true);
                            janus.gridView.SetColVisibility(column, true);
                        }
                        #region preset for width, if is saved, then it will be save (the true value)
                        // Preset widths: ID 50, Icon 30, Status 120. Name and SyncrAction stay at
                        // 0 and are skipped. These widths are applied whether or not a layout was
                        // loaded.
                        int width = 0;
                        switch (column)
                        {
                            case "MERequirement_ReqId":
                                width = 50;
                                break;
                            case "Icon":
                                width = 30;
                                break;
                            case "RequirementStatus":
                                width = 120;
                                break;
                        }
                        if (width != 0)
                        {
                           
                                janus.treeView.SetColWidth(column, width);
                                janus.gridView.SetColWidth(column, width);
                        }
                        #endregion
                    }
                }
                // Rebuilt from the tree view of JanusControl, the panel last shown by
                // ShowTaskPane. That is the same panel as janus only when this sheet was the last
                // one shown.
                LoggedInModels.Instance[model].JanusColumns = Instance.JanusControl.treeView.GetVisibleColumnAndName();
                if (model.ModelType != ModelType.Concept)
                {
                    _appController.IsLoginAsConfigurator(model);
                }

                // Starts from the first root. The type filter is the list in cbTypeFilter.Tag; a
                // null or empty list lets every node through (see AddToVisible).
                BuildItems(sheet, Instance.JanusControl.cbTypeFilter.Tag as List<string>, LoggedInModels.Instance[model].Roots[0]);
                Instance.JanusControl.treeView.ShowTheseUUIDS(Instance.JanusControl.VisibleItems);
                Instance.JanusControl.gridView.ShowTheseUUIDS(Instance.JanusControl.VisibleItems);
                janus.RefreshJanus();
                // For non-Concept models, finding any template stereotype from another model
                // triggers one reload of the stereotype list. The break stops at the first
                // mismatch.
                if (model.ModelType != ModelType.Concept)
                {
                    if (TaskPane.CreateBuildingBlock.TemplateStereotypes != null)
                    {
                        foreach (IStereotype st in TaskPane.CreateBuildingBlock.TemplateStereotypes)
                        {
                            if (st != null && !st.Model.Equals(model))
                            {
                                RefreshStereotypeList(model, sheet);
                                break;
                            }
                        }
                    }
                }

                // The recorder gets a new empty UUID map. Recorded requirements are read from XML,
                // processed and applied first; StateManager.Load runs after that, and
                // ScanDocumentForValues runs last.
                var elementsByUuid = new Dictionary<string, ITableElementNode>();
                var excelDocumentStatusReocrderModel = new ExcelDocumentStatusRecorderModel(Globals.ThisAddIn.Application.ActiveWorkbook, sheet, model, AppControllerHandlers.Instance.AppController,
                    new EventHandler<ValueUpdatedEventArgs>(AppControllerHandlers.Instance.OnItemCellValueChanged), elementsByUuid);
                Dictionary<string, Dictionary<string, string>> recordedState = excelDocumentStatusReocrderModel.GetAllRequirementsFromXmlWithData();
                recordedState = excelDocumentStatusReocrderModel.ProcessDocumentForElements(recordedState);
                excelDocumentStatusReocrderModel.ApplyRecordedDocumentState(recordedState);

                StateManager.Load(ExcelCOMMethods.Instance.GetWorkbook(Globals.ThisAddIn.Application), model, sheet.Name);
                excelDocumentStatusReocrderModel.ScanDocumentForValues();

            }
            catch (Exception ex)
            {
                // All failures in Fill are logged under "Settings" with false as the third
                // argument.
                ApplicationLogManager.ProcessError(ex, "Settings", false);
            }
        }
        /// <summary>
        /// Adding a new element into Grid, Tree and Roots
        /// </summary>
        /// <param name="element">this is the new element which is added</param>
        /// <param name="brother">this is the element which is selected when the user clicked for add new req</param>
        public void AddNewRequirementToRoots(ITableElementNode element, ITableElementNode brother, int index, bool insertAfter, IModel model, Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            try
            {
                // A UUID already in Roots is ignored. Otherwise the node is inserted into Roots
                // next to brother (after it when insertAfter is true) and into its parent's Sons
                // at index. element.Parent must be set, or the catch logs the error.
                var janus = TaskPane.GetJanusForSheet(sheet);
                if (LoggedInModels.Instance[model].Roots.ContainsUUID(element.Element.UUID)) return;
                LoggedInModels.Instance[model].Roots.InsertTableElement(element as TableElementNode, brother as TableElementNode, insertAfter);
                AppControllerHandlers.Instance.AttachChangedEventToUpdateSyncStatus(element);
                element.Parent.Sons.Insert(index, element as TableElementNode);
                AddToVisibleItems(element, element.IsElementSupported);
                // The views are refreshed after the visible items are updated, then the new row
                // gets focus.
                janus.RefreshJanus();
                janus.treeView.FocusByUUID(element.Element.UUID);
                janus.treeView.FocusGrid();
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, Resources.MessageTitleNewRequirement);
            }
        }

        /// <summary>
        /// positionRoots counts only when it lies strictly between 0 and Count. Example: with 10
        /// roots, 5 inserts at 5 using oldUUID, while 0 or 10 appends at the end.
        /// </summary>
        public void AddNewRequirementToRoots(ITableElementNode element, int positionRoots, int positionSons, string oldUUID, bool focus, IModel model, Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            try
            {
                var janus = TaskPane.GetJanusForSheet(sheet);
                if (LoggedInModels.Instance[model].Roots.ContainsUUID(element.Element.UUID)) return;
                TableElementNodeList trees = LoggedInModels.Instance[model].Roots;
                if ((positionRoots > 0) && (positionRoots < trees.Count))
                    trees.InsertTableElement(element as TableElementNode, positionRoots, oldUUID);
                else
                    trees.AddTableElement(element as TableElementNode);
                // A node already in Sons is moved to positionSons only when that index is below
                // Count; otherwise it stays where it is. A missing node is inserted at
                // positionSons.
                var indx = element.Parent.Sons.IndexOf(element);
                if (indx >= 0 && positionSons < element.Parent.Sons.Count)
                    element.Parent.Sons.Move(indx, positionSons);
                else if (indx == -1)
                    element.Parent.Sons.Insert(positionSons, element);
                AppControllerHandlers.Instance.AttachChangedEventToUpdateSyncStatus(element);
                // Here the refresh runs before AddToVisibleItems, the reverse of the first
                // overload. Focus happens only when focus is true.
                janus.RefreshJanus();
                AddToVisibleItems(element, element.IsElementSupported);
                if (focus)
                {
                    janus.treeView.FocusByUUID(element.Element.UUID);
                    janus.treeView.FocusGrid();
                }

            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, Resources.MessageTitleNewRequirement);
            }
        }



        /// <summary>
        /// Appends to the end of Roots. The node is added to its parent's Sons only if the parent
        /// exists and does not already list it.
        /// </summary>
        public void AddNewRequirementToRoots(ITableElementNode element, IModel model, bool doRefresh, Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            try
            {
                if (LoggedInModels.Instance[model].Roots.ContainsUUID(element.Element.UUID)) return;
                LoggedInModels.Instance[model].Roots.AddTableElement(element as TableElementNode);
                var janus = TaskPane.GetJanusForSheet(sheet);
                AppControllerHandlers.Instance.AttachChangedEventToUpdateSyncStatus(element);
                if (element.Parent != null)
                {
                    if (!element.Parent.Sons.Contains(element))
                        element.Parent.Sons.Add(element as TableElementNode);
                }

                // With doRefresh false, only Roots, Sons and the visible items change; neither the
                // refresh nor the focus happens.
                if (doRefresh)
                {
                    janus.RefreshJanus();
                }

                AddToVisibleItems(element, element.IsElementSupported);
                if (doRefresh)
                {
                    janus.treeView.FocusByUUID(element.Element.UUID);
                    janus.treeView.FocusGrid();
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, Resources.MessageTitleNewRequirement);
            }
        }


        /// <summary>
        ///     Add Node to visible items without rebuild the nodes
        /// </summary>
        /// <param name="node">the node</param>
        /// <param name="IsRequirement">we need to know the type for later</param>
        public void AddToVisibleItems(ITableElementNode node, bool IsRequirement)
        {
            // Runs for every sheet through ExecuteEachSheet. It reads each sheet's panel, so every
            // sheet needs one.
            Action<Worksheet> getElements = delegate (Worksheet sheet)
            {
                var janus = TaskPane.GetJanusForSheet(sheet);
                // A node is shown on a sheet only if it has no parent or its parent is already
                // visible there. This is applied to every sheet's panel, and the flag is stored as the value.
                if (node.Parent == null || janus.VisibleItems.ContainsKey(node.Parent.Element.UUID))
                {
                    // A UUID that is already visible is not added again, but both views are still
                    // re-shown.
                    if (!janus.VisibleItems.ContainsKey(node.Element.UUID))
                        janus.VisibleItems.Add(node.Element.UUID, IsRequirement);

                    janus.treeView.ShowTheseUUIDS(janus.VisibleItems);
                    janus.gridView.ShowTheseUUIDS(janus.VisibleItems);
                }
            };
            ExcelCOMMethods.Instance.ExecuteEachSheet(getElements);
        }


        /// <summary>
        /// Removes the new element from roots.
        /// </summary>
        /// <param name="elementToRemove">The element to remove.</param>
        public void RemoveNewElementFromRoots(ITableElementNode elementToRemove)
        {
            try
            {
                // Nodes whose status is not IsNew stay in the tree and only get IsDisplayed set to
                // false. Those with OutgoingChanges also have their XML record deleted.
                if (elementToRemove.Status != SyncronizationStatus.IsNew)
                {
                    elementToRemove.IsDisplayed = false;
                    if (elementToRemove.Status == SyncronizationStatus.OutgoingChanges)
                    {
                        XMLHelper.Instance.DeleteRequirementFromXml(elementToRemove.Element);
                    }
                    return;
                }

                // Only IsNew nodes are unlinked. Their sons move up into the parent at the removed
                // node's position, keeping their order. Example: [A, X, B] where X has [x1, x2]
                // becomes [A, x1, x2, B]. The node is not removed from Roots here.
                ITableElementNode parent = elementToRemove.Parent;
                string elementUUID = elementToRemove.Element.UUID;
                if (parent.Sons.Contains(elementToRemove))
                {
                    int pos = parent.Sons.IndexOf(elementToRemove);
                    parent.Sons.Remove(elementToRemove);
                    for (int i = 0; i < elementToRemove.Sons.Count; i++)
                    {
                        ITableElementNode n = elementToRemove.Sons[i];

                        n.Parent = parent;
                        parent.Sons.Insert(pos++, n);
                    }
                }
                // Runs while elementToRemove.Parent still points at the old parent, so the
                // per-sheet parent check uses it. Any exception in this method is swallowed.
                RemoveFromVisibleItems(elementToRemove);
            }
            catch
            {
            }
        }
        /// <summary>
        ///     Removes Node from visible items  without rebuild the nodes
        /// </summary>
        /// <param name="element">the node</param>
        public void RemoveFromVisibleItems(ITableElementNode element)
        {
            Action<Worksheet> getElements = delegate (Worksheet sheet)
            {
                try
                {

                    var janus = TaskPane.GetJanusForSheet(sheet);
                    // Sheets where the parent is not visible are skipped, matching
                    // AddToVisibleItems; a node without a parent is removed on every sheet.
                    if (element.Parent != null && !janus.VisibleItems.ContainsKey(element.Parent.Element.UUID))
                        return;

                    // The key is removed only when present. Both views are re-shown on every sheet
                    // that passed the parent check.
                    if (janus.VisibleItems.ContainsKey(element.Element.UUID))
                        janus.VisibleItems.Remove(element.Element.UUID);

                    janus.treeView.ShowTheseUUIDS(janus.VisibleItems);
                    janus.gridView.ShowTheseUUIDS(janus.VisibleItems);
                }
                catch
                {

                }
            };
            ExcelCOMMethods.Instance.ExecuteEachSheet(getElements);
        }

        /// <summary>
        /// Attach to every item in nodeList OnItemCellValueChanged to update status manually or OnItemDataChanged to update after "Rejected"   
        /// </summary>
        /// <param name="roots"></param>
        public void AttachChangedEventToUpdateSyncStatus(TableElementNodeList roots)
        {
            // Both overloads only pass the roots or the node map on to AppControllerHandlers.
            AppControllerHandlers.Instance.AttachChangedEventToUpdateSyncStatus(roots);
        }
        public void AttachChangedEventToUpdateSyncStatus(Dictionary<ITableElementNode, bool> nodeList)
        {
            AppControllerHandlers.Instance.AttachChangedEventToUpdateSyncStatus(nodeList);
        }

        


        /// <summary>
        /// Adding element and his sons to a list.
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="allowedTypes">List of allowed types to be visible</param>
        /// <param name="node">TableTree element</param>
        public void BuildItems(Worksheet sheet, List<string> allowedTypes, params ITableElementNode[] node)
        {
            // Walks depth-first through each node and its Sons. Sons are visited even when a node
            // is filtered out by type, so children of a hidden type can still become visible.
            try
            {
                var janus = TaskPane.GetJanusForSheet(sheet);
                foreach (ITableElementNode currentElementNode in node)
                {
                    if (currentElementNode != null && currentElementNode.Element != null)
                    {
                        // The condition is true exactly when the UUID is not yet a key. An empty
                        // dictionary is simply the case where no key exists.
                        if ((janus.VisibleItems.Count > 0 &&
                             !janus.VisibleItems.Keys.Contains(currentElementNode.Element.UUID)) ||
                            janus.VisibleItems.Count == 0)
                        {
                            AddToVisible(janus, allowedTypes, currentElementNode);
                        }
                    }
                    BuildItems(sheet, allowedTypes, currentElementNode.Sons.ToArray());
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, "Settings", false);
            }
        }

        /// <summary>
        /// With a non-empty allowedTypes, only nodes whose stereotype UUID is in the list are
        /// added. Dictionary.Add throws on a UUID that is already a key; that exception is logged
        /// and the node is skipped.
        /// </summary>
        private void AddToVisible(JanusPanelControl panelControl, List<string> allowedTypes, ITableElementNode item)
        {
            try
            {
                if (allowedTypes != null && allowedTypes.Count > 0)
                {
                    if (allowedTypes.Contains(item.ElementStereotype.Uuid))
                        panelControl.VisibleItems.Add(item.Element.UUID, item.IsElementSupported);
                }
                else
                    panelControl.VisibleItems.Add(item.Element.UUID, item.IsElementSupported);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex);
            }
        }


        /// <summary>
        /// Refreshs the stereotype list.
        /// </summary>
        /// <returns></returns>
        private bool RefreshStereotypeList(IModel model, Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            // The stereotype list is loaded only when WorkersIdle is true. Otherwise nothing is
            // loaded and the method returns false.
            if (_appController.WorkersIdle == false)
            {
                // Fill ignores this return value, so a skipped reload is not reported.
                return false;
            }

            _appController.LoadIStereotypeList(model, sheet);
            return true;

        }

        /// <summary>
        /// Adding icons to application icon library
        /// </summary>
        private bool AddIconsToApplication()
        {
            try
            {
                // Adds the icons folder under INODIR only if it exists. An empty INODIR or a
                // missing folder still returns true; only an exception gives false.
                if (!string.IsNullOrEmpty(LogHelper.Instance.INODIR))
                {
                    string iconPath = Path.Combine(LogHelper.Instance.INODIR, "icons");
                    if (Directory.Exists(iconPath))
                        IconLoader.Instance.AddIconPath(iconPath);
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Shows only the items below the selected container.
        /// </summary>
        /// <param name="ws">the sheet whose panel is filtered</param>
        /// <param name="containerUuid">UUID of the selected container</param>
        /// <param name="comboBox">the containers combo box</param>
        /// <param name="ShowLoadingAnimation">whether the loading animation is shown meanwhile</param>
        public void ApplyContainerFilter(Worksheet ws, string containerUuid, System.Windows.Controls.ComboBox comboBox, bool ShowLoadingAnimation)
        {
            // Works on Instance.JanusControl, while BuildItems fills the VisibleItems of ws's
            // panel. Both refer to the same dictionary only when ws is the sheet last shown.
            if (ShowLoadingAnimation)
                Instance.JanusControl.StartLoading(true);

            var janus = Instance.JanusControl;
            var settings = Instance.TaskPane.Settings;
            TableElementNodeList roots = LoggedInModels.Instance[janus.CurrentModel].Roots;
            ITableElementNode container = roots[containerUuid];
            // Cleared first so BuildItems adds the whole subtree again. Otherwise nodes already
            // present would be skipped.
            janus.VisibleItems.Clear();
            if (container != null)
            {
                // A known container becomes the only root node, and both views are rooted at it.
                settings.RootNodes = new List<ITableElementNode> { container };
                BuildItems(ws, janus.cbTypeFilter.Tag as List<string>, settings.RootNodes.ToArray());
                janus.treeView.ShowTheseUUIDS(janus.VisibleItems);
                janus.gridView.ShowTheseUUIDS(janus.VisibleItems);
                janus.treeView.SetAsRoot(container as TableElementNode);
                janus.gridView.SetAsRoot(container as TableElementNode);
            }
            else if (comboBox.SelectedIndex == 0)
            {
                // the first entry stands for all containers
                List<string> containerUuids = new List<string>();
                for (int i = 1; i < comboBox.Items.Count; i++)
                {
                    // Items from index 1 on are cast to ITableElement. UUIDs that are not in Roots
                    // are skipped.
                    containerUuids.Add((comboBox.Items[i] as ITableElement).UUID);
                }
                settings.RootNodes = new List<ITableElementNode>();
                foreach (string uuid in containerUuids)
                {
                    ITableElementNode rootNode = roots[uuid];
                    if (rootNode != null)
                        settings.RootNodes.Add(rootNode);
                }
                BuildItems(ws, janus.cbTypeFilter.Tag as List<string>, settings.RootNodes.ToArray());
                janus.treeView.ShowTheseUUIDS(janus.VisibleItems);
                janus.gridView.ShowTheseUUIDS(janus.VisibleItems);
                // Both views are rooted at the node GetRootSoThatNodesAreVisible returns for the
                // collected roots; it is computed once for each view.
                janus.treeView.SetAsRoot(settings.GetRootSoThatNodesAreVisible(settings.RootNodes.ToArray()) as TableElementNode);
                janus.gridView.SetAsRoot(settings.GetRootSoThatNodesAreVisible(settings.RootNodes.ToArray()) as TableElementNode);
            }
            else
            {
                // An unknown UUID at any index other than 0 gets a fresh empty dictionary, so both
                // views show nothing.
                janus.VisibleItems = new Dictionary<string, bool>();
                janus.treeView.ShowTheseUUIDS(janus.VisibleItems);
                janus.gridView.ShowTheseUUIDS(janus.VisibleItems);
            }

            // The loading animation is stopped only if this call started it.
            if (ShowLoadingAnimation)
                janus.StopLoading();
        }
        #endregion Public
        #endregion Methods
    }
}
