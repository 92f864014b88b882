/*
 * Keeps one handler object that subscribes to the application controller's events a single time
 * and mirrors them in every worksheet's task pane. When the controller's workers stop being idle
 * it records the states of some settings-panel controls and shows loading indicators, and when
 * they return to idle it restores those states and hides the indicators. On login it adds a model
 * cache entry and requests the model's element and stereotype lists, fills that entry and the
 * panels when the lists arrive, and removes the entry on logout. Table element nodes can also be
 * wired so that a changed value is written into the matching managed cell of each sheet, recorded
 * in the workbook's custom XML parts, re-evaluated for sync status, and refreshed in every panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLNONEX.Office.ApplicationController;
using SOLNONEX.Office.IR4E.Utils;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using SOLNONEX.Office.IR4E.Windows;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls.Synchronization;
using SOLNONEX.Office.Shared.Controls.Window;
using SOLNONEX.Office.Shared.EventArgs;
using SOLNONEX.Office.Shared.Interfaces;
using Microsoft.Office.Interop.Excel;
using System.Windows.Controls;
using SOLNONEX.Office.IR4E.Utils.Data;

namespace SOLNONEX.Office.IR4E.UserPanels
{
    /// <summary>
    /// Handles the ApplicationController events.
    /// </summary>
    public class AppControllerHandlers
    {
        /// <summary>
        /// Created on the first read of Instance; the constructor is private, so Instance is the
        /// only way to get one.
        /// </summary>
        private static AppControllerHandlers _instance;

        /// <summary>
        /// Static flag, set only after every handler has been attached and read under the lock on
        /// the controller, so the handlers are attached once.
        /// </summary>
        private static bool _appControllerSetup;
        /// <summary>
        /// Serializes the event handlers' reads and writes of LoggedInModels entries.
        /// </summary>
        private static readonly object LOCK_OBJ = new object();

        /// <summary>
        /// Holds the recorded states of five settings-panel controls while loading is shown;
        /// non-null means a recording exists that HideLoadingOnAll has not yet restored.
        /// </summary>
        private RecordControlState _recorder;

        /// <summary>
        /// Gets the instance of this class.
        /// </summary>
        public static AppControllerHandlers Instance
        {
            get
            {
                // The first read builds the instance, and its constructor attaches the controller
                // handlers.
                if(_instance == null)
                {
                    _instance = new AppControllerHandlers();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Gets the application controler.
        /// </summary>
        public ApplicationController.ApplicationController AppController
        {
            get
            {
                return _appController;
            }
        }
        /// <summary>
        /// Field initializers run before the constructor body, so SetupAppController already sees
        /// the controller here.
        /// </summary>
        private readonly ApplicationController.ApplicationController _appController = ApplicationController.ApplicationController.Instance;

        /// <summary>
        /// Prevents a default instance of the <see cref="AppControllerHandlers"/> class from being created.
        /// </summary>
        private AppControllerHandlers()
        {
            SetupAppController();
        }

        /// <summary>
        /// Shows the loading on all.
        /// </summary>
        public void ShowLoadingOnAll(bool canStopLoading = true)
        {
            // The callback runs once per worksheet: control states are recorded on the first pass
            // only, while every sheet's panel starts its loading indicator.
            ExcelCOMMethods.Instance.ExecuteEachSheet((Worksheet sheet) =>
            {
                InnoreqTaskPane taskPane = TaskPaneHelper.Instance.TaskPane;

                try
                {
                    lock (this)
                    {
                        if(_recorder != null)
                        {
                            // Returning inside try still runs the finally block, so sheets after
                            // the first skip recording but still start loading. A second call
                            // before HideLoadingOnAll keeps the first recording.
                            return;
                        }

                        _recorder = new RecordControlState();
                        _recorder.RecordState(taskPane.Settings.ListViewLogInData);
                        _recorder.RecordState(taskPane.Settings.btnForget);
                        _recorder.RecordState(taskPane.Settings.btnLogginSession);
                        _recorder.RecordState(taskPane.Settings.btnLogIn);
                        _recorder.RecordState(taskPane.Settings.btnLogOut);
                    }
                }
                finally
                {
                    // canStopLoading is passed through to each sheet's panel; the
                    // WorkersExitedIdleState handler uses the default true.
                    taskPane.GetJanusForSheet(sheet).StartLoading(canStopLoading);
                }
            });
        }

        /// <summary>
        /// Hides the loading on all.
        /// </summary>
        public void HideLoadingOnAll()
        {
            ExcelCOMMethods.Instance.ExecuteEachSheet((Worksheet sheet) =>
            {
                InnoreqTaskPane taskPane = TaskPaneHelper.Instance.TaskPane;
                try
                {
                    // States are restored on the first sheet and the field is cleared, so later
                    // sheets only stop loading. With no recording, nothing is restored.
                    if(_recorder != null)
                    {
                        _recorder.SetRecordedState(taskPane.Settings.ListViewLogInData);
                        _recorder.SetRecordedState(taskPane.Settings.btnForget);
                        _recorder.SetRecordedState(taskPane.Settings.btnLogginSession);
                        _recorder.SetRecordedState(taskPane.Settings.btnLogIn);
                        _recorder.SetRecordedState(taskPane.Settings.btnLogOut);
                        _recorder = null;
                    }
                }
                finally
                {
                    taskPane.GetJanusForSheet(sheet).StopLoading();
                }
            });
        }

        /// <summary>
        /// Reset to false on every login and logout; when true, ListLoaded also forces each sheet's
        /// panel onto the loaded model.
        /// </summary>
        public static bool IsDummyLoading { get; set; }

        /// <summary>
        /// Setups the application controller.
        /// </summary>
        private void SetupAppController()
        {
            // The lock on the controller together with the static flag makes a repeat call return
            // without adding a second set of handlers.
            lock(_appController)
            {
                if(_appControllerSetup)
                {
                    return;
                }

                _appController.ErrorWhileLoadingModel += (o, e) =>
                {
                };

                // Loading indicators follow the workers: shown on all sheets when the workers
                // leave the idle state, hidden when they return to it.
                _appController.WorkersExitedIdleState += (o, e) =>
                {
                    ShowLoadingOnAll();
                };

                _appController.WorkersEnteredIdleState += (o, e) =>
                {
                    HideLoadingOnAll();
                };

                _appController.ListLoaded += (o, e) =>
                {
                    ExcelCOMMethods.Instance.ExecuteEachSheet((Worksheet sheet) =>
                    {
                        try
                        {
                            // The null check runs inside the per-sheet callback, so with several
                            // sheets the error is shown once per sheet and nothing is cached.
                            if(e.AllTableElements == null)
                            {
                                WindowManager.ShowError(Shared.Internationalization.Resources.OtherMessageLoginError,
                                    Shared.Internationalization.Resources.MessageTitleLogin);

                                return;
                            }
                            lock(LOCK_OBJ)
                            {
                                // The same list is assigned on every sheet pass. Indexing by
                                // e.Model needs an entry added earlier, as the ModelLoggedIn
                                // handler adds one; any exception here is logged by the catch
                                // below.
                                LoggedInModels.Instance[e.Model].Roots = e.AllTableElements;
                            }
                            // Each sheet's panel is switched to the model whose list just arrived.
                            TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(sheet).CurrentModel = e.Model;
                            if(IsDummyLoading)
                            {
                                TaskPaneHelper.Instance.JanusControl.ForceModelChange(e.Model, sheet);
                            }
                        }
                        catch(Exception ex)
                        {
                            ApplicationLogManager.ProcessError(ex, "ListLoaded error", false);
                        }
                    });
                };

                _appController.StereotypeLoaded += (o, e) =>
                {
                    ExcelCOMMethods.Instance.ExecuteEachSheet((Worksheet sheet) =>
                   {
                       try
                       {
                           // Same guard as in ListLoaded: a missing list shows the login error per
                           // sheet and leaves the cache unchanged.
                           if(e.AllStereotypes == null)
                           {
                               WindowManager.ShowError(Shared.Internationalization.Resources.OtherMessageLoginError,
                                   Shared.Internationalization.Resources.MessageTitleLogin);

                               return;
                           }

                           lock(LOCK_OBJ)
                           {
                               LoggedInModels.Instance[e.Model].Stereotypes = e.AllStereotypes;
                           }

                           List<IStereotype> templateStereotypes = new List<IStereotype>();
                           // The template list is the cached set minus any stereotype named
                           // exactly "All" (ordinal, case-sensitive); for example [All, A, B]
                           // gives [A, B].
                           foreach(IStereotype stereotype in LoggedInModels.Instance[e.Model].Stereotypes)
                           {
                               if(!stereotype.Name.Equals("All"))
                               {
                                   templateStereotypes.Add(stereotype);
                               }
                           }

                           lock(LOCK_OBJ)
                           {
                               LoggedInModels.Instance[e.Model].ReloadBuildingBlockTemplates();
                           }

                           if(sheet != null)
                           {
                               // TemplateStereotypes is set before PopulateBBTsCombo is called for
                               // the model.
                               TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.TemplateStereotypes = templateStereotypes;

                               TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.PopulateBBTsCombo(e.Model);
                           }
                       }
                       catch(Exception ex)
                       {
                           ApplicationLogManager.ProcessError(ex, "StereotypeLoaded error", false);
                       }
                   });
                };

                _appController.ModelLoggedIn += (o, e) =>
                {
                    // Logging in ends any dummy loading.
                    IsDummyLoading = false;

                    ExcelCOMMethods.Instance.ExecuteEachSheet((Worksheet sheet) =>
                    {
                        try
                        {
                            lock(LOCK_OBJ)
                            {
                                // HasModel makes the first sheet pass add the cache entry and
                                // request both lists; later passes find the model and do nothing,
                                // so each login sends those requests once.
                                if(!LoggedInModels.Instance.HasModel(e.Model))
                                {
                                    LoggedInModels.Instance.Add(e.Model, new ModelCacheElement(e.Model));

                                    _appController.LoadITableElementsList(e.Model, e.Tag);

                                    _appController.LoadIStereotypeList(e.Model, e.Tag);
                                }
                            }
                        }
                        catch(Exception ex)
                        {
                            ApplicationLogManager.ProcessError(ex, "ModelLoggedIn error", false);
                        }
                    });
                };

                _appController.ModelLoggedOut += (o, e) =>
                {
                    IsDummyLoading = false;

                    ExcelCOMMethods.Instance.ExecuteEachSheet((Worksheet sheet) =>
                    {
                        try
                        {
                            lock(LOCK_OBJ)
                            {
                                // Runs on every sheet pass, so passes after the first remove a
                                // model that has already been removed.
                                LoggedInModels.Instance.Remove(e.Model);
                            }
                            // The sheet no longer has the model: its panel lets it go and the ribbon follows.
                            JanusPanelControl janus = TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(sheet);
                            // object.Equals handles a null CurrentModel; panels showing a
                            // different model are left as they are.
                            if(Equals(janus.CurrentModel, e.Model))
                                janus.CurrentModel = null;
                        }
                        catch(Exception ex)
                        {
                            ApplicationLogManager.ProcessError(ex, "ModelLoggedOut error", false);
                        }
                    });
                };

                _appControllerSetup = true;
            }
        }

        /// <summary>
        /// Attaches to changed event to update sync status.
        /// </summary>
        /// <param name="node">The node.</param>
        public void AttachChangedEventToUpdateSyncStatus(ITableElementNode node)
        {
            try
            {
                // Removing first keeps the handler attached once however often a node is passed
                // in; removing a handler that was never added has no effect.
                node.ValueUpdated -= OnItemCellValueChanged;
                node.ValueUpdated += OnItemCellValueChanged;
            }
            catch(Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, "AttachChangedEventToUpdateSyncStatus", false);
            }
        }

        /// <summary>
        /// Attaches to changed event to update sync status.
        /// </summary>
        /// <param name="roots">The roots.</param>
        public void AttachChangedEventToUpdateSyncStatus(TableElementNodeList roots)
        {
            try
            {
                // Each node goes through the single-node overload, which logs its own errors, so
                // one failing node doesn't stop the rest.
                roots.ToList().ForEach(AttachChangedEventToUpdateSyncStatus);
            }
            catch(Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, Shared.Internationalization.Resources.MessageUnknownError);
            }
        }

        /// <summary>
        /// Attaches to changed event to update sync status.
        /// </summary>
        /// <param name="nodeList">The node list.</param>
        public void AttachChangedEventToUpdateSyncStatus(Dictionary<ITableElementNode, bool> nodeList)
        {
            try
            {
                // Only the keys are used and the bool values are ignored. The handler is added
                // without being removed first, so passing the same node again attaches it again.
                nodeList.ToList().ForEach(p =>
                {
                    p.Key.ValueUpdated += OnItemCellValueChanged;
                });
            }
            catch(Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, Shared.Internationalization.Resources.MessageUnknownError);
            }
        }

        /// <summary>
        /// Called when [item value changed] [the specified sender].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ValueUpdatedEventArgs"/> instance containing the event data.</param>
        public void OnItemCellValueChanged(object sender, ValueUpdatedEventArgs e)
        {
            try
            {
                // Events whose sender isn't a table element node, or that have no cell, no model
                // or an Unknown model type, are ignored and no panel is refreshed.
                ITableElementNode node = sender as ITableElementNode;

                if(node == null || e.Cell == null)
                {
                    return;
                }

                if(node.Element.Model == null)
                {
                    return;
                }

                IModel model = node.Element.Model;

                // Past this check there are three cases: a server-driven Status change does
                // nothing, a server-driven IsDisplayed change only clears UpdateFromServer, and
                // any other change is written to the sheets and recomputes the node's status. All
                // three then refresh every sheet's panel.
                if(node.Element.Model.ModelType == Shared.Enums.ModelType.Unknown)
                {
                    return;
                }

                //mark as needing sync only when value changed by user
                if(e.PropertyName.Equals("Status") && node.UpdateFromServer)
                {
                    //do nothing
                }
                else if(e.PropertyName.Equals("IsDisplayed") && node.UpdateFromServer)
                {
                    //these properties aren't vizible in
                    //document thus sync with server shouldn't be required
                    node.UpdateFromServer = false;
                }
                else
                {
                    //update status in document
                    ExcelCOMMethods.Instance.ExecuteEachSheet((Worksheet sheet) =>
                    {
                        // The flag is cleared in the finally even when the write throws. The empty
                        // catch drops errors for this sheet only, so the remaining sheets are
                        // still processed.
                        try
                        {
                            //when you set to empty the value of a cell in the template, to prevent update from server
                            Globals.ThisAddIn.IsUpdatingValueInDocument = true;

                            //if not in other document, then save in that document
                            if(ExcelManagedObjects.Instance(sheet).IsInDocument(node.Element.UUID))
                            {
                                // The managed object is looked up by the element's UUID in this
                                // sheet's managed objects.
                                BaseObjectResult objectResult = ExcelManagedObjects.Instance(sheet)[node.Element.UUID];

                                if(objectResult.ManagedObject != null)
                                {
                                    // Two candidate names for the target cell: the cell's
                                    // Identifier and its UUID. When the anchor has a template, the
                                    // identifier is replaced by the one the template maps to the
                                    // UUID.
                                    string cellIdentifier = e.Cell.Identifier;
                                    string cellUuid = e.Cell.UUID;

                                    ManagedObject managedObject = objectResult.ManagedObject as ManagedObject;
                                    SerializableBBT serializableBBT = null;

                                    if(managedObject.Anchor != null &&
                                        (managedObject.Anchor as AnchorObject).BuildingBlockTemplate != null)
                                    {
                                        serializableBBT = (managedObject.Anchor as AnchorObject).BuildingBlockTemplate;

                                        //template
                                        cellIdentifier = serializableBBT.GetCellIdentifier(e.Cell.UUID);
                                    }

                                    //find by cell identifier
                                    ManagedObjectCell cell = managedObject.Cells
                                        .FirstOrDefault(p => p.CellType == ManagedObjectCellType.PropertyValue
                                        && (p.PropertyName == cellIdentifier || p.PropertyName == cellUuid));

                                    // The value is written whenever a matching cell exists.
                                    // Wrapping is off when there is no template or the
                                    // template has no entry for that cell.
                                    if(cell != null)
                                    {
                                        //wraped from template
                                        SerializableCell templateCell = serializableBBT != null ? serializableBBT.GetTemplateCell(cellIdentifier) : null;

                                        //in some cases the change of a value can
                                        //exceed the length of the cell (long texts)
                                        //and you can't wrap text for some reason
                                        ExcelMethods.Instance.SetValue(cell.Range, e.Cell, templateCell != null ? templateCell.Wraped : false);
                                    }
                                }

                                // Written to the active workbook's custom XML parts whenever the
                                // element is in this sheet, even if no managed object or matching
                                // cell was found.
                                DocumentStatusRecorder.AddElementInDocumentToXml(node, model, Globals.ThisAddIn.Application.ActiveWorkbook.CustomXMLParts);
                            }
                        }
                        catch
                        {
                            //not important
                        }
                        finally
                        {
                            Globals.ThisAddIn.IsUpdatingValueInDocument = false;
                        }
                    });

                    //repository status should not be calculated from a sling
                    //items can be updated from server to save sling calculation calls
                    UpdateNodeStatus(_appController, node);
                }

                //update should be in all sheets (no sheet specific values in panel)
                ExcelCOMMethods.Instance.ExecuteEachSheet((Worksheet sheet) =>
                {
                    // Runs in all three cases and passes the changed node to each panel's refresh.
                    TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(sheet).RefreshJanus(sender);
                });
            }
            catch(Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, Shared.Internationalization.Resources.MessageUnknownError);
            }
        }

        /// <summary>
        /// Updates the status of the node.
        /// </summary>
        /// <param name="appController">The app controller.</param>
        /// <param name="elementToUpdate">The element to update.</param>
        private void UpdateNodeStatus(ApplicationController.ApplicationController appController, ITableElementNode elementToUpdate)
        {
            //get app controller sync status
            bool? localIsSynced = appController.IsSyncronizedWithCache(elementToUpdate.Element);

            //remember if from server
            bool updateFromServer = elementToUpdate.UpdateFromServer;

            // localIsSynced is three-valued: true matches the cache, false differs, and null leads
            // to NotExist below.
            try
            {
                Shared.Enums.SyncronizationStatus status;

                // Shortcut: a node whose last repository status isn't Synchronized, that differs
                // from the cache but matches the repository, is set to Synchronized directly, and
                // GetCombinedSyncStatus is skipped.
                if(elementToUpdate.LastRepositoryStatus != Shared.Enums.SyncronizationStatus.Synchronized &&
                    localIsSynced == false && appController.IsSyncronizedWithRepository(elementToUpdate.Element))
                {
                    elementToUpdate.Status = Shared.Enums.SyncronizationStatus.Synchronized;
                    return;
                }

                status = Shared.Enums.SyncronizationStatus.Synchronized;

                // Otherwise true maps to Synchronized, null to NotExist, and false to Modified
                // unless the node's current Status is NotExist. For example, false with Status
                // Modified gives Modified, and false with Status NotExist stays NotExist.
                if(localIsSynced != null)
                {
                    if(localIsSynced == true)
                    {
                        status = Shared.Enums.SyncronizationStatus.Synchronized;
                    }
                    else
                    {
                        status = elementToUpdate.Status != Shared.Enums.SyncronizationStatus.NotExist ? Shared.Enums.SyncronizationStatus.Modified : Shared.Enums.SyncronizationStatus.NotExist;
                    }
                }
                else
                {
                    status = Shared.Enums.SyncronizationStatus.NotExist;
                }

                // The local result is merged with LastRepositoryStatus by the controller, and that
                // result becomes the node's Status.
                elementToUpdate.Status = appController.GetCombinedSyncStatus(status, elementToUpdate.LastRepositoryStatus);
            }
            finally
            {
                // Puts UpdateFromServer back to its value on entry, also after the early return,
                // so whatever assigning Status does to the flag is undone.
                elementToUpdate.UpdateFromServer = updateFromServer;
            }
        }
    }
}
