/*
 * Holds a repository's name and its relative and absolute paths. Both path getters swap each '/'
 * for '\' on every read, so "x/y" becomes "x\y", and each throws when its source path is null.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class RepositoryPathDTO {
        public string name { get; set; }
        public string pathBelowInoprj { get; set; }
        public string pathAbsolute { get; set; }

        [JsonIgnore]
        public string RelRepositoryPath { get { return pathBelowInoprj.Replace('/', '\\'); } } 
        [JsonIgnore]
        public string AbsRepositoryPath { get { return pathAbsolute.Replace('/', '\\'); } }
    }
}
