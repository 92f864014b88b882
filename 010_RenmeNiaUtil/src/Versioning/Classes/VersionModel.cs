using System;
using System.Collections.Generic;
using System.Windows.Media;
using RenmeNia.IconLibrary;
using RenmeNia.API.srv;
using RenmeNia.Util.Services;

namespace RenmeNia.Util.Versioning.Classes
{
    /// <summary>
    /// A model under version management of an agent, with its version repositories (one per version).
    /// </summary>
    public class VersionModel : IComparable
    {
        private readonly AgentService _agentService;

        public VersionModel(AgentService agentService, string modelUUID, string modelName)
        {
            _agentService = agentService;
            ModelUUID = modelUUID;
            ModelName = modelName;
        }

        public string ModelUUID { get; }

        public string ModelName { get; }

        public string DisplayName => ModelName;

        /// <summary> the symbol of a model </summary>
        public string IconName => "crep_i4umodel";

        public ImageSource DisplaySymbol => IconLoader.Instance.GetSmallIcon(IconName);

        public InoProgramAgent Agent => _agentService.Agent;

        /// <summary> the version repositories of the model </summary>
        public List<VersionRepository> Sons { get; } = new List<VersionRepository>();

        /// <summary> the user may manage the versions of this model (a version rule of the licence server) </summary>
        public bool UserHasValidVersionRule => LicenseManager.Instance.LicenseServer.ChkVersionAdmin(ModelName);

        /// <summary> ordered by name, then by UUID </summary>
        public int CompareTo(object obj)
        {
            var other = (VersionModel)obj;
            var result = string.Compare(DisplayName, other.DisplayName, StringComparison.CurrentCultureIgnoreCase);
            return result != 0 ? result : string.CompareOrdinal(ModelUUID, other.ModelUUID);
        }
    }
}
