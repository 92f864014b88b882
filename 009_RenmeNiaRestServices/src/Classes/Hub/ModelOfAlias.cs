/*
 * Combines an alias, a host and a project name with a ModelOfAliasDTO's repository, model and
 * version names. Its properties are set only in the constructor.
 */
namespace RenmeNia.RestServices.Classes.Hub {
    public class ModelOfAlias {

        public string Alias { get; private set; }
        public API.client.InoHost InoHost { get; private set; }
        public string ProjectName { get; private set; }
        public string RepositoryName { get; private set; }
        public string ModelName { get; private set; }
        public string VersionName { get; private set; }

        /// <summary>
        /// A null DTO throws NullReferenceException. Its names are read once, so later changes to
        /// the DTO are not seen here.
        /// </summary>
        public ModelOfAlias(string alias, API.client.InoHost inoHost, string projectName, ModelOfAliasDTO modelOfAliasDto) {
            Alias = alias;
            InoHost = inoHost;
            ProjectName = projectName;
            RepositoryName = modelOfAliasDto.repositoryName;
            ModelName = modelOfAliasDto.modelName;
            VersionName = modelOfAliasDto.versionName;
        }
    }
}
