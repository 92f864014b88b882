/*
 * Presents one recovery backup for display and reaches the model, host and project data through
 * the backup's version repository. The hint reports a missing version rule for the current user.
 */
using System.IO;
using RenmeNia.API.srv;
using RenmeNia.Nls;
using System.Windows;

namespace RenmeNia.Util.Versioning.Classes.DisplayData
{
    public  class VersionRecoveryDisplayData
    {
        private const string RECOVERY_BACKUPS_DIR = "recoveryBackups";

        private readonly RecoveryBackup  _recoveryBackup;

        public string Name => _recoveryBackup.DisplayName;
        public string ModelName => _recoveryBackup.VersRep.ModelName;
        public string HostName => _recoveryBackup.VersRep.Agent.HostName;
        public string InoPrj => _recoveryBackup.VersRep.Agent.InoPrj;
        /// <summary>
        /// Recovery backups live in the fixed subfolder "recoveryBackups" below the repository's
        /// relative path.
        /// </summary>
        public string RelRepositoryPath => Path.Combine(_recoveryBackup.VersRep.RelRepositoryPath, RECOVERY_BACKUPS_DIR);
        public string FileName => _recoveryBackup.FileName;
        public long FileSize => _recoveryBackup.FileSize;
        public string CreatedAt => DateTimeHelper.GetDateTimeStringFromUtc(_recoveryBackup.CreatedAt, false);
        public string State => _recoveryBackup.StateSymbolToolTip;
        public Visibility StateVisibility => !string.IsNullOrEmpty(State) ? Visibility.Visible : Visibility.Collapsed;

        public string HintMsg
        {
            get
            {
                // Null when the user has a valid version rule, which collapses the hint row.
                return !_recoveryBackup.VersRep.UserHasValidVersionRule ? NlsWin.NoVersionRule : null;
            }
        }

        public Visibility HintVisibility => !string.IsNullOrEmpty(HintMsg) ? Visibility.Visible : Visibility.Collapsed;

        public VersionRecoveryDisplayData(RecoveryBackup recoveryBackup, InoProgramAgent selAgent)
        {
            _recoveryBackup = recoveryBackup;
        }
    }
}
