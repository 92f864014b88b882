/*
 * Holds one model version's name, identifiers, parent link, description, creator, creation time
 * and backup flag. RepositoryDetailsDTO reads it only when exactly one model is present.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class ModelVersionDTO {
        public string name { get; set; }
        public string UUID { get; set; }
        public string parentVersionUUID { get; set; }
        public string description { get; set; }
        public string createdBy { get; set; }
        public long createdAt { get; set; }
        public bool isBackup { get; set; }
    }
}
