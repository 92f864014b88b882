/*
 * Represents one recovery backup of a version repository as a tree node whose state icon shows a
 * busy symbol while the backup is being downloaded. Two static dictionaries, keyed by backup ID,
 * share state across instances. One remembers which backups are downloading. The other maps each
 * ID to the instance that last built a tree node, so SetState calls on other instances are
 * forwarded there. SetState records the state, and a short dispatcher timer then applies it to
 * RepositoryState, which refreshes the bound icon and reselects the node. MakeTreeNode must run
 * for an ID before SetState is called for it, because SetState indexes the node map directly.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using RenmeNia.API.srv;
using RenmeNia.Core.Registry;
using RenmeNia.IconLibrary;
using RenmeNia.Nls;
using RenmeNia.RestServices.Classes.Agent;
using RenmeNia.Util.Services;

namespace RenmeNia.Util.Versioning.Classes
{
    public class RecoveryBackup
        : NotifyPropertyChanged, IComparable
    {
        /// <summary>
        /// Shared by all instances and holds an ID only while its state is Installing, so a newly
        /// created instance for the same backup starts in that state and IsDownloading reports it.
        /// </summary>
        private static readonly Dictionary<string, RepositoryState> DownloadDict = new Dictionary<string, RepositoryState>();
        /// <summary>
        /// Latest instance per ID whose tree node was built; each MakeTreeNode call overwrites the
        /// previous entry.
        /// </summary>
        private static readonly Dictionary<string, RecoveryBackup> DownloadBackupDict = new Dictionary<string, RecoveryBackup>();

        private TreeViewItem _treeViewItem;

        #region CompareTo(...)
        /// <summary>
        /// Orders by file name with an ordinal comparison; obj must be a non-null RecoveryBackup,
        /// otherwise the cast or the member access throws.
        /// </summary>
        public int CompareTo(Object obj)
        {
            var lft = this;
            var rgt = (RecoveryBackup)obj;
            return String.CompareOrdinal(lft.FileName, rgt.FileName);
        }
        #endregion CompareTo(...)

        public string ID => RecoveryBackupData.ID;
        public string FileName => RecoveryBackupData.FileName;
        public Int64 FileSize => RecoveryBackupData.FileSize;
        public Int64 CreatedAt => RecoveryBackupData.FileTime;
        public RepositoryBackupDTO RecoveryBackupData { get; }
        public VersionRepository VersRep { get; }
        public AgentService AgentService { get; }
        public InoProgramAgent Agent => AgentService.Agent;
        public string DisplayName { get; }
        public ImageSource DisplaySymbol => IconLoader.Instance.GetBitmap("RecoveryData");
        public string DisplaySymbolToolTip => NlsMenu.ShowRecoveryData;

        /// <summary>
        /// In debug mode, file name, size and ID are appended on a second line.
        /// </summary>
        public string DisplayNameToolTip
        {
            get
            {
                var str = UserHasValidVersionRule
                    ? DisplayName
                    : NlsWin.NoVersionRule;

                if (RegMan.Debug)
                    return str + "\n" + NlsText.Get(NlsName.RecoveryNodeTooltip, FileName, FileSize, ID);
                return str;
            }
        }

        private ImageSource _stateSymbol;
        public ImageSource StateSymbol
        {
            get { return _stateSymbol; }
            private set
            {
                _stateSymbol = value;
                OnPropertyChanged(@"StateSymbol");
            }
        }

        private string _stateSymbolToolTip;
        public string StateSymbolToolTip
        {
            get { return _stateSymbolToolTip; }
            private set
            {
                _stateSymbolToolTip = value;
                OnPropertyChanged(@"StateSymbolToolTip");
            }
        }

        private RepositoryState _repositoryState = RepositoryState.Initialized;
        public RepositoryState RepositoryState
        {
            get { return _repositoryState; }
            // Acts only on a real change and only once a node exists. Toggling selection off and
            // on makes selection handlers run again. The requery then lets commands re-evaluate,
            // for example CanDelete returning false while downloading.
            private set
            {
                if (_repositoryState != value)
                {
                    _repositoryState = value;
                    if (_treeViewItem != null)
                    {
                        UpdateBindings();
                        if (_treeViewItem.IsSelected)
                        {
                            _treeViewItem.IsSelected = false;
                            _treeViewItem.IsSelected = true;
                            CommandManager.InvalidateRequerySuggested();
                        }
                    }
                }
            }
        }

        public bool UserHasValidVersionRule
        {
            get { return VersRep.UserHasValidVersionRule; }
        }

        public bool IsDownloading
        {
            get { return DownloadDict.ContainsKey(DictId); }
        }

        /// <summary>
        /// A null ID maps to the empty string because Dictionary throws on a null key.
        /// </summary>
        private string DictId
        {
            get { return ID ?? string.Empty; }
        }

        /// <summary>
        /// Defers applying a state until a tick about 10 ms later, on the dispatcher of the thread
        /// that constructed this instance.
        /// </summary>
        private readonly DispatcherTimer _setStatesTimer = new DispatcherTimer();

        public RecoveryBackup(AgentService agentService, VersionRepository versRep, RepositoryBackupDTO recoveryBackupData)
        {
            RecoveryBackupData = recoveryBackupData;
            AgentService = agentService;
            VersRep = versRep;

            // Pre-increments the repository's counter so each backup gets the next number; a
            // counter of 2 yields " 3 (date)".
            DisplayName = NlsText.Get(NlsName.RecoveryNodeName, " " + ++VersRep.RecoverBackupCurrentCount + " (" + DateTimeHelper.GetDateTimeStringFromUtc(CreatedAt, false) + ")");
            // Picks up an Installing state still recorded for this ID by an earlier instance.
            if (DownloadDict.TryGetValue(DictId, out RepositoryState state))
                RepositoryState = state;

            _setStatesTimer.Interval = TimeSpan.FromMilliseconds(10);
            _setStatesTimer.Tick += SetStateTimerCb;
        }

        /// <summary>
        /// The state image is bound to StateSymbol and StateSymbolToolTip, so later state changes
        /// update the node without rebuilding it. The name is gray, and italic when the user has no
        /// valid version rule.
        /// </summary>
        public TreeViewItem MakeTreeNode()
        {
            UpdateBindings();

            var sp = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Left };
            var foreground = Brushes.Gray;
            var fontStyle = UserHasValidVersionRule ? FontStyles.Normal : FontStyles.Italic;

            sp.Children.Add(new Image { Source = DisplaySymbol, ToolTip = DisplaySymbolToolTip, Width = 16, Height = 16 });
            sp.Children.Add(new TextBlock { Text = DisplayName, ToolTip = DisplayNameToolTip, Margin = new Thickness(3, 0, 0, 0), Foreground = foreground, FontStyle = fontStyle });

            var img = new Image { Width = 16, Height = 16, Margin = new Thickness(3, 0, 0, 0) };
            {
                var binding = new Binding("StateSymbol") { Source = this };
                BindingOperations.SetBinding(img, Image.SourceProperty, binding);
            }
            {
                var binding = new Binding("StateSymbolToolTip") { Source = this };
                BindingOperations.SetBinding(img, FrameworkElement.ToolTipProperty, binding);
            }

            sp.Children.Add(img);

            // Tag lets tree handlers get back from the node to this backup.
            _treeViewItem = new TreeViewItem { Header = sp, Margin = new Thickness(-10, 0, 0, 0), Tag = this, IsExpanded = true };
            // Registers this instance as the target of SetState for its ID.
            DownloadBackupDict[DictId] = this;
            return _treeViewItem;
        }

        public void Delete()
        {
            // Allows five times the agent's normal timeout.
            AgentService.DeleteRecoveryBackup(this, 5 * AgentService.AgentTimeout);
        }

        public string Download()
        {
            // Timeout is one hour in milliseconds.
            return AgentService.DownloadRecoveryBackup(this, 3600000);
        }

        public void SetState(RepositoryState state)
        {
            // Forwards to the instance registered by MakeTreeNode, so only the displayed node
            // changes state.
            if (this != DownloadBackupDict[DictId])
            {
                DownloadBackupDict[DictId].SetState(state);
                return;
            }

            // Installing adds the ID to the download map; any other state removes it, which lifts
            // the IsDownloading block in CanDelete and CanRecoveryBackupDownload.
            switch (state)
            {
                case RepositoryState.Installing:
                    if (!DownloadDict.ContainsKey(DictId))
                        DownloadDict.Add(DictId, state);
                    break;

                default:
                    if (DownloadDict.ContainsKey(DictId))
                        DownloadDict.Remove(DictId);
                    break;
            }

            // The timer's Tag carries the state, so several calls before one tick apply only the
            // last state.
            _setStatesTimer.Tag = state;
            _setStatesTimer.IsEnabled = true;
        }

        private void SetStateTimerCb(object sender, EventArgs e)
        {
            // Disabled first so each SetState produces a single tick.
            _setStatesTimer.IsEnabled = false;
            RepositoryState = (RepositoryState)_setStatesTimer.Tag;
        }

        #region CanXXX
        /// <summary>
        /// Both actions are refused while this backup is downloading or the user lacks the
        /// repository's environment right.
        /// </summary>
        public bool CanDelete()
        {
            if (IsDownloading)
                return false;

            if (!VersRep.HasUserEnvironRight)
                return false;

            return true;
        }

        public bool CanRecoveryBackupDownload()
        {
            if (IsDownloading)
                return false;

            if (!VersRep.HasUserEnvironRight)
                return false;

            return true;
        }
        #endregion CanXXX

        private void UpdateBindings()
        {
            // UpdateBindingsEx sets bound properties, so it is dispatched through the helper
            // whenever the current thread is not the application's dispatcher thread.
            var thread = System.Threading.Thread.CurrentThread;
            var uiThread = Application.Current?.Dispatcher.Thread;
            if (thread != uiThread)
                DispatcherHelper.Normal(UpdateBindingsEx);
            else
                UpdateBindingsEx();
        }

        private void UpdateBindingsEx()
        {
            // Only Installing shows the busy icon; every other state clears the icon and tooltip.
            if (RepositoryState == RepositoryState.Installing)
            {
                StateSymbol = IconLoader.Instance.GetBitmap("BusyUpdating");
                StateSymbolToolTip = NlsDlg.ServerStatusDownloadRepairData;
            }
            else
            {
                StateSymbol = null;
                StateSymbolToolTip = null;
            }
        }

        /// <summary>
        /// Equality and hash use only FileName, matching CompareTo, so two instances for the same
        /// file are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var lft = this;
            var rgt = obj as RecoveryBackup;
            if (rgt == null)
                return false;

            return Equals(lft.FileName, rgt.FileName);
        }

        public override int GetHashCode()
        {
            return FileName.GetHashCode();
        }
    } // RecoveryBackup
}
