/*
 * Carries main-memory and swap totals and available amounts as longs read from lower-case JSON
 * properties. The [JsonIgnore] PascalCase getters return the same values read-only and stay out of
 * serialized output.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class MemoryInfoDTO {
        public long memoryTotal { get; set; }
        public long memoryAvailable { get; set; }
        public long swapTotal { get; set; }
        public long swapAvailable { get; set; }

        [JsonIgnore]
        public long MemoryTotal { get { return memoryTotal; } }
        [JsonIgnore]
        public long MemoryAvailable { get { return memoryAvailable; } }
        [JsonIgnore]
        public long SwapTotal { get { return swapTotal; } }
        [JsonIgnore]
        public long SwapAvailable { get { return swapAvailable; } }
    }
}
