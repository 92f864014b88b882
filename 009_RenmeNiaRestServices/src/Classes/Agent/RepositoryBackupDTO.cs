/*
 * Describes one recovery backup by id, file name, timestamp and total disk size, and orders
 * backups by timestamp so that lists of them sort oldest first.
 */
using RenmeNia.RestServices.Exceptions.Agent;
using System;
using System.Security.Policy;
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class RepositoryBackupDTO : IComparable {
        public string id { get; set; }
        public string file { get; set; }
        public long timestamp { get; set; }
        public long diskSpaceTotal { get; set; }

        [JsonIgnore]
        public string ID { get { return id; } }
        [JsonIgnore]
        public string FileName { get { return file; } }
        [JsonIgnore]
        public long FileSize { get { return diskSpaceTotal; } }
        [JsonIgnore]
        public long FileTime { get { return timestamp; } }

        /// <summary>
        /// Returns the sign of the timestamp difference, so comparing 100 with 250 gives -1 and the
        /// earlier backup sorts first. An argument that is not a RepositoryBackupDTO fails the
        /// cast.
        /// </summary>
        public int CompareTo(Object obj) {
            RepositoryBackupDTO l = this, r = (RepositoryBackupDTO) obj;
            return Math.Sign(l.timestamp - r.timestamp);
        }
    }
}
