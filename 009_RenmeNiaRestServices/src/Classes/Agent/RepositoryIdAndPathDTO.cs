/*
 * Pairs a repository id with its path below inoprj. RelRepositoryPath swaps every '/' for '\', so
 * "a/b/c" becomes "a\b\c", and it throws on a null path.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class RepositoryIdAndPathDTO {
        public string id { get; set; }
        public string pathBelowInoprj { get; set; }

        [JsonIgnore]
        public string Id { get { return id; } }
        [JsonIgnore]
        public string RelRepositoryPath { get { return pathBelowInoprj.Replace('/', '\\'); } }
    }
}
