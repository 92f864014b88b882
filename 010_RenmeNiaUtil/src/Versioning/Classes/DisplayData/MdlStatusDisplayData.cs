/*
 * Gathers display properties for one model from three sources: the model itself, its repository
 * server (`mdl.Server`), and an optional version repository. The constructor wraps the server in a
 * `RepositoryServerDisplayData` so the server's status text can be reused. `State` prefers that
 * server text, and `HintMsg` prefers version-repository messages over the server's reachability
 * text. The `Visibility` properties recompute these values on each get, which lets bound rows
 * collapse when they are empty or do not apply to the model kind.
 */
using RenmeNia.API.srv;
using RenmeNia.Nls;
using System.Text;
using System.Windows;

namespace RenmeNia.Util.Versioning.Classes.DisplayData
{
    public class MdlStatusDisplayData
    {
        private readonly Model _mdl;
        private readonly RepositoryServer _rep;
        private readonly VersionRepository _versRep;
        private readonly RepositoryServerDisplayData _repSrvDisplayState;

        /// <summary>
        /// Same value as `VersionName`, exposed under a second name.
        /// </summary>
        public string VersName => VersionName;
        public string ModelName => _mdl.Name;
        public string Version => _mdl.Server.Version.VersionStr;
        public string Description => _mdl.Description?.Trim('\r', '\n');
        public string ModelUUID => _mdl.UUID;

        public string InoPrj => _rep.InoPrj;
        public string InoPrjUUID => _rep.InoPrjUuid;
        public string RelRepositoryPath => _rep.RelRepositoryPath;
        public string RepositoryName => _rep.Name;
        public string RepositoryUUID => _rep.Uuid;
        public string HostName => _rep.HostName;
        public string IpAdr => _rep.IpAdr;
        public string Port
        {
            get
            {
                // When the server's port differs from the connection's port, both are shown with
                // the connection port in brackets, for example "8080 (9090)". `PortLabel` marks
                // that same case as "(Proxy)".
                if (_rep.Port != _rep.Connection.Port)
                    return string.Format("{0} ({1})", _rep.Port, _rep.Connection.Port);
                return string.Format("{0}", _rep.Port);
            }
        }

        public string PortLabel
        {
            get
            {
                if (_rep.Port != _rep.Connection.Port)
                    return NlsDlg.Port + " (Proxy):";
                return NlsDlg.Port + ":";
            }
        }
        public string Pid => _rep.Pid.ToString();
        /// <summary>
        /// The starter name from the model's XML info wins; the server's user name is used only
        /// when that is null or empty.
        /// </summary>
        public string UserName => string.IsNullOrEmpty(_mdl.XmlInfo.StartedBy) ? _rep.UserName : _mdl.XmlInfo.StartedBy;
        public string InoHost => _rep.LicenseServer.InoHost.InoHostStr;

        public bool IsSingleSignOn => _rep.IsSingleSignOn;

        public string State
        {
            get
            {
                // The server display data is null only when the model or its server is null. In
                // that case the version repository's state text is used, which is itself null
                // without a version repository.
                if (_repSrvDisplayState == null)
                    return _versRep?.StateText;
                return _repSrvDisplayState.State;
            }
        }

        public string RepDetailState
        {
            get
            {
                // Produces "<detail state> (<server status>)" when a version repository exists,
                // otherwise just "(<server status>)".
                var stateStr = new StringBuilder();
                if(_versRep != null)
                    stateStr.Append(_versRep.RepDetails.State.ToString() + " ");
                stateStr.Append("(" + _rep.Status.ToString() + ")");
                return stateStr.ToString();
            }
        }
        public string RepositoryID => _versRep?.RepDetails.ID;
        public string HintMsg
        {
            get
            {

                // Order of precedence: a missing version rule first, then the repository's failure
                // message, and finally the server's not-reachable text, which may be null.
                if (_versRep != null)
                {
                    if (!_versRep.UserHasValidVersionRule)
                        return NlsWin.NoVersionRule;

                    if (_versRep.MsgFailed != null)
                        return _versRep.MsgFailed;
                }

                return _rep.NotReachableText;
            }
        }

        /// <summary>
        /// Version models show the version name row and hide the single-sign-on row; other models
        /// do the opposite.
        /// </summary>
        public Visibility VersNameVisibility => _mdl.IsVersionModel ? Visibility.Visible : Visibility.Collapsed;
        public Visibility IsSingleSignOnVisibility => _mdl.IsVersionModel ? Visibility.Collapsed : Visibility.Visible;
        public Visibility StateVisibility => !string.IsNullOrEmpty(State) ? Visibility.Visible : Visibility.Collapsed;
        public Visibility HintVisibility => !string.IsNullOrEmpty(HintMsg) ? Visibility.Visible : Visibility.Collapsed;

        public bool UserHasValidVersionRule => _mdl.Server.UserHasVersionPrivileges;
        public bool UserCanLogin => _mdl.LoginAllowed;


        #region XmlInfo
        public string VersionName => _mdl.XmlInfo.VersionName;
        public string VersionCreatedBy => _mdl.XmlInfo.CreatedBy;
        public string VersionCreatedAt => DateTimeHelper.GetDateTimeStringFromUtc(_mdl.XmlInfo.CreatedAt, false);
        public string VersionStartedBy => _mdl.XmlInfo.StartedBy;
        public string VersionStartedAt => DateTimeHelper.GetDateTimeStringFromUtc(_mdl.XmlInfo.StartedAt, false);
        public string VersionDescription => _mdl.XmlInfo.VersionDescription;
        public string VersionUUID => _mdl.XmlInfo.VersionUUID;
        public string ParentVersionUUID => _mdl.XmlInfo.ParentVersionUUID;
        public string XmlInfo => _mdl.XmlInfo.XmlInfo?.Trim('\r', '\n');
        #endregion

        #region Memory/Disk
        /// <summary>
        /// All memory and disk figures are 0 when no version repository was given.
        /// </summary>
        public long MemoryUsed => _versRep?.MemoryUsed ?? 0;
        public long MemoryPeak => _versRep?.MemoryPeak ?? 0;
        public long DiskSpaceBackup => _versRep?.DiskSpaceBackup ?? 0;
        public long DiskSpaceOriginal => _versRep?.DiskSpaceOriginal ?? 0;
        public long DiskSpaceTemp => _versRep?.DiskSpaceTemp ?? 0;
        public long DiskSpaceTotal => _versRep?.DiskSpaceTotal ?? 0;
        #endregion

        public MdlStatusDisplayData(Model mdl, VersionRepository versRep)
        {
            _mdl = mdl;
            _rep = mdl?.Server;
            _versRep = versRep;
            // Built once here, so `State` reads the server status through this wrapper on every
            // get.
            _repSrvDisplayState = _rep != null ? new RepositoryServerDisplayData(_rep) : null;
        }
    }
}
