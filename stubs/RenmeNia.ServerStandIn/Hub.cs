// Stand-in for the hub server: aliases resolve to the model versions registered for them, read from
// the stand-in's repositories at the time of the question; its log and configuration.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RenmeNia.RestServices.Classes.Common;
using RenmeNia.RestServices.Classes.Hub;

namespace RenmeNia.ServerStandIn
{
    public partial class StandInServer
    {
        /// <summary>Alias -> ids of the repositories whose model version it names.</summary>
        public readonly Dictionary<string, List<string>> Aliases = new Dictionary<string, List<string>>();
        public readonly StringBuilder HubLog = new StringBuilder();
        public string HubConfiguration { get; set; } = "aliases=\n";

        public void RegisterAlias(string alias, string repositoryId)
        {
            if (!Aliases.TryGetValue(alias, out var ids))
            {
                Aliases[alias] = ids = new List<string>();
            }
            ids.Add(repositoryId);
            HubLog.AppendLine($"alias {alias} -> {repositoryId}");
            HubConfiguration = "aliases=" + string.Join(";", Aliases.Select(a => a.Key + ":" + string.Join(",", a.Value))) + "\n";
        }

        private void AddHubRoutes()
        {
            Route("GET", "/alias/modelversion/locations", call =>
            {
                var alias = call.Query["alias"];
                HubLog.AppendLine($"resolve {alias}");
                return (Aliases.TryGetValue(alias, out var ids) ? ids : new List<string>())
                    .Where(Repositories.ContainsKey)
                    .Select(id => Repositories[id].Details)
                    .Select(d => new ModelOfAliasDTO { repositoryName = d.RepositoryName, modelName = d.ModelName, versionName = d.VersionName })
                    .ToList();
            });
            Route("GET", "/hub/logfile", call => new RetString { value = HubLog.ToString() });
            Route("GET", "/hub/log/download", call =>
            {
                call.Raw = Encoding.UTF8.GetBytes(HubLog.ToString());
                return null;
            });
            Route("GET", "/hub/configuration/download", call =>
            {
                call.Raw = Encoding.UTF8.GetBytes(HubConfiguration);
                return null;
            });
        }
    }
}
