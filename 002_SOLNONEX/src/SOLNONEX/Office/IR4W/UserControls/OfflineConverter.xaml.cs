/*
 * Builds a tree of offline elements to be converted to online ones under an online parent, lets
 * the user pick a template per node, then uploads them on a background thread in
 * parent-before-child order. The constructor works out the top-level elements to convert, orders
 * their descendants, links OfflineNode objects into a tree under a root node (always Nodes[0]) and
 * seeds the shared queue. The start command enqueues ready nodes and runs Dowork, which dequeues
 * under a lock, converts each node through the ribbon and enqueues the sons of each success. The
 * busy and cancel flags are shared between the UI thread and the worker, and WorkerCompleted is
 * marshalled back to the dispatcher. On unload, sons of elements that were not converted are
 * reattached through the recorded parent map.
 */
using Microsoft.Office.Interop.Word;
using SOLNONEX.Office.ApplicationController.Classes;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.IR4W.Windows;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Internationalization;
using SOLNONEX.Office.TreeListView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using WdContentControl = Microsoft.Office.Interop.Word.ContentControl;

namespace SOLNONEX.Office.IR4W.UserControls {
    /// <summary>
    /// Interaction logic for OfflineConverter.xaml
    /// </summary>
    public partial class OfflineConverter : UserControl {

        #region Private Variables
        /// <summary>
        /// Session used for every task pane, controller and ribbon call made here.
        /// </summary>
        private readonly PlugInClone _session;
        /// <summary>
        /// Set by the UI thread to stop the worker; Dowork checks it only at the top of each loop
        /// pass, so the current conversion finishes first.
        /// </summary>
        private bool _cancelThread;
        /// <summary>
        /// True while Dowork runs; it gates both command CanExecute handlers and blocks window
        /// closing.
        /// </summary>
        private bool _threadBusy;
        private System.Windows.Window _window;
        /// <summary>
        /// Created in the constructor; a Thread can be started only once, so later runs use fresh
        /// threads.
        /// </summary>
        private readonly System.Threading.Thread _worker;
        /// <summary>
        /// Shared by the UI thread and the worker; compound checks and dequeues are done while
        /// holding the Lock() handle.
        /// </summary>
        private readonly ThreadSafeQueue<OfflineNode> _queue;
        /// <summary>
        /// Maps the UUID of a son that is not converted to the UUID of its parent, so
        /// CorrectParents can reattach it after the dialog unloads.
        /// </summary>
        private readonly Dictionary<string, string> _parentCorrection;
        #endregion Private Variables

        #region Properties
        /// <summary>
        /// Flat list of all tree nodes: index 0 is the root built from the online parent, then the
        /// converted elements in hierarchy order.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<OfflineNode> Nodes { get; private set; }
        public TableElementNodeList OriginalNodes { get; private set; }
        /// <summary>
        /// Setting a window subscribes value_Closing to it; each assignment adds one subscription.
        /// </summary>
        public System.Windows.Window ParentWindow {
            get {
                return _window;
            }
            set {
                _window = value;
                if (value != null) {
                    value.Closing += value_Closing;
                }
            }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Keys of elementsToConvert are content control IDs passed to GetContentControlByID,
        /// values are element UUIDs looked up in source.
        /// </summary>
        public OfflineConverter(PlugInClone session, TableElementNodeList source, Dictionary<string, string> elementsToConvert, string templateName, ITableElementNode onlineParent, bool isMassConvertion) {
            _session = session;
            InitializeComponent();

            _parentCorrection = new Dictionary<string, string>();
            Dictionary<string, ITableElementNode> parentDict = new Dictionary<string, ITableElementNode>();
            // For each element find its highest ancestor that is also being converted; parentDict
            // keeps one entry per top parent UUID, so siblings under one converted parent collapse
            // into it.
            foreach (KeyValuePair<string, string> element in elementsToConvert) {
                ITableElementNode parent = DetectTopParent(source, element.Value, elementsToConvert.Values.ToList());
                if (parent != null && !parentDict.ContainsKey(parent.Element.UUID)) {
                    parentDict.Add(parent.Element.UUID, parent);
                }
            }
            List<string> orderedElements = new List<string>();
            // Each top parent's UUID is followed by its descendants in depth-first preorder, so a
            // parent always comes before its sons; only the returned clone gets onlineParent as
            // its parent.
            foreach (KeyValuePair<string, ITableElementNode> node in parentDict) {
                orderedElements.Add(node.Key);
                GetFullHierarchy(node.Value, orderedElements);
                node.Value.Parent = onlineParent;
            }
            //NOTE: This is need to remove all elements which are not converted which can be refered by
            //      by sets
            List<string> toBeDeleted = new List<string>();
            // Descendants that are not themselves converted are dropped; e.g. top parent A with
            // sons B and X, converting only A and B, gives A, B, X and then A, B.
            foreach (string s in orderedElements.Where(p => !(elementsToConvert.Values.Contains(p)))) {
                toBeDeleted.Add(s);
            }
            foreach (string element in toBeDeleted) {
                orderedElements.Remove(element);
            }

            // The root node wraps the online parent; the true flag marks it as the root, which
            // later checks skip through IsRootNode.
            OfflineNode rootNode = new OfflineNode(_session, onlineParent, true);

            _queue = new ThreadSafeQueue<OfflineNode>();            
            CommandBindings.Add(new CommandBinding(Commands.StartUploadingCommand, StartUploadingCommandExecuted, StartUploadingCommandCanExecute));
            CommandBindings.Add(new CommandBinding(Commands.CancelUploadingCommand, CancelUploadingCommandExecuted, CancelUploadingCommandCanExecute));
            _worker = new System.Threading.Thread(Dowork);
            // The apartment state can only be set before Start, so it is set here on the unstarted
            // thread.
            _worker.TrySetApartmentState(System.Threading.ApartmentState.STA);

            Nodes = new System.Collections.ObjectModel.ObservableCollection<OfflineNode>();
            Nodes.Add(rootNode);
            OriginalNodes = new TableElementNodeList();
            List<OfflineNode> onlineElement = new List<OfflineNode>();
            foreach (string uuid in orderedElements) {
                // Nodes are built from the original source entries, not the clones from
                // DetectTopParent, so their Sons and Parent reflect the source tree.
                ITableElementNode checkNode = source[uuid];
                if (checkNode != null) {
                    OriginalNodes.Add(checkNode);
                    OfflineNode offlineNode = new OfflineNode(_session, checkNode, false);
                    // Top parents are collected separately so they can be attached directly under
                    // the root afterwards.
                    if (parentDict.ContainsKey(checkNode.Element.UUID)) {
                        onlineElement.Add(offlineNode);
                    }
                    Nodes.Add(offlineNode);
                    if (elementsToConvert.Values.Contains(uuid)) {
                        // Reverse lookup of the content control ID for this UUID; the control's
                        // building block category sets the node's offline template type.
                        string key = elementsToConvert.Where(p => p.Value.Equals(uuid)).FirstOrDefault().Key;
                        WdContentControl contentControl = Globals.ThisAddIn.GetContentControlByID(session, key);
                        if (contentControl != null) {
                            string templateType = KnownType.GetOfflineTemplateType(contentControl.BuildingBlockCategory);
                            offlineNode.TypeOfElement = templateType;
                        }
                    }
                }
            }

            // Rebuilds parent/son links among OfflineNodes from the source tree; sons outside the
            // conversion set are recorded in _parentCorrection instead of being linked.
            foreach (ITableElementNode source_node in OriginalNodes) {
                OfflineNode parentNode = GetOfflineNode(source_node as TableElementNode);
                foreach (ITableElementNode son in source_node.Sons) {
                    if (son.Element != null && orderedElements.Contains(son.Element.UUID)) {
                        OfflineNode sonNode = GetOfflineNode(son as TableElementNode);
                        parentNode.Sons.Add(sonNode);
                        sonNode.Parent = parentNode;
                    } else {
                        if (son.Element != null && son.Parent != null && son.Parent.Element != null) {
                            _parentCorrection.Add(son.Element.UUID, son.Parent.Element.UUID);
                        }
                    }
                }
            }

            // Top parents become sons of the root, completing a single tree rooted at Nodes[0].
            foreach (OfflineNode offlineNode in onlineElement) {
                Nodes[0].Sons.Add(offlineNode);
                offlineNode.Parent = Nodes[0];
            }

            // Mass conversion shows the whole tree from the root; otherwise the view starts at
            // Nodes[1], the first converted element, which requires at least one element to have
            // been found in source.
            if (isMassConvertion) {
                treeView.DataContext = Nodes[0];
            } else {
                treeView.DataContext = Nodes[1];
            }

            Nodes[0].State = OfflineState.None;

            // Without a stereotype for the online parent the root gets no templates and nothing is
            // pre-queued.
            IStereotype stereotypeOfParent = _session.ApplicationController.GetStereotype(onlineParent);
            if (stereotypeOfParent != null) {
                Nodes[0].Stereotype = stereotypeOfParent.Uuid;

                // Only the first relation entry whose key matches the parent's stereotype is used;
                // the templates of all its destination stereotypes are merged into the root's list
                // without duplicates.
                var enumerable = session.TaskPane.StereotypeRelations.Where(p => p.Key.Uuid.Equals(stereotypeOfParent.Uuid));
                if (enumerable != null) {
                    if (enumerable.Count() > 0) {
                        if (enumerable.ElementAt(0).Value.Count > 0) {
                            foreach (IStereotype destinationStereotype in enumerable.ElementAt(0).Value) {
                                List<string> templates = session.TaskPane.GetSupportedTemplatesName(destinationStereotype.Uuid);
                                if (templates != null && templates.Count > 0) {
                                    foreach (string template in templates) {
                                        if (!Nodes[0].PossibleTemplates.Contains(template)) {
                                            Nodes[0].PossibleTemplates.Add(template);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Top-level nodes are queued at once, since their parent, the root, is already
                // online.
                foreach (OfflineNode node in Nodes[0].Sons) {
                    _queue.Enqueue(node);
                }

                // A template name passed in and supported here is preselected and locked on the
                // root.
                if (!String.IsNullOrEmpty(templateName) && Nodes[0].PossibleTemplates.Contains(templateName)) {
                    Nodes[0].IsEnabled = false;
                    Nodes[0].SelectedTemplate = templateName;
                }
            }
        }

        /// <summary>
        /// Start uploading elements to Innovator server. Disabled controls which are not valid.
        /// Add all valid elements to queue.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void StartUploadingCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            // Only nodes with a template and a state other than None are considered for upload.
            List<OfflineNode> uploadable = Nodes.Where(n => !String.IsNullOrEmpty(n.SelectedTemplate) && n.State != OfflineState.None).ToList();
            if (uploadable.Count > 0) {
                foreach (OfflineNode node in uploadable) {
                    using (ILockedQueue<OfflineNode> safe = _queue.Lock()) {
                        // A node is queued only when it is not already waiting and its parent is
                        // absent, the root or already uploaded; other nodes are reached later when
                        // the worker queues the sons of an uploaded parent.
                        if (!safe.Contains(node) && (node.Parent == null || node.Parent.IsRootNode || node.Parent.State == OfflineState.Uploaded)) {
                            _queue.Enqueue(node);
                        }
                    }
                }
                // First run starts the thread built in the constructor; later runs need a new
                // thread because a finished Thread cannot be restarted.
                if (_worker.ThreadState == System.Threading.ThreadState.Unstarted) {
                    _worker.Start();
                } else {
                    System.Threading.Thread worker = new System.Threading.Thread(Dowork);
                    worker.TrySetApartmentState(System.Threading.ApartmentState.STA);
                    worker.Start();
                }
            }
            // All nodes are disabled even when nothing was queued; WorkerCompleted re-enables the
            // ones that can still be chosen.
            foreach (OfflineNode node in Nodes) {
                node.IsEnabled = false;
            }
        }

        /// <summary>
        /// Checks if there are some templates not selected. Disable function after selected.
        /// Not used templates are enabled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void StartUploadingCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            if (!_threadBusy) {
                // Start is allowed only when idle and every non-root node has a template selected;
                // the root may stay empty.
                if (Nodes.Where(n => String.IsNullOrEmpty(n.SelectedTemplate) && !n.IsRootNode).Count() == 0) {
                    e.CanExecute = true;
                }
            }
        }

        /// <summary>
        /// Cancel thread if it is busy and close window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CancelUploadingCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            // Cancelling a running upload needs confirmation; answering No leaves both the worker
            // and the window untouched.
            if (_threadBusy) {
                MessageBoxResult result = WindowManager.ShowQuestion(SOLNONEX.Office.Shared.Internationalization.Resources.OfflineConverterCancelQuestion, SOLNONEX.Office.Shared.Internationalization.Resources.CancelButton, MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes) {
                    _cancelThread = true;
                } else {
                    return;
                }
            }
            CloseWindow();
        }

        /// <summary>
        /// Function is enabled only if worker is not busy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CancelUploadingCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            // Leaving CanExecute unset keeps the command disabled while the worker runs.
            if (!_threadBusy) {
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// Cancels event if worker is busy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void value_Closing(object sender, CancelEventArgs e) {
            // Closing is blocked while the worker runs. This stops the tree from being torn down
            // solnonex-upload.
            if (_threadBusy) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Event to close window on button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Button_Click(object sender, System.Windows.RoutedEventArgs e){
            // Used as the cancel button's click handler once WorkerCompleted turns it into a close
            // button.
            CloseWindow();
        }
        #endregion Constructors

        #region Window Action methods
        /// <summary>
        /// Closes parent window.
        /// </summary>
        private void CloseWindow() {
            // The control must be hosted directly in a CustomWindow, since its Parent is cast and
            // closed.
            SOLNONEX.Office.IR4W.Windows.CustomWindow window = Parent as SOLNONEX.Office.IR4W.Windows.CustomWindow;
            window.Close();
        }
        #endregion Window Action methods

        private void this_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Exceptions are logged rather than rethrown so a failed reattachment does not
                // break unloading.
                CorrectParents();
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Offline converter", ex, false);
            }
        }

        /// <summary>
        /// Method is called if worker completed with queue.
        /// If no element without available templates is left, then buttons are replaced with close functions.
        /// Else not uploaded elements with available templates are enabled again;
        /// if there are none, the window is closed.
        /// </summary>
        void WorkerCompleted() {
            // Counts non-root nodes with state other than None that have no possible templates.
            var templates = Nodes.Where(p => p.State != OfflineState.None && p.PossibleTemplates.Count == 0 && !p.IsRootNode);
            // With no such node the run is over: Cancel becomes a plain Close button with its
            // command removed, and Start is hidden.
            if (templates.Count() == 0) {
                btnCancel.Content = SOLNONEX.Office.Shared.Internationalization.Resources.OfflineConvertorBtnClose;
                btnCancel.Command = null;
                btnCancel.Click += Button_Click;
                btnStart.Visibility = System.Windows.Visibility.Hidden;
            } else {
                // Nodes that still have a state other than None and do have templates are
                // re-enabled so the user can pick templates and start again.
                var nodeWithoupTemplList = Nodes.Where(p => p.State != OfflineState.None && p.PossibleTemplates.Count != 0 && !p.IsRootNode);
                if (nodeWithoupTemplList.Count() > 0) {
                    foreach (OfflineNode badNode in nodeWithoupTemplList) {
                        badNode.IsEnabled = true;
                    }
                    _session.TaskPane.Settings.ShowAllItems(_session);
                    _session.TaskPane.Janus.RefreshJanus(_session);
                    // Requery is needed because _threadBusy changed on the worker thread, which
                    // WPF does not notice by itself.
                    CommandManager.InvalidateRequerySuggested();
                    return;
                } else {
                    // Reached when every remaining node lacks templates, e.g. all such nodes are
                    // none of the above.
                    CloseWindow();
                }
            }
            // Re-evaluates command states and refreshes the task pane views after the button swap.
            CommandManager.InvalidateRequerySuggested();
            _session.TaskPane.Settings.ShowAllItems(_session);
            _session.TaskPane.Janus.RefreshJanus(_session);
        }

        /// <summary>
        /// Function controlls dequeue to call ConvertOfflineRequirementToOnline of the ribbon.
        /// When queue os empty or <see cref="_cancelThread"/> thread is finished. <see cref="WorkerCompleted"/> function is used.
        /// </summary>
        private void Dowork() {
            _threadBusy = true;
            bool iterationCompleted = false;
            while (!iterationCompleted) {
                // The loop ends at once when every non-root node is in state None.
                if (Nodes.Where(a => a.State != OfflineState.None).Where(a => !a.IsRootNode).Count() == 0) {
                    iterationCompleted = true;
                    break;
                }
                if (_cancelThread) {
                    iterationCompleted = true;
                    break;
                }
                // Stays -1 only if the lock block does not complete; otherwise it holds the queue
                // size after this pass.
                int queueCount = -1;
                using (ILockedQueue<OfflineNode> safe = _queue.Lock()) {
                    if (safe.Count != 0) {
                        OfflineNode node = safe.Dequeue();
                        bool isRelShip = false;
                        // Nodes that are None, already Uploaded, lack a template or are the root
                        // are dequeued and dropped without conversion.
                        if (node.State != OfflineState.None && node.State != OfflineState.Uploaded && !String.IsNullOrEmpty(node.SelectedTemplate) && !node.IsRootNode) {
                            // Converts the node's element under its parent's element with the
                            // chosen template; a true result marks success.
                            isRelShip = Globals.Ribbons.InnoreqRibbon.ConvertOfflineRequirementToOnline(_session, node.Parent.Tag.Element, node.Tag.Element, node.SelectedTemplate);
                        } else {
                            isRelShip = false;
                        }

                        if (isRelShip) {
                            node.State = OfflineState.Uploaded;
                            // Sons are queued only after their parent succeeds, which keeps the
                            // parent-before-child upload order.
                            foreach (OfflineNode child in node.Sons) {
                                _queue.Enqueue(child);
                            }
                        }
                    }
                    queueCount = safe.Count;
                }
                // An empty queue while some non-root node is still not None ends the run, leaving
                // those nodes for WorkerCompleted.
                if (queueCount == 0) {
                    if(Nodes.Where(a => a.State != OfflineState.None).Where(a => !a.IsRootNode).Count() != 0) {
                        iterationCompleted = true;
                    }
                }

                if (queueCount > 0) {
                    // With items still queued, the run stops when the number of nodes whose
                    // non-root parent has no selected template equals the queue size.
                    if (Nodes.Where(p => p.Parent != null && !p.Parent.IsRootNode).Where(p => p.Parent.SelectedTemplate == null).Count() == queueCount) {
                        iterationCompleted = true;
                    }
                }
            }
            // Cleared before the completion call so requeried commands see the worker as idle.
            _threadBusy = false;
            // WorkerCompleted changes WPF controls, so it must run on the dispatcher thread;
            // Invoke blocks the worker until it returns.
            if (!this.Dispatcher.CheckAccess()) {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { this.WorkerCompleted(); }));
            } else {
                WorkerCompleted();
            }
        }

        /// <summary>
        /// Change state to element.
        /// </summary>
        /// <param name="node">Instance of <see cref="ITableElementNode"/></param>
        /// <param name="state">State to be set to concreate node</param>
        public void SetStatus(ITableElementNode node, OfflineState state) {
            // Lookup is by tag; an element not wrapped by any node raises ArgumentException
            // instead of being ignored.
            OfflineNode saveNode = GetOfflineNode(node as TableElementNode);
            if (saveNode == null) {
                throw new ArgumentException("Element could not be found in Nodes collection", "node");
            }
            saveNode.State = state;
        }

        public OfflineState GetStatus(ITableElementNode node) {
            // Same lookup and exception as SetStatus, returning the node state instead of setting
            // it.
            OfflineNode saveNode = GetOfflineNode(node as TableElementNode);
            if (saveNode == null) {
                throw new ArgumentException("Element could not be found in Nodes collection", "node");
            }
            return saveNode.State;
        }

        /// <summary>
        /// This function detects top parent node of selected element in Organization control.
        /// </summary>
        /// <param name="source">List of all elements form Organization control</param>
        /// <param name="parent">UUID of checked element</param>
        /// <param name="allOfflines">List of offline element UUIDs</param>
        /// <returns>Detected parent of checked element</returns>
        private ITableElementNode DetectTopParent(TableElementNodeList source, string parent, List<string> allOfflines) {
            ITableElementNode node = null;
            // An unknown UUID gives null; otherwise walk up while the parent is also being
            // converted, so for A > B > C with all three converted, C yields A.
            if (source.ContainsUUID(parent)) {
                node = source[parent];
                while (node.Parent != null && node.Parent.Element != null && allOfflines.Contains(node.Parent.Element.UUID)) {
                    node = node.Parent;
                }
            }
            if (node == null) {
                return null;
            } else {
                // A clone is returned so the caller can change its Parent without changing the
                // node in source.
                return node.Clone();
            }
        }

        /// <summary>
        /// Fullfill list with UUIDs in order Parent 1. level, Parent 1-1-1 level, ...
        /// </summary>
        /// <param name="rootNode">Parent node of converted element</param>
        /// <param name="ordered">Orderd List of following elements which will be converted</param>
        private void GetFullHierarchy(ITableElementNode rootNode, List<string> ordered) {
            // Preorder recursion: each son is added before its own sons; every son must have a
            // non-null Element.
            foreach (ITableElementNode son in rootNode.Sons) {
                ordered.Add(son.Element.UUID);
                GetFullHierarchy(son, ordered);
            }
        }

        /// <summary>
        /// Correct parents between online and offline elements
        /// </summary>
        private void CorrectParents() {
            // Raises the cancel flag so a running worker stops at its next loop check.
            if (_threadBusy) {
                _cancelThread = true;
            }
            // Reattachment target is the first root of the cached offline model.
            ITableElementNode onlineParent = _session.TaskPane.Settings.CachedModels[_session.TaskPane.Janus.OfflineModel].Roots[0];
            foreach (KeyValuePair<string, string> child in _parentCorrection) {
                OfflineNode onlineNode = Nodes.FirstOrDefault(p => p.Tag != null && p.Tag.Element != null && p.Tag.Element.UUID.Equals(child.Value));
                // Only sons whose recorded parent stayed in state None are moved; sons found under
                // a parent in another state are not moved.
                if (onlineNode != null && onlineNode.State == OfflineState.None) {
                    // The son is looked up among the offline model's roots by its UUID and moved
                    // under the first root.
                    ITableElementNode offlineParent = _session.TaskPane.Settings.CachedModels[_session.TaskPane.Janus.OfflineModel].Roots[child.Key];
                    offlineParent.Parent = onlineParent;
                    onlineParent.Sons.Add(offlineParent);
                }
            }
        }

        /// <summary>
        /// Find <see cref="OfflineNode"/> with the same Tag as <paramref name="node"/>.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private OfflineNode GetOfflineNode(TableElementNode node) {
            // Matches on Tag equality with the given TableElementNode; returns null when no node
            // matches.
            return Nodes.FirstOrDefault(p => p.Tag.Equals(node));
        }
    }
}
