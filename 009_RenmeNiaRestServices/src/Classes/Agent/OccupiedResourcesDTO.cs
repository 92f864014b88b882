/*
 * Holds a server's current and peak main memory, its disk usage split into backup, original, temp
 * and total, and a directory size, all as longs. RepositoryDetailsDTO reads these through the
 * PascalCase getters and returns 0 when the whole object is absent.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class OccupiedResourcesDTO {
        public long mainMemoryCurrent { get; set; }
        public long mainMemoryPeak { get; set; }
        public long diskSpaceBackup { get; set; }
        public long diskSpaceOriginal { get; set; }
        public long diskSpaceTemp { get; set; }
        public long diskSpaceTotal { get; set; }
        public long directorySize { get; set; }

        /// <summary>
        /// MemoryUsed returns mainMemoryCurrent and MemoryPeak returns mainMemoryPeak, the two
        /// getters whose names differ from their fields.
        /// </summary>
        [JsonIgnore]
        public long MemoryUsed { get { return mainMemoryCurrent; } }
        [JsonIgnore]
        public long MemoryPeak { get { return mainMemoryPeak; } }
        [JsonIgnore]
        public long DiskSpaceBackup { get { return diskSpaceBackup; } }
        [JsonIgnore]
        public long DiskSpaceOriginal { get { return diskSpaceOriginal; } }
        [JsonIgnore]
        public long DiskSpaceTemp { get { return diskSpaceTemp; } }
        [JsonIgnore]
        public long DiskSpaceTotal { get { return diskSpaceTotal; } }
        [JsonIgnore]
        public long DirectorySize { get { return directorySize; } }
    }
}
