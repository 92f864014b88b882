/*
 * Collects version data from every agent of one license-server project and reshapes it into two
 * sorted lookups: agent to its version models, and version model to the version repositories found
 * for it. Repository details are fetched per agent, in parallel unless the debug level is 100,
 * then turned into version models through each agent's service, then merged by project and by
 * model UUID. Fetch failures don't escape the class; their messages pile up in ErrorMsg and a
 * fallback list is used instead. Both dictionary properties rerun the whole fetch chain on every
 * read, so each read contacts all agents again.
 */
using RenmeNia.API.client;
using RenmeNia.API.srv;
using RenmeNia.Core.Logging;
using RenmeNia.Core.Registry;
using RenmeNia.RestServices.Classes.Agent;
using RenmeNia.Util.Services;
using RenmeNia.Util.Versioning.Classes;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenmeNia.Util.Versioning
{
    public class AgentListData
    {
        public LicenseServer LicSrv { get; }
        public List<InoProgramAgent> AgentList { get; }
        public List<RepositoryServer> RepositoryList { get; }
        /// <summary>
        /// Null until the first failure; each later failure appends its message after a newline, so
        /// one value can hold messages from several agents.
        /// </summary>
        public string ErrorMsg { get; private set; }

        /// <summary>
        /// Computed anew on each access through ParallelGetAgentVersModelsDictionary; nothing is
        /// cached.
        /// </summary>
        public SortedDictionary<InoProgramAgent, List<VersionModel>> AgentVersModelsDictionary => ParallelGetAgentVersModelsDictionary(AgentList);

        /// <summary>
        /// Also recomputed on each access, which repeats the repository-detail fetch and the model
        /// conversion for every agent.
        /// </summary>
        public SortedDictionary<VersionModel, List<VersionRepository>> VersModelVersRepsDictionary => ParallelGetVersModelVersRepsDictionary(AgentList);


        /// <summary>
        /// Loads the data of the project named " Default Project " from the license server and
        /// hands it to the other constructor.
        /// </summary>
        public AgentListData(LicenseServer licSrv) : this(licSrv.ProjectGetData(" Default Project ")) { }
        /// <summary>
        /// Takes the server, agents and repositories straight from the project data; the lists are
        /// kept as given.
        /// </summary>
        public AgentListData(LSrvProjectData prjData)
        {
            LicSrv = prjData.LicSrv;
            AgentList = prjData.AgentList;
            RepositoryList = prjData.RepositoryList;
        }


        /// <summary>
        /// Returns one entry per agent, keyed in the agents' sort order.
        /// </summary>
        public SortedDictionary<InoProgramAgent, List<RepositoryDetailsDTO>> ParallelGetAgentRepDetails(List<InoProgramAgent> agentList)
        {
            Trace($"ParallelGetAgentRepDetails({LicSrv.InoHost.InoHostStr}, {agentList.Count} Agents) ...");
            long startTime = DateTime.Now.Ticks;
            SortedDictionary<InoProgramAgent, List<RepositoryDetailsDTO>> dict = new SortedDictionary<InoProgramAgent, List<RepositoryDetailsDTO>>();
            // Debug level 100 fetches the agents one after another in list order.
            if (RegMan.DebugLevel == 100)
            {
                foreach (var agent in agentList)
                    dict[agent] = GetRepositoryDetails(agent);
            }
            else
            {
                // All keys are inserted before the parallel loop, so the loop only replaces the
                // values of keys that already exist.
                foreach (var agent in agentList)
                    dict[agent] = new List<RepositoryDetailsDTO>();
                Parallel.ForEach(agentList, agent =>
                {
                    dict[agent] = GetRepositoryDetails(agent);
                });
            }
            string msg = $"ParallelGetAgentRepDetails({LicSrv.InoHost.InoHostStr}, {agentList.Count} Agents) -> ok";
            Trace(startTime, msg);
            return dict;
        }

        /// <summary>
        /// A null detail list yields an empty model list for that agent and the agent service is
        /// not called.
        /// </summary>
        public SortedDictionary<InoProgramAgent, List<VersionModel>> GetAgentVersModelsDictionary(SortedDictionary<InoProgramAgent, List<RepositoryDetailsDTO>> agentRepDetailsDictionary)
        {
            long startTime = DateTime.Now.Ticks;
            SortedDictionary<InoProgramAgent, List<VersionModel>> dict = new SortedDictionary<InoProgramAgent, List<VersionModel>>();
            foreach (var entry in agentRepDetailsDictionary)
            {
                var agent = entry.Key;
                var repDetailsList = entry.Value;
                var versModels = repDetailsList != null ? GetVersionModels(agent, repDetailsList) : new List<VersionModel>();
                dict.Add(agent, versModels);
            }
            string msg = $"GetAgentVersModelsDictionary({LicSrv.InoHost.InoHostStr}, {dict.Count} Agents) -> ok";
            Trace(startTime, msg);
            return dict;
        }

        public SortedDictionary<InoProgramAgent, List<VersionModel>> ParallelGetAgentVersModelsDictionary(List<InoProgramAgent> agentList)
        {
            Trace($"ParallelGetAgentVersModelsDictionary({LicSrv.InoHost.InoHostStr}, {agentList.Count} Agents)");
            var agentRepDetailsDictionary = ParallelGetAgentRepDetails(agentList);
            return GetAgentVersModelsDictionary(agentRepDetailsDictionary);
        }

        /// <summary>
        /// Only the first agent of each project, in the dictionary's key order, contributes models;
        /// later agents with the same InoPrjUUID are skipped. Models sharing a ModelUUID are
        /// merged: the first VersionModel met becomes the key and the Sons of later ones are
        /// appended to its list. Example: agents A and B in project P1 and C in P2, where A and C
        /// both report model M, give one key M whose list holds A's sons followed by C's; B adds
        /// nothing.
        /// </summary>
        public SortedDictionary<VersionModel, List<VersionRepository>> GetVersModelVersRepsDictionary(SortedDictionary<InoProgramAgent, List<VersionModel>> agentVersModelsDictionary)
        {
            long startTime = DateTime.Now.Ticks;
            SortedDictionary<VersionModel, List<VersionRepository>> dict = new SortedDictionary<VersionModel, List<VersionRepository>>();
            Dictionary<string, VersionModel> modelUUIDversModelDictionary = new Dictionary<string, VersionModel>();
            List<string> prjUUIDlist = new List<string>();
            foreach (var entry in agentVersModelsDictionary)
            {
                var agent = entry.Key;
                var versModelsList = entry.Value;
                if (!prjUUIDlist.Contains(agent.InoPrjUUID))
                {
                    prjUUIDlist.Add(agent.InoPrjUUID);
                    foreach (var versModel in versModelsList)
                    {
                        string modelUUID = versModel.ModelUUID;
                        var versReps = versModel.Sons;
                        if (!modelUUIDversModelDictionary.ContainsKey(modelUUID))
                        {
                            modelUUIDversModelDictionary.Add(modelUUID, versModel);
                            dict.Add(versModel, versReps);
                        }
                        else dict[modelUUIDversModelDictionary[modelUUID]].AddRange(versReps);
                    }
                }
            }
            string msg = $"GetVersModelVersRepsDictionary({LicSrv.InoHost.InoHostStr}, {agentVersModelsDictionary.Count} Agents) -> {dict.Count} DictEntries";
            Trace(startTime, msg);
            return dict;
        }

        public SortedDictionary<VersionModel, List<VersionRepository>> ParallelGetVersModelVersRepsDictionary(List<InoProgramAgent> agentList)
        {
            Trace($"ParallelGetVersModelVersRepsDictionary({LicSrv.InoHost.InoHostStr}, {agentList.Count} Agents)");
            var agentVersModelsDictionary = ParallelGetAgentVersModelsDictionary(agentList);
            return GetVersModelVersRepsDictionary(agentVersModelsDictionary);
        }

        /// <summary>
        /// Works only for a running version repository: scans RepositoryList for a version-model
        /// repository with the same relative path and returns its single model. A match with zero
        /// or several models is passed over and the scan goes on; null comes back when nothing
        /// fits.
        /// </summary>
        public Model GetModel(VersionRepository versRep)
        {
            if(versRep.IsRunning)
                foreach (var repository in RepositoryList)
                    if (repository.IsVersionModel && repository.RelRepositoryPath.Equals(versRep.RelRepositoryPath))
                        if (repository.Models.Count == 1)
                            return repository.Models[0];
            return null;
        }

        /// <summary>
        /// A failure is recorded in ErrorMsg and an empty list is returned, so one failing agent
        /// doesn't stop the others.
        /// </summary>
        public List<VersionModel> GetVersionModels(InoProgramAgent agent, List<RepositoryDetailsDTO> repDetailsList = null)
        {
            try { return AgentService.Get(agent).GetVersionModels(repDetailsList); }
            catch (Exception e) { if (ErrorMsg == null) ErrorMsg = e.Message; else ErrorMsg += "\n" + e.Message; return new List<VersionModel>(); }
        }

        /// <summary>
        /// On failure the service's RepDetailsListCache is returned in place of fresh data, after
        /// the message is added to ErrorMsg.
        /// </summary>
        public List<RepositoryDetailsDTO> GetRepositoryDetails(InoProgramAgent agent)
        {
            var agentService = AgentService.Get(agent);
            try { return agentService.GetRepositoryDetails(0); }
            catch (Exception e) { if (ErrorMsg == null) ErrorMsg = e.Message; else ErrorMsg += "\n" + e.Message; return agentService.RepDetailsListCache; }
        }

        private static Tracer _Tracer;
        /// <summary>
        /// Created on first use and shared by all instances.
        /// </summary>
        private static Tracer Tracer => _Tracer ?? (_Tracer = Tracer.Get("Agent"));
        private void Trace(long startTime, string msg)
        {
            // Ticks are 100 ns, so 25,000,000 elapsed ticks divided by TicksPerMillisecond
            // (10,000) give 2500 ms.
            long ms = (DateTime.Now.Ticks - startTime) / TimeSpan.TicksPerMillisecond;
            Trace($"({ms} ms) {msg}");
        }
        /// <summary>
        /// Traces without a stack.
        /// </summary>
        private void Trace(string msg) => Tracer.Print(msg, false);
    }
}
