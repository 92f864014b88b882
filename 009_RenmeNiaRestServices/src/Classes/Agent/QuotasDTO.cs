/*
 * Holds one optional quota as an int?, which stays null when the JSON omits it or sends null, and
 * exposes it unchanged through a read-only getter.
 */
using RenmeNia.RestServices.Exceptions.Agent;
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class QuotasDTO {
        public int? minimumAvailableMemoryForServerStart { get; set; }

        [JsonIgnore]
        public int? MinimumAvailableMemoryForServerStart { get { return minimumAvailableMemoryForServerStart; } }
    }
}
