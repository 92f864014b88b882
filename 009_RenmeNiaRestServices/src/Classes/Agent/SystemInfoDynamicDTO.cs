/*
 * Holds a CPU record and a MemoryInfoDTO and flattens them into read-only getters. Each getter
 * dereferences cpu or memory without a null check, so a response missing either object throws on
 * the first read.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class SystemInfoDynamicDTO {
        public CpuInfoDTO cpu { get; set; }
        public MemoryInfoDTO memory { get; set; }
        [JsonIgnore]
        public string CpuName { get { return cpu.Name; } }
        [JsonIgnore]
        public long CpuFrequency { get { return cpu.Frequency; } }
        [JsonIgnore]
        public long CpuLogicalCount { get { return cpu.LogicalCount; } }
        [JsonIgnore]
        public long CpuPhysicalCount { get { return cpu.PhysicalCount; } }
        [JsonIgnore]
        public string SystemUpTime { get { return cpu.SystemUpTime; } }
        [JsonIgnore]
        public double SystemLoadAverage { get { return cpu.SystemLoadAverage; } }
        [JsonIgnore]
        public long MemoryTotal { get { return memory.MemoryTotal; } }
        /// <summary>
        /// Reads the raw memoryAvailable field, which holds the same value as
        /// MemoryInfoDTO.MemoryAvailable.
        /// </summary>
        [JsonIgnore]
        public long MemoryAvailable { get { return memory.memoryAvailable; } }
    }
}
