/*
 * Wraps a path below inoprj and returns it with each '/' turned into '\'.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class RepositoryPathRelativeDTO {
        public string pathBelowInoprj { get; set; }

        [JsonIgnore]
        public string RelRepositoryPath { get { return pathBelowInoprj.Replace('/', '\\'); } }
    }
}
