/*
 * Represents one repository as reported in JSON: its id, state, message, models, recovery backups,
 * deletion mark and the inosrv record. Read-only [JsonIgnore] getters flatten the nested objects.
 * Getters that go through inosrv dereference it directly, while a missing address or
 * occupied-resources object yields null or 0. Model and version values come only from a
 * single-model list. State lets a caller override the deserialized state without changing it.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class RepositoryDetailsDTO {
        public string id { get; set; }
        public InosrvDTO inosrv { get; set; }
        public RepositoryState state { get; set; }
        /// <summary>
        /// Override slot for State. UNKNOWN, which is also UNDEFINED, means no override, so the
        /// deserialized state shows through.
        /// </summary>
        private RepositoryState _state = RepositoryState.UNKNOWN;
        public List<ADModelDTO> models { get; set; }
        public string msg { get; set; }
        public List<RepositoryBackupDTO> recoveryBackups { get; set; }
        public bool shutdownRequiresEnvironmentRight { get; set; }
        public bool startItReadOnly { get; set; }
        public DeletionMarkDTO markDeletion { get; set; }

        /// <summary>
        /// Turns each literal backslash-n pair into a real newline, then drops a leading "1||",
        /// "2||" or "3||" (three characters). Any other text is returned as is, and a null msg
        /// gives null.
        /// </summary>
        [JsonIgnore]
        public string MsgFailed {
            get {
                if (msg == null) return null;
                string str = msg.Replace("\\n", "\n");
                if (str.StartsWith("1||") || str.StartsWith("2||") || str.StartsWith("3||")) str = str.Substring(3);
                return str;
            }
        }
        [JsonIgnore]
        public string RepositoryName { get { return inosrv.repositoryPath.name; } }
        [JsonIgnore]
        public string RelRepositoryPath { get { return inosrv.repositoryPath.RelRepositoryPath; } }
        [JsonIgnore]
        public bool ShutdownRequiresEnvironmentRight { get { return shutdownRequiresEnvironmentRight; } }
        [JsonIgnore]
        public string ID { get { return id; } }
        /// <summary>
        /// If the JSON state is STOPPED and State is then set to WORK, the getter returns WORK.
        /// Setting UNKNOWN again brings back STOPPED, because UNKNOWN marks the override as empty.
        /// </summary>
        [JsonIgnore]
        public RepositoryState State { get { return _state == RepositoryState.UNKNOWN ? state : _state; } set { _state = value; } }
        [JsonIgnore]
        public bool IsVersion { get { return ModelVersionEl != null; } }
        [JsonIgnore]
        public string VersionName { get { return ModelVersionEl?.name; } }
        [JsonIgnore]
        public string VersionUUID { get { return ModelVersionEl?.UUID; } }
        [JsonIgnore]
        public string ParentVersionUUID { get { return ModelVersionEl?.parentVersionUUID; } }
        /// <summary>
        /// Strips carriage returns and line feeds only at both ends; line breaks inside the text
        /// stay.
        /// </summary>
        [JsonIgnore]
        public string VersionDescription { get { return ModelVersionEl?.description?.Trim(new char[] { '\r', '\n' }); } }
        [JsonIgnore]
        public string ModelName { get { return ADModelEl?.name; } }
        [JsonIgnore]
        public string ModelUUID { get { return ADModelEl?.UUID; } }
        [JsonIgnore]
        public string CreatedBy { get { return ModelVersionEl?.createdBy; } }
        [JsonIgnore]
        public long CreatedAt { get { return ModelVersionEl?.createdAt ?? 0; } }
        /// <summary>
        /// This and the following inosrv getters throw when inosrv is null. HostName, IpAdr and
        /// Port tolerate a missing address, and Port then gives 0.
        /// </summary>
        [JsonIgnore]
        public string StartedBy { get { return inosrv.startedBy; } }
        [JsonIgnore]
        public long StartedAt { get { return inosrv.startedAt; } }
        [JsonIgnore]
        public string InoPrj { get { return inosrv.inoprj; } }
        [JsonIgnore]
        public string InoPrjUUID { get { return inosrv.inoprjUUID; } }
        [JsonIgnore]
        public string InoHost { get { return inosrv.inohost; } }
        [JsonIgnore]
        public string HostName { get { return inosrv.address?.hostName; } }
        [JsonIgnore]
        public string IpAdr { get { return inosrv.address?.ipAddress; } }
        [JsonIgnore]
        public int Port { get { return inosrv.address?.port ?? 0; } }
        [JsonIgnore]
        public int Pid { get { return inosrv.pid; } }
        [JsonIgnore]
        public bool IsBackup { get { return ModelVersionEl != null && ModelVersionEl.isBackup; } }
        /// <summary>
        /// On every read, sorts the deserialized list itself in place, oldest timestamp first,
        /// through RepositoryBackupDTO.CompareTo. A null list yields a new empty list that is not
        /// stored.
        /// </summary>
        [JsonIgnore]
        public List<RepositoryBackupDTO> RecoveryBackups { get { var l = recoveryBackups ?? new List<RepositoryBackupDTO>(); l.Sort(); return l; } }
        /// <summary>
        /// Each resource getter returns 0 when inosrv has no occupied-resources object.
        /// </summary>
        [JsonIgnore]
        public long MemoryUsed { get { return inosrv.occupiedResources?.MemoryUsed ?? 0; } }
        [JsonIgnore]
        public long MemoryPeak { get { return inosrv.occupiedResources?.MemoryPeak ?? 0; } }
        [JsonIgnore]
        public long DiskSpaceBackup { get { return inosrv.occupiedResources?.DiskSpaceBackup ?? 0; } }
        [JsonIgnore]
        public long DiskSpaceOriginal { get { return inosrv.occupiedResources?.DiskSpaceOriginal ?? 0; } }
        [JsonIgnore]
        public long DiskSpaceTemp { get { return inosrv.occupiedResources?.DiskSpaceTemp ?? 0; } }
        [JsonIgnore]
        public long DiskSpaceTotal { get { return inosrv.occupiedResources?.DiskSpaceTotal ?? 0; } }
        [JsonIgnore]
        public long DirectorySize { get { return inosrv.occupiedResources?.DirectorySize ?? 0; } }
        /// <summary>
        /// True for LOAD, RECOVER, SAVE_REPAIRDATA, UPDATE, SHUTDOWN and WORK. It reads State, so
        /// an override counts. STOPPED, RECOVERY_REQUIRED and all other states give false.
        /// </summary>
        [JsonIgnore]
        public bool IsRuning { get { return State == RepositoryState.LOAD || State == RepositoryState.RECOVER || State == RepositoryState.SAVE_REPAIRDATA || State == RepositoryState.UPDATE || State == RepositoryState.SHUTDOWN || State == RepositoryState.WORK; } }
        [JsonIgnore]
        public bool HasDeletionMark { get { return markDeletion != null; } }
        /// <summary>
        /// DeleteBy and DeleteAt give null and 0 when there is no deletion mark.
        /// </summary>
        [JsonIgnore]
        public string DeleteBy { get { return HasDeletionMark ? markDeletion.user : null; } }
        [JsonIgnore]
        public long DeleteAt { get { return HasDeletionMark ? markDeletion.at : 0; } }
        /// <summary>
        /// Null when models is null, empty or holds two or more entries. That makes every model and
        /// version getter above return null, false or 0.
        /// </summary>
        private ADModelDTO ADModelEl { get { return (models == null || models.Count != 1) ? null : models[0]; } }
        private ModelVersionDTO ModelVersionEl { get { return ADModelEl?.version; } }
    }
}
