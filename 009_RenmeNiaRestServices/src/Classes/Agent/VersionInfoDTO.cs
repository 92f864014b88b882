/*
 * Holds a version and a build time, both as plain strings.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class VersionInfoDTO {
        public string version { get; set; }
        public string buildtime { get; set; }
    }
}
