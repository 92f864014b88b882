using System;
using System.Collections.Generic;
using System.ComponentModel;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Interfaces;
using ApplicationLog = SOLNONEX.Office.Shared.ApplicationLog;

namespace SOLNONEX.Office.ApplicationController
{
    /// <summary>
    /// Application controller singleton, all interactions with Innovator API are done by this classs.
    /// </summary>
    public class ApplicationController : IAppController
    {
        #region Variables
        private static ApplicationController _instance;
        #endregion Variables

        #region Worker variables
        private readonly System.ComponentModel.BackgroundWorker _loadListWorker = new System.ComponentModel.BackgroundWorker();
        private readonly System.ComponentModel.BackgroundWorker _loadStereotypeWorker = new System.ComponentModel.BackgroundWorker();
        private readonly System.ComponentModel.BackgroundWorker _getSyncStatusWorker = new System.ComponentModel.BackgroundWorker();
        private readonly System.ComponentModel.BackgroundWorker _filterStereoWorker = new System.ComponentModel.BackgroundWorker();
        #endregion Worker variables

        #region Event Arguments String
        /// <summary>
        /// These are the keys of the worker argument dictionaries. The DoWork handlers add _pResult
        /// to the same dictionary that the completion handlers then read back.
        /// </summary>
        readonly string _pModel = "model";
        readonly string _pTag = "tag";
        readonly string _pResult = "result";
        #endregion Event Arguments String

        #region Events
        /// <summary>
        /// Notify other the fact that table element list was loaded. Contains TableElementList as a property.
        /// </summary>
        public event EventHandler<EventArgs.ModelTableElementListLoadedEventArgs> ListLoaded;

        /// <summary>
        /// Notify other the fact that stereotype list was loaded. Contains StereotypeList as a property.
        /// </summary>
        public event EventHandler<EventArgs.ModelStereotypeListLoadedEventArgs> StereotypeLoaded;

        /// <summary>
        /// Notify other the fact that list was filtered by stereotype.
        /// </summary>
        public event EventHandler<EventArgs.ModelFilteredByStereotypeEventArgs> FilteredByStereotype;

        /// <summary>
        /// Notify other the fact that sync status was retrieved.
        /// </summary>
        public event ProgressChangedEventHandler GetSyncProgressChanged;

        /// <summary>
        /// Notify other the fact that the specified model has logged in.
        /// </summary>
        public event EventHandler<EventArgs.ModelLoggedInEventArgs> ModelLoggedIn;

        /// <summary>
        /// Notify other the fact that the specified model has logged out.
        /// </summary>
        public event EventHandler<EventArgs.ModelLoggedOutEventArgs> ModelLoggedOut;

        /// <summary>
        /// Notify other the fact that an error was encountered while loading 
        /// </summary>
        public event EventHandler<EventArgs.ModelBaseEventArgs> ErrorWhileLoadingModel;

        /// <summary>
        /// Triggered when the wokers enter idle state.
        /// </summary>
        public event EventHandler WorkersEnteredIdleState;

        /// <summary>
        /// Triggered when the wokers exit idle state.
        /// </summary>
        public event EventHandler WorkersExitedIdleState;
        #endregion Events

        #region Private variables to be used in workers
        private System.Windows.Controls.TabControl _tabControl;
        /// <summary>
        /// These fields are written on worker threads and read in the completion handlers. A new
        /// run overwrites them, so they only describe the latest run.
        /// </summary>
        private SOLNONEX.Office.Shared.Interfaces.IModel _listModel;
        /// <summary>
        /// LoadIStereotypeList creates this event unsignaled. The list worker waits on it and sets
        /// the field back to null once it has been signalled.
        /// </summary>
        private System.Threading.AutoResetEvent resEvent;
        private SOLNONEX.Office.Shared.Interfaces.IModel _stereotypeModel;
        private SOLNONEX.Office.Shared.Interfaces.IModel _filterByStereoModel;
        #endregion

        #region Instance

        /// <summary>
        /// Reset the Singleton
        /// </summary>
        public void Reset()
        {
            // Only the static field changes. Code still holding the previous instance keeps that
            // instance's workers and event subscriptions.
            ApplicationController._instance = new ApplicationController();
        }

        /// <summary>
        /// Get the Singleton instance
        /// </summary>
        public static ApplicationController Instance
        {
            get
            {
                // The instance is created on first access and after the setter stores null.
                if (ApplicationController._instance == null)
                {
                    ApplicationController._instance = new ApplicationController();
                }
                return ApplicationController._instance;
            }
            set
            {
                // Storing null makes the next get build a new controller.
                ApplicationController._instance = value;
            }
        }
        #endregion Instance

        #region Properties

        /// <summary>
        /// Gets a list of models read from cache.
        /// </summary>
        public List<SOLNONEX.Office.Shared.Interfaces.IModel> Models
        {
            get
            {
                return this.Api.Models;
            }
        }

        /// <summary>
        /// Gets a list of repositories read from cache.
        /// </summary>
        public List<string> Repositories
        {
            get
            {
                return this.Api.Repositories;
            }
        }

        /// <summary>
        /// Gets a list of repositories addresses read from cache.
        /// </summary>
        public List<string> Adresses
        {
            get
            {
                return this.Api.Adress;
            }
        }

        /// <summary>
        /// Underlying Innovator API.
        /// </summary>
        private InnovatorAPI Api
        {
            get
            {
                return this._api;
            }
        }

        #endregion Properties

        #region Constructors
        private readonly InnovatorAPI _api;

        /// <summary>
        /// Constructor, Order is important
        /// </summary>
        public ApplicationController()
        {
            // The API has to exist before its events are hooked below.
            this._api = new InnovatorAPI();
            Classes.KnownType.InitializeTypes();
            this.AttachWorkerEvents();


            // API login and logout events are re-raised with the controller as sender, so
            // subscribers never receive the InnovatorAPI instance.
            this._api.ModelLoggedIn += (o, e) =>
                {
                    if (this.ModelLoggedIn != null)
                    {
                        this.ModelLoggedIn(this, e);
                    }
                };

            this._api.ModelLoggedOut += (o, e) =>
                {
                    if (this.ModelLoggedOut != null)
                    {
                        this.ModelLoggedOut(this, e);
                    }
                };
        }
        #endregion Constructors

        #region Workers
        /// <summary>
        /// Gets a value indicating whether the stereotype background worker is idle.
        /// </summary>
        public bool StereotypeWorkerIdle
        {
            get
            {
                if (_loadStereotypeWorker != null)
                    if (_loadStereotypeWorker.IsBusy)
                        return false;
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the list and stereotype background workers are idle.
        /// </summary>
        public bool WorkersIdle
        {
            get
            {
                // Only the list and stereotype loads count here. Sync status and filter runs do
                // not affect idle state.
                if (_loadListWorker != null)
                    if (_loadStereotypeWorker != null)
                        if (_loadStereotypeWorker.IsBusy || _loadListWorker.IsBusy)
                            return false;
                return true;
            }
        }

        /// <summary>
        /// Set's the tab control who's items must be disabled when the list is loaded.
        /// </summary>
        /// <param name="tabControl">Tab control</param>
        public void SetTabControl(System.Windows.Controls.TabControl tabControl)
        {
            // This is optional. Without a control, list loads run without disabling anything.
            // Stereotype, sync and filter runs never touch it.
            this._tabControl = tabControl;
        }

        /// <summary>
        /// Manage events of the background workers.
        /// </summary>
        private void AttachWorkerEvents()
        {
            // DoWork handlers run on a pool thread, so WorkersExitedIdleState reaches subscribers
            // off the UI thread. RunWorkerCompleted and ProgressChanged are raised on the
            // synchronization context that called RunWorkerAsync.
            this._loadListWorker.DoWork += this.StartLoadingList;
            this._loadListWorker.RunWorkerCompleted += this.LoadedCompleted;
            this._loadStereotypeWorker.DoWork += this.StartLoadingStereotypes;
            this._loadStereotypeWorker.RunWorkerCompleted += this.LoadedStereotypes;
            this._getSyncStatusWorker.DoWork += this.StartGetSyncStatus;
            this._getSyncStatusWorker.ProgressChanged += this.getSyncStatusWorker_ProgressChanged;
            this._filterStereoWorker.DoWork += this.StartStereoFilteringList;
            this._filterStereoWorker.RunWorkerCompleted += this.LoadedStereoFilteredList;

        }

        #endregion Workers

        #region Load

        /// <summary>
        /// Asynchronously load a TableElementList.
        /// </summary>
        public void LoadITableElementsList(IModel model, object tag = null)
        {
            if (this._loadListWorker.IsBusy == false)
            {
                // The worker adds its result to this same dictionary, so the tag comes back
                // unchanged in ListLoaded.
                Dictionary<string, object> workerArgs = new Dictionary<string, object>() { { _pModel, model }, { _pTag, tag } };
                if (this._tabControl != null)
                {
                    // The control stays disabled until LoadedCompleted, which runs whether or not
                    // the load succeeded.
                    this._tabControl.IsEnabled = false;
                }

                this._loadListWorker.RunWorkerAsync(workerArgs);
            }
            else
            {
                // A busy worker is an error here, unlike GetSyncStatus and FilterByStereotype,
                // which drop the request. Callers can check WorkersIdle first.
                throw new NotSupportedException("The background worker is already running");
            }
        }

        /// <summary>
        /// Loading of Table element's has been completed.
        /// </summary>
        private void LoadedCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The control is re-enabled before anything that can throw, so a failure below cannot
            // leave it disabled.
            if (this._tabControl != null)
            {
                this._tabControl.IsEnabled = true;
            }
            try
            {
                // Reading e.Result rethrows when DoWork itself threw. An exception from a
                // ListLoaded subscriber also lands in the catch. Both cases are reported through
                // ErrorWhileLoadingModel.
                var args = (System.Collections.Generic.Dictionary<string, object>)e.Result;
                // This may be null when StartLoadingList failed or gave up waiting.
                TableElementNodeList tableList = args[this._pResult] as TableElementNodeList;

                //Notify others that the list was loaded.
                if (this.ListLoaded != null)
                {
                    // _listModel is the model of the latest run, because StartLoadingList
                    // overwrites it.
                    this.ListLoaded(this, new EventArgs.ModelTableElementListLoadedEventArgs(tableList, this._listModel, args[this._pTag]));
                }
            }
            catch
            {
                ApplicationLog.ApplicationLogManager.LogMessage("Error occured at ListLoaded event");
                if (ErrorWhileLoadingModel != null)
                    ErrorWhileLoadingModel(this, new EventArgs.ModelBaseEventArgs(this._listModel));
            }

            //Signal idle state has been entered.
            if (this.WorkersIdle && this.WorkersEnteredIdleState != null)
                this.WorkersEnteredIdleState(this, new System.EventArgs());
        }

        /// <summary>
        /// Async method responsible with loading of table element list.
        /// </summary>
        private void StartLoadingList(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //Do work.
            if (this.WorkersExitedIdleState != null)
                this.WorkersExitedIdleState(this, new System.EventArgs());

            //Set this thread culture to the supported culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = Shared.Internationalization.Internationalization.CurrentCulture;

            // Set this first so the completion handler can name the model even when the server
            // call fails.
            var workerParams = (System.Collections.Generic.Dictionary<string, object>)e.Argument;
            this._listModel = (IModel)workerParams[this._pModel];

            TableElementNodeList tableElementList;

            try
            {

                tableElementList = this.Api.GetITableElements(this._listModel, true);

                //wait if matching needs to be done
                if (this.resEvent != null)
                {
                    // The wait lasts at most 30 seconds for LoadedStereotypes, or the failure path
                    // in StartLoadingStereotypes, to set the event. An AutoResetEvent that was set
                    // before this point lets the wait return at once.
                    var timeout = System.TimeSpan.FromSeconds(30);
                    var success = this.resEvent.WaitOne(timeout);
                    // Clearing the field on success means later list loads do not wait on a
                    // stereotype load whose signal is already consumed.
                    if (success)
                    {
                        // Wait was success, store for consistency.
                        this.resEvent = null;
                    }
                    else
                    {
                        // Wait failed, so call the callback
                        if (this.ErrorWhileLoadingModel != null)
                        {
                            this.ErrorWhileLoadingModel(this, new EventArgs.ModelBaseEventArgs(this._listModel));
                            tableElementList = null;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures become a null result instead of e.Error, so LoadedCompleted still
                // raises ListLoaded, with a null list.
                ApplicationLog.ApplicationLogManager.LogMessage("\n\nError occured at startLoadingList : " + ex.Message + "\n\n");
                tableElementList = null;
            }

            // The key is new because each call builds a fresh dictionary. Adding it twice would
            // throw.
            workerParams.Add(this._pResult, tableElementList);
            e.Result = workerParams;

        }
        /// <summary>
        /// Asynchronously load a List of stereotypes
        /// </summary>
        /// <param name="tag">
        /// The tag.
        /// </param>
        /// <param name="model">
        /// The model.
        /// </param>
        public void LoadIStereotypeList(SOLNONEX.Office.Shared.Interfaces.IModel model, object tag = null)
        {
            if (!this._loadStereotypeWorker.IsBusy)
            {
                System.Collections.Generic.Dictionary<string, object> workerArgs = new System.Collections.Generic.Dictionary<string, object>();
                workerArgs.Add(this._pModel, model);
                workerArgs.Add(this._pTag, tag);
                // Created before the worker starts, so a list load reaching its wait afterwards
                // blocks until this load completes. Any earlier event is replaced.
                this.resEvent = new System.Threading.AutoResetEvent(false);
                this._loadStereotypeWorker.RunWorkerAsync(workerArgs);
            }
            else
            {
                throw new NotSupportedException("The background worker is already running");
            }
        }
        /// <summary>
        /// The load stereotypes have been completed.
        /// </summary>
        private void LoadedStereotypes(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Reading e.Result rethrows if DoWork threw, and nothing here catches it.
            var args = (System.Collections.Generic.Dictionary<string, object>)e.Result;
            // This is null when GetAllStereotypes failed.
            var stereotypeList = args[this._pResult] as System.Collections.Generic.List<IStereotype>;
            var tag = args[this._pTag];

            // Notify other, the stereotype has been loaded.
            if (this.StereotypeLoaded != null)
            {
                try
                {
                    this.StereotypeLoaded(this, new EventArgs.ModelStereotypeListLoadedEventArgs(stereotypeList, this._stereotypeModel, tag));
                }
                catch
                {
                    ApplicationLog.ApplicationLogManager.LogMessage("Error occured at StereotypeLoaded event");
                    if (ErrorWhileLoadingModel != null)
                        ErrorWhileLoadingModel(this, new EventArgs.ModelBaseEventArgs(_stereotypeModel));
                }
                finally
                {
                    // Setting the event releases a list load waiting in StartLoadingList. A null
                    // field means a list load already consumed a signal, for example the one from
                    // the failure path in StartLoadingStereotypes. That case is reported as an
                    // error.
                    if (this.resEvent != null)
                    {
                        this.resEvent.Set();
                    }
                    else
                    {
                        if (ErrorWhileLoadingModel != null)
                            ErrorWhileLoadingModel(this, new EventArgs.ModelBaseEventArgs(_stereotypeModel));
                    }
                }
            }
            else if (this.resEvent != null)
            {
                this.resEvent.Set();
            }

            // This worker already reports not busy here. Idle is therefore signalled only when no
            // list load is running either.
            if (this.WorkersIdle)
                if (this.WorkersEnteredIdleState != null)
                    this.WorkersEnteredIdleState(this, new System.EventArgs());
        }

        /// <summary>
        /// Asynchronously load a stereotype list.
        /// </summary>
        private void StartLoadingStereotypes(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //Do Work
            if (this.WorkersExitedIdleState != null)
                this.WorkersExitedIdleState(this, new System.EventArgs());

            //Set this thread culture to the supported culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = Shared.Internationalization.Internationalization.CurrentCulture;

            var workerParams = (System.Collections.Generic.Dictionary<string, object>)e.Argument;
            // Kept in a field so LoadedStereotypes can pass the model to StereotypeLoaded.
            this._stereotypeModel = (IModel)workerParams[this._pModel];

            List<IStereotype> stereotypeList;

            try
            {
                stereotypeList = this.Api.GetAllStereotypes(this._stereotypeModel);
            }
            catch (Exception ex)
            {
                ApplicationLog.ApplicationLogManager.LogMessage("\n\nError occured at startLoadingStereotypes : " + ex.Message + "\n\n");
                stereotypeList = null;
                // The event is released early so a waiting list load does not sit out its 30
                // second timeout. The null result still reaches StereotypeLoaded.
                if (this.resEvent != null)
                {
                    this.resEvent.Set();
                }
            }

            workerParams.Add(this._pResult, stereotypeList);
            e.Result = workerParams;

        }
        #endregion Load

        #region Not UI
        /// <summary>
        /// Gets a list of cell names that contains only out-of-sync cells.
        /// </summary>
        /// <returns>List of cell names.</returns>
        public List<string> GetUnSynchronizedCells(ITableElement element)
        {
            return this.Api.GetUnsynchronizedCells(element);
        }
        #endregion Not UI

        #region Stereotype

        #region Synchronization

        /// <summary>
        /// Ascynhronously Get the sync status of a element.
        /// </summary>
        public void GetSyncStatus(System.Collections.Generic.List<Shared.Interfaces.ITableElementNode> elements)
        {
            // A request made while one is running is dropped without notice, not queued.
            if (!this._getSyncStatusWorker.IsBusy)
            {
                // ReportProgress throws InvalidOperationException unless this is true, and
                // CancelAsync throws unless WorkerSupportsCancellation is true.
                this._getSyncStatusWorker.WorkerReportsProgress = true;
                this._getSyncStatusWorker.WorkerSupportsCancellation = true;
                this._getSyncStatusWorker.RunWorkerAsync(elements);
            }
        }
        /// <summary>
        /// The worker, not the controller, is forwarded as sender.
        /// </summary>
        private void getSyncStatusWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (this.GetSyncProgressChanged != null)
            {
                this.GetSyncProgressChanged(sender, e);
            }
        }

        /// <summary>
        /// Get the syncronization status of given elements. It is asynchronous.
        /// </summary>
        private void StartGetSyncStatus(object sender, DoWorkEventArgs e)
        {
            //Set this thread culture to the supported culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = Shared.Internationalization.Internationalization.CurrentCulture;
            // All elements are sent in one call under the first node's model. The list must
            // therefore be non-empty and come from a single model. An empty list fails at list[0]
            // and ends in the catch.
            var list = e.Argument as System.Collections.Generic.List<Shared.Interfaces.ITableElementNode>;
            var iList = new System.Collections.Generic.List<ITableElement>();

            //Transform the node list into an element list.
            foreach (Shared.Interfaces.ITableElementNode node in list)
            {
                iList.Add(node.Element);
            }

            //Do Work
            List<Shared.Enums.SyncronizationStatus> syncList = null;
            try
            {
                syncList = this.Api.GetSyncronizationStatus(iList, list[0].Element.Model);
            }
            catch (Exception ex)
            {
                ApplicationLog.ApplicationLogManager.LogMessage("\n\nError occured at startGetSyncStatus : " + ex.Message + "\n\n");

                // On failure every node is reset to NotSet, so none keeps an older status.
                foreach (ITableElementNode node in list)
                {
                    node.Status = Shared.Enums.SyncronizationStatus.Unknown;
                }
            }

            //Assign statuses to nodes.
            if (syncList != null)
            {
                // Statuses are matched by index, so the API result must be in node order and have
                // at least list.Count entries. Nodes are updated here on the worker thread, before
                // progress is reported.
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].Status = syncList[i];
                }
            }
            // This is the only completion signal, because there is no RunWorkerCompleted handler.
            // Subscribers get this 100 percent report once statuses are assigned, even after a
            // failure.
            this._getSyncStatusWorker.ReportProgress(100);
        }

        /// <summary>
        /// Cancels an ongoing GetSyncStatus operation.
        /// </summary>
        public void CancelGetSyncStatus()
        {
            // This has no effect when no sync status request is running.
            if (this._getSyncStatusWorker.IsBusy)
            {
                this._getSyncStatusWorker.CancelAsync();
            }
        }

        #endregion Synchronization

        #region Filtering

        /// <summary>
        /// Filter a list of elements by given stereotypes and filter type.
        /// </summary>
        public void FilterByStereotype(List<ITableElementNode> list, List<IStereotype> filterStereotypes, bool isExact, IModel model)
        {
            // While a filter is running, a new request is dropped and no FilteredByStereotype
            // follows for it.
            if (!this._filterStereoWorker.IsBusy)
            {
                this._filterStereoWorker.RunWorkerAsync(new FilterByStereoParam(list, filterStereotypes, isExact, model));
            }

        }

        /// <summary>
        /// The filtering of the list has been done.
        /// </summary>
        private void LoadedStereoFilteredList(object sender, RunWorkerCompletedEventArgs e)
        {
            // Subscriber failures are only logged here. Unlike the load handlers, this raises no
            // ErrorWhileLoadingModel and no idle-state event.
            if (FilteredByStereotype != null)
            {
                try
                {
                    // This is null when the API call failed. If DoWork itself threw, reading
                    // e.Result rethrows and the catch logs it.
                    var result = e.Result as System.Collections.Generic.List<string>;
                    FilteredByStereotype(this, new EventArgs.ModelFilteredByStereotypeEventArgs(result, this._filterByStereoModel));
                }
                catch
                {
                    ApplicationLog.ApplicationLogManager.LogMessage("Error occured at FilteredByStereotype event");
                }                
            }
        }

        /// <summary>
        /// Bundles the four inputs into the single argument that RunWorkerAsync accepts.
        /// </summary>
        private class FilterByStereoParam
        {
            public List<ITableElementNode> NodesList { get; private set; }
            public List<IStereotype> StereoList { get; private set; }
            public bool IsExact { get; private set; }
            public IModel Model { get; private set; }

            public FilterByStereoParam(List<ITableElementNode> list, List<IStereotype> filterStereotypes, bool isExact, IModel model)
            {
                this.NodesList = list;
                this.StereoList = filterStereotypes;
                this.IsExact = isExact;
                this.Model = model;
            }
        }

        /// <summary>
        /// Filter the list of elements given the stereotypes and filter type. This is asynchronous.
        /// </summary>
        private void StartStereoFilteringList(object sender, DoWorkEventArgs e)
        {

            //Set this thread culture to the supported culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = Shared.Internationalization.Internationalization.CurrentCulture;

            FilterByStereoParam args = e.Argument as FilterByStereoParam;

            // Kept for LoadedStereoFilteredList, and a later filter run overwrites it.
            this._filterByStereoModel = args.Model;
            //Do work.
            List<string> result;

            try
            {
                result = this.Api.FilterByStereotype(args.NodesList, args.StereoList, args.IsExact, args.Model);
            }
            catch (Exception ex)
            {
                ApplicationLog.ApplicationLogManager.LogMessage("\n\nError occured at startStereoFilteringList : " + ex.Message + "\n\n");
                result = null;
            }

            e.Result = result;
        }
        #endregion Filtering

        #endregion Stereotype

        #region ITableElements

        #region Get

        /// <summary>
        /// Retrieve the allowed templates for creating a child of a given element
        /// </summary>
        public List<KeyValuePair<string, string>> GetTemplates(ITableElement element)
        {
            return this.Api.GetTemplates(element);
        }

        /// <summary>
        /// Retrieve the allowed templates for creating a child of a given element.
        /// </summary>
        public List<IStereotype> GetTemplatesAsIStereotype(ITableElement element)
        {
            return this.Api.GetTemplatesAsIStereotype(element);
        }
        #endregion Get

        #region Move

        /// <summary>
        /// Change parent of a given element.
        /// </summary>
        public bool ChangeParentOnServer(ITableElement son, ITableElement parent)
        {
            return this.Api.ChangeParent(son, parent);
        }

        #endregion Move

        #region Add
        /// <summary>
        /// Insert under a given parent
        /// </summary>
        public ITableElementNode Insert(ITableElementNode parent, string stereotypeTemplateUuid, int position)
        {
            return this.Api.Insert(parent, stereotypeTemplateUuid, position);
        }

        #endregion Add

        #region Remove

        /// <summary>
        /// Delete the table element with all childs.
        /// </summary>
        /// <param name="element">Element to be deleted</param>
        public void Delete(ITableElement element)
        {
            Api.Delete(element);
        }

        #endregion Remove
        #endregion ITableElements

        #region IBuildingBlocks

        #region Get
        /// <summary>
        /// Gets a specific table element. The uuid has to be specified. The model is only not null for spec containers and relationships.
        /// </summary>
        public List<ITableElement> GetITableElements(IModel model, List<string> uuiDs)
        {
            // This overload always reads from the cache. Use the overload with a source to read
            // from elsewhere.
            return this.Api.GetITableElements(model, uuiDs, Shared.Enums.TableElementSource.Cache);
        }

        /// <summary>
        /// Gets a specific table element. The uuid has to be specified. The model is only not null for spec containers and relationships.
        /// </summary>
        public List<ITableElement> GetITableElements(IModel model, List<string> uuiDs, Shared.Enums.TableElementSource source)
        {
            return this.Api.GetITableElements(model, uuiDs, source);
        }

        /// <summary>
        /// Gets the building blocks of the given stereotype together with their owning stereotypes.
        /// </summary>
        public Dictionary<IBuildingBlock, IStereotype> GetOwnerBuildingBlocks(IStereotype stereo, IModel model, RenmeNia.API.icw2elem.K_OFFICE appType)
        {
            return this.Api.GetOwnerBuildingBlocks(stereo, model, appType);
        }

        /// <summary>
        /// Gets the building block with the given name under a stereotype.
        /// </summary>
        public IBuildingBlock GetSpecificBuildingBlock(IStereotype stereo, IModel model, string name, RenmeNia.API.icw2elem.K_OFFICE appType)
        {
            return this.Api.GetSpecificBuildingBlock(stereo, model, name, appType);
        }
        #endregion Get

        #region Add
        /// <summary>
        /// Create a building block under a stereotype
        /// </summary>
        public IBuildingBlock CreateBuildingBlock(IStereotype stereotype, IModel model, System.IO.Stream toWrite, string name, RenmeNia.API.icw2elem.K_OFFICE typeOfApp)
        {
            return this.Api.CreateBuildingBlock(stereotype, model, toWrite, name, typeOfApp);
        }

        #endregion Add

        #region Update
        /// <summary>
        /// update the file of a building block. If it is required it will change the name as well.
        /// </summary>
        public void UpdateBuildingBlock(IBuildingBlock bb, string name, System.IO.Stream toWrite)
        {
            this.Api.UpdateBuildingBlock(bb, name, toWrite);
        }

        #endregion Update

        #region Remove
        /// <summary>
        /// Deletes a building block from Server.
        /// </summary>
        public bool DeleteBuildingBlock(IBuildingBlock buildingBlock, IStereotype stereotype)
        {
            return this.Api.DeleteBuildingBlock(buildingBlock, stereotype);
        }

        #endregion Remove
        #endregion IBuildingBlocks

        #region Security

        /// <summary>
        /// Check specified model permissions for all users.
        /// </summary>
        public bool IsLoginAsConfigurator(IModel model)
        {
            return this.Api.IsConfigurator(model);
        }

        /// <summary>
        /// Checks specified user access to specified model.
        /// </summary>
        public bool ValidateModelLogin(IModel model)
        {
            return this.Api.ValidateModelLogin(model);
        }

        /// <summary>
        /// Checks if the user has an especial role.
        /// </summary>
        public bool IsSpecialUser(string userName, string role)
        {
            return this.Api.IsSpecialUser(userName, role);
        }

        public int GetCountForModelsUsingLicense(string host, int port)
        {
            return Api.GetCountForModelsUsingLicense(host, port);
        }

        /// <summary>
        /// Login into a model.
        /// </summary>
        public System.Collections.Generic.List<Shared.Interfaces.IModel> Login(string host, int port, string repositoryName, IModel model, string userName, string role, string password)
        {
            return this.Api.Login(host, port, repositoryName, model, userName, role, password);
        }

        /// <summary>
        /// Asynchronously login into a model.
        /// </summary>
        public System.Collections.Generic.List<Shared.Interfaces.IModel> Login(string host, int port, string repositoryName, IModel model, string userName, string role, string password, object tag)
        {
            return this.Api.Login(host, port, repositoryName, model, userName, role, password, tag);
        }

        /// <summary>
        /// Get the roles the given user has for the given model.
        /// </summary>
        public List<string> GetRolesForUser(string user, IModel model)
        {
            return this.Api.GetRolesForUser(user, model);
        }

        /// <summary>
        /// Get the roles the given user has for the given model.
        /// </summary>
        public List<string> GetRolesForUser(string repositoryName, string modelName, string userName)
        {
            // This overload always queries with ModelType.None.
            return this.Api.GetRolesForUser(repositoryName, modelName, SOLNONEX.Office.Shared.Enums.ModelType.None, userName);
        }

        /// <summary>
        /// Get all the users within a model.
        /// </summary>
        public List<string> GetAllUsers(string repositoryName, string modelName, SOLNONEX.Office.Shared.Enums.ModelType type)
        {
            return this.Api.GetAllUsers(repositoryName, modelName, type);
        }

        /// <summary>
        /// Change the role of the user for the given model.
        /// </summary>
        public void ChangeRole(string role, IModel model)
        {
            Api.ChangeRole(role, model);
        }

        /// <summary>
        /// Get the role of a user for the given model.
        /// </summary>
        public string GetRole(IModel model)
        {
            return this.Api.GetRole(model);
        }

        /// <summary>
        /// Get all the users currently logged in to the server.
        /// </summary>
        public List<Shared.Classes.Login> GetCurrentLogins(string repositoryName, string modelName, SOLNONEX.Office.Shared.Enums.ModelType type)
        {
            return this.Api.GetCurrentLogins(repositoryName, modelName, type);
        }
        #endregion Security

        #region Other
        /// <summary>
        /// Log out from Server.
        /// </summary>
        public void Logout(IModel model, bool doNotRemoveLicense)
        {
            this.Api.Logout(model, doNotRemoveLicense);
        }

        /// <summary>
        /// Asynchronously Log out from Server.
        /// </summary>
        public void Logout(IModel model, bool doNotRemoveLicense, object tag)
        {
            this.Api.Logout(model, doNotRemoveLicense, tag);
        }

        /// <summary>
        /// Ses login for a given login.
        /// </summary>
        public IModel SetLogin(RenmeNia.API.srv.Model loggedInModel, RenmeNia.Util.LicenseManager licenseManager)
        {
            return this.Api.SetLogin(loggedInModel, licenseManager);
        }

        /// <summary>
        /// Sets login for a given lgoin.
        /// </summary>
        public IModel SetLogin(RenmeNia.API.srv.Model loggedInModel, RenmeNia.Util.LicenseManager licenseManager, object tag)
        {
            return this.Api.SetLogin(loggedInModel, licenseManager, tag);
        }

        /// <summary>
        /// Is this repository valid?
        /// </summary>
        /// <param name="repositoryName">Name of the repository</param>
        public Shared.Enums.LoginProblems IsConnectionInformationValid(string repositoryName)
        {
            return this.Api.IsConnectionInformationValid(repositoryName);
        }

        /// <summary>
        /// Return a list of all the elements the user can use as containers.
        /// </summary>
        public List<ITableElement> GetPossibleContainers(IModel model)
        {
            return this.Api.GetContainers(model);
        }

        /// <summary>
        /// Get a list of all possible containers, containers here mean top containers.
        /// </summary>
        public List<RenmeNia.API.icw2elem.ELContainerAble> GetPossibleContainersForAnchorDefinition(IModel model, bool onlyHierAble)
        {
            return this.Api.GetPossibleContainers(model, onlyHierAble);
        }

        /// <summary>
        /// Return a value indicating whether the specified stereotype exists in X repository.
        /// </summary>
        public bool DoesStereotypeExist(IModel model, IStereotype stereotype)
        {
            return this.Api.DoesStereotypeExist(model, stereotype);
        }

        /// <summary>
        /// Return all the stereotypes for the given model.
        /// </summary>
        public List<IStereotype> GetAllStereotypes(IModel model)
        {
            return this.Api.GetAllStereotypes(model);
        }

        /// <summary>
        /// Gets stereotype hierarchy for the given element.
        /// </summary>
        public Dictionary<IStereotype, List<IStereotype>> GetStereotypeHierarchy(IModel imodel, ITableElement item)
        {
            return this.Api.GetStereotypeHierarchy(imodel, item, null);
        }

        /// <summary>
        /// Return the stereotype of node.Load it if necessary.
        /// </summary>
        public IStereotype GetStereotype(ITableElementNode elementNode)
        {
            return this.Api.GetStereotype(elementNode);
        }

        /// <summary>
        /// returns set of links for the given node.
        /// </summary>
        public System.Collections.Generic.Dictionary<System.Uri, string> GetLinks(ITableElementNode node)
        {
            return this.Api.GetLinks(node);
        }

        /// <summary>
        /// Gets the model names and their uuids for the given server.
        /// </summary>
        public Dictionary<string, ITableElement> GetSecondLayer(IModel model)
        {
            return this.Api.GetSecondLayer(model);
        }

        /// <summary>
        /// Reads the cache and return true if all the cells of the element and its childs are synchronized
        /// </summary>
        public bool? IsSyncronizedWithCache(ITableElement element, out Dictionary<string, bool> dict)
        {
            return this.Api.IsSyncronizedWithCache(element, out dict);
        }

        /// <summary>
        /// Reads the cache and return true if all the cells of the element and its childs are synchronized
        /// </summary>
        public bool? IsSyncronizedWithCache(ITableElement element)
        {
            return this.Api.IsSyncronizedWithCache(element);
        }

        /// <summary>
        /// Checks if the combination of local and server cells are still fully synchronized
        /// </summary>
        public bool IsSyncronizedWithRepository(ITableElement element, out Dictionary<string, bool> dict)
        {
            return this.Api.IsSyncronizedWithRepository(element, out dict);
        }

        /// <summary>
        /// Checks if the combination of local and server cells are still fully synchronized
        /// </summary>
        public bool IsSyncronizedWithRepository(ITableElement element)
        {
            return this.Api.IsSyncronizedWithRepository(element);
        }

        /// <summary>
        /// get the dif between the local element and the last version from repository
        /// </summary>
        public Dictionary<string, bool> GetDiffCellStatus(ITableElement localVersion, out ITableElement repVersion)
        {
            // The repository is queried, not the cache, using the local element's UUID. Only the
            // first match is compared.
            var list = Api.GetITableElements(localVersion.Model, new List<string>() { localVersion.UUID }, Shared.Enums.TableElementSource.Model);
            // With no repository version, both repVersion and the result are null.
            if (list == null || list.Count == 0)
            {
                repVersion = null;
                return null;
            }
            repVersion = list[0];
            Dictionary<string, bool> statuses;
            Syncronization.AreSyncronized(localVersion, repVersion, out statuses);
            return statuses;
        }

        /// <summary>
        /// Get the syncronization status. Uses only cache values. Not the current values.
        /// </summary>
        public Shared.Enums.SyncronizationStatus GetSyncronizationStatus(ITableElement element)
        {
            return this.Api.GetSyncronizationStatus(element);
        }

        /// <summary>
        /// Get the syncronization status for multiple objects.
        /// </summary>
        public List<Shared.Enums.SyncronizationStatus> GetSyncronizationStatusForAll(List<ITableElement> elements, IModel model)
        {
            return this.Api.GetSyncronizationStatus(elements, model);
        }

        /// <summary>
        /// Syncronize the status of the local model table element list with the remote model.
        /// </summary>
        public void Syncronize(ITableElementNode element, bool localOnly = false)
        {
            this.Api.Syncronize(element, localOnly);
        }

        /// <summary>
        /// Fills each node of node list with its sync status. Uses dictionary and if the nodes come from the same element, it gets only one value.
        /// </summary>
        public System.Collections.Generic.Dictionary<ITableElementNode, bool> GetStatus(TableElementNodeList nodes, IModel model, bool updateActions)
        {
            return this.Api.GetStatus(nodes, model, updateActions);
        }

        public Shared.Enums.SyncronizationStatus GetStatus(ITableElementNode node, IModel model)
        {
            return this.Api.GetStatus(node, model);
        }

        public Shared.Enums.SyncronizationStatus GetCombinedSyncStatus(SOLNONEX.Office.Shared.Enums.SyncronizationStatus current, SOLNONEX.Office.Shared.Enums.SyncronizationStatus lastOnline)
        {
            // This combines the two statuses without contacting the server.
            return Syncronization.GetCombinedSyncStatus(current, lastOnline);
        }

        public void SetChildsOrder(ITableElementNode node)
        {
            // Any exception is swallowed, so callers get no sign that setting the order failed.
            try
            {
                Api.SetChildsOrder(node);
            }
            catch(Exception)
            {

            }
        }
        /// <summary>
        /// Not Threadsafe need to be locked outside
        /// </summary>
        public RenmeNia.API.srv.Model GetModel(IModel model)
        {
            return this.Api.GetModel(model);
        }

        /// <summary>
        /// Is the user in rmbt_Owner role for iesi_Requirement.
        /// </summary>
        public bool IsRequirement(ITableElementNode node)
        {
            // Reflector models count as requirements without asking the server. node.Element.Model
            // must not be null.
            if (node.Element.Model.ModelType == Shared.Enums.ModelType.Reflector)
                return true;
            return this.Api.IsRequirement(node);
        }

        /// <summary>
        /// Is the user in rmbt_Owner role for iesi_Requirement.
        /// </summary>
        public bool IsRequirementInModel(ITableElement element, IModel model)
        {
            return this.Api.IsRequirementInModel(element, model);
        }

        /// <summary>
        /// Is the user in rmbt_Owner role for iesi_Requirement.
        /// </summary>
        public bool IsRequirementInModel(ITableElementNode node, IModel model)
        {
            return this.Api.IsRequirementInModel(node, model);
        }
        #endregion Other
    }
}
