/*
 * Wraps one repository reported by an agent as a version or backup node and turns its run state,
 * details and model into tree-view icons, tooltips, text colour and permission checks. State
 * changes come from the agent side through SetState(state, errMsg, pending), which may reload the
 * Model from the license server and fresh details from the agent before the displayed
 * RepositoryState follows. When a tree node exists, that last step is deferred through a short
 * DispatcherTimer. Rights lookups are cached in static dictionaries shared by every instance, as
 * is the replace-in-progress state keyed by version UUID. The Can* methods combine validity,
 * state, deletion mark and rights to gate the agent actions.
 */
using RenmeNia.API.client;
using RenmeNia.API.srv;
using RenmeNia.API.srv.excellence;
using RenmeNia.API.util;
using RenmeNia.Core.Logging;
using RenmeNia.Core.Registry;
using RenmeNia.Nls;
using RenmeNia.RestServices.Classes.Agent;
using RenmeNia.Util.Services;
using RenmeNia.Util.Versioning.Classes.DisplayData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace RenmeNia.Util.Versioning.Classes {

    /// <summary>
    /// Instances sort by known state first, then non-backup before backup, then version name;
    /// equality goes by agent plus repository ID or version UUID.
    /// </summary>
    public class VersionRepository : NotifyPropertyChanged, IComparable {
        /// <summary>
        /// Pending flag as of the last applied state, so the RepositoryState setter also reacts
        /// when only the pending flag changed.
        /// </summary>
        private bool _lastPendingState;
        private ImageSource _displaySymbol;
        private ImageSource _bpandaStateSymbol;
        private ImageSource _stateSymbol;
        private string _displaySymbolToolTip;
        private string _displayNameToolTip;
        private string _bpandaStateSymbolToolTip;
        private string _stateSymbolToolTip;
        private Brush _foregroundBrush;
        private LicenseServer _LicSrv;
        private string _errorMsg;
        private TreeViewItem _treeViewItem;
        private RepositoryDetailsDTO _repDetails;
        /// <summary>
        /// State last passed to SetState; it can run ahead of RepositoryState while the timer has
        /// not fired yet.
        /// </summary>
        private RepositoryState _lastRepositoryState;
        private RepositoryState _repositoryState = RepositoryState.Stopped;
        /// <summary>
        /// Set by the debug check in the constructor when the agent reports Running but no model
        /// was supplied; turns the text red and adds a diagnostic state tooltip until the next
        /// SetState.
        /// </summary>
        private bool _differentOpinion;
        private static Tracer s_AgentTracer;
        private static Tracer s_LicSrvTrace;

        /// <summary>
        /// Child versions; they feed DiscTotalSpaceRecursive, SortedSons and the deletion-mark
        /// check.
        /// </summary>
        public readonly List<VersionRepository> Sons = new List<VersionRepository>();
        public List<RecoveryBackup> RecoveryBackups = new List<RecoveryBackup>();
        /// <summary>
        /// Short one-shot timer that applies a deferred state on the dispatcher thread once a tree
        /// node exists.
        /// </summary>
        private readonly DispatcherTimer _setStatesTimer;

        public enum CacheType {
            VersionRule,
            EnvironRight
        }

        /// <summary>
        /// Static caches shared by every instance: version-admin right per model name, and
        /// start/stop right per (repository, model, version).
        /// </summary>
        private static readonly Dictionary<string, bool> _versionRuleDict = new Dictionary<string, bool>();
        private static readonly Dictionary<ValueTuple<string, string, string>, bool> _versionStartStopRuleDict = new Dictionary<ValueTuple<string, string, string>, bool>();
        /// <summary>
        /// Static map of version UUID to ReplaceRepository state; it outlives instances, so a fresh
        /// object for a version being replaced starts in that state.
        /// </summary>
        private static readonly Dictionary<string, RepositoryState> _replaceStateDict = new Dictionary<string, RepositoryState>();
        /// <summary>
        /// Gray used for the text of versions that are not running or that run on another host.
        /// </summary>
        private readonly System.Windows.Media.Brush _grayTextBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#616161");
        /// <summary>
        /// The &amp;&amp; binds before ||, so any model count above one, or a model whose server is
        /// not a version model, yields the no-managed-model text; zero models yield no-content, a
        /// null version on the single model yields no-version-name, and anything else yields the
        /// generic invalid text.
        /// </summary>
        private string TOOLTIP_INVALID_VERSION => Model != null && !Model.Server.IsVersionModel || RepDetails.models.Count > 1 ? NlsWin.VersRepNoManagedModel : RepDetails.models.Count == 0 ? NlsWin.VersRepNoContent : RepDetails.models[0].version == null ? NlsWin.VersRepNoVersionName : NlsWin.VersRepInvalid;

        /// <summary>
        /// Example: a running backup "B" against a stopped non-backup "A" returns 1 through the
        /// backup test, because neither state is Unknown; two known non-backups fall through to a
        /// culture-aware name comparison.
        /// </summary>
        public int CompareTo(object obj) {
            // Direct cast: an argument that is not a VersionRepository throws here.
            var other = (VersionRepository)obj;
            if (!StateIsUnknown && other.StateIsUnknown) {
                return -1;
            }
            if (StateIsUnknown && !other.StateIsUnknown) {
                return 1;
            }
            if (!IsBackup && other.IsBackup) {
                return -1;
            }
            return IsBackup && !other.IsBackup ? 1 : string.Compare(VersionName, other.VersionName, StringComparison.CurrentCulture);
        }

        public override bool Equals(object obj) {
            if (!(obj is VersionRepository obj2))
            {
                return false;
            }
            // Different agents are never equal, even when IDs match.
            if (!Agent.Equals(obj2.Agent)) {
                return false;
            }

            // The repository ID is preferred when both sides have details; otherwise the version
            // UUID decides.
            if (RepDetails != null && obj2.RepDetails != null) {
                return object.Equals(RepDetails.ID, obj2.RepDetails.ID);
            }
            return object.Equals(VersionUUID, obj2.VersionUUID);
        }

        /// <summary>
        /// Uses the same key as Equals when details exist, so dictionary and set lookups agree with
        /// it.
        /// </summary>
        public override int GetHashCode() => RepDetails == null ? VersionUUID.GetHashCode() : RepDetails.ID.GetHashCode();

        #region Repository details from agent.xml
        /// <summary>
        /// Invalid entries show a fixed header; otherwise the live model's name wins over the
        /// agent-reported one.
        /// </summary>
        public string ModelName => !IsValid ? NlsWin.VersRepsInvalidHeader : Model?.Name ?? RepDetails.ModelName;

        public string ModelUUID => !IsValid ? "[INVALID]" : Model?.UUID ?? RepDetails.ModelUUID;

        /// <summary>
        /// Fallback chain: the version model's own version name, then the reported version name,
        /// then the name of a single contained model, then the repository name, and finally a fixed
        /// placeholder.
        /// </summary>
        public string VersionName {
            get {
                if (Model != null && Model.IsVersionModel) {
                    return Model.XmlInfo.VersionName;
                }
                if (RepDetails.IsVersion) {
                    return RepDetails.VersionName;
                }
                if (RepDetails.models.Count == 1) {
                    return RepDetails.models[0].name;
                }
                return RepDetails.RepositoryName ?? "[UNKNOWN]";
            }
        }
        /// <summary>
        /// Each of these prefers the loaded model's XML info and falls back to the agent details
        /// when no model is set.
        /// </summary>
        public string VersionUUID => Model?.XmlInfo.VersionUUID ?? RepDetails.VersionUUID;
        public string VersionDescription => Model?.XmlInfo.VersionDescription ?? RepDetails.VersionDescription;
        public string ParentVersionUUID => Model?.XmlInfo.ParentVersionUUID ?? RepDetails.ParentVersionUUID;
        public string CreatedBy => Model?.XmlInfo.CreatedBy ?? RepDetails.CreatedBy;
        public long CreatedAt => Model?.XmlInfo.CreatedAt ?? RepDetails.CreatedAt;

        public int Pid => RepDetails.Pid;
        public int Port => RepDetails.Port;
        public string InoPrj => Agent.InoPrj;
        public string InoPrjUUID => Agent.InoPrjUUID;
        public string MsgFailed => RepDetails.MsgFailed;
        public string InoHost => RepDetails.InoHost;
        public string HostName => RepDetails.HostName;
        public string IpAdr => RepDetails.IpAdr;

        /// <summary>
        /// Display state; it is set only through SetState/SetStateTimerCb and the constructor,
        /// never directly from outside.
        /// </summary>
        public RepositoryState RepositoryState
        {
            get => _repositoryState;
            private set
            {
                // Runs when either the state or the pending flag moved, so a pending-only change
                // still refreshes icons and tooltips.
                if (_repositoryState != value || StateIsPending != _lastPendingState)
                {
                    _repositoryState = value;
                    _lastPendingState = StateIsPending;
                    UpdateBindings();
                    // Dropping and restoring the selection of a selected node raises the selection
                    // events again, so panels bound to the selected item reread this repository;
                    // the requery call then re-evaluates command CanExecute.
                    if (_treeViewItem != null && _treeViewItem.IsSelected)
                    {
                        _treeViewItem.IsSelected = false;
                        _treeViewItem.IsSelected = true;
                        CommandManager.InvalidateRequerySuggested();
                    }
                }
            }
        }

        #region Server
        public string RepositoryName => RepDetails.RepositoryName;

        public string RepositoryID => RepDetails.ID;

        public string RelRepositoryPath => Model?.Server.RelRepositoryPath ?? RepDetails.RelRepositoryPath;

        public long MemoryUsed => RepDetails.MemoryUsed;
        public long MemoryPeak => RepDetails.MemoryPeak;

        public long DiskSpaceBackup => RepDetails.DiskSpaceBackup;
        public long DiskSpaceOriginal => RepDetails.DiskSpaceOriginal;
        public long DiskSpaceTemp => RepDetails.DiskSpaceTemp;
        public long DiskSpaceTotal => RepDetails.DiskSpaceTotal;
        public long DirectorySize => RepDetails.DirectorySize;

        /// <summary>
        /// Running versions report their live total; stopped ones their directory size. Sons add
        /// recursively and each recovery backup adds its file size. Example: running with total
        /// 100, one stopped son of 40 and one backup file of 10 gives 150.
        /// </summary>
        public long DiscTotalSpaceRecursive
        {
            get
            {
                var size = IsRunning ? DiskSpaceTotal : DirectorySize;
                foreach (var vr in Sons)
                {
                    size += vr.DiscTotalSpaceRecursive;
                }
                foreach (var r in RecoveryBackups)
                {
                    size += r.FileSize;
                }
                return size;
            }
        }

        /// <summary>
        /// Valid means the model, or failing that the details, mark it as a version; many Can*
        /// checks refuse invalid entries.
        /// </summary>
        public bool IsValid => Model?.IsVersionModel ?? RepDetails.IsVersion;

        public bool ShutdownRequiresEnvironmentRight => RepDetails.ShutdownRequiresEnvironmentRight;
        public bool StartItReadOnly => RepDetails.startItReadOnly;
        public bool HasDeletionMark => RepDetails.HasDeletionMark;
        public bool IsBackup => Model?.IsVersionModelBackup ?? RepDetails.IsBackup;

        /// <summary>
        /// A replace recorded in the static dictionary makes the version unusable even if its own
        /// state says otherwise.
        /// </summary>
        public bool IsUnusable => RepositoryState == RepositoryState.Unusable || IsReplacing;
        /// <summary>
        /// Counts transitional states as running, so Starting, Updating, SaveRepairData, Recovering
        /// and Stopping all block actions that need a stopped version.
        /// </summary>
        public bool IsRunning => StateIsStarting || StateIsUpdating || StateIsSaveRepairData || StateIsRecovering || StateIsRunning || StateIsStopping;
        public bool StateIsRunning => RepositoryState == RepositoryState.Running;
        public bool StateIsStarting => RepositoryState == RepositoryState.Starting;
        public bool StateIsUpdating => RepositoryState == RepositoryState.Updating;
        public bool StateIsRecovering => RepositoryState == RepositoryState.Recovering;
        public bool StateIsStopping => RepositoryState == RepositoryState.Stopping;
        public bool StateIsStopped => RepositoryState == RepositoryState.Stopped;
        public bool StateIsRecoveryRequired => RepositoryState == RepositoryState.RecoveryRequired;
        public bool StateIsSaveRepairData => RepositoryState == RepositoryState.SaveRepairData;
        private bool StateIsUnknown => RepositoryState == RepositoryState.Unknown;

        /// <summary>
        /// A deletion mark replaces the state text with who marked it and when, shown in local time
        /// from the UTC value.
        /// </summary>
        public string StateText => HasDeletionMark ? string.Format(NlsWin.VersionMarkedForDeletionTT, RepDetails.DeleteBy, DateTimeHelper.GetDateTimeStringFromUtc(RepDetails.DeleteAt, false)) : GetStateText();

        /// <summary>
        /// States without a case, such as Stopped, Unknown, RecoveryRequired and Unusable, give an
        /// empty text; AppendLine leaves a trailing line break otherwise.
        /// </summary>
        private string GetStateText() {
            var stringBuilder = new StringBuilder();
            switch (RepositoryState)
            {
                case RepositoryState.Starting:
                    stringBuilder.AppendLine(NlsDlg.ServerStatusLoad);
                    break;
                case RepositoryState.Running:
                    stringBuilder.AppendLine(NlsDlg.ServerStatusRunning);
                    break;
                case RepositoryState.Stopping:
                    stringBuilder.AppendLine(NlsDlg.ServerStatusShutdown);
                    break;
                case RepositoryState.Updating:
                    stringBuilder.AppendLine(NlsDlg.ServerStatusUpdate);
                    break;
                case RepositoryState.Recovering:
                    stringBuilder.AppendLine(NlsDlg.ServerStatusRecover);
                    break;
                case RepositoryState.SaveRepairData:
                    stringBuilder.AppendLine(NlsDlg.ServerStatusSaveRepairData);
                    break;
                case RepositoryState.ReplaceRepository:
                    stringBuilder.AppendLine(NlsDlg.ServerStatusReplaceRepository);
                    break;
            }
            var str = stringBuilder.ToString();
            // A pending state is shown as waiting, e.g. the wait-for text, a colon and the running
            // text.
            if (StateIsPending)
            {
                str = NlsDlg.WaitFor + ": " + str;
            }
            return str;
        }
        #endregion

        public VersionRepository ParentVersRep { get; private set; }
        /// <summary>
        /// True only when a parent UUID is known but SetParent did not supply a matching object.
        /// </summary>
        public bool ParentNotFound => ParentVersionUUID != null && ParentVersRep == null;
        #endregion

        public AgentService AgentService { get; }
        public InoProgramAgent Agent => AgentService.Agent;

        public RepositoryDetailsDTO RepDetails => _repDetails;

        public Model Model { get; private set; }
        public int RecoverBackupCurrentCount { get; set; }

        /// <summary>
        /// Sorts the Sons list itself in place by CompareTo and returns that same list, not a copy.
        /// </summary>
        public List<VersionRepository> SortedSons
        {
            get
            {
                var list = Sons;
                list.Sort();
                return list;
            }
        }

        public string DisplayName => VersionName;

        /// <summary>
        /// The unresolved icons are chosen only once a tree node exists and the parent is missing;
        /// running versions otherwise use the model icon when one is loaded.
        /// </summary>
        public string IconName
        {
            get
            {
                var flag = _treeViewItem != null && ParentNotFound;
                return IsRunning ? (!flag ? Model?.IconName ?? "crep_versioninactive" : "celm_unresolved1") : !flag ? "crep_versioninactive" : "celm_unresolved2";
            }
        }

        /// <summary>
        /// Lazily computed on first read; UpdateBindingsEx overwrites it and raises the change
        /// notification.
        /// </summary>
        public ImageSource DisplaySymbol
        {
            get => _displaySymbol ??= GetDisplaySymbol();
            private set
            {
                _displaySymbol = value;
                OnPropertyChanged(nameof(DisplaySymbol));
            }
        }

        public ImageSource BpandaStateSymbol
        {
            get => _bpandaStateSymbol;
            private set
            {
                _bpandaStateSymbol = value;
                OnPropertyChanged(nameof(BpandaStateSymbol));
            }
        }

        public ImageSource StateSymbol
        {
            get => _stateSymbol;
            private set
            {
                _stateSymbol = value;
                OnPropertyChanged(nameof(StateSymbol));
            }
        }

        public string DisplaySymbolToolTip
        {
            get => _displaySymbolToolTip ??= GetDisplaySymbolToolTip();
            private set
            {
                _displaySymbolToolTip = value;
                OnPropertyChanged(nameof(DisplaySymbolToolTip));
            }
        }

        public string DisplayNameToolTip
        {
            get => _displayNameToolTip ??= GetDisplayNameToolTip();
            private set
            {
                _displayNameToolTip = value;
                OnPropertyChanged(nameof(DisplayNameToolTip));
            }
        }

        public string BpandaStateSymbolToolTip
        {
            get => _bpandaStateSymbolToolTip;
            private set
            {
                _bpandaStateSymbolToolTip = value;
                OnPropertyChanged(nameof(BpandaStateSymbolToolTip));
            }
        }

        public string StateSymbolToolTip
        {
            get => _stateSymbolToolTip;
            private set
            {
                _stateSymbolToolTip = value;
                OnPropertyChanged(nameof(StateSymbolToolTip));
            }
        }

        public Brush ForegroundBrush
        {
            get => _foregroundBrush;
            private set
            {
                _foregroundBrush = value;
                OnPropertyChanged(nameof(ForegroundBrush));
            }
        }

        public bool ShowInPhysicalTree { get; set; }

        /// <summary>
        /// True while a state passed to SetState has not yet reached RepositoryState, and after the
        /// debug check in the constructor.
        /// </summary>
        public bool DataChanged => !(_lastRepositoryState == RepositoryState);
        public bool StateIsPending { get; private set; }

        /// <summary>
        /// The first call per model name asks the license server; later calls, from any instance,
        /// read the static cache until ClearCache(VersionRule) empties it.
        /// </summary>
        public bool UserHasValidVersionRule
        {
            get
            {
                if (!_versionRuleDict.ContainsKey(ModelName))
                {
                    _versionRuleDict[ModelName] = LicSrv.ChkVersionAdmin(ModelName);
                }
                return _versionRuleDict[ModelName];
            }
        }
        public bool UserHasValidVersionStartStopRule
        {
            get
            {
                // The start/stop right holds if any of three checks passes: version admin for the
                // model, model admin for this version, or at least one role for the version; the
                // result is cached per (repository, model, version).
                if (!_versionStartStopRuleDict.ContainsKey(new ValueTuple<string, string, string>(RepositoryName, ModelName, VersionName)))
                {
                    var flag1 = LicSrv.ChkVersionAdmin(ModelName);
                    var flag2 = LicSrv.ChkVersMdlAdmin(ModelName, RepositoryName, VersionName);
                    var flag3 = LicSrv.GetVersRoleList(RepositoryName, ModelName, 0, VersionName).Count > 0;
                    AgentTrace($"Modell: {ModelName}, Version:{VersionName} hasVersionRule = {flag1}, hasVersionModelAdminRule = {flag2}, hasVersionLoginRule = {flag3}");
                    _versionStartStopRuleDict[new ValueTuple<string, string, string>(RepositoryName, ModelName, VersionName)] = flag1 || flag3 || flag2;
                }
                return _versionStartStopRuleDict[new ValueTuple<string, string, string>(RepositoryName, ModelName, VersionName)];
            }
        }
        public bool HasUserEnvironRight => LicenseManager.Instance.HasUserEnvironRight;
        /// <summary>
        /// Created once per instance for the host of this agent.
        /// </summary>
        private LicenseServer LicSrv => _LicSrv ??= LicenseServer.GetLicenseServer(((InoProgram)Agent).InoHost);

        private string ErrorMsg
        {
            // An explicit error from SetState wins; otherwise the agent's failure message is used,
            // and a non-null value turns the state icon into a warning.
            get => _errorMsg ?? RepDetails.MsgFailed;
            set => _errorMsg = value;
        }

        private bool IsReplacing => _replaceStateDict.ContainsKey(_dictID);

        private RepositoryState ReplaceDictState => !IsReplacing ? RepositoryState.Unknown : _replaceStateDict[_dictID];
        /// <summary>
        /// Key for the static replace map; a missing version UUID maps to an empty key.
        /// </summary>
        private string _dictID => VersionUUID ?? string.Empty;

        /// <summary>
        /// Details and model must be set before the replace lookup, since VersionUUID reads them.
        /// </summary>
        public VersionRepository(AgentService agentService, RepositoryDetailsDTO repDetails, bool checkModel = false, Model model = null) {
            AgentService = agentService;
            _repDetails = repDetails;
            Model = model;
            // Each reported backup is wrapped with this object as its owner.
            foreach (var backup in repDetails.RecoveryBackups)
            {
                RecoveryBackups.Add(new RecoveryBackup(agentService, this, backup));
            }
            // A replace that was recorded earlier overrides whatever state the agent reports.
            RepositoryState = IsReplacing ? ReplaceDictState : _repDetails.State;

            // Stores the same value in _lastRepositoryState, so DataChanged starts out false.
            _lastRepositoryState = RepositoryState;
            // The timer ticks on the dispatcher of the creating thread; it stays disabled until
            // SetState needs it.
            _setStatesTimer = new DispatcherTimer {
                Interval = TimeSpan.FromMilliseconds(10.0)
            };
            _setStatesTimer.Tick += SetStateTimerCb;
            // Only in debug mode, for a Running repository whose caller asked for a model check
            // but passed no model, is the disagreement flagged and the state forced to
            // RecoveryRequired; all other cases return here.
            if (!RegMan.Debug || RepositoryState != RepositoryState.Running || !checkModel || model != null) {
                return;
            }
            _differentOpinion = true;
            RepositoryState = RepositoryState.RecoveryRequired;
        }
        /// <summary>
        /// Only the VersionRule case clears anything here; the start/stop rule cache is left as it
        /// is.
        /// </summary>
        public static void ClearCache(CacheType cacheType) {
            switch (cacheType)
            {
                case CacheType.VersionRule:
                    _versionRuleDict.Clear();
                    break;
            }
        }

        /// <summary>
        /// Builds the node header with a display symbol, name text, a further symbol and a state
        /// symbol, each bound to properties of this object, so later property notifications update
        /// the node without rebuilding it.
        /// </summary>
        public TreeViewItem MakeTreeNode(VersionRepositoriesPending versRepsPending) {
            var stackPanel = new StackPanel {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Left
            };
            // Once this field is set, SetState defers state changes through the timer, and
            // IconName and the tooltips start checking for a missing parent.
            _treeViewItem = new TreeViewItem {
                Header = stackPanel,
                Margin = new Thickness(-10.0, 0.0, 0.0, 0.0),
                Tag = this,
                IsExpanded = true
            };
            // Computes the bound values before the bindings are attached, so the node shows
            // current icons at once.
            UpdateBindings();
            var image1 = new Image {
                Width = 16.0,
                Height = 16.0
            };
            var bind1 = new Binding("DisplaySymbol") {
                Source = this
            };
            BindingOperations.SetBinding(image1, Image.SourceProperty, bind1);
            var bind2 = new Binding("DisplaySymbolToolTip") {
                Source = this
            };
            BindingOperations.SetBinding(image1, FrameworkElement.ToolTipProperty, bind2);
            stackPanel.Children.Add(image1);
            // Italic marks versions for which the user lacks the version-admin right; this and the
            // text are fixed when the node is made and not bound.
            var fontStyle = !UserHasValidVersionRule ? FontStyles.Italic : FontStyles.Normal;
            var textBlock = new TextBlock {
                Text = DisplayName,
                Margin = new Thickness(3.0, 0.0, 0.0, 0.0),
                FontStyle = fontStyle
            };
            var bind3 = new Binding("ForegroundBrush") {
                Source = this
            };
            BindingOperations.SetBinding(textBlock, TextBlock.ForegroundProperty, bind3);
            var bind4 = new Binding("DisplayNameToolTip") {
                Source = this
            };
            BindingOperations.SetBinding(textBlock, FrameworkElement.ToolTipProperty, bind4);
            stackPanel.Children.Add(textBlock);
            var image2 = new Image {
                Width = 16.0,
                Height = 16.0,
                Margin = new Thickness(3.0, 0.0, 0.0, 0.0)
            };
            var bind5 = new Binding("BpandaStateSymbol") {
                Source = this
            };
            BindingOperations.SetBinding(image2, Image.SourceProperty, bind5);
            var bind6 = new Binding("BpandaStateSymbolToolTip") {
                Source = this
            };
            BindingOperations.SetBinding(image2, FrameworkElement.ToolTipProperty, bind6);
            stackPanel.Children.Add(image2);
            var image3 = new Image {
                Width = 16.0,
                Height = 16.0,
                Margin = new Thickness(3.0, 0.0, 0.0, 0.0)
            };
            var bind7 = new Binding("StateSymbol") {
                Source = this
            };
            BindingOperations.SetBinding(image3, Image.SourceProperty, bind7);
            var bind8 = new Binding("StateSymbolToolTip") {
                Source = this
            };
            BindingOperations.SetBinding(image3, FrameworkElement.ToolTipProperty, bind8);
            stackPanel.Children.Add(image3);
            // Registers this version with the caller's pending collection when one is given.
            versRepsPending?.Add(this);
            return _treeViewItem;
        }
        /// <summary>
        /// Records a state reported by the agent. Entering Running from anything but Updating
        /// reloads the Model, entering Stopped drops it, and either case refreshes the details from
        /// the agent. The finally block always hands the state on to SetState(state), even on the
        /// early returns.
        /// </summary>
        internal bool SetState(RepositoryState state, string errMsg, bool pending = false) {
            _differentOpinion = false;
            var str1 = StateIsPending ? ", pending" : string.Empty;
            var str2 = pending ? ", pending" : string.Empty;
            AgentTrace(
                $"SetRepositoryState({VersionName}, {RepositoryID}, ({RepositoryState}{str1}) -> ({state}{str2}))");
            // No change to state or pending: nothing to reload, but the finally block still
            // reapplies the state.
            if (state == RepositoryState && StateIsPending == pending)
            {
                return true;
            }
            try
            {
                // Compared against the last recorded state rather than the display state, since
                // the timer may not have applied it yet; coming back from Updating keeps the
                // current model.
                var flag = _lastRepositoryState != state && _lastRepositoryState != RepositoryState.Updating && state == RepositoryState.Running;
                var lcount = _lastRepositoryState != state && state == RepositoryState.Stopped;
                if (flag)
                {
                    try
                    {
                        var repositoryServer = LicSrv.FindServer(RepositoryName, true);
                        // A model is taken only when the server holds exactly one; otherwise the
                        // old Model stays and the miss is traced.
                        if (repositoryServer != null && repositoryServer.Models.Count == 1)
                        {
                            Model = repositoryServer.Models[0];
                        }
                        else
                        {
                            LicSrvTrace($"SetRepositoryState({RepositoryID}, {state}) : licSrv.FindServer({RepositoryName}) : Repository not found");
                        }
                    } catch (Exception ex)
                    {
                        LicSrvTrace($"SetRepositoryState({VersionName}, {state}) licSrv.FindServer failed: {ex.Message}");
                        // On a license-server failure the details, pending flag and error message
                        // stay as they were, but the display state still changes through finally.
                        return false;
                    }
                }
                if (lcount)
                {
                    Model = null;
                }
                if (flag || lcount)
                {
                    var str = $"SetRepositoryState.GetRepositoryDetails({RepositoryID}, {state})";
                    try
                    {
                        // Details fetch failures are only traced; the new state is still recorded
                        // below.
                        var repositoryDetails = AgentService.GetRepositoryDetails(RepositoryID, 0);
                        if (repositoryDetails != null)
                        {
                            _repDetails = repositoryDetails;
                            if (repositoryDetails.State != state)
                            {
                                str += $" -> repDetails.State={repositoryDetails.State}";
                            }
                        }
                        else
                        {
                            str += " -> repDetails=null";
                        }
                    } catch (Exception ex)
                    {
                        str = str + " -> " + ex.Message;
                    }
                    AgentTrace(str);
                }
                _lastRepositoryState = state;
                // Writes the state into the details object, which may just have been replaced by
                // the fresh fetch.
                RepDetails.State = state;
                // Set before the finally block runs, so the RepositoryState setter sees the new
                // pending flag when it compares it with _lastPendingState.
                StateIsPending = pending;
                ErrorMsg = errMsg;
                return true;
            }
            finally
            {
                SetState(state);
            }
        }

        /// <summary>
        /// Keeps the static replace map in step with the state: ReplaceRepository adds an entry if
        /// none exists, and any other state removes it.
        /// </summary>
        public void SetState(RepositoryState state) {
            if (state == RepositoryState.ReplaceRepository)
            {
                AddToReplaceStateDict(state);
            }
            else
            {
                RemoveFromReplaceStateDict();
            }
            // With a tree node the change goes through the timer, so it lands on the dispatcher
            // thread; calls within one interval overwrite the Tag, and only the last state is
            // applied.
            if (_treeViewItem != null)
            {
                _setStatesTimer.Tag = state;
                _setStatesTimer.IsEnabled = true;
            }
            else
            {
                RepositoryState = state;
            }
        }

        private void SetStateTimerCb(object sender, EventArgs e) {
            // Disabling first makes the timer one-shot for each SetState call.
            _setStatesTimer.IsEnabled = false;
            RepositoryState = (RepositoryState)_setStatesTimer.Tag;
        }

        public void SetParent(VersionRepository versRep) {
            ParentVersRep = versRep;
        }

        /// <summary>
        /// Tracers are created once, on first use, and shared by all instances; license-server
        /// traces always include the stack.
        /// </summary>
        private static Tracer Tracer => s_AgentTracer ??= Tracer.Get("VersionRepositoryAgent");

        private void AgentTrace(string msg, bool withStack = false)
        {
            Tracer.Print(msg, withStack);
        }

        private static Tracer LicSrvTracer => s_LicSrvTrace ??= Tracer.Get("VersionRepositoryLsrv");

        private void LicSrvTrace(string msg)
        {
            LicSrvTracer.Print(msg, true);
        }
        #region ACTIONS AGENT
        /// <summary>
        /// Passing another agent routes the start through that agent's service; otherwise this
        /// repository's own service is used.
        /// </summary>
        public bool Start(InoProgramAgent agent = null, bool readOnly = false) => (agent == null ? AgentService : Services.AgentService.Get(agent)).StartRepository(this, readOnly, true);
        public void ReStart(bool readOnly) => AgentService.SetStartReadOnlyRepository(this, readOnly, true);
        public void SetReadOnly(bool readOnly) => AgentService.SetStartReadOnlyRepository(this, readOnly, false);
        public void SetDeletionMark(bool deletionMark) => AgentService.SetDeletionMark(this, deletionMark);
        public void SetProtectShutdown(bool isRequired) => AgentService.SetRepositoryShutdownRequiresEnvironmentRight(this, isRequired, 0);
        public void Stop() => AgentService.StopRepository(this, true);
        public void Recover(InoProgramAgent agent = null) => (agent == null ? AgentService : Services.AgentService.Get(agent)).RecoverRepository(this, true);
        /// <summary>
        /// Delete and BackupReplace scale the agent timeout, five and fifteen times; Replace below
        /// waits a fixed 600000 ms.
        /// </summary>
        public void Delete() => AgentService.DeleteRepository(this, 5 * AgentService.AgentTimeout);

        /// <summary>
        /// Returns the state the agent reports after the replace, or the state from before the call
        /// when the details are null or the fetch throws.
        /// </summary>
        public RepositoryState Replace(string fileName)
        {
            var repositoryState = RepositoryState;
            AgentService.ReplaceRepository(this, fileName, 600000);
            try
            {
                var repositoryDetails = AgentService.GetRepositoryDetails(RepositoryID, 0);
                if (repositoryDetails != null)
                {
                    repositoryState = repositoryDetails.State;
                }
            } catch (Exception ex)
            {
                AgentTrace("Replace -> " + ex.Message);
            }
            return repositoryState;
        }
        public void BackupReplace() => AgentService.BackupReplace(this, 15 * AgentService.AgentTimeout);

        public string GetLogFile() => AgentService.GetRepositoryLogFile(RepositoryID, 10000);
        /// <summary>
        /// Fails when a positive disk quota is below the model's current total plus this
        /// repository's original size. Example: quota 1000, total 800, original 300 gives 1100,
        /// which exceeds 1000, so false; a quota of 0 or less always passes.
        /// </summary>
        public bool CheckQuotas(VersionModel versModel)
        {
            var versionModelQuotas = Services.AgentService.Get(Agent).GetVersionModelQuotas(versModel.ModelUUID, 10000);
            var versionModelDisplayData = new VersionModelDisplayData(versModel, Agent, versionModelQuotas);
            if (versionModelDisplayData.DiskSpaceQuota > 0)
            {
                var num1 = (long?)versionModelDisplayData.DiskSpaceQuota;
                var num2 = versionModelDisplayData.DiskSpaceTotal + DiskSpaceOriginal;
                // The non-short-circuit & is the lifted comparison of a nullable long: it is true
                // only when a quota value exists and is smaller.
                if (num1.GetValueOrDefault() < num2 & num1.HasValue)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Requires a running state and a host match between the agent and this repository.
        /// </summary>
        public bool IsRunningOnAgent(InoProgramAgent agent) => IsRunning && Host.IsEqual(agent, this);

        /// <summary>
        /// Without a running application there is nothing to refresh; calls from other threads are
        /// marshalled to the dispatcher, because the setters raise change notifications consumed by
        /// WPF bindings.
        /// </summary>
        private void UpdateBindings()
        {
            if (Application.Current?.Dispatcher == null)
            {
                return;
            }
            if (System.Threading.Thread.CurrentThread != Application.Current?.Dispatcher.Thread)
            {
                DispatcherHelper.Normal(UpdateBindingsEx);
                return;
            }
            UpdateBindingsEx();
        }

        /// <summary>
        /// BpandaStateSymbol and its tooltip are not recomputed here.
        /// </summary>
        private void UpdateBindingsEx()
        {
            DisplaySymbol = GetDisplaySymbol();
            StateSymbol = GetStateSymbol();
            DisplaySymbolToolTip = GetDisplaySymbolToolTip();
            DisplayNameToolTip = GetDisplayNameToolTip();
            StateSymbolToolTip = GetStateSymbolToolTip();
            ForegroundBrush = GetForegroundBrush();
        }

        /// <summary>
        /// Priority: invalid gives an unresolved icon, then a deletion overlay (combined with the
        /// backup overlay for backups), then the backup overlay, then the read-only overlay, then
        /// the plain icon.
        /// </summary>
        private ImageSource GetDisplaySymbol()
        {
            if (!IsValid)
            {
                return IconLibrary.IconLoader.Instance.GetSmallIcon(StateIsRunning ? "celm_unresolved1" : "celm_unresolved2");
            }
            if (HasDeletionMark)
            {
                return !IsBackup
                    ? IconLibrary.IconLoader.Instance.GetSmallIconWithOverlay(IconName, IconLibrary.OverlayType.Delete)
                    : RenmeNia.IconLibrary.IconLoader.Instance.GetSmallIconWithOverlay(IconName, IconLibrary.OverlayType.Backup, IconLibrary.OverlayType.Delete);
            }
            if (IsBackup)
            {
                return RenmeNia.IconLibrary.IconLoader.Instance.GetSmallIconWithOverlay(IconName, IconLibrary.OverlayType.Backup);
            }
            return StartItReadOnly ? RenmeNia.IconLibrary.IconLoader.Instance.GetSmallIconWithOverlay(IconName, IconLibrary.OverlayType.ReadOnly) : RenmeNia.IconLibrary.IconLoader.Instance.GetSmallIcon(IconName);
        }

        /// <summary>
        /// Transitional states map to busy icons and RecoveryRequired to a warning; for the
        /// remaining states a stored error message gives a warning.
        /// </summary>
        private ImageSource GetStateSymbol()
        {
            var iconName = RepositoryState switch
            {
                RepositoryState.Starting => "BusyLoading",
                RepositoryState.Stopping => "BusyShutdown",
                RepositoryState.Updating => "BusyUpdating",
                RepositoryState.Recovering => "BusyRecovering",
                RepositoryState.SaveRepairData => "BusyRecovering",
                RepositoryState.ReplaceRepository => "BusyRecovering",
                RepositoryState.RecoveryRequired => "Warning",
                RepositoryState.Unusable => "Busy",
                _ => ErrorMsg != null ? "Warning" : null,
            };

            var model = Model;
            // Server checks apply only when no state icon was chosen and a version model is
            // loaded: unreachable gives a warning, forced non-REST access or no login gives a
            // lock, and guest-only login gives a second lock icon.
            if (iconName == null && model != null && model.IsVersionModel)
            {
                if (!model.Server.IsReachable)
                {
                    return IconLibrary.IconLoader.Instance.GetBitmap("Warning");
                }
                if (model.Server.Status.HasFlag(ServerStatus.ForceNonRestAccess) || !model.LoginAllowed)
                {
                    return IconLibrary.IconLoader.Instance.GetSmallIcon("crep_replock");
                }
                if (!model.AdminLoginAllowed && !model.NormalLoginAllowed && model.GuestLoginAllowed)
                {
                    return IconLibrary.IconLoader.Instance.GetSmallIcon("crep_replock1");
                }
            }

            // The pending overlay is drawn only in debug mode; otherwise the plain bitmap for the
            // chosen name is used.
            return !RegMan.Debug || !StateIsPending || !(iconName != null) ? IconLibrary.IconLoader.Instance.GetBitmap(iconName) : IconLibrary.IconLoader.Instance.GetSmallIconWithOverlay(iconName, IconLibrary.OverlayType.Pending);
        }

        /// <summary>
        /// Builds one line per fact (kind, missing parent, deletion mark, or read-only and shutdown
        /// protection) and trims the final line break.
        /// </summary>
        private string GetDisplaySymbolToolTip()
        {
            if (!IsValid)
            {
                return TOOLTIP_INVALID_VERSION;
            }
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(IsBackup ? NlsMenu.GrpNameBackup : NlsDlg.VersionModelTT);
            if (_treeViewItem != null && ParentNotFound)
            {
                stringBuilder.AppendLine(NlsWin.VersionParentNotFoundTT);
            }
            if (HasDeletionMark)
            {
                stringBuilder.AppendLine(string.Format(NlsWin.VersionMarkedForDeletionTT, RepDetails.DeleteBy, DateTimeHelper.GetDateTimeStringFromUtc(RepDetails.DeleteAt, false)));
            }
            else
            {
                // Read-only and shutdown texts are shown only when there is no deletion mark; the
                // read-only text differs between a running version and one that will start
                // read-only.
                if (StartItReadOnly)
                {
                    stringBuilder.AppendLine(StateIsRunning ? NlsWin.VersionIsStartedReadOnlyTT : NlsWin.VersionWillStartReadOnlyTT);
                }
                if (IsRunning && ShutdownRequiresEnvironmentRight)
                {
                    stringBuilder.AppendLine(NlsWin.VersionShutdownRequiresEnvironmentRightTT);
                }
            }
            return stringBuilder.Length <= 0 ? null : stringBuilder.ToString().Trim('\r', '\n');
        }

        /// <summary>
        /// Name, the host it runs on when shown in the physical tree on a host other than the
        /// agent's, and a notice when the version-admin right is missing.
        /// </summary>
        private string GetDisplayNameToolTip()
        {
            if (!IsValid)
            {
                return TOOLTIP_INVALID_VERSION;
            }
            var server = Model?.Server;
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(DisplayName);
            if (ShowInPhysicalTree && server != null && !Host.IsEqual(Agent, server))
            {
                stringBuilder.AppendLine(NlsText.Get(NlsWin.VersionRunsOnTT, ((InoProgram)server).HostName));
            }
            if (!UserHasValidVersionRule)
            {
                stringBuilder.AppendLine(NlsWin.NoVersionRule);
            }
            return stringBuilder.Length <= 0 ? null : stringBuilder.ToString().Trim('\r', '\n');
        }

        /// <summary>
        /// Mirrors GetStateSymbol: state texts first, with the error message for the remaining
        /// states; Unusable and missing texts fall through to the server and login checks of a
        /// loaded model.
        /// </summary>
        private string GetStateSymbolToolTip()
        {
            var iconName = RepositoryState switch
            {
                RepositoryState.Starting => NlsDlg.ServerStatusLoad,
                RepositoryState.Stopping => NlsDlg.ServerStatusShutdown,
                RepositoryState.Updating => NlsDlg.ServerStatusUpdate,
                RepositoryState.Recovering => NlsDlg.ServerStatusRecover,
                RepositoryState.SaveRepairData => NlsDlg.ServerStatusRecover,
                RepositoryState.ReplaceRepository => NlsDlg.ServerStatusReplaceRepository,
                RepositoryState.Unusable => null,
                _ => ErrorMsg
            };

            var model = Model;
            if (iconName == null && model != null)
            {
                if (!model.Server.IsReachable)
                {
                    iconName = model.Server.NotReachableText;
                }
                else if (model.Server.Status.HasFlag(ServerStatus.ForceNonRestAccess))
                {
                    iconName = NlsDlg.ServerStatusLocked;
                }
                else if (!model.LoginAllowed)
                {
                    iconName = NlsText.Get(NlsDlg.LoginRuleMissingForCommand, SystemUtils.DomainSystemUser);
                }
                else if (!model.AdminLoginAllowed && !model.NormalLoginAllowed && model.GuestLoginAllowed)
                {
                    iconName = NlsDlg.ServerStatusOnlyGuestLogins;
                }
            }
            // Pending texts get the wait-for prefix; with no text at all, debug mode shows the
            // agent's state against the display state when the constructor flagged a disagreement.
            if (iconName != null && StateIsPending)
            {
                iconName = NlsDlg.WaitFor + ": " + iconName;
            }
            else if (RegMan.Debug && iconName == null && _differentOpinion)
            {
                iconName = "Agent:\t" + RepDetails.State + "\nLicSrv:\tVersion läuft nicht\n->\t" + RepositoryState;
            }
            return iconName;
        }

        /// <summary>
        /// Red for a flagged disagreement, gray when not running or when it runs on another host in
        /// the physical tree, black otherwise.
        /// </summary>
        private System.Windows.Media.Brush GetForegroundBrush()
        {
            if (_differentOpinion)
            {
                return Brushes.Red;
            }
            return !IsRunning
                ? _grayTextBrush
                : ShowInPhysicalTree && !Host.IsEqual(Agent, RepDetails) ? _grayTextBrush : Brushes.Black;
        }

        private void AddToReplaceStateDict(RepositoryState repState)
        {
            if (!_replaceStateDict.ContainsKey(_dictID))
            {
                _replaceStateDict.Add(_dictID, repState);
            }
        }

        private void RemoveFromReplaceStateDict()
        {
            if (_replaceStateDict.ContainsKey(_dictID))
            {
                _replaceStateDict.Remove(_dictID);
            }
        }

        /// <summary>
        /// Creation needs a valid running version, the version-admin right and a usable server of
        /// the loaded model; branch and backup also exclude backups.
        /// </summary>
        public bool CanCreate() => IsValid && StateIsRunning && UserHasValidVersionRule && Model?.Server != null && Model.Server.IsUsable;

        public bool CanVersionCreateBranchFromLatestUpdate() => !IsBackup && CanCreate();

        public bool CanBackup() => !IsBackup && CanCreate();

        /// <summary>
        /// In debug mode invalid versions may still start; otherwise start needs a usable,
        /// unmarked, fully stopped version and the start/stop right.
        /// </summary>
        public bool CanStart()
        {
            if (!IsValid && !RegMan.Debug)
            {
                return false;
            }
            if (IsUnusable)
            {
                return false;
            }
            if (HasDeletionMark)
            {
                return false;
            }
            if (!StateIsStopped)
            {
                return false;
            }
            return UserHasValidVersionStartStopRule;
        }

        /// <summary>
        /// Invalid running versions can always be stopped; valid ones need the start/stop right,
        /// the environment right when shutdown is protected, and a usable server.
        /// </summary>
        public bool CanStop()
        {
            if (!StateIsRunning)
            {
                return false;
            }
            if (!IsValid)
            {
                return true;
            }
            if (!UserHasValidVersionStartStopRule)
            {
                return false;
            }
            return (!ShutdownRequiresEnvironmentRight || HasUserEnvironRight) && Model?.Server != null && Model.Server.IsUsable;
        }

        public bool CanUpdate()
        {
            if (!IsValid)
            {
                return false;
            }
            if (IsBackup)
            {
                return false;
            }
            if (StartItReadOnly)
            {
                return false;
            }
            if (!StateIsRunning)
            {
                return false;
            }
            return UserHasValidVersionRule && Model?.Server != null && Model.Server.IsUsable;
        }

        /// <summary>
        /// Replacing from a backup needs a stopped, unmarked backup, the environment right and a
        /// known parent that is not running.
        /// </summary>
        public bool CanBackupReplace()
        {
            if (!IsValid)
            {
                return false;
            }
            if (!IsBackup)
            {
                return false;
            }
            if (IsUnusable)
            {
                return false;
            }
            if (HasDeletionMark)
            {
                return false;
            }
            if (IsRunning)
            {
                return false;
            }
            if (!HasUserEnvironRight)
            {
                return false;
            }
            var parentVersRep = ParentVersRep;
            if (parentVersRep == null)
            {
                return false;
            }
            return !parentVersRep.IsRunning;
        }

        public bool CanRecover()
        {
            if (!IsValid)
            {
                return false;
            }
            if (IsUnusable)
            {
                return false;
            }
            if (HasDeletionMark)
            {
                return false;
            }
            if (!StateIsRecoveryRequired)
            {
                return false;
            }
            return HasUserEnvironRight;
        }

        public bool CanReplace()
        {
            if (!IsValid)
            {
                return false;
            }
            if (IsBackup)
            {
                return false;
            }
            if (IsUnusable)
            {
                return false;
            }
            if (HasDeletionMark)
            {
                return false;
            }
            if (IsRunning)
            {
                return false;
            }
            return HasUserEnvironRight;
        }

        /// <summary>
        /// Only unusable or running versions are blocked; invalid ones can be deleted without the
        /// environment right.
        /// </summary>
        public bool CanDelete()
        {
            if (IsUnusable)
            {
                return false;
            }
            if (IsRunning)
            {
                return false;
            }
            return !IsValid || HasUserEnvironRight;
        }

        /// <summary>
        /// Requires a model of the excellence type whose user has admin privileges; any other model
        /// type refuses.
        /// </summary>
        public bool CanExportLocal()
        {
            var obj = Model as ExcellenceModel;
            var repositoryServer = obj?.Server;
            if (!IsValid)
            {
                return false;
            }
            if (IsBackup)
            {
                return false;
            }
            if (!StateIsRunning)
            {
                return false;
            }
            return obj != null && obj.UserHasAdminPrivileges && repositoryServer != null && repositoryServer.IsUsable;
        }

        public bool CanMove()
        {
            var model = Model;
            var repositoryServer = model?.Server;
            if (!IsValid)
            {
                return false;
            }
            if (IsBackup)
            {
                return false;
            }
            if (!StateIsRunning)
            {
                return false;
            }
            return UserHasValidVersionRule && repositoryServer != null && repositoryServer.IsUsable;
        }

        /// <summary>
        /// Setting a mark requires that no descendant at any depth is still unmarked and that the
        /// user has the version rule; removing it requires the environment right.
        /// </summary>
        public bool CanSetDeletionMark()
        {
            var model = Model;
            var repositoryServer = model?.Server;
            if (!IsValid)
            {
                return false;
            }
            if (IsUnusable)
            {
                return false;
            }
            if (IsRunning)
            {
                return false;
            }
            if (!HasDeletionMark && HasNonDeletedSons(Sons))
            {
                return false;
            }
            if (HasDeletionMark)
            {
                if (!HasUserEnvironRight)
                {
                    return false;
                }
            }
            else if (!UserHasValidVersionRule)
            {
                return false;
            }
            return repositoryServer != null && repositoryServer.IsUsable;

            // Checks the direct sons first, then recurses. Example: one marked son with an
            // unmarked grandson returns true, so this version cannot be marked.
            bool HasNonDeletedSons(List<VersionRepository> sons)
            {
                if (sons.Any(x => !x.HasDeletionMark))
                {
                    return true;
                }
                foreach (var versionRepository in sons)
                {
                    if (HasNonDeletedSons(versionRepository.Sons))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Only Stopped or Running versions qualify, and not a running one whose shutdown is
        /// protected; lifting read-only needs the environment right, setting it the version rule.
        /// </summary>
        public bool CanSetWriteProtection()
        {
            var model = Model;
            var repositoryServer = model?.Server;
            if (!IsValid)
            {
                return false;
            }
            if (IsBackup)
            {
                return false;
            }
            if (IsUnusable)
            {
                return false;
            }
            if (HasDeletionMark)
            {
                return false;
            }
            if (ShutdownRequiresEnvironmentRight && StateIsRunning)
            {
                return false;
            }
            if (!StateIsStopped && !StateIsRunning)
            {
                return false;
            }
            if (StartItReadOnly)
            {
                if (!HasUserEnvironRight)
                {
                    return false;
                }
            }
            else if (!UserHasValidVersionRule)
            {
                return false;
            }

            return repositoryServer != null && repositoryServer.IsUsable;
        }

        /// <summary>
        /// Protecting shutdown needs the environment right, a valid unmarked version that is
        /// stopped or running, and a usable server.
        /// </summary>
        public bool CanSetProtectShutdown()
        {
            var model = Model;
            var repositoryServer = model?.Server;
            if (!IsValid)
            {
                return false;
            }
            if (IsUnusable)
            {
                return false;
            }
            if (HasDeletionMark)
            {
                return false;
            }
            if (!StateIsStopped && !StateIsRunning)
            {
                return false;
            }
            if (!HasUserEnvironRight)
            {
                return false;
            }

            return repositoryServer != null && repositoryServer.IsUsable;
        }
    }
}
