/*
 * Sums display figures over the version repositories (`Sons`) of one version model. With no
 * selected agent it works as the logic tree and counts every running repository. With an agent,
 * the running counts and memory include only repositories running on that agent. The totals for
 * versions, backups, recovery backups and disk space always cover every son, whatever agent is
 * selected. Tooltips follow the same mode and, per host, name the model agent's host. Quotas are
 * optional and are null when not supplied.
 */
using System;
using RenmeNia.API.srv;
using RenmeNia.Nls;
using RenmeNia.RestServices.Classes.Agent;
using System.Linq;
using System.Windows;
using System.IO;

namespace RenmeNia.Util.Versioning.Classes.DisplayData
{
    public class VersionModelDisplayData
    {
        private readonly InoProgramAgent _selAgent;
        private readonly VersionModel _versModel;
        private readonly VersionRepository _firstVersRep;
        private readonly ManagedModelQuotasDTO _modelQuotas;

        public string Name => _versModel.DisplayName;
        public string HostName => _versModel.Agent.FullQualifiedHostName;
        public string InoPrj => _versModel.Agent.InoPrj;
        public string RelRepositoryPath
        {
            get
            {
                // Uses the first son cached at construction; with no sons the result is null.
                String relRepositoryPath = _firstVersRep?.RelRepositoryPath;
                if (relRepositoryPath != null)
                    relRepositoryPath = Path.GetDirectoryName(relRepositoryPath);
                return relRepositoryPath;
            }
        }

        public string HintMsg
        {
            get
            {
                return !_versModel.UserHasValidVersionRule ? NlsWin.NoVersionRule : null;
            }
        }

        public Visibility HintVisibility => !string.IsNullOrEmpty(HintMsg) ? Visibility.Visible : Visibility.Collapsed;

        #region Resources0Of1
        /// <summary>
        /// Backups are excluded from both numbers. With 5 sons, 2 of them backups, and 3 running of
        /// which 1 is a backup, the arguments are 3-1=2 and 5-2=3.
        /// </summary>
        public string VersionCnt => NlsText.Get(NlsDlg.Resources0Of1, _VersionRunningCnt - _BackupRunningCnt, _VersionCnt - _BackupCnt);

        public string VersionCntToolTip 
        {
            get {
                if(IsLogicTree)
                    return NlsDlg.ResourcesRunningVersionsToolTip;
                else
                    return NlsText.Get(NlsDlg.ResourcesRunningVersionsOnHostToolTip, HostName);
            } 
        }

        public string BackupCnt => NlsText.Get(NlsDlg.Resources0Of1, _BackupRunningCnt, _BackupCnt);

        public string BackupCntToolTip
        {
            get {
                if (IsLogicTree)
                    return NlsDlg.ResourcesRunningBackupsToolTip;
                else
                    return NlsText.Get(NlsDlg.ResourcesRunningBackupsOnHostToolTip, HostName);
            }
        }

        public int RecoveryCnt
        {
            get
            {
                int cnt = 0;
                // Recovery backups are counted for every son, with no running or agent filter.
                foreach (VersionRepository versRep in _versModel.Sons)
                    cnt += versRep.RecoveryBackups.Count;

                return cnt;
            }
        }

        /// <summary>
        /// No tooltip is supplied for the recovery count.
        /// </summary>
        public string RecoveryCntToolTip => null;

        public long MemoryUsed
        {
            get
            {
                long totalMem = 0;
                foreach (VersionRepository versRep in _versModel.Sons)
                {
                    if (!versRep.IsRunning)
                        continue;
                    // In logic-tree mode every running son counts; otherwise only sons running on
                    // the selected agent.
                    if (IsLogicTree || versRep.IsRunningOnAgent(_selAgent))
                        totalMem += versRep.MemoryUsed;
                }
                return totalMem;
            }
        }

        public string MemoryUsedToolTip
        {
            get 
            {
                if (IsLogicTree)
                    return NlsDlg.ResourcesMemoryTotalUsedToolTip;
                else
                    return NlsText.Get(NlsDlg.ResourcesMemoryTotalUsedOnHostToolTip, HostName); 
            }
        }

        public long DiskSpaceTotal
        {
            get
            {
                long totalSpace = 0;
                foreach (VersionRepository versRep in _versModel.Sons)
                    totalSpace += versRep.DiscTotalSpaceRecursive;
                return totalSpace;
            }
        }

        public string DiskSpaceTotalToolTip => NlsDlg.ResourcesDiskSpaceTotal;
        #endregion

        #region private
        /// <summary>
        /// Includes backups; `VersionCnt` subtracts `_BackupCnt` from it.
        /// </summary>
        private int _VersionCnt => _versModel.Sons.Count;
        private int _VersionRunningCnt
        {
            get
            {
                int cnt = 0;
                foreach (VersionRepository versRep in _versModel.Sons)
                {
                    if (!versRep.IsRunning)
                        continue;
                    if (IsLogicTree || versRep.IsRunningOnAgent(_selAgent))
                        cnt++;
                }
                return cnt;
            }
        }

        private int _BackupCnt
        {
            get
            {
                int cnt = 0;
                foreach (VersionRepository versRep in _versModel.Sons)
                    cnt += versRep.IsBackup ? 1 : 0;
                return cnt;
            }
        }

        private int _BackupRunningCnt
        {
            get
            {
                int cnt = 0;
                foreach (VersionRepository versRep in _versModel.Sons)
                {
                    // A backup counts only when it is running, and outside the logic tree only
                    // when it runs on the selected agent.
                    if (!versRep.IsBackup || !versRep.IsRunning)
                        continue;
                    if (IsLogicTree || versRep.IsRunningOnAgent(_selAgent))
                        cnt++;
                }

                return cnt;
            }
        }

        public int? MainMemoryQuota => _modelQuotas?.MainMemory;

        public int? DiskSpaceQuota => _modelQuotas?.DiskSpace;

        /// <summary>
        /// A null selected agent means the logic-tree view.
        /// </summary>
        private bool IsLogicTree => _selAgent == null;
        #endregion

        public VersionModelDisplayData(VersionModel versModel, InoProgramAgent selAgent, ManagedModelQuotasDTO modelQuotas = null)
        {
            _versModel = versModel;
            _selAgent = selAgent;
            _modelQuotas = modelQuotas;
            // Cached once, so later changes to `Sons` do not affect `RelRepositoryPath`.
            _firstVersRep = versModel.Sons.Count > 0 ? versModel.Sons.First() : null;
        }
    }
}
