/*
 * Holds the operating system, agent version and build time, the user, Java runtime details, agent
 * options and the agent start time. The getters flatten these nested objects without null checks,
 * so each getter throws if its source object is missing.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class SystemInfoStaticDTO {
        public OperationSystemInfoDTO os { get; set; }
        public VersionInfoDTO version { get; set; }
        public UserInfoDTO user { get; set; }
        public JavaInfoDTO java { get; set; }
        public OptionInfoDTO options { get; set; }
        public long startedAt { get; set; }
        [JsonIgnore]
        public string OSName { get { return os.name; } }
        [JsonIgnore]
        public string OSVersion { get { return os.version; } }
        [JsonIgnore]
        public string AgentVersion { get { return version.version; } }
        [JsonIgnore]
        public string AgentBuildTime { get { return version.buildtime; } }
        [JsonIgnore]
        public string InoExe { get { return options.inoexe; } }
        [JsonIgnore]
        public string LogDir { get { return options.logdir; } }
        [JsonIgnore]
        public string DBPath { get { return options.dbpath; } }
        /// <summary>
        /// Widens the int start lag from OptionInfoDTO to long.
        /// </summary>
        [JsonIgnore]
        public long InosrvStartLag { get { return options.inosrvStartLag; } }
        [JsonIgnore]
        public string JavaVendor { get { return java.vendor; } }
        [JsonIgnore]
        public string JavaVersion { get { return java.version; } }
        [JsonIgnore]
        public long StartedAt { get { return startedAt; } }
        [JsonIgnore]
        public string DomainUser { get { return Domain + @"\" + UserName; } }
        [JsonIgnore]
        public string Domain { get { return user.domain.ToLower(); } }
        [JsonIgnore]
        public string UserName { get { return user.user.ToLower(); } }
        [JsonIgnore]
        public bool IsKnownUser { get { return user.isKnownByInnovator; } }
        [JsonIgnore]
        public bool IsAdmin { get { return user.isAdmin; } }
        [JsonIgnore]
        public bool HasEnvironRight { get { return user.hasEnvironmentRight; } }
    }
}
