/*
 * Pairs an agent's static and dynamic system info for display. Either part may be null, and then
 * string properties give null and numeric ones give 0.
 */
using RenmeNia.RestServices.Classes.Agent;

namespace RenmeNia.Util.Versioning.Classes.DisplayData
{
    public class AgentSystemInfoDisplayData
    {
        private readonly SystemInfoStaticDTO _systemInfoStatic;
        private readonly SystemInfoDynamicDTO _systemInfoDynamic;

        /// <summary>
        /// Only the OS name comes from the static info; every other value is read from the dynamic
        /// info.
        /// </summary>
        public string OSName => _systemInfoStatic?.OSName;
        public string CpuName => _systemInfoDynamic?.CpuName;
        public long CpuFrequency => _systemInfoDynamic?.CpuFrequency ?? 0;
        public long CpuLogicalCount => _systemInfoDynamic?.CpuLogicalCount ?? 0;
        public long CpuPhysicalCount => _systemInfoDynamic?.CpuPhysicalCount ?? 0;
        public string SystemUpTime => _systemInfoDynamic?.SystemUpTime;
        public double SystemLoadAverage => _systemInfoDynamic?.SystemLoadAverage ?? 0;
        public long MemoryTotal => _systemInfoDynamic?.MemoryTotal ?? 0;
        public long MemoryAvailable => _systemInfoDynamic?.MemoryAvailable ?? 0;

        public AgentSystemInfoDisplayData(SystemInfoStaticDTO systemInfoStatic, SystemInfoDynamicDTO systemInfoDynamic)
        {
            _systemInfoStatic = systemInfoStatic;
            _systemInfoDynamic = systemInfoDynamic;
        }
    }
}
