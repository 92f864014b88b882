/*
 * Holds the repository, model and version names that ModelOfAlias copies.
 */
namespace RenmeNia.RestServices.Classes.Hub {
    public class ModelOfAliasDTO {
        public string repositoryName { get; set; }
        public string modelName { get; set; }
        public string versionName { get; set; }
    }
}
