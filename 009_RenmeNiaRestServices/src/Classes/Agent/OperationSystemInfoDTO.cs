/*
 * Holds the operating system name and version. OSName trims only the name and appends a space and
 * the version, so " OS " and "1.2" give "OS 1.2", while a null name throws.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class OperationSystemInfoDTO {
        public string name { get; set; }
        public string version { get; set; }

        [JsonIgnore]
        public string OSName { get { return name.Trim() + " " + version; } }
    }
}
