/*
 * Holds a user's domain and name plus three permission flags, which SystemInfoStaticDTO reads.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class UserInfoDTO {
        public string domain { get; set; }
        public string user { get; set; }
        public bool isAdmin { get; set; }
        public bool hasEnvironmentRight { get; set; }
        public bool isKnownByInnovator { get; set; }
    }
}
