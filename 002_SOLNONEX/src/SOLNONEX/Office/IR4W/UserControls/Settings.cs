/*
 * Drives a document session's settings pane: it keeps stored login records, reacts to the
 * application controller's login, load and logout events, and fills the tree and grid views from a
 * per-model cache of element trees and stereotypes. Logins from the dialog, the model combo box or
 * a stored record end in FetchDataAndFillJanus, and the controller's ListLoaded event leads to
 * Fill, which builds columns, layout and container list and scans the document. CachedModels,
 * VisibleItems and LogInDataArray are shared state, so a model needs a cache entry before anything
 * indexes it. Login records persist through BinaryFormatter under application data, and per-model
 * switches live in an XML file.
 */
using System;
using System.Collections.Generic;
using RenmeNia.Util;
using SOLNONEX.Office.ApplicationController;
using SOLNONEX.Office.ApplicationController.EventArgs;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.IR4W.Utils.WordModels;
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls.Synchronization;
using SOLNONEX.Office.Shared.Controls.Window;
using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.EventArgs;
using SOLNONEX.Office.Shared.Exceptions;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Internationalization;
using SOLNONEX.Office.Shared.MouseHelper;
using SOLNONEX.Office.TreeListView;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;
using SOLNONEX.Office.Editor;
using ActiproSoftware.Windows.Media;
using Brushes = System.Windows.Media.Brushes;
using LicenseManager = RenmeNia.Util.LicenseManager;
using Strings = SOLNONEX.Office.Shared.Internationalization.Resources;
using SOLNONEX.Office.ApplicationController.Classes;

namespace SOLNONEX.Office.IR4W.UserControls
{
    public partial class Settings
    {

        /// <summary>
        /// Reads and writes the model settings kept on Globals.ThisAddIn, so the value is not held
        /// by this control and every reader of Globals.ThisAddIn.CurrentModelSettings sees the same
        /// object. FetchDataAndFillJanus and btnLogIn_Click replace it, and GetModelSettings and
        /// UpdateModelSetting read its settings file path from it.
        /// </summary>
        public ThisAddIn.ModelSettings CurrentModelSettings
        {
            get
            {
                return Globals.ThisAddIn.CurrentModelSettings;
            }
            set
            {
                Globals.ThisAddIn.CurrentModelSettings = value;
            }
        }
 
        /// <summary>
        /// Holds the column chooser whose janusListBoxColumns list box LayoutAdding fills and
        /// LogOutFromModel empties; the instance is created once and never replaced.
        /// </summary>
        private readonly ColumnsDefine _columnsDefined = new ColumnsDefine();
        public ColumnsDefine ColumnsDefined
        {
            get
            {
                return _columnsDefined;
            }
        }
 
        /// <summary>
        /// Cache of loaded data per model: element tree (Roots) and stereotypes. Entries are
        /// created by the ModelLoggedIn handler, ForcefullRefresh and CreateOfflineModel, and
        /// removed by the ModelLoggedOut handler or DiscardModelLoading. Most methods index it with
        /// [model] directly, so a model without an entry makes the indexer throw
        /// KeyNotFoundException, which those methods catch and log. Keys are compared by the IModel
        /// instances' equality.
        /// </summary>
        private readonly Dictionary<IModel, ModelCacheElement> _cachedModels = new Dictionary<IModel, ModelCacheElement>();
        public Dictionary<IModel, ModelCacheElement> CachedModels
        {
            get
            {
                return _cachedModels;
            }
        }

        /// <summary>
        /// Maps a column key to its GridColumn; a GridColumn built with true is one of the fixed,
        /// shown columns. Fill rebuilds the dictionary on every fill and adds every other column of
        /// the model as unchecked, and LayoutAdding lists its values when no stored layout exists.
        /// </summary>
        public Dictionary<string, GridColumn> CheckedColumns
        {
            get
            {
                return _checkedColumns;
            }
            set
            {
                _checkedColumns = value;
            }
        }

        /// <summary>
        /// In-memory login records. The add paths and RemoveLoginDataFromDocAndSettings change it
        /// together with ListViewLogInData.Items, and indices into this list are used as the list
        /// view's SelectedIndex. Assigning a list to the property appends only that list's first
        /// element; the backing list stays the same object.
        /// </summary>
        private readonly List<LogInDataInSettings> _logInData = new List<LogInDataInSettings>();
        public List<LogInDataInSettings> LogInDataArray
        {
            get
            {
                return _logInData;
            }
            set
            {
                _logInData.Add(value[0]);
            }
        }

        /// <summary>
        /// When false, janusComboBoxModel_SelectionChanged stops after its template check and
        /// neither logs in nor fills. btnLogginSession_Click clears it until FetchDataAndFillJanus
        /// or LogOutFromModel sets it back to true.
        /// </summary>
        private bool _isSelectionOfModel = true;
        /// <summary>
        /// When true, the next model combo selection change is swallowed and the flag is reset to
        /// false.
        /// </summary>
        private bool _alreadySelected;
        /// <summary>
        /// True lets the WorkersEnteredIdleState handler stop the loading animation.
        /// ForcefullRefresh sets it to false so Fill owns the animation during a forced reload,
        /// restarting and stopping it itself; Fill's finally block sets it back to true.
        /// </summary>
        private bool _shouldWorkerStopLoadingAnimation = true;
        /// <summary>
        /// Container nodes that ApplyContainerFilter last used as the starting points when building
        /// VisibleItems.
        /// </summary>
        public List<ITableElementNode> RootNodes { get; set; }
        /// <summary>
        /// Online model for which ScanDocumentForRequirements last announced the offline building
        /// block count; it changes only when that message is shown.
        /// </summary>
        private IModel _lastLoggedInModel;
        /// <summary>
        /// UUIDs shown in the tree and grid, each mapped to the node's IsElementSupported flag.
        /// ShowTheseUUIDS receives the whole dictionary, so an element missing from it is hidden in
        /// the views.
        /// </summary>
        public Dictionary<string, bool> VisibleItems
        {
            get
            {
                return _visibleItems;
            }
            set
            {
                _visibleItems = value;
            }
        }
        private Dictionary<string, bool> _visibleItems = new Dictionary<string, bool>();
        /// <summary>
        /// Fixed columns shown by default: name, ID, icon and status. Fill replaces this dictionary
        /// with a fresh copy of the same four entries, plus the sync action column for online
        /// models, before each fill.
        /// </summary>
        private Dictionary<string, GridColumn> _checkedColumns = new Dictionary<string, GridColumn>
                                                                  {
                                                                      {KVattrToString.ElNamedElementName,new GridColumn("Name", KVattrToString.ElNamedElementName, true)},
                                                                      {KVattrToString.ReqId,new GridColumn("ID", KVattrToString.ReqId, true)},
                                                                      {"Icon",new GridColumn("Icon","Icon", true)}, 
                                                                      {"RequirementStatus",new GridColumn("Status","RequirementStatus", true)}, 
                                                                  };    


        
        
        #region Delegates Declaration

        /// <summary>
        /// Handler types for ModelCacheElement's LoadedElements and LoadedStereotypes events; both
        /// are raised with an empty EventArgs.
        /// </summary>
        public delegate void LoadedElementsHandler(object sender, EventArgs e);
        public delegate void LoadedStereotypesHandler(object sender, EventArgs e);

        #endregion

        #region ModelCacheElement - Delegates

        /// <summary>
        /// Per-model cache entry holding the model, its element tree and its stereotypes. Assigning
        /// Roots or Stereotypes raises the matching event, while changing the existing list in
        /// place (as UpdateStereotypeList's AddRange does) raises nothing.
        /// </summary>
        public class ModelCacheElement
        {
            public event LoadedElementsHandler LoadedElements;
            public event LoadedStereotypesHandler LoadedStereotypes;

            private TableElementNodeList _roots;
            public TableElementNodeList Roots
            {
                get
                {
                    return _roots;
                }
                set
                {
                _roots = value;
                if (LoadedElements != null) LoadedElements(this, new EventArgs());

                }
            }
            /// <summary>
            /// Groups the stereotypes by TypeOfElement into one TypeInterpreter per type,
            /// collecting the stereotype UUIDs, deriving the filter text from the type and taking
            /// the image from the first stereotype of that type. For S1 (type A), S2 (type B), S3
            /// (type A) the result is A with [S1, S3] and B with [S2], in order of first
            /// appearance. A new list is built on every get, so callers may change it; an exception
            /// ends the loop and returns the entries built so far.
            /// </summary>
            public List<TypeInterpreter> GetTypeConnection
            {
                get
                {
                    List<TypeInterpreter> connection = new List<TypeInterpreter>();
                    try
                    {
                    foreach (IStereotype stereo in Stereotypes)
                    {
                        if (connection.Any(p => p.Name.Equals(stereo.TypeOfElement)))
                        {
                            connection.First(p => p.Name.Equals(stereo.TypeOfElement)).Stereotypes.Add(stereo.Uuid);
                        }
                        else
                        {
                                TypeInterpreter interp = new TypeInterpreter()
                                {
                                    Name = stereo.TypeOfElement,
                                    FilterName = KnownType.GetFilterText(stereo.TypeOfElement),
                                    Stereotypes = new List<string>() { stereo.Uuid },
                                    AssociatedImage = stereo.TypeImage
                                };
                            connection.Add(interp);
                        }
                    }
                    }
                    catch
                    {
                    }
                    return connection;
                    
                }
            }

            private List<IStereotype> _stereotypes;
            /// <summary>
            /// Assigning a list raises LoadedStereotypes. With a null list, GetTypeConnection's
            /// loop throws inside its try block and an empty list is returned.
            /// </summary>
            public List<IStereotype> Stereotypes
            {
                get
                {
                    return _stereotypes;
                }
                set
                {
                    _stereotypes = value;
                    if (LoadedStereotypes != null) LoadedStereotypes(this, new EventArgs());
                }
            }

            public IModel Model { get; set; }

            /// <summary>
            /// Starts an entry with empty roots and stereotypes, used when a model's data is about
            /// to be loaded or reloaded. The events raised by these assignments reach no handler
            /// because nothing can have subscribed while the object is being constructed.
            /// </summary>
            public ModelCacheElement(IModel modelName)
            {
                Model = modelName;
                Roots = new TableElementNodeList();
                Stereotypes = new List<IStereotype>();
            }

            /// <summary>
            /// Builds an entry from data already loaded; as with the other constructor, the Roots
            /// and Stereotypes events fire before any handler can be attached.
            /// </summary>
            public ModelCacheElement(IModel modelName, TableElementNodeList roots, List<IStereotype> stereo)
            {
                Model = modelName;
                Roots = roots;
                Stereotypes = stereo;
            }
        }

        #endregion

        #region Loginead Data - Class

        /// <summary>
        /// One stored login: host, port, user, role, model and repository. It is serializable
        /// because SaveLoginSettings writes lists of these with BinaryFormatter; Status is
        /// excluded, so a record read back from the file carries the default status value.
        /// </summary>
        [Serializable]
        public class LogInDataInSettings
        {
            /// <summary>
            /// Key of this session's entry in the document's stored XML; set from
            /// StoreLogginSessionInXML's result and passed to UpdateStoredSessionInXML and
            /// RemoveStoredSession.
            /// </summary>
            private string _xmlTag = "";
            public string XmlTag
            {
                get
                {
                    return _xmlTag;
                }
                set
                {
                    _xmlTag = value;
                }
            }

            private string _userName = "";
            public string UserName
            {
                get
                {
                    return _userName;
                }
                set
                {
                    _userName = value;
                }
            }

            private string _host = "";
            public string Host
            {
                get
                {
                    return _host;
                }
                set
                {
                    _host = value;
                }
            }

            private int _port;

            public int Port
            {
                get
                {
                    return _port;
                }
                set
                {
                    _port = value;
                }
            }

            /// <summary>
            /// The setter copies name, type and repository into a new Model instead of keeping the
            /// given object, and reads value's members, so assigning null throws
            /// NullReferenceException. ModelName and ModelType work on this copy, so Model must be
            /// set before either of them, as the object initializers in _AddNewLogInData do.
            /// </summary>
            private IModel _model;
            public IModel Model
            {
                get
                {
                    return _model;
                }
                set
                {
                    _model = new Model(value.Name, value.ModelType, value.Repository);
                }
            }

            /// <summary>
            /// Reads and writes the name on the copied model; throws NullReferenceException while
            /// Model is unset.
            /// </summary>
            public string ModelName
            {
                get
                {
                    return _model.Name;
                }
                set
                {
                    _model.Name = value;
                }
            }

            public ModelType ModelType
            {
                get
                {
                    return _model.ModelType;
                }
                set
                {
                    _model.ModelType = value;
                }
            }

            /// <summary>
            /// Kept separately from Model.Repository. The dialog login paths store only the last
            /// path segment here, e.g. a repository "C:\repos\Main" on Windows is stored as "Main".
            /// </summary>
            private string _repositoryName = "";
            public string RepositoryName
            {
                get
                {
                    return _repositoryName;
                }
                set
                {
                    _repositoryName = value;
                }
            }

            private string _role = "";
            public string Role
            {
                get
                {
                    return _role;
                }
                set
                {
                    _role = value;
                }
            }

            /// <summary>
            /// Not serialized, so a record loaded by LoadLoginUserSettings starts with the default
            /// SessionStatus; ListView_SelectionChanged unlocks or locks the login fields according
            /// to this value.
            /// </summary>
            [NonSerialized]
            private SessionStatus _status;
            public SessionStatus Status
            {
                get
                {
                    return _status;
                }
                set
                {
                    _status = value;
                }
            }

            /// <summary>
            /// A record counts as stored once it has a non-empty user name; the backing field
            /// starts as an empty string.
            /// </summary>
            public bool IsSessionStored()
            {
                if (!_userName.Equals(""))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Two records are equal when port, repository name, model name and model type match
            /// and the hosts match; a null Host on this record skips the host check. User name and
            /// role are not compared, so List.Contains and IndexOf in _AddNewLogInData find the
            /// record for the same server and model even after the user or role changed.
            /// </summary>
            public override bool Equals(object obj)
            {
                var logInDataCurrent = obj as LogInDataInSettings;
                if (logInDataCurrent == null)
                {
                    return false;
                }
                else
                {
                    if (Host == null || Host.Equals(logInDataCurrent.Host))
                    {
                        if (Port.Equals(logInDataCurrent.Port) && RepositoryName.Equals(logInDataCurrent.RepositoryName) && ModelName.Equals(logInDataCurrent.ModelName) && ModelType.Equals(logInDataCurrent.ModelType))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Hash of the concatenated fields Equals compares, e.g. host "h", port 80, repository
            /// "r", model "m" hashes the string "h80rm" followed by the type name.
            /// </summary>
            public override int GetHashCode()
            {
                return (Host + Port.ToString() + RepositoryName + ModelName + ModelType.ToString()).GetHashCode();
            }

            /// <summary>
            /// Matches by model name, model type, and this record's RepositoryName against
            /// model.Repository; DiscardModelLoading uses it to find the list view row of a model
            /// whose load is abandoned.
            /// </summary>
            public bool EqualsModel(IModel model)
            {
                if (ModelName.Equals(model.Name))
                {
                    if (ModelType.Equals(model.ModelType))
                    {
                        if (RepositoryName.Equals(model.Repository))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Holds a name and text pair; the parameterless constructor leaves both null.
        /// </summary>
        public class OfflineRequirementClass
        {
            public string Name { get; set; }
            public string Text { get; set; }

            public OfflineRequirementClass(string name, string text)
            {
                Name = name;
                Text = text;
            }

            public OfflineRequirementClass()
            {

            }
        }

        /// <summary>
        /// Subscribing to the controller's events waits for Loaded, where the document session is
        /// looked up by the document's UUID.
        /// </summary>
        public Settings()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Looks up this document's session and attaches handlers to its application controller.
        /// ModelLoggedIn creates the cache entry and requests elements and stereotypes; ListLoaded
        /// stores the tree and calls Fill; StereotypeLoaded refreshes the stereotype and type
        /// lists; ModelLoggedOut drops the cache entry. A failure in any of these handlers discards
        /// the model's partial load and logs the error.
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            var uuid = Globals.ThisAddIn.GetUUIDOfDocument();
            // Access the current session
            var session = DocumentSessionManager.Instance.SessionGet(uuid);

            // A controller load error discards whatever was loaded for that model and stops the
            // animation when the workers are idle.
            var aci = session.ApplicationController;
            // Cancel state of metro animation of treegrid if the following Events are fired.
            aci.ErrorWhileLoadingModel += (o, e) =>
                {
                    DiscardModelLoading(session, e.Model);
                };

            // When all workers go idle the animation stops, except during a forced refresh, when
            // Fill stops it instead.
            aci.WorkersEnteredIdleState += ((o, e) => { if (_shouldWorkerStopLoadingAnimation) { StopLoadingAnimation(session); } });

            // A null element list is reported as a login error; otherwise the tree is stored in
            // the cache entry that ModelLoggedIn created and Fill builds the views from it.
            aci.ListLoaded += (o, e) =>
            {
                try
                {
                    Action safeAction = (() =>
                    {
                        if (e.AllTableElements == null)
                        {
                            WindowManager.ShowError(Strings.OtherMessageLoginError,
                                                    Strings.SettingsBtnLogIn, MessageBoxButton.OK);
                            return;
                        }

                        // Assigning Roots raises the entry's LoadedElements event; the entry must
                        // already exist, otherwise the indexer throws and the model is discarded.
                        CachedModels[e.Model].Roots = e.AllTableElements;
                        Fill(session, e.Model);
                    });
                    // When the event arrives on an MTA thread the action runs on a new STA thread;
                    // on any other thread it runs inline.
                    if (System.Threading.Thread.CurrentThread.GetApartmentState() == ApartmentState.MTA)
                    {
                        var thread = new System.Threading.Thread(safeAction.Invoke);
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.Start();
                    }
                    else
                    {
                        safeAction.Invoke();
                    }
                }
                catch (Exception ex)
                {
                    DiscardModelLoading(session, e.Model);
                    ApplicationLogManager.AddInError_TaskPane("Settings", ex);
                }
            };

            // Same thread handling as ListLoaded; the received stereotype list replaces the cached
            // one because cleanListBefore is true.
            aci.StereotypeLoaded += (o, e) =>
            {
                try
                {
                    Action safeAction = (() =>
                    {
                        if (e.AllStereotypes == null)
                        {
                            WindowManager.ShowError(Strings.OtherMessageLoginError,
                                                    Strings.SettingsBtnLogIn, MessageBoxButton.OK);
                            return;
                        }

                        UpdateStereotypeList(session, e.Model, e.AllStereotypes, true);
                    });
                    if (System.Threading.Thread.CurrentThread.GetApartmentState() == ApartmentState.MTA)
                    {
                        var thread = new System.Threading.Thread(safeAction.Invoke);
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.Start();
                    }
                    else
                    {
                        safeAction.Invoke();
                    }
                }
                catch (Exception ex)
                {
                    DiscardModelLoading(session, e.Model);
                    ApplicationLogManager.AddInError_TaskPane("Settings", ex);
                }
            };
            
            // The cache entry is created before the two load requests because the ListLoaded and
            // StereotypeLoaded handlers index CachedModels[e.Model]. The model is added to the
            // combo box only once, and the animation started here is stopped by the idle handler
            // or by Fill.
            aci.ModelLoggedIn += (o, e) =>
            {
                try
                {
                    CachedModels[e.Model] = new ModelCacheElement(e.Model);
                    if (!session.TaskPane.Janus.janusComboBoxModel.Items.Contains(e.Model))
                        session.TaskPane.Janus.janusComboBoxModel.Items.Add(e.Model);
                    StartLoadingAnimation(session);
                    aci.LoadITableElementsList(e.Model);
                    aci.LoadIStereotypeList(e.Model);
                    
                }
                catch (Exception ex)
                {
                    DiscardModelLoading(session, e.Model);
                    ApplicationLogManager.AddInError_TaskPane("Settings", ex);
                }
            };

            aci.ModelLoggedOut += (o, e) =>
            {
                try
                {
                    // Dictionary.Remove returns false without throwing when the model has no
                    // entry.
                    CachedModels.Remove(e.Model);
                }
                catch (Exception ex)
                {
                    DiscardModelLoading(session, e.Model);
                    ApplicationLogManager.AddInError_TaskPane("Settings", ex);
                }
            };
        }


        /// <summary>
        /// Appends a record for a fresh dialog login without checking for an equal one, adds it to
        /// the list view and returns its index in LogInDataArray, or -1 after a logged failure. The
        /// selection is cleared first, and the new row is selected only later from the dispatcher
        /// queue.
        /// </summary>
        public int _AddNewLogInData(PlugInClone session, string username, string role, string host, int port, IModel model, string repository, SessionStatus status)
        {
            ListViewLogInData.SelectedIndex = -1;
            try
            {
                var logInData = new LogInDataInSettings { UserName = username, Role = role, Host = host, Port = port, Model = model, RepositoryName = repository, Status = status };
                LogInDataArray.Add(logInData);
                ListViewLogInData.Items.Add(logInData);

                //Inserted in dispatcher queue to be executed after all visual elements are rendered, 
                //so that the logged-in login data from settings to be shown as selected
                Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                    new SendOrPostCallback(p =>
                    {
                        // IndexOf goes through LogInDataInSettings.Equals, so it finds the first
                        // equal record, which is this one unless an equal record was already in
                        // the list.
                        ListViewLogInData.SelectedIndex = LogInDataArray.IndexOf(logInData);
                    }), null);

                return LogInDataArray.IndexOf(logInData);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);
            }
            return -1;
        }

        /// <summary>
        /// Adds or updates a record restored from stored data. The type string goes through
        /// Enum.Parse, so an unknown name throws and the method returns -1. A record equal to an
        /// existing one (same host, port, repository, model name and type) only updates that
        /// record's user and role; otherwise it is appended and selected once the UI is idle. The
        /// edit fields are then cleared and the record's index is returned.
        /// </summary>
        public int _AddNewLogInData(PlugInClone session, string username, string role, string host, int port, string modelName, string repository, string type, SessionStatus status, string xmlTag)
        {
            try
            {
                var t = (ModelType)Enum.Parse(typeof(ModelType), type);
                // Model must come before ModelType in the initializer because ModelType writes
                // into the copy that the Model setter creates.
                var logInData = new LogInDataInSettings { UserName = username, Role = role, Host = host, Port = port, Model = new Model(modelName, t, repository), ModelType = t, RepositoryName = repository, Status = status, XmlTag = xmlTag};
                if (!LogInDataArray.Contains(logInData))
                {
                    LogInDataArray.Add(logInData);
                    ListViewLogInData.Items.Add(logInData);

                    //Inserted in dispatcher queue to be executed after all visual elements are rendered, 
                    //so that the logged-in login data from settings to be shown as selected
                    Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                             new SendOrPostCallback(p =>
                                                   {
                                                       ListViewLogInData.SelectedIndex = LogInDataArray.IndexOf(logInData);
                                                   }), null);
                }
                else
                {
                    var index = LogInDataArray.IndexOf(logInData);
                    LogInDataArray[index].UserName = username;
                    LogInDataArray[index].Role = role;
                    ListViewLogInData.SelectedIndex = LogInDataArray.IndexOf(logInData);
                }
                // Clears the edit fields; txtUsername is left untouched here.
                this.txtHost.Text = "";
                this.txtModel.Text = "";
                this.txtPort.Text = "";
                this.txtReposit.Text = "";
                this.txtRole.Text = "";
                this.txtModel.Text = "";
                return LogInDataArray.IndexOf(logInData);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);
            }
            return -1;
        }

        /// <summary>
        /// Resets every field of the given settings control to the no-selection state and disables
        /// the login controls. txtUsername's handler is detached while its items are cleared so the
        /// clearing does not run txtUsername_SelectionChanged, and it is reattached afterwards.
        /// </summary>
        private void InvokeClean(Settings settingsUserControl)
        {
            settingsUserControl.txtHost.Text = "";
            settingsUserControl.txtModel.Text = "";
            settingsUserControl.txtPort.Text = "";
            settingsUserControl.txtReposit.Text = "";

            settingsUserControl.txtUsername.SelectionChanged -= txtUsername_SelectionChanged;
            settingsUserControl.txtUsername.Text = "";
            settingsUserControl.txtUsername.Items.Clear();
            settingsUserControl.txtUsername.IsEnabled = false;
            settingsUserControl.txtUsername.SelectionChanged += txtUsername_SelectionChanged;

            settingsUserControl.txtRole.Text = "";
            settingsUserControl.txtRole.Items.Clear();
            settingsUserControl.txtRole.IsEnabled = false;
            settingsUserControl.btnForget.IsEnabled = false;

            settingsUserControl.btnLogIn.IsEnabled = false;
            settingsUserControl.btnLogOut.IsEnabled = false;
            // Restores the normal background that ListView_SelectionChanged replaces for
            // logged-out records.
            settingsUserControl.password.Background = txtHost.Background;
            settingsUserControl.password.IsEnabled = false;

            // Refresh re-reads every row, which shows status changes made on the record objects.
            settingsUserControl.ListViewLogInData.Items.Refresh();
        }
        
        /// <summary>
        /// Runs InvokeClean on the UI thread, marshalling through the Dispatcher when called from
        /// another thread; it cleans the settings control held by the session's task pane.
        /// </summary>
        private void _ClearModelSelectionFromSettings(PlugInClone session)
        {
            try
            {
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(()=>
                        {
                            InvokeClean(session.TaskPane.Settings );

                        }));
                }
                else
                {
                    InvokeClean(session.TaskPane.Settings);

                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);
            }
        }

        /// <summary>
        /// Logs out every list view record whose model equals the given one. Returns true even when
        /// none matched, and false for a null session or a logged failure.
        /// </summary>
        public bool RemoveLoggedModel(PlugInClone session, IModel model)
        {
            try
            {
                if (session == null)
                    return false;

                foreach (LogInDataInSettings logInData in ListViewLogInData.Items)
                {
                    if (logInData.Model.Equals(model))
                    {
                        LogOutFromModel(session, logInData);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("settings", ex);
            }
            return false;
        }

        /// <summary>
        /// Undoes a failed or abandoned load: removes the cache entry, stops the animation if the
        /// controller's workers are idle, removes the model from the combo box and removes the
        /// first matching row from the list view, while LogInDataArray keeps its record. For a null
        /// model, or one without a cache entry, only the final selection happens.
        /// </summary>
        private void DiscardModelLoading(PlugInClone session, IModel model)
        {
            try
            {
                var comboBox = session.TaskPane.Janus.janusComboBoxModel;

                if (model != null)
                {
                    if (CachedModels.ContainsKey(model))
                    {
                        CachedModels.Remove(model);
                        if (session.ApplicationController.WorkersIdle)
                            StopLoadingAnimation(session);

                        if (comboBox.Items.Contains(model))
                        {
                            // The handler is detached so removing the item does not start a login
                            // or fill for whatever becomes selected.
                            comboBox.SelectionChanged -= janusComboBoxModel_SelectionChanged;
                            comboBox.Items.Remove(model);
                            comboBox.SelectionChanged += janusComboBoxModel_SelectionChanged;
                        }
                        LogInDataInSettings lgInDataSettings = null;
                        
                        foreach (var item in ListViewLogInData.Items)
                        {
                            var logData = item as LogInDataInSettings;
                            if (logData != null && logData.EqualsModel(model))
                            {
                                lgInDataSettings = logData;
                                break;
                            }
                        }
                        if (lgInDataSettings != null)
                            ListViewLogInData.Items.Remove(lgInDataSettings);
                    }
                }

                // Selects the item at index 1 with the selection handler attached, so
                // janusComboBoxModel_SelectionChanged runs for it; this also happens for a null
                // model.
                comboBox.SelectedIndex = 1;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
        }

        /// <summary>
        /// Delegates to the controller; failures are logged as document errors.
        /// </summary>
        public void Reset(PlugInClone session)
        {
            try
            {
                session.ApplicationController.Reset();
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex);
            }
        }

        /// <summary>
        /// Either replaces the cached stereotypes, raising LoadedStereotypes, or appends to the
        /// cached list in place with no event. The creation tab's stereotype combo gets the
        /// filtered list, and the type filter combo is rebuilt from the full cached list.
        /// </summary>
        public void UpdateStereotypeList(PlugInClone session, IModel model, List<IStereotype> newStereotypes, bool cleanListBefore)
        {
            if(cleanListBefore)
                CachedModels[model].Stereotypes = newStereotypes;
            else
                CachedModels[model].Stereotypes.AddRange(newStereotypes);
          
            var cleanStereotyps = new List<IStereotype>();
            // remove all hardcoded All Template, that would be append anyway
            foreach (var element in CachedModels[model].Stereotypes)
            {
                if(!element.Name.Equals("All")) 
                    cleanStereotyps.Add(element);
            }

            session.TaskPane.CreateBuildingBlock.PopulateStereotypesItemSource(cleanStereotyps);
            
            PopulateJanusTypesList(session, model);
        }

        /// <summary>
        /// Reloads a model from the controller: optionally saves the current layout, replaces the
        /// cache entry with an empty one, shows the loading state and requests elements and
        /// stereotypes. Setting _shouldWorkerStopLoadingAnimation to false hands the animation to
        /// Fill, which the ListLoaded handler calls when the elements arrive.
        /// </summary>
        public void ForcefullRefresh(PlugInClone session, IModel model, bool saveCurrentState)
        {
            try
            {
                if (session == null)
                    return;

                _shouldWorkerStopLoadingAnimation = false;
                if (saveCurrentState )
                    Globals.ThisAddIn.SaveJanusLayout(session, model);
                CachedModels[model] = new ModelCacheElement(model);
                session.TaskPane.Janus.StartLoading(session, false);
                session.ApplicationController.LoadITableElementsList(model);
                session.ApplicationController.LoadIStereotypeList(model);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
        }

        /// <summary>
        /// Makes model the current one after a login: selects it in the combo box without
        /// triggering the handler, loads per-model settings for online models, stores the login in
        /// the document when i is a record index, and updates ribbon and tabs. i = 3 stores record
        /// 3 and enables the ribbon, -2 (from btnLogIn_Click) only enables, -1 does neither. The
        /// views themselves are not filled here.
        /// </summary>
        private void FetchDataAndFillJanus(PlugInClone session, IModel model, int i)
        {
            try
            {
                var janus = session.TaskPane;
                var janusComboBox = janus.Janus.janusComboBoxModel;
                janusComboBox.SelectionChanged -= janusComboBoxModel_SelectionChanged;
                janusComboBox.SelectedItem = model;
                janusComboBox.SelectionChanged += janusComboBoxModel_SelectionChanged;

                if (model != null && model.ModelType != ModelType.Offline)
                {
                    // Models and Repositories are read as parallel lists: the model's index in one
                    // picks its repository in the other.
                    if (session.ApplicationController.Models.Count > 0)
                    {
                        var index = session.ApplicationController.Models.IndexOf(model);
                        CurrentModelSettings =
                            new ThisAddIn.ModelSettings(model, session.ApplicationController.Repositories[index]);
                        GetModelSettings();
                    }
                }

                // Store a new session in the document XML structure.
                if (i > -1)
                {
                    // The record's XmlTag is replaced with the tag StoreLogginSessionInXML
                    // returns, and the record is then saved to the login file with that tag.
                    var container = LogInDataArray[i];

                    container.XmlTag = Globals.ThisAddIn.StoreLogginSessionInXML(session, container.UserName, container.Host, container.Port.ToString(), container.RepositoryName, container.ModelName, container.Role, container.ModelType.ToString(), i);
                    SaveLoginSettings(container);
                }

                // Re-enables login-or-fill handling of model combo selections that
                // btnLogginSession_Click turned off.
                _isSelectionOfModel = true;
                Globals.Ribbons.InnoreqRibbon.EnableRequirementCreation();
                Globals.Ribbons.InnoreqRibbon.IsInnovatorEnabled(session);
                if (i != -1)
                    Globals.Ribbons.InnoreqRibbon.IsInnovatorEnabled(session, true);

                janus.tabAddBuildingBlock.Visibility = Visibility.Visible;
                janus.tabCreateBuildingBlock.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                // On failure the error is reported, all models are logged out (a failure there is
                // ignored) and the model's partial load is undone.
                WindowManager.ShowError(Strings.MesageErrorLogin,
                                            Strings.SettingsBtnLogIn, MessageBoxButton.OK);

                try
                {
                    Globals.Ribbons.InnoreqRibbon.LogoutFromModels(session);
                }
                catch (Exception )
                {
                }
                DiscardModelLoading(session, model);
                
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
        }
        
        /// <summary>
        /// Returns the deepest node that is an ancestor of every given node, so setting it as root
        /// keeps them all visible. Each node's ancestor chain is stored from the top down and the
        /// chains are compared level by level up to the shortest length; e.g. parents [R, X] and
        /// [R, Y] agree only at level 0, giving R. An empty array, or a node without parents, gives
        /// null; an exception gives an empty TableElementNode. Only ancestors are returned, never
        /// the given nodes.
        /// </summary>
        private ITableElementNode GetRootSoThatNodesAreVisible(ITableElementNode[] nodes)
        {
            try
            {
                if (nodes == null || !nodes.Any())
                {
                    return null;
                }
                
                var parentsStores = nodes.Select(item => { return new List<ITableElementNode>(); }).ToList();

                #region store parents

                for (var i = 0; i < nodes.Length; i++)
                {

                    var parent = nodes[i].Parent;
                    while (parent != null)
                    {
                        // Inserting at 0 while walking up stores the chain root first, so index j
                        // is the same depth for every node.
                        parentsStores[i].Insert(0, parent);
                        parent = parent.Parent;
                    }
                }

                #endregion

                var minimumCount = parentsStores.Min(x => x.Count);

                ITableElementNode repr = null;

                #region siftr parents

                for (var j = 0; j < minimumCount; j++)
                {
                    var si = parentsStores[0][j];
                    for (var i = 1; i < parentsStores.Count; i++)
                    {
                        if (parentsStores[i].Count > j)
                        {
                            if (!si.Equals(parentsStores[i][j]))
                            {
                                return repr;
                            }
                        }
                    }
                    repr = si;
                }

                #endregion

                return repr;
            }
            catch (Exception)
            {
                return new TableElementNode();
            }
        }
        
        /// <summary>
        /// Passes the current VisibleItems to the views' show-all routine.
        /// </summary>
        public void ShowAllItems(PlugInClone session)
        {
            // set all elements visible
            session.TaskPane.Janus.ShowAllItems(VisibleItems);
        }



        /// <summary>
        /// Adds an element created offline to its model's tree, renames it in the logged-in model's
        /// tree to newUuid and marks the new UUID visible without refreshing the views. An element
        /// whose UUID is already cached is ignored. The parent must exist, since the element is
        /// appended to its Sons.
        /// </summary>
        public void AddOfflineRequirementToRoots(PlugInClone session, ITableElementNode element, string newUuid)
        {
            try
            {
                var requirement = element.Element;

                if (CachedModels[requirement.Model].Roots.ContainsUUID(requirement.UUID))
                    return;

                CachedModels[requirement.Model].Roots.AddTableElement(element as TableElementNode);
                // Subscribes the node so later value changes recompute its sync status in
                // item_CellValueChanged.
                element.ValueUpdated += item_CellValueChanged;

                element.Parent.Sons.Add(element as TableElementNode);
                CachedModels[session.TaskPane.Janus.LoggedInModel].Roots.ChangeNodeUUID(element, newUuid);

                AddToVisibleItems(session, newUuid, element.IsElementSupported, false);

            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);
            }
        }
        
        /// <summary>
        /// Adds a new element to its model's tree unless its UUID is already cached, appends it to
        /// its parent's Sons if not there yet (a null parent is allowed), and marks it visible.
        /// With doRefresh the views are refreshed before the visibility update and the element is
        /// focused afterwards.
        /// </summary>
        public void _AddNewRequirementToRoots(PlugInClone session, ITableElementNode element, bool doRefresh)
        {
            try
            {
                var requirement = element.Element;
                var parent = element.Parent;

                if (CachedModels[requirement.Model].Roots.ContainsUUID(requirement.UUID))
                    return;

                CachedModels[requirement.Model].Roots.AddTableElement(element as TableElementNode);
                element.ValueUpdated += item_CellValueChanged;
                
                if (parent != null && !parent.Sons.Contains(element))
                {
                    parent.Sons.Add(element as TableElementNode);
                }

                if (doRefresh)
                {
                    session.TaskPane.Janus.RefreshJanus(session);
                }
                AddToVisibleItems(session,requirement.UUID, element.IsElementSupported, true);
                if (doRefresh)
                {
                    session.TaskPane.Janus.treeView.FocusByUUID(requirement.UUID);
                    session.TaskPane.Janus.treeView.FocusGrid();
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);
            }
        }

        /// <summary>
        /// Inserts a new element next to brother in the cached tree (after it when insertAfter) and
        /// at position index in its parent's Sons, then refreshes the views and focuses it. The
        /// parent must not be null, and an index larger than Sons.Count throws; either failure is
        /// logged.
        /// </summary>
        public void _AddNewRequirementToRoots(PlugInClone session, ITableElementNode element, ITableElementNode brother, int index, bool insertAfter)
        {
            try
            {
                var requirement = element.Element;
                var parent = element.Parent;

                if (CachedModels[requirement.Model].Roots.ContainsUUID(requirement.UUID))
                    return;

                CachedModels[requirement.Model].Roots.InsertTableElement(element as TableElementNode, brother as TableElementNode, insertAfter);
                element.ValueUpdated += item_CellValueChanged;

                if (!parent.Sons.Contains(element))
                {
                    parent.Sons.Insert(index, element as TableElementNode);
                }
                AddToVisibleItems(session, requirement.UUID, element.IsElementSupported, true);
                session.TaskPane.Janus.RefreshJanus(session);
                session.TaskPane.Janus.treeView.FocusByUUID(requirement.UUID);
                session.TaskPane.Janus.treeView.FocusGrid();
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);
            }
        }

        /// <summary>
        /// Tells whether uuid belongs to the container selected in the container combo box. The
        /// all-containers entry, whose UUID is empty, accepts everything; a container missing from
        /// the cached tree accepts nothing; otherwise the answer is whether the ribbon's
        /// ExistingChilds list for that container holds uuid. Errors give false.
        /// </summary>
        public bool IsInCurrentContainer(PlugInClone session, IModel model, string uuid)
        {
            try
            {
                ITableElement currentContainer = null;
                var cb = session.TaskPane.Janus.janusComboBoxContainer;
                // SelectedItem is read on the combo box's own dispatcher thread when called from
                // elsewhere.
                if (!cb.Dispatcher.CheckAccess())
                {
                    cb.Dispatcher.Invoke(new Action(()=>
                    {
                        currentContainer = (ITableElement)cb.SelectedItem;
                    }));
                }
                else
                {
                    currentContainer = (ITableElement)cb.SelectedItem;
                }
                
                if (string.IsNullOrEmpty(currentContainer.UUID))
                    return true;

                if (!CachedModels[model].Roots.ContainsUUID(currentContainer.UUID))
                    return false;

                var container = CachedModels[model].Roots[currentContainer.UUID];
                var list = Globals.Ribbons.InnoreqRibbon.ExistingChilds(container, false);
                return  list.Contains(uuid);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings - IsInCurrentContainer", ex);
            }
            return false;
        }

        /// <summary>
        /// Adds uuid only if it is new and inside the current container, so elements outside the
        /// selected container stay hidden. showAll pushes the whole dictionary to both views even
        /// when nothing was added.
        /// </summary>
        public void AddToVisibleItems(PlugInClone session, string uuid, bool isRequirement, bool showAll)
        {
            if (!VisibleItems.ContainsKey(uuid) && IsInCurrentContainer(session, session.TaskPane.Janus.LoggedInModel, uuid))
            {
                VisibleItems.Add(uuid, isRequirement);
            }
            if (showAll)
            {
                session.TaskPane.Janus.treeView.ShowTheseUUIDS(VisibleItems);
                session.TaskPane.Janus.gridView.ShowTheseUUIDS(VisibleItems);
            }
        }

        /// <summary>
        /// Refreshes the views before removing uuid, then shows the reduced set in both views; a
        /// uuid not in the set changes nothing but the refresh.
        /// </summary>
        public void RemoveFromVisibleItems(PlugInClone session, string uuid)
        {
            session.TaskPane.Janus.RefreshJanus(session);
            
            if (VisibleItems.ContainsKey(uuid))
            {
                VisibleItems.Remove(uuid);
            }

            session.TaskPane.Janus.treeView.ShowTheseUUIDS(VisibleItems);
            session.TaskPane.Janus.gridView.ShowTheseUUIDS(VisibleItems);
        }

        /// <summary>
        /// Re-adds an element at stored positions. A positionRoots strictly between 0 and the root
        /// count inserts it there using oldUuid; any other value appends it. In the parent's Sons
        /// an existing entry moves to positionSons when that is a valid index, and a missing one is
        /// inserted there; e.g. Sons [a, b, c] with element b and positionSons 0 becomes [b, a, c].
        /// focus refreshes the views first and focuses the element afterwards.
        /// </summary>
        public void _AddNewRequirementToRoots(PlugInClone session, ITableElementNode element, int positionRoots, int positionSons, string oldUuid, bool focus)
        {
            try
            {
                var requirement = element.Element;
                var parent = element.Parent;

                if (CachedModels[requirement.Model].Roots.ContainsUUID(requirement.UUID))
                    return;
                if (positionRoots > 0 && positionRoots < CachedModels[requirement.Model].Roots.Count)
                {
                    CachedModels[requirement.Model].Roots.InsertTableElement(element as TableElementNode, positionRoots, oldUuid);
                }
                else
                {
                    CachedModels[requirement.Model].Roots.AddTableElement(element as TableElementNode);
                }

                var currentPosition = parent.Sons.IndexOf(element);
                // reorder and move element to another position only if after table element list sync process
                if (currentPosition >= 0 && positionSons < parent.Sons.Count)
                {
                    parent.Sons.Move(currentPosition, positionSons);
                }
                else if (currentPosition == -1)
                {
                    // Insert throws when positionSons exceeds Sons.Count; the catch logs it after
                    // the element was already added to the roots.
                    parent.Sons.Insert(positionSons, element);
                }

                element.ValueUpdated += item_CellValueChanged;
                if(focus)
                    session.TaskPane.Janus.RefreshJanus(session);
                AddToVisibleItems(session, requirement.UUID, element.IsElementSupported, true);
                if (focus)
                {
                    session.TaskPane.Janus.treeView.FocusByUUID(requirement.UUID);
                    session.TaskPane.Janus.treeView.FocusGrid();
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);
            }
        }

        /// <summary>
        /// With a non-empty stereotype list, only items whose stereotype UUID is listed are added;
        /// with none, any item that has an element is added. Dictionary.Add throws for a UUID
        /// already present; the exception is logged and the item is skipped.
        /// </summary>
        private void AddToVisible(List<string> allowedStereotypeUuids, ITableElementNode item)
        {
            try
            {
                if (allowedStereotypeUuids != null && allowedStereotypeUuids.Count > 0)
                {
                    if (allowedStereotypeUuids.Contains(item.ElementStereotype.Uuid))
                        VisibleItems.Add(item.Element.UUID, item.IsElementSupported);
                }
                else if (item.Element != null)
                {
                    VisibleItems.Add(item.Element.UUID, item.IsElementSupported);
                }

            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex);
            }
        }


        /// <summary>
        /// Walks the given nodes and all their descendants depth first, adding each through
        /// AddToVisible. A node is considered when the set is still empty or its element's UUID is
        /// not yet in it; children are visited whether or not the node itself was added. Null nodes
        /// and their subtrees are skipped.
        /// </summary>
        public void BuildItems(PlugInClone session, List<string> allowedTypes,params ITableElementNode[] node)
        {
            try
            {
                foreach (var item in node)
                {
                    if (item != null)
                    {
                        if ((item.Element != null && VisibleItems.Count > 0 && !VisibleItems.Keys.Contains(item.Element.UUID)) || VisibleItems.Count == 0)
                        {
                            AddToVisible(allowedTypes, item);
                        }

                        BuildItems(session, allowedTypes, item.Sons.ToArray());
                    }
                }

            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);
            }
        }

        /// <summary>
        /// Builds both views for a model from its cache entry: resets the fixed columns and puts
        /// them first, fills the views, makes only the sync action column editable, applies the
        /// stored or a default layout, rebuilds the container list, sets ribbon state, scans the
        /// document and applies the recorded document state. Offline models get no sync column and
        /// no type filter, and their visible items start from the placeholder root. A failure
        /// before the final refresh discards the model's load; the animation flag is reset in any
        /// case.
        /// </summary>
        private void Fill(PlugInClone session, IModel model)
        {
            bool resultOfLayout;
            var filled = false;
            try
            {
                var janusUserControl = session.TaskPane.Janus;
                var treeView = janusUserControl.treeView;
                var gridView = janusUserControl.gridView;

                CheckedColumns = new Dictionary<string, GridColumn>
                                     {
                                         {KVattrToString.ElNamedElementName, new GridColumn("Name", KVattrToString.ElNamedElementName, true)},
                                         {KVattrToString.ReqId, new GridColumn("ID", KVattrToString.ReqId, true)},
                                         {"Icon", new GridColumn("Icon", "Icon", true)},
                                         {"RequirementStatus", new GridColumn("Status", "RequirementStatus", true)},
                                     };    
                
                if (model.ModelType != ModelType.Offline)
                    CheckedColumns.Add("SyncrAction", new GridColumn("Syncr action", "SyncrAction", true));

                // Existing entries for the fixed columns are removed from the cached tree before
                // they are inserted again below.
                foreach (var checkedColumn in CheckedColumns)
                {
                    CachedModels[model].Roots.RemoveColumnsAndLabels(checkedColumn.Key);
                }

                //Insert status icon, action and name
                if (model.ModelType != ModelType.Offline)
                    CachedModels[model].Roots.InsertColumnsAndLabels(0, "SyncrAction", "Syncr action");
                // Each insert goes to position 0, so they run in reverse: afterwards the order is
                // Name, ID, Icon, Status, then Syncr action for online models.
                CachedModels[model].Roots.InsertColumnsAndLabels(0, "RequirementStatus", "Status");
                CachedModels[model].Roots.InsertColumnsAndLabels(0, "Icon", "Icon");
                CachedModels[model].Roots.InsertColumnsAndLabels(0, KVattrToString.ReqId, "ID");
                CachedModels[model].Roots.InsertColumnsAndLabels(0, KVattrToString.ElNamedElementName, "Name");

                // The second argument tells the views whether the model is offline.
                treeView.Fill(CachedModels[model].Roots, model.ModelType == ModelType.Offline);
                gridView.Fill(CachedModels[model].Roots, model.ModelType == ModelType.Offline);

                AttachChangedEventToUpdateSyncStatus(CachedModels[model].Roots);

                treeView.AddEnumValuesToCombo("SyncrAction", typeof(SyncronizationAction));
                gridView.AddEnumValuesToCombo("SyncrAction", typeof(SyncronizationAction));

                gridView.SetAllReadOnlyExcept(new List<string>
                                                  {
                                                      "SyncrAction"
                                                  });
                treeView.SetAllReadOnlyExcept(new List<string>
                                                  {
                                                      "SyncrAction"
                                                  });

                // false means no stored layout for this model; then every column is hidden first
                // and only the fixed ones are shown, with default widths, further down.
                resultOfLayout = Globals.ThisAddIn.LoadJanusLayout(session, model);
                if (!resultOfLayout)
                {
                    gridView.SetColVisibility(false);
                    treeView.SetColVisibility(false);
                }

                treeView.ChangeHierarchical(JanusView.JanusTree.HierarchicalType.AlwaysShowAndExpand);
                SetItemSourceForContainersList(session, model);

                // During a forced refresh the loading state is entered here and left at the end of
                // Fill.
                if (!_shouldWorkerStopLoadingAnimation)
                    session.TaskPane.Janus.StartLoading(session, false);

                if (model.ModelType != ModelType.Offline)
                    Globals.Ribbons.InnoreqRibbon.IsInnovatorEnabled(session, true);
                else
                {
                    janusUserControl.janusComboBoxModel.ItemsSource = null;
                    Globals.Ribbons.InnoreqRibbon.AddOflineTemplates();
                }

                // Every column of the model that is not fixed is added to CheckedColumns
                // unchecked, labeled from Roots.Labels, and hidden in the tree view. Fixed columns
                // are shown and, without a stored layout, get widths 50, 30 and 120 for the keys
                // "MERequirement_ReqId", "Icon" and "RequirementStatus"; other fixed keys keep
                // their width.
                foreach (var columnLabel in CachedModels[model].Roots.Columns)
                {
                    if(!CheckedColumns.ContainsKey(columnLabel))
                    { 
                        CheckedColumns.Add(columnLabel, new GridColumn(CachedModels[model].Roots.Labels[columnLabel], columnLabel, false));
                        treeView.SetColVisibility(columnLabel, false);
                    }
                    else
                    {
                        if (!resultOfLayout)
                        {
                            treeView.SetColVisibility(columnLabel, true);
                            gridView.SetColVisibility(columnLabel, true);
                        }
                        int width = 0;
                        switch (columnLabel)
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
                        if (width != 0 && !resultOfLayout)
                        {
                            treeView.SetColWidth(columnLabel, width);
                            gridView.SetColWidth(columnLabel, width);
                        }
                            
                    }
                }
                

                #region Layout settings

                // The column list box is set on its own dispatcher thread when Fill runs
                // elsewhere.
                if (!ColumnsDefined.janusListBoxColumns.Dispatcher.CheckAccess())
                {
                    ColumnsDefined.janusListBoxColumns.Dispatcher.Invoke(new Action(() => LayoutAdding(session, model, resultOfLayout)));
                }
                else
                {
                    LayoutAdding(session, model, resultOfLayout);
                }

                #endregion

                if (model.ModelType != ModelType.Offline)
                {
                    // Creation mode is first turned off and then turned on only for a configurator
                    // login.
                    Globals.Ribbons.InnoreqRibbon.SetCreationMode(session, false);
                    if (session.ApplicationController.IsLoginAsConfigurator(model))
                        Globals.Ribbons.InnoreqRibbon.SetCreationMode(session, true);
                }

                if (model.ModelType != ModelType.Offline)
                {
                    Globals.Ribbons.InnoreqRibbon._StoreAllTemplateForModel(session, model);
                }
                else
                {
                    Globals.Ribbons.InnoreqRibbon.IsInnovatorEnabled(session, false);
                    Globals.Ribbons.InnoreqRibbon.SetCreationMode(session,false);
                }

                #region Requirement Recognition

                // The recorder works on the cached tree and the active document's custom XML
                // parts; it reads the requirement data stored in the document, which the scan uses
                // and which is later applied back onto the tree.
                var documentRecorder = new WordDocumentStatusRecorderModel(session, model, CachedModels[model].Roots, item_CellValueChanged, session.TaskPane.OnlyInDocNodesFound, Globals.ThisAddIn.Application.ActiveDocument.CustomXMLParts);

                var xmlData = documentRecorder.GetAllRequirementsFromXmlWithData();

                ScanDocumentForRequirements(session, CachedModels[model].Roots, xmlData, documentRecorder);

                #endregion


                // exit if selection is active in scope of content control
                Globals.ThisAddIn.ExitSelectedRequirement(session, Globals.ThisAddIn.Application.Selection.Range.ParentContentControl);

                // special offline initialization
                if (model.ModelType == ModelType.Offline)
                {
                    // Offline models hide the type filter; BuildItems then starts at Roots[0], the
                    // placeholder root CreateOfflineModel adds, and uses the filter's Tag as the
                    // stereotype list.
                    janusUserControl.cbTypeFilter.Visibility = Visibility.Collapsed;
                    janusUserControl.labelTypes.Visibility = Visibility.Collapsed;
                    documentRecorder.ApplyRecordedDocumentState(xmlData);

                    this.BuildItems(session, janusUserControl.cbTypeFilter.Tag as List<string>, CachedModels[model].Roots[0]);

                    treeView.ShowTheseUUIDS(VisibleItems);
                    gridView.ShowTheseUUIDS(VisibleItems);
                }
                else
                {
                    janusUserControl.ChangeTypesControlVisibility(Visibility.Visible);
                    documentRecorder.ApplyRecordedDocumentState(xmlData);
                }


                janusUserControl.RefreshJanus(session);
                // From here on the views count as filled, so a later failure is logged without
                // discarding the model.
                filled = true;
                // If the stereotype combo still holds a stereotype of another model, the
                // stereotype list is reloaded once, and only when the workers are idle.
                if (model.ModelType != ModelType.Offline && session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.ItemsSource != null )
                {
                    foreach (var item in session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.Items)
                    {
                        var elementStereotype = item as IStereotype;
                        if (elementStereotype != null && !elementStereotype.Model.Equals(model))
                        {
                            RefreshStereotypeList(session, model);
                            break;
                        }
                    }

                    StereotypesChangeHelper.Instance.UpdateAllTemplatesForAllStereotypes(session, model);
                }
                if (!_shouldWorkerStopLoadingAnimation)
                    StopLoadingAnimation(session);
            }
            catch (Exception ex)
            {
                if(!filled)
                    DiscardModelLoading(session, model);
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
            finally
            {
                _shouldWorkerStopLoadingAnimation = true;
            }
        }

        /// <summary>
        /// Feeds the type filter combo with one entry per element type plus a leading all-elements
        /// entry that has no stereotypes.
        /// </summary>
        private void PopulateJanusTypesList(PlugInClone session, IModel model)
        {
            var connections = CachedModels[model].GetTypeConnection;
            connections.Insert(0, new TypeInterpreter() { Name = Strings.OtherAllElements, FilterName = Strings.OtherAllElements});
            session.TaskPane.Janus.ComboBoxForTypes_Populate(session, connections);
        }

        /// <summary>
        /// Without a stored layout, the current default layout is saved and the column chooser
        /// lists the CheckedColumns values in dictionary order; with one, it lists the tree view's
        /// visible columns.
        /// </summary>
        private void LayoutAdding(PlugInClone session, IModel model, bool resultOfLayout)
        {
            if (!resultOfLayout)
            {
                Globals.ThisAddIn.SaveJanusLayout(session, model);
                var columns = new ObservableCollection<GridColumn>();
                foreach (var column in CheckedColumns)
                {
                    columns.Add(column.Value);
                }
                ColumnsDefined.janusListBoxColumns.ItemsSource = columns;
            }
            else
            {
                ColumnsDefined.janusListBoxColumns.ItemsSource = session.TaskPane.Janus.treeView.GetVisibleColumnAndName();
            }

        }

        /// <summary>
        /// Skips the reload while workers are busy; the request is not queued for later.
        /// </summary>
        private void RefreshStereotypeList(PlugInClone session, IModel model)
        {
            if(!session.ApplicationController.WorkersIdle)
                return;
            session.ApplicationController.LoadIStereotypeList(model);
        }

        /// <summary>
        /// Rebuilds the container list while keeping the selected container. The handler is
        /// detached before the list is cleared; SetItemSourceForContainersList reattaches it and
        /// selects the all-containers entry, which applies that filter, and a previously selected
        /// specific container that still exists by UUID is selected again, applying its filter.
        /// </summary>
        public void UpdateItemSourceForContainersList(PlugInClone session, IModel model)
        {
            try
            {
                var cb = session.TaskPane.Janus.janusComboBoxContainer;
                var selectedContainer = (ITableElement) cb.SelectedItem;
                cb.SelectionChanged -= janusComboBoxContainer_SelectionChanged;
                
                ((List<ITableElement>)cb.ItemsSource).Clear();
                
                SetItemSourceForContainersList(session, model);

                if (!string.IsNullOrEmpty(selectedContainer.UUID))
                {
                    var list = (List<ITableElement>)cb.ItemsSource;
                    if (list != null  && list.Count > 0)
                    {
                        var element = list.FirstOrDefault(p => p.UUID.Equals(selectedContainer.UUID));
                        if (element != null)
                            cb.SelectedItem = element;
                    }
                }


            }
            catch(Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);
            }
        }

        /// <summary>
        /// Fills the container combo box from the controller's possible containers, sorted by
        /// StrName when there are at least two, with an all-containers entry (no UUID) put first.
        /// If getting the containers fails, only that entry is listed. Selecting index 0 with the
        /// handler attached runs janusComboBoxContainer_SelectionChanged, which applies the
        /// all-containers filter for online models.
        /// </summary>
        private void SetItemSourceForContainersList(PlugInClone session, IModel model)
        {
            try
            {
                var box = session.TaskPane.Janus.janusComboBoxContainer;
                var containerList = new List<ITableElement>();
                try
                {
                    containerList = session.ApplicationController.GetPossibleContainers(model);
                }
                catch
                {
                    
                }
                if (containerList.Count > 1)
                    containerList.Sort((p1, p2) => string.Compare(p1.StrName, p2.StrName));

                containerList.Insert(0, new TableElement() { StrName = Strings.OtherJanusAllContainer });
                // Detaching first keeps the handler from being subscribed twice, since it is added
                // again below.
                box.SelectionChanged -= janusComboBoxContainer_SelectionChanged;
                if (!box.Dispatcher.CheckAccess())
                {
                    box.Dispatcher.Invoke(new Action(()=>
                    {
                        box.ItemsSource = containerList;
                        box.SelectionChanged += janusComboBoxContainer_SelectionChanged;
                        box.SelectedIndex = 0;

                    }));
                }
                else
                {
                box.ItemsSource = containerList;
                box.SelectionChanged += janusComboBoxContainer_SelectionChanged;
                box.SelectedIndex = 0;
                }
            }
            catch(Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);

            }
        }

        /// <summary>
        /// Each call adds a subscription; subscribing the same node twice makes
        /// item_CellValueChanged run twice per update, and RemoveChangedEventToUpdateSyncStatus
        /// removes one subscription.
        /// </summary>
        public void AttachChangedEventToUpdateSyncStatus(ITableElementNode node)
        {
            node.ValueUpdated += this.item_CellValueChanged;
        }

        public void RemoveChangedEventToUpdateSyncStatus(ITableElementNode node)
        {
            node.ValueUpdated -= this.item_CellValueChanged;
        }

        /// <summary>
        /// Subscribes every node in the cached list; Fill calls it on each fill.
        /// </summary>
        private void AttachChangedEventToUpdateSyncStatus(TableElementNodeList roots)
        {
            try
            {
                foreach (var item in roots)
                {
                    item.ValueUpdated += item_CellValueChanged;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);

            }
        }

        /// <summary>
        /// Subscribes only the nodes whose flag in the dictionary is true.
        /// </summary>
        public void AttachChangedEventToUpdateSyncStatus(Dictionary<ITableElementNode, bool> nodeList)
        {
            try
            {
                foreach (var item in nodeList)
                {
                    if(item.Value)
                        item.Key.ValueUpdated += item_CellValueChanged;

                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);

            }
        }

        /// <summary>
        /// Subscribes to PropertyChanged of each cell value so that cell changes reach
        /// Value_PropertyChanged.
        /// </summary>
        public void AttachPropertyChangeToCells(ITableElement node)
        {
            foreach (var cell in node.Cells)
            {
                cell.Value.PropertyChanged += Value_PropertyChanged;
            }
        }

        /// <summary>
        /// Forwards a changed cell to the document. The session is found from the cell's model and
        /// this control's hash code; nothing happens without one or while the task pane's
        /// IsBindingFromWord is set. The matching cell is taken from the cached root with the same
        /// UUID in the logged-in model and passed to DataBindingFromServer.
        /// </summary>
        private void Value_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                var cell = sender as ITableCell;
                if (cell != null)
                {
                    var session = DocumentSessionManager.Instance.SearchForSession(cell.TableElement.Model, this.GetHashCode());
                    if (session == null || session.TaskPane.IsBindingFromWord)
                    {
                        return;
                    }

                    var uuid = cell.TableElement.UUID;
                    if (CachedModels[session.TaskPane.Janus.LoggedInModel].Roots.ContainsUUID(uuid))
                    {
                        var currentRoot = CachedModels[session.TaskPane.Janus.LoggedInModel].Roots[uuid];
                        if (currentRoot == null || currentRoot.Element == null)
                            return;
                        if(!currentRoot.Element.Cells.ContainsKey(cell.UUID))
                            return;

                        var currentCell = currentRoot.Element.Cells[cell.UUID];
                       
                        Globals.ThisAddIn.DataBindingFromServer(session, currentCell, currentRoot.Element);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Value changed", ex);
            }
        }

        /// <summary>
        /// Recomputes a node's sync status when one of its values changes, then refreshes that node
        /// in the views. Offline models are skipped. Changes to IsDisplayed, and to Status or
        /// SyncrAction while the node's UpdateFromServer is set, leave the status untouched and
        /// only refresh.
        /// </summary>
        public void item_CellValueChanged(object sender, ValueUpdatedEventArgs e)
        {
            try
            {
                var node = sender as ITableElementNode;
                if (node == null)
                    return;

                var session = DocumentSessionManager.Instance.SearchForSession(node.Element.Model, this.GetHashCode());
                if (node.Element.Model.ModelType == ModelType.Offline)
                {
                    return;
                }
                
                if (!(e.PropertyName.Equals("Status") && node.UpdateFromServer) &&
                    !e.PropertyName.Equals("IsDisplayed") &&
                    !(e.PropertyName.Equals("SyncrAction") && node.UpdateFromServer))
                {
                    // IsSyncronizedWithCache returns a nullable bool: true, false or no value,
                    // each handled below.
                    var isSynchronized = session.ApplicationController.IsSyncronizedWithCache(node.Element);

                    // UpdateFromServer is saved and restored in finally, so whatever assigning
                    // Status does to the flag, the node leaves this method with its previous
                    // value.
                    bool lastUpdateState = node.UpdateFromServer;

                    try
                    {
                        // A node the cache reports as changed but the repository reports as
                        // matching is marked Synchronized directly; the return also skips the view
                        // refresh at the end.
                        if (node.LastRepositoryStatus != SyncronizationStatus.Synchronized && isSynchronized == false && session.ApplicationController.IsSyncronizedWithRepository(node.Element))
                        {
                            node.Status = SyncronizationStatus.Synchronized;
                            return;
                        }

                        // true combines Synchronized with the last repository status; false
                        // combines Modified, or IsNew if the node already is new; no value
                        // combines IsNew. E.g. a new node edited again stays IsNew instead of
                        // becoming Modified.
                        if (isSynchronized.HasValue)
                        {
                            if (isSynchronized.Value)
                            {
                                node.Status =
                                    session.ApplicationController.GetCombinedSyncStatus(SyncronizationStatus.Synchronized,
                                                                                            node.LastRepositoryStatus);
                            }
                            else
                            {
                                node.Status =
                                    session.ApplicationController.GetCombinedSyncStatus(node.Status !=
                                                                                            SyncronizationStatus.
                                                                                                IsNew
                                                                                            ? SyncronizationStatus.Modified
                                                                                            : SyncronizationStatus.
                                                                                                  IsNew,
                                                                                            node.LastRepositoryStatus);
                            }
                        }
                        else
                        {
                            node.Status =
                                session.ApplicationController.GetCombinedSyncStatus(SyncronizationStatus.IsNew,
                                                                                        node.LastRepositoryStatus);
                        }
                    }
                    finally
                    {
                        node.UpdateFromServer = lastUpdateState;
                    }
                }
                session.TaskPane.Janus.RefreshJanus(session, node);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);
            }
        }

        /// <summary>
        /// Applies the newly selected container as filter with the loading animation; nothing
        /// happens without a session, task pane or logged-in model, for offline models, or when no
        /// item was added.
        /// </summary>
        private void janusComboBoxContainer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Read the UUID from the document.
                var uuid = Globals.ThisAddIn.GetUUIDOfDocument();
                // Access the current session
                var session = DocumentSessionManager.Instance.SessionGet(uuid);
                
                var comboBoxContainer = sender as ComboBox;
                if (session == null || session.TaskPane == null || session.TaskPane.Janus.LoggedInModel == null || (session.TaskPane.Janus.LoggedInModel != null && session.TaskPane.Janus.LoggedInModel.ModelType == ModelType.Offline))
                    return;
                
                if (e.AddedItems.Count == 0)
                    return;

                ApplyContainerFilter(session, ((ITableElement) e.AddedItems[0]).UUID, comboBoxContainer, true);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
        }

        /// <summary>
        /// Rebuilds VisibleItems for a container and shows it. A container found in the cached tree
        /// becomes the root and its subtree is filtered by the type filter's stereotype list.
        /// Otherwise, with the all-containers entry selected, every listed container found in the
        /// tree is collected, their subtrees filtered, and the common ancestor from
        /// GetRootSoThatNodesAreVisible becomes the root; any other selection shows an empty set.
        /// </summary>
        public void ApplyContainerFilter(PlugInClone session, string containerUuid, ComboBox comboBox, bool showLoadingAnimation)
        {
            var janusUserControl = session.TaskPane.Janus;
            var treeView = janusUserControl.treeView;
            var gridView = janusUserControl.gridView;

            if(showLoadingAnimation)
                janusUserControl.StartLoading(session);
            

            ITableElementNode node = CachedModels[janusUserControl.LoggedInModel].Roots[containerUuid];
            VisibleItems.Clear();
            if (node != null)
            {
                RootNodes = new List<ITableElementNode> { node };
                BuildItems(session, janusUserControl.cbTypeFilter.Tag as List<string>, RootNodes.ToArray());
                treeView.ShowTheseUUIDS(VisibleItems);
                gridView.ShowTheseUUIDS(VisibleItems);
                treeView.SetAsRoot(node as TableElementNode);
                gridView.SetAsRoot(node as TableElementNode);
            }
            else
            {
                // if no container, take allocated container for list
                if (comboBox.SelectedIndex == 0)
                {
                    // Index 0 is the all-containers entry itself, so collection starts at 1.
                    var uuIds = new List<string>();
                    for (int i = 1; i < comboBox.Items.Count; i++)
                    {
                        uuIds.Add(((ITableElement)comboBox.Items[i]).UUID);
                    }
                    RootNodes = new List<ITableElementNode>();
                    foreach (var id in uuIds)
                    {
                        var nodePart = CachedModels[janusUserControl.LoggedInModel].Roots[id];
                        if(nodePart != null)
                            RootNodes.Add(nodePart);
                    }
                    BuildItems(session, janusUserControl.cbTypeFilter.Tag as List<string>, RootNodes.ToArray());
                    treeView.ShowTheseUUIDS(VisibleItems);
                    gridView.ShowTheseUUIDS(VisibleItems);
                    treeView.SetAsRoot(GetRootSoThatNodesAreVisible(RootNodes.ToArray()) as TableElementNode);
                    gridView.SetAsRoot(GetRootSoThatNodesAreVisible(RootNodes.ToArray()) as TableElementNode);
                
                }
                else
                {
                    VisibleItems = new Dictionary<string, bool>();
                    treeView.ShowTheseUUIDS(VisibleItems);
                    gridView.ShowTheseUUIDS(VisibleItems);
                }
            }

            if(showLoadingAnimation)
                StopLoadingAnimation(session);
        }

        /// <summary>
        /// Records the enabled state of the login list, the session button and the forget button on
        /// the session, then puts both views into loading state, even if recording fails. A second
        /// call replaces the earlier record.
        /// </summary>
        private void StartLoadingAnimation(PlugInClone session)
        {
            if (session == null || session.TaskPane == null || session.TaskPane.Settings == null)
                return;

            try
            {
                session.ButtonStateRecorder = new RecordControlState();
                session.ButtonStateRecorder.RecordState(ListViewLogInData);
                session.ButtonStateRecorder.RecordState(btnLogginSession);
                session.ButtonStateRecorder.RecordState(btnForget);
            }
            catch
            {
            }
            finally
            {
                session.TaskPane.Janus.gridView.StartedLoading();
                session.TaskPane.Janus.treeView.StartedLoading();
            }
        }

        /// <summary>
        /// Restores the states saved by StartLoadingAnimation once and clears the record, so a
        /// second call only stops the loading display; the views leave loading state even if
        /// restoring fails.
        /// </summary>
        public void StopLoadingAnimation(PlugInClone session)
        {
            if (session == null || session.TaskPane == null || session.TaskPane.Settings == null)
                return;

            try
            {
                if (session.ButtonStateRecorder != null)
                {
                    session.ButtonStateRecorder.SetRecordedState(ListViewLogInData);
                    session.ButtonStateRecorder.SetRecordedState(btnLogginSession);
                    session.ButtonStateRecorder.SetRecordedState(btnForget);
                    session.ButtonStateRecorder = null;
                }

            }
            catch
            {
            }
            finally
            {

                session.TaskPane.Janus.StopLoading(session);
            }
        }

        /// <summary>
        /// Returns true when the caller must stop because a template is being created or edited.
        /// The check applies only when the edit-template button is disabled (read from the ribbon
        /// for the current session, else from the session's recorded state) and creation mode holds
        /// an edited template. modelToAdd, the previous model from
        /// janusComboBoxModel_SelectionChanged, is then reselected without the handler; in editing
        /// mode leaving the template decides, otherwise the user's answer does.
        /// </summary>
        private bool CheckForCreationOfTemplateInProgress(PlugInClone session, ComboBox comboBox, object modelToAdd)
        {
            var equality = Globals.Ribbons.InnoreqRibbon.VerifyIfCurrentSession(session);
            
            if (equality && !Globals.Ribbons.InnoreqRibbon.buttonRibbonEditTemplate.Enabled ||
                !equality && !session.GetEnabledForItem(Globals.Ribbons.InnoreqRibbon.buttonRibbonEditTemplate.Id, Globals.Ribbons.InnoreqRibbon.buttonRibbonEditTemplate.Enabled))
            {
                if (Globals.Ribbons.InnoreqRibbon.IsCreationModeAllowed(session) && session.TaskPane.CreateBuildingBlock.EditedTemplate != null)
                {

                    if (modelToAdd != null && comboBox != null)
                    {
                        comboBox.SelectionChanged -= janusComboBoxModel_SelectionChanged;
                        comboBox.SelectedItem = modelToAdd;
                        comboBox.SelectionChanged += janusComboBoxModel_SelectionChanged;
                    }
                    if (session.TaskPane.CreateBuildingBlock.IsEditingMode)
                    {
                        // ExitingAnEditedTemplate returning true lets the caller go ahead; false
                        // keeps it stopped.
                        if (Globals.ThisAddIn.ExitingAnEditedTemplate(session, true))
                            return false;
                        return true;
                    }
                    else
                    {
                        if (
                            WindowManager.ShowWarning(
                                Strings.MessageModelChangeWhileCreatingTemplate,
                                Strings.SyncWinBtnSync, MessageBoxButton.YesNo, false) == MessageBoxResult.Yes)
                        {
                            // Yes switches the tab visibility and lets the caller proceed; No
                            // stops it.
                            Globals.Ribbons.InnoreqRibbon.TabCreateVisibility(session);
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Handles a change in the model combo box. After the template check the new item is
        /// reselected without the handler, since the check may have put the previous one back. A
        /// ComboBoxItem entry opens the login dialog and logs in; a model entry saves the previous
        /// model's layout and fills the views for the new one. Any failure discards the newly
        /// selected model's load.
        /// </summary>
        private void janusComboBoxModel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Read the UUID from the document.
            var uuid = Globals.ThisAddIn.GetUUIDOfDocument();
            // Access the current session
            var originSession = DocumentSessionManager.Instance.SessionGet(uuid);
            try
            {
                if (_alreadySelected)
                {
                    _alreadySelected = false;
                    return;
                }
                
                var comboBoxModel = (ComboBox)sender;

                if (e.AddedItems.Count == 0)
                    return;
                var modelToAdd = e.AddedItems[0];
                if (e.RemovedItems.Count > 0)
                {
                    if (CheckForCreationOfTemplateInProgress(originSession, comboBoxModel, e.RemovedItems[0]))
                    {
                         return;
                    }
                    comboBoxModel.SelectionChanged -= janusComboBoxModel_SelectionChanged;
                    comboBoxModel.SelectedItem = modelToAdd;
                    comboBoxModel.SelectionChanged += janusComboBoxModel_SelectionChanged;
                }

                if (_isSelectionOfModel)
                {
                    if (comboBoxModel.SelectedItem is ComboBoxItem)
                    {

                        if (!LicenseHelper.IsValidLicense)
                            return;

                        string currentModelName = null;
                        string currentRepository = null;
                        if (CurrentModelSettings != null && CurrentModelSettings.Model != null) 
                        {
                            currentModelName = CurrentModelSettings.Model.Name;
                            currentRepository = CurrentModelSettings.Model.Repository;
                        }
                        // The dialog is prefilled with the current settings' model name and
                        // repository when those are set.
                        var wdog = new RenmeNia.Dialog.Public.Login.LogWindow(LicenseManager.Instance.LicenseServer, currentModelName, currentRepository) { ShowInTaskbar = true, ResizeMode = ResizeMode.NoResize };
                        wdog.ShowDialog();
                        if (wdog.DialogResult == true)
                        {
                            // A login whose id carries a Locale is refused with an error and, if
                            // the dialog already logged in, logged out again.
                            if (wdog.Model.Login.AsExcellence.LoginId.Locale != null)
                            {
                                RenmeNia.Windows.StandardDialog.Msg.Error(Strings.ErrorNoDisplayLanguage);
                                if (wdog.DidLogin)
                                {
                                    wdog.Model.Logout();
                                }
                                return;
                            }
                        
                            LicenseHelper.RegisterLicense();
                            LogInDataInSettings logInDataSettingsInstance = null;
                            IModel model;
                            try
                            {
                                // A model that already has a login is reported and the handler
                                // stops.
                                model = originSession.ApplicationController.SetLogin(wdog.Model, LicenseManager.Instance);
                            }
                            catch (ModelHasLoginException ex)
                            {
                                WindowManager.ShowError(ex.Message, Strings.MessageTitleChangeModel, MessageBoxButton.OK);
                                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
                                return;
                            }

                            btnLogIn.IsEnabled = false;
                            btnLogOut.IsEnabled = true;

                            // Only the last path segment of the repository is kept for matching
                            // and storing: e.g. "C:\repos\Main" becomes "Main" on Windows, and a
                            // name without separator stays as it is.
                            var firstRepoName = model.Repository;
                            if (firstRepoName.Contains(Path.DirectorySeparatorChar))
                            {
                                var rootPos = firstRepoName.LastIndexOf(Path.DirectorySeparatorChar);
                                firstRepoName = firstRepoName.Substring(rootPos + 1);
                            }

                            // search login data for update or add to combobox
                            var login = wdog.Model.AsExcellenceModel.Login.AsExcellence.LoginId;
                            // A record matches by model name, model type compared as text, and
                            // trimmed repository name; the first match is reused.
                            foreach (LogInDataInSettings loginData in LogInDataArray)
                            {
                                if (loginData.ModelName.Equals(wdog.Model.Name))
                                {
                                    if (loginData.ModelType.ToString().Equals(wdog.Model.ModelType.ToString()) &&
                                        loginData.RepositoryName.Equals(firstRepoName))
                                    {
                                        logInDataSettingsInstance = loginData;
                                        break;
                                    }
                                }
                            }

                            var indexOfLastAddedLoginDataOrCurrentOnLogginLoadedFromSettings = -1;
                            // A new record is added and its index handed to FetchDataAndFillJanus,
                            // which stores it in the document; an existing record is only marked
                            // logged in and keeps index -1, so nothing is stored again.
                            if (logInDataSettingsInstance == null)
                            {
                                indexOfLastAddedLoginDataOrCurrentOnLogginLoadedFromSettings = _AddNewLogInData(originSession, login.MdlUser != null ? login.MdlUser.DisplayName : (login.MdlAdmin != null ? login.MdlAdmin.DisplayName : login.DisplayName), login.RoleName,
                                                wdog.Model.Server.LicenseServer.Host, wdog.Model.Server.LicenseServer.Port,
                                                model, firstRepoName,
                                                SessionStatus.IsLoggedIn);
                                _ClearModelSelectionFromSettings(originSession);
                                btnLogIn.IsEnabled = false;
                                btnLogOut.IsEnabled = false;
                                ListViewLogInData.Items.Refresh();
                            }
                            else
                            {
                                logInDataSettingsInstance.Status = SessionStatus.IsLoggedIn;
                                _ClearModelSelectionFromSettings(originSession);
                                btnLogIn.IsEnabled = false;
                                btnLogOut.IsEnabled = false;
                                ListViewLogInData.Items.Refresh();
                            }

                            // The layout of the model being left is saved before the new one
                            // becomes current.
                            if (e.RemovedItems.Count > 0)
                            {
                                Globals.ThisAddIn.SaveJanusLayout(originSession, e.RemovedItems[0] as IModel);
                            }

                            FetchDataAndFillJanus(originSession, model, indexOfLastAddedLoginDataOrCurrentOnLogginLoadedFromSettings);
                        }
                        else
                        {
                            // Dialog cancelled: the previous model is put back without running
                            // this handler.
                            comboBoxModel.SelectionChanged -= janusComboBoxModel_SelectionChanged;
                            comboBoxModel.SelectedItem = e.RemovedItems[0];
                            comboBoxModel.SelectionChanged += janusComboBoxModel_SelectionChanged;
                        }
                    }
                    else
                    {
                        if (e.RemovedItems.Count > 0)
                        {
                            var modelToStore = e.RemovedItems[0] as IModel;
                            if (modelToStore != null)
                                Globals.ThisAddIn.SaveJanusLayout(originSession, modelToStore);

                        }
                        //on change of model in combobox
                        Fill(originSession, e.AddedItems[0] as IModel);
                    }
                }
            }
            catch (Exception ex)
            {
                // Discards the load of the newly selected model; the raw message is shown only
                // when the inner exception is a license server error.
                DiscardModelLoading(originSession, e.AddedItems[0] as IModel);
                if(ex.InnerException != null && ex.InnerException is RenmeNia.API.srv.protocol.LicSrvErrorException)
                    WindowManager.ShowError(ex.Message, Strings.SettingsBtnLogIn, MessageBoxButton.OK);
                
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
        }

        /// <summary>
        /// Logs in through the dialog. It stops while a template is in progress, without a valid
        /// license, or while the views are loading. The dialog is prefilled from the selected
        /// record, or the first one. A matching stored record takes the current user and role and
        /// is saved to the login file and the document; otherwise a new record is added. The model
        /// then becomes current through FetchDataAndFillJanus.
        /// </summary>
        private void btnLogginSession_Click(object sender, RoutedEventArgs e)
        {
            // Read the UUID from the document.
            var uuid = Globals.ThisAddIn.GetUUIDOfDocument();
            // Access the current session
            var session = DocumentSessionManager.Instance.SessionGet(uuid);
            try
            {
                if (this.CheckForCreationOfTemplateInProgress(session, null, null))
                {
                    return;
                }

                if (!LicenseHelper.IsValidLicense)
                    return;

                if (IsJanusLoading(session))
                {
                    return;
                }

                // CLEAR SETTINGS CONTROL with INSTANCE
                Button btn = sender as Button;
                if (btn != null)
                {
                    LicenseHelper.RegisterLicense();
                    RenmeNia.Dialog.Public.Login.LogWindow wdog;
                    // The wait cursor covers only creating the dialog, not the time it is shown.
                    using (new OverrideCursor(Cursors.Wait))
                    {
                        string modelName = null;
                        string repository = null;

                        var currentLoginData = (LogInDataInSettings)ListViewLogInData.SelectedItem;
                        if (currentLoginData == null && ListViewLogInData.Items.Count > 0)
                        {
                            currentLoginData = (LogInDataInSettings)ListViewLogInData.Items[0];
                        }

                        if (currentLoginData != null)
                        {
                            modelName = currentLoginData.ModelName;
                            repository = currentLoginData.RepositoryName;
                        }

                        wdog = new RenmeNia.Dialog.Public.Login.LogWindow(LicenseManager.Instance.LicenseServer, modelName, repository) { ShowInTaskbar = true, ResizeMode = ResizeMode.NoResize };

                    }

                    wdog.ShowDialog();

                    if (wdog.DialogResult == true)
                    {
                        if(wdog.Model.Login.AsExcellence.LoginId.Locale != null)
                        {
                            RenmeNia.Windows.StandardDialog.Msg.Error(Strings.ErrorNoDisplayLanguage);
                            if (wdog.DidLogin)
                            {
                                wdog.Model.Logout();
                            }
                            return;
                        }
                        LogInDataInSettings logInDataSettingsInstance = null;
                        IModel model;
                        try
                        {
                            model = session.ApplicationController.SetLogin(wdog.Model, LicenseManager.Instance);
                        }
                        catch (ModelHasLoginException ex)
                        {
                            WindowManager.ShowError(ex.Message, Strings.SettingsBtnLogIn, MessageBoxButton.OK);
                            ApplicationLogManager.AddInError_TaskPane("Settings", ex);
                            return;
                        }

                        btnLogIn.IsEnabled = false;
                        btnLogOut.IsEnabled = true;

                        var firstRepoName = model.Repository;
                        if (firstRepoName.Contains(Path.DirectorySeparatorChar))
                        {
                            var rootPos = firstRepoName.LastIndexOf(Path.DirectorySeparatorChar);
                            firstRepoName = firstRepoName.Substring(rootPos + 1);
                        }

                        // search login data for update or add to combobox
                        var login = wdog.Model.AsExcellenceModel.Login.AsExcellence.LoginId;
                        foreach (LogInDataInSettings loginData in LogInDataArray)
                        {
                            if (loginData.ModelName.Equals(wdog.Model.Name))
                            {
                                if (loginData.ModelType.ToString().Equals(wdog.Model.ModelType.ToString()) &&
                                    loginData.RepositoryName.Equals(firstRepoName))
                                {
                                    // The matching record takes the new role and user and is saved
                                    // to both stores before it becomes the current record.
                                    loginData.Role = login.RoleName;
                                    loginData.UserName = login.MdlUser != null ? login.MdlUser.DisplayName : (login.MdlAdmin != null ? login.MdlAdmin.DisplayName : login.DisplayName);
                                    // if not selected user as is from settings
                                    SaveLoginSettings(loginData);
                                    Globals.ThisAddIn.UpdateStoredSessionInXML(session, loginData.UserName, loginData.Role, loginData.RepositoryName, loginData.XmlTag);
                                    logInDataSettingsInstance = loginData;
                                    break;
                                }
                            }
                        }

                        var indexOfLastAddedLoginDataOrCurrentOnLogginLoadedFromSettings = -1;
                        if (logInDataSettingsInstance == null)
                        {
                            indexOfLastAddedLoginDataOrCurrentOnLogginLoadedFromSettings =
                                _AddNewLogInData(session, login.MdlUser != null ? login.MdlUser.DisplayName : (login.MdlAdmin != null ? login.MdlAdmin.DisplayName : login.DisplayName), login.RoleName,
                                    wdog.Model.Server.LicenseServer.Host,
                                    wdog.Model.Server.LicenseServer.Port, model,
                                    firstRepoName, SessionStatus.IsLoggedIn);
                            // When adding failed (-1), row 0 is selected instead and the logout
                            // button stays disabled.
                            ListViewLogInData.SelectedIndex = indexOfLastAddedLoginDataOrCurrentOnLogginLoadedFromSettings > - 1 ? indexOfLastAddedLoginDataOrCurrentOnLogginLoadedFromSettings : 0;
                            btnLogIn.IsEnabled = false;
                            btnLogOut.IsEnabled = indexOfLastAddedLoginDataOrCurrentOnLogginLoadedFromSettings > -1;
                            ListViewLogInData.Items.Refresh();
                        }
                        else
                        {
                            logInDataSettingsInstance.Status = SessionStatus.IsLoggedIn;
                            ListViewLogInData.SelectedIndex = LogInDataArray.IndexOf(logInDataSettingsInstance);
                            btnLogIn.IsEnabled = false;
                            btnLogOut.IsEnabled = false;
                            ListViewLogInData.Items.Refresh();
                        }


                        // Held false until FetchDataAndFillJanus resets it, so model combo changes
                        // in between neither log in nor fill.
                        _isSelectionOfModel = false;
                        if (session.TaskPane.Janus.LoggedInModel != null)
                        {
                            Globals.ThisAddIn.SaveJanusLayout(session, session.TaskPane.Janus.LoggedInModel);
                        }
                        FetchDataAndFillJanus(session, model, indexOfLastAddedLoginDataOrCurrentOnLogginLoadedFromSettings);

                        Globals.Ribbons.InnoreqRibbon.buttonRibbonEinstellungen.Enabled = true;

                    }
                }
            }
            catch (RenmeNia.API.net.InoNetException ex)
            {
                WindowManager.ShowError(ex.Message, Strings.SettingsBtnLogIn, MessageBoxButton.OK);
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
            catch (Exception ex)
            {
                // Other errors show the license server message as it is or the generic login error
                // with the inner message, then all models are logged out, ignoring failures there.
                if (ex.InnerException != null && ex.InnerException.GetType().Equals(typeof(RenmeNia.API.srv.protocol.LicSrvErrorException)))
                {
                    WindowManager.ShowError(ex.Message, 
                        Strings.SettingsBtnLogIn, MessageBoxButton.OK);
                }
                else
                {
                    WindowManager.ShowError(Strings.MesageErrorLogin + Environment.NewLine + (ex.InnerException != null ? ex.InnerException.Message : ex.Message),
                                            Strings.SettingsBtnLogIn, MessageBoxButton.OK);
                }
                try
                {
                    Globals.Ribbons.InnoreqRibbon.LogoutFromModels(session);
                }
                catch (Exception)
                {
                }
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);
            }
        }

        /// <summary>
        /// Fills txtUsername for a record. If a current login of this model has a HostDisplay
        /// containing this machine's fully qualified host name, only that login's user is offered.
        /// Otherwise every user with a current login gets the OtherInfoLoginAccount suffix, which
        /// btnLogIn_Click refuses and for which txtUsername_SelectionChanged loads no roles. A
        /// single user is selected and locked; with several, the record's user is selected in plain
        /// or suffixed form.
        /// </summary>
        private void FilterUsersForSession(PlugInClone session, LogInDataInSettings logginSession)
        {
            var users = session.ApplicationController.GetAllUsers(logginSession.RepositoryName, logginSession.ModelName, logginSession.ModelType);
            var logins = session.ApplicationController.GetCurrentLogins(logginSession.RepositoryName, logginSession.ModelName, logginSession.ModelType);
            // Optimization for windows user
            var currentHostOnly = logins.Where(o => o.HostDisplay != null && o.HostDisplay.Contains(RenmeNia.API.util.SystemUtils.FQHostName)).ToList();
            if (currentHostOnly.Count > 0)
            {
                users.Clear();
                users.Add(currentHostOnly[0].UserName);
            }
            else
            {
                foreach (Login login in logins)
                {
                    int index = users.IndexOf(login.UserName);
                    users[index] = login.UserName + Strings.OtherInfoLoginAccount;
                }
            }
            foreach (var user in users)
            {
                txtUsername.Items.Add(user);
            }
            if (users.Count == 1)
            {
                // With txtUsername_SelectionChanged attached, this selection loads the user's
                // roles into txtRole.
                txtUsername.SelectedIndex = 0;
                txtUsername.IsEnabled = false;
            }
            else
            {
                var nameRaw = logginSession.UserName;
                var name = logginSession.UserName + Strings.OtherInfoLoginAccount;
                if (txtUsername.Items.Contains(nameRaw))
                {
                    txtUsername.SelectedItem = nameRaw;
                    return;
                }
                if (txtUsername.Items.Contains(name))
                {
                    txtUsername.SelectedItem = name;
                }
            }
        }

        /// <summary>
        /// Shows the selected record in the edit fields. Logged-out records unlock password, user,
        /// role and login; logged-in ones lock all but the role, whose changes go through
        /// txtRole_SelectionChanged. The role handler is detached while users and roles are
        /// refilled, then the stored role, or the first, is selected. A record for another model
        /// than the current settings' model is fetched and filled. Clearing the selection disables
        /// forget, and also login and logout when no model name is shown.
        /// </summary>
        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // The busy cursor token is released in finally.
            var token = RenmeNia.Util.Windows.MouseCursor.RegisterUntimedBusyObject(this);

            try
            {
                // Read the UUID from the document.
                var uuid = Globals.ThisAddIn.GetUUIDOfDocument();
                // Access the current session
                var session = DocumentSessionManager.Instance.SessionGet(uuid);

                if (e.AddedItems.Count > 0)
                {
                    // Detached so refilling txtRole here does not change the role on the
                    // controller.
                    txtRole.SelectionChanged -= txtRole_SelectionChanged;

                    txtRole.Items.Clear();
                    txtRole.Text = "";
                    txtUsername.Items.Clear();
                    txtUsername.Text = "";

                    var file = (LogInDataInSettings)e.AddedItems[0];

                    txtHost.Text = file.Host;
                    txtPort.Text = file.Port.ToString();
                    txtReposit.Text = file.RepositoryName;
                    txtModel.Text = file.ModelName;
                    password.Password = "";
                    btnForget.IsEnabled = true;
                    switch (file.Status)
                    {
                        case SessionStatus.IsLoggedOut:
                            password.Background = Brushes.AntiqueWhite;
                            password.IsEnabled = true;
                            txtUsername.IsEnabled = true;
                            txtRole.IsEnabled = true;
                            btnLogIn.IsEnabled = true;
                            btnLogOut.IsEnabled = false;
                            break;
                        case SessionStatus.IsLoggedIn:
                            password.Background = txtHost.Background;
                            password.IsEnabled = false;
                            txtUsername.IsEnabled = false;
                            txtRole.IsEnabled = true;
                            btnLogIn.IsEnabled = false;
                            btnLogOut.IsEnabled = true;
                            break;
                    }

                    FilterUsersForSession(session, file);

                    if (txtUsername.Items.Count > 0)
                    {
                        if (txtRole.Items.Contains(file.Role))
                        {
                            txtRole.SelectedItem = file.Role;
                        }
                        else if (txtRole.Items.Count > 0)
                        {
                            txtRole.SelectedIndex = 0;
                        }
                    }

                    txtRole.SelectionChanged += txtRole_SelectionChanged;

                    // Only a record for another model than the current settings' model reloads the
                    // views; index -1 stores nothing in the document.
                    if (!file.Model.Equals(CurrentModelSettings.Model))
                    {
                        FetchDataAndFillJanus(session, file.Model, -1);
                        Fill(session, file.Model);
                    }
                }
                else
                {
					// We come into this code section because the added item is null --> point of reference
                    //if there is not selection from settings and model has line in settings
                    if (string.IsNullOrEmpty(txtModel.Text))
                    {
                        btnLogIn.IsEnabled = false;
                        btnLogOut.IsEnabled = false;
                    }
                    btnForget.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
            finally
            {
                RenmeNia.Util.Windows.MouseCursor.UnregisterUntimedBusyObject(token);
            }
        }

        /// <summary>
        /// Forgets the selected record: logs it out if logged in, removes it from the document,
        /// login file, list and array, then refills the views for the first model in CachedModels.
        /// With an empty cache, First throws and the error is logged.
        /// </summary>
        private void btnForget_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Read the UUID from the document.
                var uuid = Globals.ThisAddIn.GetUUIDOfDocument();
                // Access the current session
                var session = DocumentSessionManager.Instance.SessionGet(uuid);

                if (IsJanusLoading(session))
                    return;
                if (this.CheckForCreationOfTemplateInProgress(session, null, null))
                {
                    return;
                }

                if (ListViewLogInData.SelectedItem != null)
                {
                    var file = (LogInDataInSettings)ListViewLogInData.SelectedItem;
                    if (file.Status == SessionStatus.IsLoggedIn)
                    {
                        LogOutFromModel(session, file);
                    }
                    RemoveLoginDataFromDocAndSettings(session, file);
                }

                // if nothing removed and first selection
                var model = CachedModels.First().Key;
                if (model != null)
                {
                    FetchDataAndFillJanus(session, model, -1);
                    Fill(session, model);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
        }

        /// <summary>
        /// Removes a record from the document by its XmlTag, from the login file, the list view and
        /// LogInDataArray, then clears the edit fields. A failure stops the remaining steps and is
        /// logged.
        /// </summary>
        public void RemoveLoginDataFromDocAndSettings(PlugInClone session, LogInDataInSettings login)
        {
            try
            {
                Globals.ThisAddIn.RemoveStoredSession(session, login.XmlTag);

                RemoveLoginSettings(login);
                ListViewLogInData.Items.Remove(login);
                LogInDataArray.Remove(login);
                _ClearModelSelectionFromSettings(session);

            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
        }

        /// <summary>
        /// A disabled model combo box marks a load in progress; the user is told and the caller
        /// stops.
        /// </summary>
        private bool IsJanusLoading(PlugInClone session)
        {
            if (!session.TaskPane.Janus.janusComboBoxModel.IsEnabled)
            {
                WindowManager.ShowInformation(Strings.MessageLoadInProgress, Strings.MessageTitleLoading, MessageBoxButton.OK);                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Changes the role for a model through the controller, sets creation mode to match the new
        /// role, clears the edit fields and selects the add tab. Returns false after a logged
        /// failure.
        /// </summary>
        public bool ChangeLogginRole(PlugInClone session, IModel model, string role)
        {
            try
            {
                session.ApplicationController.ChangeRole(role, model);
                Globals.Ribbons.InnoreqRibbon.SetCreationMode(session, session.ApplicationController.IsLoginAsConfigurator(model));
                _ClearModelSelectionFromSettings(session);
                session.TaskPane.tabAddBuildingBlock.IsSelected = true;
                btnLogIn.IsEnabled = false;
                btnLogOut.IsEnabled = true;
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
            return false;
        }

        /// <summary>
        /// Logs in again with the selected stored record. A user with a current login is refused. A
        /// special user and role pair is saved as entered; otherwise both fields must be filled.
        /// The record is saved to the login file and document before the controller login, and an
        /// empty result from Login stops without marking it logged in. On success status, buttons,
        /// creation mode and current settings are updated, the previous layout saved, and the model
        /// made current with index -2.
        /// </summary>
        private void btnLogIn_Click(object sender, RoutedEventArgs e)
        {
            var uuid = Globals.ThisAddIn.GetUUIDOfDocument();
            // Access the current session
            var session = DocumentSessionManager.Instance.SessionGet(uuid);
            try
            {
                if (IsJanusLoading(session))
                    return;
                if (this.CheckForCreationOfTemplateInProgress(session, null, null))
                {
                    return;
                }

                if (ListViewLogInData.SelectedItem != null)
                {
                    LogInDataInSettings login = (LogInDataInSettings)ListViewLogInData.SelectedItem;
                    // The suffix added by FilterUsersForSession marks a user who already has a
                    // current login.
                    if (txtUsername.Text.EndsWith(Strings.OtherInfoLoginAccount))
                    {
                        WindowManager.ShowWarning(Strings.OtherInfoLoginAlreadyLogged, Strings.SettingsBtnLogIn, MessageBoxButton.OK,false);
                        return;
                    }
                    if (session.ApplicationController.IsSpecialUser(txtUsername.Text, txtRole.Text))
                    {
                        login.Role = txtRole.Text;
                        login.UserName = txtUsername.Text;

                        SaveLoginSettings(login);
                        Globals.ThisAddIn.UpdateStoredSessionInXML(session, login.UserName, login.Role, login.RepositoryName, login.XmlTag);
                    }
                    else if (!string.IsNullOrEmpty(txtRole.Text) && !string.IsNullOrEmpty(txtUsername.Text))
                    {
                        login.Role = txtRole.Text;
                        login.UserName = txtUsername.Text;
                        Globals.ThisAddIn.UpdateStoredSessionInXML(session, login.UserName, login.Role, login.RepositoryName, login.XmlTag);

                        SaveLoginSettings(login);
                    }
                    else
                    {
                        WindowManager.ShowWarning(Strings.OtherMessageSelectUserNameRole,Strings.SettingsBtnLogIn, MessageBoxButton.OK,false);
                        return;

                    }

                    LicenseHelper.RegisterLicense();

                    if (session.ApplicationController.Login(login.Host, login.Port, login.RepositoryName, login.Model, login.UserName, login.Role,password.Password).Count == 0)
                    {
                        return;
                    }

                    login.Status = SessionStatus.IsLoggedIn;
                    ListViewLogInData.Items.Refresh();
 
                    btnLogIn.IsEnabled = false;
                    btnLogOut.IsEnabled = true;
                    Globals.Ribbons.InnoreqRibbon.IsInnovatorEnabled(session);
                    Globals.Ribbons.InnoreqRibbon.SetCreationMode(session, false);

                    if (session.ApplicationController.IsLoginAsConfigurator(login.Model))
                        Globals.Ribbons.InnoreqRibbon.SetCreationMode(session, true);

                    // The current settings now point at this login's model and repository name.
                    CurrentModelSettings = new ThisAddIn.ModelSettings(login.Model, login.RepositoryName);

                    if (session.TaskPane.Janus.LoggedInModel != null)
                    {
                        Globals.ThisAddIn.SaveJanusLayout(session, session.TaskPane.Janus.LoggedInModel);
                    }

                    // Fill Janus grid and treelist
                    // No indexOf, because the selection of name in the combo box is equal to the current login data.
                    FetchDataAndFillJanus(session, login.Model, -2);
                }
                
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
                WindowManager.ShowError(ex.Message, Strings.SettingsBtnLogIn, MessageBoxButton.OK);
            }
        }

        private void LogOutFromModel(PlugInClone session, LogInDataInSettings selectedSession)
        {
            // Auto refresh is turned off during logout and restored to its earlier state in
            // finally.
            var lastStateOfAutoRefresh = session.TaskPane.AutoRefreshNotAllowed;
            try
            {
                session.TaskPane.AutoRefreshNotAllowed = true; 
                _isSelectionOfModel = true;
                selectedSession.Status = SessionStatus.IsLoggedOut;

                // The combo's display text is compared with the model's ComboName to tell whether
                // the model being logged out is the one shown; only then are its layout saved and
                // the views, container list and column chooser emptied.
                var comboboxModelInTabCreateBuildingBlock = session.TaskPane.Janus.janusComboBoxModel.Text;
                ListViewLogInData.Items.Refresh();

                // if need current model logout, so clean settings
                if (comboboxModelInTabCreateBuildingBlock.Equals(selectedSession.Model.ComboName))
                {
                    Globals.ThisAddIn.SaveJanusLayout(session, selectedSession.Model);
                    session.TaskPane.Janus.treeView.Clear();
                    session.TaskPane.Janus.gridView.Clear();

                    session.TaskPane.Janus.janusComboBoxContainer.ItemsSource = null;
                    ColumnsDefined.janusListBoxColumns.ItemsSource = null;
                }
                // Removed with the selection handler attached, so a resulting selection change
                // runs janusComboBoxModel_SelectionChanged.
                session.TaskPane.Janus.janusComboBoxModel.Items.Remove(selectedSession.Model);
                try
                {
                    // A ribbon logout failure is logged and the rest of the logout still runs.
                    Globals.Ribbons.InnoreqRibbon.LogoutFromModels(session, selectedSession.Model);
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.AddInError_TaskPane("Settings", ex);
                }
                Globals.Ribbons.InnoreqRibbon.SetCreationMode(session, false);
                Globals.Ribbons.InnoreqRibbon.IsInnovatorEnabled(session);
                btnLogIn.IsEnabled = true;
                btnLogOut.IsEnabled = false;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);
            }
            finally
            {
                session.TaskPane.AutoRefreshNotAllowed = lastStateOfAutoRefresh;
            }
        }

        /// <summary>
        /// Logs out the selected record and refills the views for the first cached model; an empty
        /// cache makes First throw and the error is logged.
        /// </summary>
        private void btnLogOut_Click(object sender, RoutedEventArgs e)
        {
            // Read the UUID from the document.
            var uuid = Globals.ThisAddIn.GetUUIDOfDocument();
            // Access the current session
            var session = DocumentSessionManager.Instance.SessionGet(uuid);
            try
            {

                if (IsJanusLoading(session))
                    return;
                if (this.CheckForCreationOfTemplateInProgress(session, null, null))
                {
                    return;
                }

                LogOutFromModel(session, ListViewLogInData.SelectedItem as LogInDataInSettings);

                var model = CachedModels.First().Key;
                if (model != null)
                {
                    FetchDataAndFillJanus(session, model, -1);
                    Fill(session, model);
                }

                btnLogIn.IsEnabled = true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
        }

        /// <summary>
        /// Creates an offline model for the attached document, named after it with ".docx" appended
        /// unless the name already contains it ("Report" becomes "Report.docx"), with repository
        /// "offline". Its cache gets one placeholder root without an element, which Fill's offline
        /// branch walks. The model is added to and selected in the combo box without the handler,
        /// then made current and filled. If an equal model is already cached, Dictionary.Add throws
        /// and the error is logged.
        /// </summary>
        public void CreateOfflineModel(PlugInClone session)
        {
            try
            {   
                    Model model = new Model(session.DocumentAttached.Name + (session.DocumentAttached.Name.Contains(".docx") ? "" : ".docx"),
                                            ModelType.Offline, "offline");

                    var cache = new ModelCacheElement(model) { Roots = new TableElementNodeList() };

                    var node = new TableElementNode((ITableElement)null, (ITableElementNode)null, false, null);
                    cache.Roots.Add(node);
                    
                    CachedModels.Add(model, cache);
                
                    if (!session.TaskPane.Janus.janusComboBoxModel.Items.Contains(model))
                        session.TaskPane.Janus.janusComboBoxModel.Items.Add(model);

                session.TaskPane.Janus.janusComboBoxModel.SelectionChanged -= janusComboBoxModel_SelectionChanged;
                session.TaskPane.Janus.janusComboBoxModel.SelectedItem = model;
                session.TaskPane.Janus.janusComboBoxModel.SelectionChanged += janusComboBoxModel_SelectionChanged;
                
                    FetchDataAndFillJanus(session, model, -1);
                    Fill(session, model);
                
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex, true);
            }
        }

        /// <summary>
        /// Scans the document for building blocks with the document view disabled, restoring the
        /// saved spell and grammar state afterwards. The offline count message and template update
        /// run only when the online logged-in model differs from _lastLoggedInModel; the message
        /// also needs a count above zero and records the model, so it is not repeated for the same
        /// model in a row.
        /// </summary>
        private void ScanDocumentForRequirements(PlugInClone session, TableElementNodeList allNodes, Dictionary<string, Dictionary<string, string>> xmlData, WordDocumentStatusRecorderModel documentRecorder)
        {
            bool previousStateOfSpellAndGrammarCheck;

            Globals.Ribbons.InnoreqRibbon.DisableDocumentView(session, out previousStateOfSpellAndGrammarCheck);

            session.TaskPane.Janus.ExistingBuildingBlocksInDocument.Clear();

            // Existing building blocks are cleared before the recorder processes the XML data and
            // the scan collects them again.
            documentRecorder.ProcessDocumentForElements(xmlData);

            int numberOfOfflineBuildingBlocks;

            Globals.ThisAddIn.ScanForExistingBuildingBlocks(session, allNodes, out numberOfOfflineBuildingBlocks, xmlData, documentRecorder);

            if ((_lastLoggedInModel == null && session.TaskPane.Janus.LoggedInModel.ModelType != ModelType.Offline) ||
                (session.TaskPane.Janus.LoggedInModel.ModelType != ModelType.Offline && !session.TaskPane.Janus.LoggedInModel.Equals(_lastLoggedInModel)))
            {
                if (numberOfOfflineBuildingBlocks > 0)
                {
                    WindowManager.ShowInformation(string.Format(Strings.MessageOfflineCount, numberOfOfflineBuildingBlocks),
                                                  Strings.MessageTitleOfflineRequirements, MessageBoxButton.OK);
                    if (session.TaskPane.Janus.LoggedInModel.ModelType != ModelType.Offline)
                        _lastLoggedInModel = session.TaskPane.Janus.LoggedInModel;
                }
                Globals.ThisAddIn.UpdateTemplates(session);
             
            }

            Globals.Ribbons.InnoreqRibbon.EnableDocumentView(session, previousStateOfSpellAndGrammarCheck);
        }

        /// <summary>
        /// Writes one model setting into the XML settings file. A missing model element is created
        /// with one child per ModelProperties name and saved. The child named propertyName then
        /// gets duration when it is above 0, also setting RefreshInterval, or else value, also
        /// applied through ChangeStateOfProperty; a missing child is appended. E.g. duration 5
        /// writes "5", duration 0 with value true writes "True".
        /// </summary>
        public void UpdateModelSetting(ModelProperties propertyName, bool value, double duration)
        {
            var xml = new XmlDocument { XmlResolver = null };

            xml.Load(CurrentModelSettings.GetSettingsFilePath);

            if (CurrentModelSettings.Model == null || CurrentModelSettings.Repository == null)
                return;

            var modelTag = DocumentStatusRecorder.GetModelTagForXmlGridStructure(CurrentModelSettings.Model);

            var roots = xml.GetElementsByTagName(modelTag);

            // create model xml structure + settings if not exists
            if (roots.Count == 0)
            {
                var model = xml.CreateElement(modelTag);
                // A newly created structure with duration above 0 gives every child the duration
                // text, not only propertyName's; otherwise every child gets value.
                foreach (var p in Enum.GetNames(typeof(ModelProperties)))
                {
                    var prop = xml.CreateElement(p);
                    if (duration > 0)
                    {
                        prop.InnerText = duration.ToString();
                        model.AppendChild(prop);
                    }
                    else
                    {
                        prop.InnerText = value.ToString();
                        model.AppendChild(prop);
                    }
                }
                xml.DocumentElement.InsertAfter(model, xml.DocumentElement.LastChild);
                
                xml.Save(CurrentModelSettings.GetSettingsFilePath);
            }

            roots = xml.GetElementsByTagName(modelTag);
            bool nodeFound = false;
            foreach (XmlNode child in roots[0].ChildNodes)
            {
                if (child.Name.Equals(propertyName.ToString()))
                {
                    nodeFound = true;
                    if (duration > 0)
                    {
                        child.InnerText = duration.ToString();
                        CurrentModelSettings.RefreshInterval = duration;
                        break;
                    }
                    child.InnerText = value.ToString();
                    CurrentModelSettings.ChangeStateOfProperty(propertyName, value);
                    break;
                }
            }
            if (!nodeFound)
            {
                // When adding new settings after release, we need to add missing nodes, when settings file has been created before.
                var writeArea = xml.CreateElement(propertyName.ToString());
                if (duration > 0)
                {
                    writeArea.InnerText = duration.ToString();
                    roots[0].AppendChild(writeArea);
                }
                else
                {
                    writeArea.InnerText = value.ToString();
                    roots[0].AppendChild(writeArea);
                }

            }

            // serialize
            xml.Save(CurrentModelSettings.GetSettingsFilePath);
        }

        /// <summary>
        /// Reads the current model's settings from the XML file. Without a model element it creates
        /// one with every property "False", saves and returns without touching the timer. Otherwise
        /// each child whose text is a bool and whose name is a ModelProperties member goes into the
        /// dictionary, and any other child with numeric text sets RefreshInterval, the last one
        /// winning. E.g. Refresh "True" and a child with text "5" start the timer with interval 5.
        /// </summary>
        public void GetModelSettings()
        {
            var xml = new XmlDocument { XmlResolver = null };
            xml.Load(CurrentModelSettings.GetSettingsFilePath);
            
            if(CurrentModelSettings.Model == null || CurrentModelSettings.Repository == null)
                return;
            var modelTag = DocumentStatusRecorder.GetModelTagForXmlGridStructure(CurrentModelSettings.Model);
            var roots = xml.GetElementsByTagName(modelTag);

            if (roots.Count == 0)
            {
                var model = xml.CreateElement(modelTag);
                foreach (var p in Enum.GetNames(typeof(ModelProperties)))
                {
                    var prop = xml.CreateElement(p);
                    prop.InnerText = false.ToString();

                    model.AppendChild(prop);
                }
                xml.DocumentElement.InsertAfter(model, xml.DocumentElement.LastChild);

                xml.Save(CurrentModelSettings.GetSettingsFilePath);

                return;
            }

            var dict = new Dictionary<ModelProperties, bool>();
            foreach (XmlNode child in roots[0].ChildNodes)
            {
                bool stateResult;
                if (bool.TryParse(child.InnerText, out stateResult) && Enum.IsDefined(typeof (ModelProperties), child.Name))
                {
                    dict.Add((ModelProperties) Enum.Parse(typeof (ModelProperties), child.Name), stateResult);
                }
                else
                {
                    double durationResult;
                    if(!string.IsNullOrEmpty(child.InnerText) && double.TryParse(child.InnerText, out durationResult))
                    {
                        CurrentModelSettings.RefreshInterval = durationResult;
                    }
                }
            }

            // The task pane is reached by walking up the parent chain TabItem, TabControl, Grid,
            // ScrollViewer; the casts throw if the control sits in a different tree.
            var janusScrollHost = (InnoreqTaskPane)((ScrollViewer)((Grid)((TabControl)((TabItem)Parent).Parent).Parent).Parent).Parent;
            // start refresh timer
            if (dict.ContainsKey(ModelProperties.Refresh) && dict[ModelProperties.Refresh] && CurrentModelSettings.RefreshInterval >= 1)
                janusScrollHost.SetTimerDuration(CurrentModelSettings.RefreshInterval, true);
            else
                janusScrollHost.StateOfTimer(false);
            
            // The parsed switches are applied after the timer state is set.
            CurrentModelSettings.LoadAndApplySettings(dict);
            
        }

        /// <summary>
        /// Loads the roles of the selected user into txtRole and selects the first; a user with the
        /// logged-in suffix is left with an empty role list.
        /// </summary>
        private void txtUsername_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Read the UUID from the document.
                var uuid = Globals.ThisAddIn.GetUUIDOfDocument();
                // Access the current session
                var session = DocumentSessionManager.Instance.SessionGet(uuid);
                if (e.AddedItems.Count > 0)
                {
                    var repository = txtReposit.Text;
                    var modelName = txtModel.Text;
                    var user = (string)((ComboBox)sender).SelectedItem;
                    txtRole.Items.Clear();
                    if (user.EndsWith(Strings.OtherInfoLoginAccount))
                        return;
                    var roles = session.ApplicationController.GetRolesForUser(repository, modelName, user);
                    foreach (var role in roles)
                    {
                        txtRole.Items.Add(role);
                    }
                    if (txtRole.Items.Count > 0)
                        txtRole.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
        }

        /// <summary>
        /// Changes the role of a logged-in record when exactly one role was added: the controller
        /// switches the role, the record, document and login file are updated, creation mode
        /// follows the configurator check, and the logged-in model is force-refreshed after saving
        /// its layout. Logged-out records cause no change.
        /// </summary>
        private void txtRole_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Read the UUID from the document.
                var uuid = Globals.ThisAddIn.GetUUIDOfDocument();
                // Access the current session
                var session = DocumentSessionManager.Instance.SessionGet(uuid);

                if (ListViewLogInData.SelectedItem != null)
                {
                    var selectedLoginData = ListViewLogInData.SelectedItem as LogInDataInSettings;
                    if (selectedLoginData != null && selectedLoginData.Status == SessionStatus.IsLoggedIn)
                    {
                        if (e.AddedItems.Count == 1)
                        {
                            var second = e.AddedItems[0] as string;
                            if (second != null && selectedLoginData.Model != null)
                            {
                                session.ApplicationController.ChangeRole(second, selectedLoginData.Model);

                                selectedLoginData.Role = second;
                                Globals.ThisAddIn.UpdateStoredSessionInXML(session, selectedLoginData.UserName,
                                                                          selectedLoginData.Role,
                                                                          selectedLoginData.RepositoryName,
                                                                          selectedLoginData.XmlTag);
                                SaveLoginSettings(selectedLoginData);
                                if (session.ApplicationController.IsLoginAsConfigurator(selectedLoginData.Model))
                                    Globals.Ribbons.InnoreqRibbon.SetCreationMode(session, true);
                                else
                                    Globals.Ribbons.InnoreqRibbon.SetCreationMode(session, false);
                            }

                            ForcefullRefresh(session, session.TaskPane.Janus.LoggedInModel, true);
                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Settings", ex);
            }
        }

        /// <summary>
        /// Builds the login file path from the roaming application data folder, a fixed subfolder,
        /// "I4MW" and the file name "logins.i4mw"; directory and file name also come back as out
        /// values for the existence checks.
        /// </summary>
        private string GetSettingsFilePath(out string directoryPath, out string fileName)
        {
            var pathToFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SOLNONEX GmbH");

            directoryPath = Path.Combine(pathToFile, "I4MW");

            fileName = "logins.i4mw";

            pathToFile = Path.Combine(directoryPath, fileName);

            return pathToFile;
        }

        /// <summary>
        /// Reads the stored login records. A missing folder, missing file or empty file gives an
        /// empty list. Any failure, such as unreadable content, is logged, the file is deleted so
        /// the next save starts a new one, and an empty list is returned.
        /// </summary>
        public List<LogInDataInSettings> LoadLoginUserSettings()
        {
            string dir, file;
            var path = GetSettingsFilePath(out dir, out file);
            FileStream stream = null;
            try
            {
                var login = new List<LogInDataInSettings>();
                if (Directory.Exists(dir))
                {
                    if (File.Exists(path))
                    {
                        stream = File.OpenRead(path);
                        if (stream.Length != 0)
                        {
                            var binaryFormatter = new BinaryFormatter();
                            stream.Position = 0;
                            login = (List<LogInDataInSettings>)binaryFormatter.Deserialize(stream);

                        }
                        stream.Close();
                    }
                }
                return login;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Login data loading", ex);
                stream?.Close();
                File.Delete(path);
            }

            return new List<LogInDataInSettings>();
        }

        /// <summary>
        /// Removes from the login file every record matching on host, model name, model type, port,
        /// repository name and user name, using exact comparison, and writes the rest back. A
        /// missing folder or file changes nothing; any failure is logged and the file is deleted.
        /// </summary>
        public void RemoveLoginSettings(LogInDataInSettings login)
        {
            string dir, file;
            var path = GetSettingsFilePath(out dir, out file);
            FileStream stream = null;
            try
            {
                if (Directory.Exists(dir))
                {
                    if (File.Exists(path))
                    {
                        stream = File.OpenRead(path);
                        var binaryFormatter = new BinaryFormatter();
                        var logins = new List<LogInDataInSettings>();
                        if (stream.Length > 0)
                        {
                            logins = (List<LogInDataInSettings>) binaryFormatter.Deserialize(stream);
                            var existing = logins.Where(o => o.Host == login.Host && o.ModelName == login.ModelName &&
                                                                  o.ModelType == login.ModelType &&
                                                                  o.Port == login.Port &&
                                                                  o.RepositoryName == login.RepositoryName &&
                                                                  o.UserName == login.UserName).ToList();
                            if (existing.Count > 0)
                            {
                                logins.RemoveAll(p => existing.Contains(p));
                            }
                        }
                        stream.Close();
                        stream = File.OpenWrite(path);
                        binaryFormatter.Serialize(stream, logins);
                        stream.Flush();
                        stream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Login data removal", ex);
                stream?.Close();
                File.Delete(path);
            }
        }

        /// <summary>
        /// Stores a record in the login file, replacing earlier records for the same server and
        /// model. A stored record matches when its host is null or equal ignoring case, model name,
        /// port and type are equal, and its repository's last path segment equals the record's
        /// repository, e.g. stored "C:\repos\Main" matches "Main". Without a file or folder, one is
        /// created holding only this record. Any failure is logged and the file is deleted.
        /// </summary>
        public void SaveLoginSettings(LogInDataInSettings login)
        {
            string dir, file;
            var path = GetSettingsFilePath(out dir, out file);
            FileStream stream = null, outputstream = null;
            try
            {
                // Create directory if not existing mostly for initial creation of settings
                if (Directory.Exists(dir))
                {
                    if (File.Exists(path))
                    {
                        stream = File.OpenRead(path);
                        var binaryFormatter = new BinaryFormatter();
                        var logins = new List<LogInDataInSettings>();
                        if (stream.Length > 0)
                        {
                            logins = (List<LogInDataInSettings>)binaryFormatter.Deserialize(stream);
                            var existing = logins.Where(o => {
                                if(o.Host == null || o.Host.ToUpper().Equals(login.Host.ToUpper()))
                                {
                                   if(o.ModelName == login.ModelName && o.Port == login.Port && o.ModelType == login.ModelType)
                                   {
                                        return (o.RepositoryName?.Contains(Path.DirectorySeparatorChar) == true
                                               ?
                                                   o.RepositoryName.Substring(
                                                       o.RepositoryName.LastIndexOf(Path.DirectorySeparatorChar) + 1)
                                               : o.RepositoryName) == login.RepositoryName;
                                   }    
                                }
                                return false;
                            }).ToList();
                            if (existing.Count > 0)
                            {
                                logins.RemoveAll(p => existing.Contains(p));
                            }
                        }
                        logins.Add(login);
                        stream.Close();
                        stream = File.OpenWrite(path);
                        binaryFormatter.Serialize(stream, logins);
                        stream.Flush();
                        stream.Close();
                        return;
                    }
                    else
                    {
                        // A new empty file falls through to the write below, which stores a
                        // one-element list.
                        File.Create(path).Close();
                    }
                }
                else
                {
                    Directory.CreateDirectory(dir);
                    File.Create(path).Close();
                }

                outputstream = File.OpenWrite(path);
                var fileStream = new BinaryFormatter();
                var data = new List<LogInDataInSettings>() { login };
                fileStream.Serialize(outputstream, data);
                outputstream.Flush();
                outputstream.Close();

            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Login data saving", ex);
                stream?.Close();
                outputstream?.Close();
                File.Delete(path);
            }
        }

    }

}
