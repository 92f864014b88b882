/*
 * Pairs a domain with a system login name. The PascalCase getters repeat the camelCase JSON
 * properties, and JsonIgnore excludes them from serialization.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class LoginDTO {

        public string domain { get; set; }
        public string systemLoginName { get; set; }

        [JsonIgnore]
        public string Domain {
            get {
                return domain;
            }
        }

        [JsonIgnore]
        public string SystemLoginName {
            get {
                return systemLoginName;
            }
        }
    }
}
