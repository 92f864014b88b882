using RenmeNia.API.icw2elem;
using RenmeNia.Nls;
using System.Text;

namespace RenmeNia.Util.ConfigurationFile.LogIniFile
{
    /// <summary>
    /// Implements a  Entry for Walk Tree Bar Model File List
    /// </summary>
    public class LogEntry
    {
        /// <summary>
        /// Repository name
        /// </summary>
        public string RepName { get; }

        /// <summary>
        /// Model type name
        /// </summary>
        public string MTypeName { get; }

        /// <summary>
        /// Model symbol
        /// </summary>
        public string SymbolName { get; }

        /// <summary>
        /// Logged in model name
        /// </summary>
        public string ModelName { get; }

        /// <summary>
        /// Logged in user name
        /// </summary>
        public string UserName { get; }

        /// <summary>
        /// Logged in role name
        /// </summary>
        public string RoleName { get; }

        /// <summary>
        /// <c>true</c> when logged in with single sign on (SSO) else <c>false</c>
        /// </summary>
        public bool SSO { get; }

        /// <summary>
        /// Display name str.
        /// </summary>
        public string DisplayName
        {
            // A local model shows its bare name; otherwise the version name, or the repository if
            // there is none, goes in parentheses. Example: model "M", version "V2" gives "M (V2)".
            get
            {
                if (!string.IsNullOrEmpty(Path))
                    return ModelName;
                if (string.IsNullOrEmpty(VersionName))
                    return ModelName + " (" + RepName + ")";
                return ModelName + " (" + VersionName + ")";
            }
        }

        /// <summary>
        /// ToolTipText
        /// </summary>
        public string ToolTipText
        {
            // Local entries show their file path; the others show the time, and also the role and
            // edition when a role is known.
            get
            {
                var sb = new StringBuilder();
                if (string.IsNullOrEmpty(Path))
                {
                    sb.Append(NlsDlg.UserLogEntryTime + ": " + TimeStamp);
                    if (!string.IsNullOrEmpty(RoleName))
                    {
                        sb.Append(", " + NlsDlg.UserLogEntryRole + ": " + RoleName);
                        sb.Append(", " + NlsDlg.OptInfoEdition + ": " + Edition.ToString());
                    }
                    return sb.ToString();
                }
                return Path;
            }
        }

        /// <summary>
        /// <c>true</c> when there is an Innovator Server for this login, else <c>false</c>.
        /// </summary>
        public bool ServerRunning
        {
            get;
            set;
        }

        /// <summary>
        /// Status of login.
        /// </summary>
        public K_LOGSTATUS LogStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Timestamp in String format.
        /// </summary>
        public string TimeStamp
        {
            get;
            set;
        }

        /// <summary>
        /// Machine name.
        /// </summary>
        public string MachineName
        {
            get;
            set;
        }

        /// <summary>
        /// <c>true</c> when this entry is pinned in model list, e.g. it was not included in previous
        /// iom_LOG.ini (is was pinned by user).
        /// </summary>
        public bool IsPinned
        {
            get;
            set;
        }

        /// <summary>
        /// Edition
        /// </summary>
        public LicenseEdition Edition
        {
            get;
            set;
        }

        /// <summary>
        /// Path on the computer, if null not a local one.
        /// </summary>
        public string Path
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the type of the repository.
        /// </summary>
        public RepositoryFileType RepositoryType { get; set; }

        /// <summary>
        /// Version name
        /// </summary>
        public string VersionName
        {
            get;
            set;
        }

        /// <summary>
        /// Comapres with other object.
        /// </summary>
        public override bool Equals(object o)
        {
            // Entries are equal when repository, model type and model name match and both are
            // Standard, both Version, or both Local with the same path. Users, roles and version
            // names are not compared.
            var l = o as LogEntry;
            if (l == null) return false;
            if (RepName.Equals(l.RepName) && MTypeName.Equals(l.MTypeName) && ModelName.Equals(l.ModelName))
            {
                if ((RepositoryType == RepositoryFileType.Standard && l.RepositoryType == RepositoryFileType.Standard) || (RepositoryType == RepositoryFileType.Version && l.RepositoryType == RepositoryFileType.Version)) return true;
                if (RepositoryType == RepositoryFileType.Local && RepositoryType == l.RepositoryType && Path.Equals(l.Path)) return true;
            }
            return false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogEntry"/> class. 
        /// </summary>
        /// <param name="rep"></param>
        /// <param name="mtype"></param>
        /// <param name="symbol"></param>
        /// <param name="model"></param>
        /// <param name="user"></param>
        /// <param name="role"></param>
        /// <param name="running"></param>
        /// <param name="machine"></param>
        /// <param name="timestamp"></param>
        /// <param name="logStatus"></param>
        /// <param name="edition"></param>
        /// <param name="pinned"></param>
        /// <param name="path"></param>
        /// <param name="versionName"></param>
        public LogEntry(string rep, string mtype, string symbol, string model, string user, string role, bool running, string machine, string timestamp, K_LOGSTATUS logStatus, LicenseEdition edition, bool pinned, string path, string versionName)
        {
            MTypeName = mtype;
            SymbolName = symbol;
            ModelName = model;
            UserName = user;
            RoleName = role;
            ServerRunning = running;
            SSO = false;
            MachineName = machine;
            TimeStamp = timestamp;
            LogStatus = logStatus;
            Edition = edition;
            IsPinned = pinned;
            Path = path;
            VersionName = versionName;
            // Any non-empty path marks a local entry, whatever its extension.
            if (!string.IsNullOrEmpty(path))
            {
                if (Path.EndsWith(".inomdl", System.StringComparison.OrdinalIgnoreCase))
                {
                    RepositoryType = RepositoryFileType.Local;
                    // Local entries get an empty repository name, so two local files are told
                    // apart only by Path in Equals.
                    RepName = "";
                }
                else
                {
                    RepositoryType = RepositoryFileType.Local;
                    RepName = "";
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(VersionName))
                {
                    RepositoryType = RepositoryFileType.Version;
                    RepName = rep;
                }
                else
                {
                    RepositoryType = RepositoryFileType.Standard;
                    RepName = rep;
                }
            }
        }

        /// <summary>
        /// Returns the hashcode of this object.
        /// </summary>
        public override int GetHashCode()
        {
            // Uses only the fields that Equals always compares, so equal entries give equal
            // hashes, while local entries that differ only in path share a hash.
            return RepName.GetHashCode() + MTypeName.GetHashCode() + ModelName.GetHashCode();
        }
    }
}
