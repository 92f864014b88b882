/*
 * Holds optional main memory and disk space quotas as nullable ints, so an absent value stays null
 * and distinct from zero. Deserializers and callers can build it empty or filled through the two
 * constructors.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {

    public class ManagedModelQuotasDTO {

        public int? mainMemory { get; set; }
        public int? diskSpace { get; set; }

        [JsonIgnore]
        public int? MainMemory {
            get {
                return mainMemory;
            }
        }

        [JsonIgnore]
        public int? DiskSpace {
            get {
                return diskSpace;
            }
        }

        public ManagedModelQuotasDTO() {
        }

        public ManagedModelQuotasDTO(int? memory, int? space) {
            mainMemory = memory;
            diskSpace = space;
        }
    }
}
