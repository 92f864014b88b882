// Stand-in for the agent server (repositories, managed models, quotas, backups, logs, configuration):
// the repositories live in memory and every answer is computed from them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using RenmeNia.RestServices.Classes.Agent;
using RenmeNia.RestServices.Classes.Common;

namespace RenmeNia.ServerStandIn
{
    public partial class StandInServer
    {
        /// <summary>A repository with what the agent keeps beside its details.</summary>
        public class Repository
        {
            public RepositoryDetailsDTO Details;
            public byte[] Data = Array.Empty<byte>();
            public readonly Dictionary<string, byte[]> Backups = new Dictionary<string, byte[]>();
            public readonly StringBuilder Log = new StringBuilder();
        }

        public readonly Dictionary<string, Repository> Repositories = new Dictionary<string, Repository>();
        public readonly Dictionary<string, ManagedModelNameConstraintsDTO> NameConstraints = new Dictionary<string, ManagedModelNameConstraintsDTO>();
        public readonly Dictionary<string, ManagedModelQuotasDTO> ModelQuotas = new Dictionary<string, ManagedModelQuotasDTO>();
        public readonly QuotasDTO Quotas = new QuotasDTO();
        public readonly StringBuilder AgentLog = new StringBuilder();
        public string AgentConfiguration { get; set; } = "quotaFileCache=\n";
        public string InoPrj { get; set; } = "/srv/inoprj";

        /// <summary>
        /// Adds a repository below the project folder, optionally holding one model in one version.
        /// </summary>
        public string AddRepository(string path, string modelName = null, string versionName = null, bool isBackup = false, string modelUuid = null)
        {
            var id = Guid.NewGuid().ToString();
            var details = new RepositoryDetailsDTO
            {
                id = id,
                state = RepositoryState.STOPPED,
                inosrv = new InosrvDTO
                {
                    repositoryPath = new RepositoryPathDTO { name = path.Split('/', '\\').Last(), pathBelowInoprj = path.Replace('\\', '/'), pathAbsolute = InoPrj + "/" + path.Replace('\\', '/') },
                    address = new HostAddressDTO { hostName = Host, ipAddress = Host, port = Ports[0] },
                    inoprj = InoPrj,
                    inohost = $"{Host}:{Ports[0]}",
                    occupiedResources = new OccupiedResourcesDTO()
                },
                models = new List<ADModelDTO>(),
                recoveryBackups = new List<RepositoryBackupDTO>()
            };
            if (modelName != null)
            {
                details.models.Add(new ADModelDTO
                {
                    name = modelName,
                    UUID = modelUuid ?? Guid.NewGuid().ToString(),
                    version = versionName == null ? null : new ModelVersionDTO { name = versionName, UUID = Guid.NewGuid().ToString(), createdAt = Now, createdBy = Environment.UserName, isBackup = isBackup }
                });
            }
            Repositories[id] = new Repository { Details = details };
            AgentLog.AppendLine($"created repository {id} at {details.inosrv.repositoryPath.pathBelowInoprj}");
            return id;
        }

        private Repository Rep(Call call)
        {
            if (call.Bearer == string.Empty)
            {
                throw Fault(401, "TOKEN_INVALID", "the token is missing or invalid");
            }
            if (!Repositories.TryGetValue(call.Id, out var rep))
            {
                throw Fault(404, "REPOSITORY_DETAILS_NOT_FOUND", $"no repository {call.Id}");
            }
            rep.Log.AppendLine($"{call.Method} {call.Path}{(call.Query.Count > 0 ? "?" + string.Join("&", call.Query.AllKeys.Select(k => k + "=" + call.Query[k])) : "")}");
            return rep;
        }

        /// <summary>An agent error body: "fault" holds the JSON of type, class and message.</summary>
        private static CallException Fault(int status, string type, string message)
        {
            var fault = JsonSerializer.Serialize(new { type, @class = "inoagent.AgentException", message });
            return new CallException(status, new RestApiError { fault = fault, exceptionClass = "inoagent.AgentException", status = status });
        }

        private static RetBoolean True => new RetBoolean { value = true };
        private static bool Flag(Call call, string name) => bool.Parse(call.Query[name]);

        private IEnumerable<ADModelDTO> Models(string uuid) =>
            Repositories.Values.SelectMany(r => r.Details.models).Where(m => m.UUID == uuid);

        private void AddAgentRoutes()
        {
            Route("POST", "/repositories", call =>
            {
                var path = call.JsonBody.GetProperty("path").GetString();
                call.Status = 201;
                return new RetId { value = AddRepository(path) };
            });
            Route("POST", "/repositories/version", call =>
            {
                Bearer(call);
                var id = Guid.NewGuid().ToString("N");
                return new RetString { value = AddRepository("versions/" + id) };
            });
            Route("GET", "/repositories/scan", call => Repositories.Values.Select(r => r.Details.inosrv.repositoryPath.pathBelowInoprj).ToList());
            Route("GET", "/repositories/details", call =>
            {
                var id = call.Query["id"];
                return Repositories.Values.Select(r => r.Details)
                    .Where(d => id == null || d.id == id || d.models.Any(m => m.UUID == id)).ToList();
            });
            Route("GET", "/repositories/ids", call =>
            {
                var path = call.Query["id"].Replace('\\', '/');
                return Repositories.Values.Where(r => r.Details.inosrv.repositoryPath.pathBelowInoprj == path)
                    .Select(r => new RepositoryIdAndPathDTO { id = r.Details.id, pathBelowInoprj = path }).ToList();
            });
            Route("PUT", "/repositories/stoplocalrunning", call =>
            {
                Bearer(call);
                foreach (var rep in Repositories.Values.Where(r => r.Details.IsRuning && (call.Query["onlyModelVersions"] != "true" || r.Details.IsVersion)))
                {
                    rep.Details.state = RepositoryState.STOPPED;
                }
                return True;
            });
            Route("PUT", "/repositories/{id}/start", call =>
            {
                var rep = Rep(call);
                return Start(rep, rep.Details.startItReadOnly);
            });
            Route("PUT", "/repositories/{id}/stop", call =>
            {
                Rep(call).Details.state = RepositoryState.STOPPED;
                return True;
            });
            Route("PUT", "/repositories/{id}/setstartreadonly", call =>
            {
                var rep = Rep(call);
                rep.Details.startItReadOnly = Flag(call, "readOnly");
                return Flag(call, "startServer") ? Start(rep, rep.Details.startItReadOnly) : True;
            });
            Route("PUT", "/repositories/{id}/setmarkdeletion", call =>
            {
                Rep(call).Details.markDeletion = Flag(call, "markDeletion") ? new DeletionMarkDTO { user = Environment.UserName, at = Now } : null;
                return True;
            });
            Route("PUT", "/repositories/{id}/setnameanddescr", call =>
            {
                var details = Rep(call).Details;
                details.inosrv.repositoryPath.name = call.Query["name"];
                var version = details.models.Count == 1 ? details.models[0].version : null;
                if (version != null)
                {
                    version.description = call.Query["descr"];
                }
                return True;
            });
            Route("PUT", "/repositories/{id}/setinactivity", call =>
            {
                Rep(call).Details.inosrv.inactivity = new InactivityDTO
                {
                    logoutUsers = Flag(call, "logoutUsers"),
                    timeLimitUsers = int.Parse(call.Query["timeLimitUsers"]),
                    timeLimitRepository = int.Parse(call.Query["timeLimitRepository"])
                };
                return True;
            });
            Route("PUT", "/repositories/{id}/shutdownrequiresenvironmentright", call =>
            {
                Rep(call).Details.shutdownRequiresEnvironmentRight = Flag(call, "isRequired");
                return True;
            });
            Route("PUT", "/repositories/{id}/recover", call =>
            {
                // The damaged state is kept as a recovery backup before the repository is mended.
                var rep = Rep(call);
                var backupId = Guid.NewGuid().ToString();
                rep.Backups[backupId] = rep.Data;
                rep.Details.recoveryBackups.Add(new RepositoryBackupDTO { id = backupId, file = rep.Details.inosrv.repositoryPath.name + ".bak", timestamp = Now, diskSpaceTotal = rep.Data.Length });
                rep.Details.state = RepositoryState.STOPPED;
                return True;
            });
            Route("PUT", "/repositories/{id}/replace", call =>
            {
                var rep = Rep(call);
                rep.Data = FilePart(call);
                rep.Details.inosrv.occupiedResources.diskSpaceOriginal = rep.Data.Length;
                rep.Details.state = RepositoryState.STOPPED;
                return True;
            });
            Route("DELETE", "/repositories/{id}", call =>
            {
                var rep = Rep(call);
                Repositories.Remove(rep.Details.id);
                return True;
            });
            Route("GET", "/repositories/{id}/logfile", call =>
            {
                if (!Repositories.TryGetValue(call.Id, out var rep))
                {
                    throw Fault(404, "REPOSITORY_DETAILS_NOT_FOUND", $"no repository {call.Id}");
                }
                return new RetString { value = rep.Log.ToString() };
            });
            Route("PUT", "/backup/{id}/replace", call =>
            {
                // The backup's model version replaces the one in the productive repository of the same model.
                var backup = Rep(call).Details;
                var target = Repositories.Values.Select(r => r.Details)
                    .FirstOrDefault(d => d.id != backup.id && !d.IsBackup && d.ModelUUID != null && d.ModelUUID == backup.ModelUUID);
                if (target == null)
                {
                    throw Fault(400, "NOT_SAME_AD_MODEL", "no productive repository holds the backup's model");
                }
                var version = backup.models[0].version;
                target.models[0].version = new ModelVersionDTO { name = version.name, UUID = version.UUID, parentVersionUUID = version.parentVersionUUID, description = version.description, createdBy = version.createdBy, createdAt = version.createdAt };
                Repositories[target.id].Data = Repositories[backup.id].Data;
                return True;
            });
            Route("DELETE", "/recoverybackup/{id}", call =>
            {
                Bearer(call);
                var rep = RepOfBackup(call.Id);
                rep.Backups.Remove(call.Id);
                rep.Details.recoveryBackups.RemoveAll(b => b.id == call.Id);
                return True;
            });
            Route("GET", "/recoverybackup/{id}/download", call =>
            {
                call.Raw = RepOfBackup(call.Id).Backups[call.Id];
                return null;
            });
            Route("GET", "/agent/details", call => new AgentDetailsDTO
            {
                id = "agent-" + Ports[0],
                hostName = Host,
                port = Ports[0],
                inoHost = $"{Host}:{Ports[0]}",
                inoprj = InoPrj,
                pid = System.Diagnostics.Process.GetCurrentProcess().Id,
                state = RepositoryState.WORK,
                models = Repositories.Values.SelectMany(r => r.Details.models).ToList()
            });
            Route("GET", "/agent/systeminfo/static", call => new SystemInfoStaticDTO
            {
                os = new OperationSystemInfoDTO { name = Environment.OSVersion.Platform.ToString(), version = Environment.OSVersion.Version.ToString() },
                version = new VersionInfoDTO { version = "stand-in", buildtime = "" },
                user = new UserInfoDTO { domain = Environment.UserDomainName, user = Environment.UserName, isAdmin = true, hasEnvironmentRight = true, isKnownByInnovator = true },
                java = new JavaInfoDTO { vendor = "none", version = "" },
                options = new OptionInfoDTO { hostname = Host, inoprj = InoPrj, inohost = $"{Host}:{Ports[0]}", logdir = InoPrj + "/log", dbpath = InoPrj },
                startedAt = Now
            });
            Route("GET", "/agent/systeminfo/dynamic", call => new SystemInfoDynamicDTO
            {
                cpu = new CpuInfoDTO { name = "cpu", logicalCpuCount = Environment.ProcessorCount, physicalCpuCount = Environment.ProcessorCount, systemUptime = Environment.TickCount / 1000 },
                memory = new MemoryInfoDTO { memoryTotal = GC.GetTotalMemory(false) }
            });
            Route("GET", "/agent/quotas", call => Quotas);
            Route("PUT", "/agent/quotas", call =>
            {
                // The one agent quota: what is set as quotaFileCache is read back as the minimum
                // available memory for a server start.
                Bearer(call);
                var quota = call.JsonBody.GetProperty("quotaFileCache");
                Quotas.minimumAvailableMemoryForServerStart = quota.ValueKind == JsonValueKind.Null ? (int?)null : quota.GetInt32();
                AgentConfiguration = $"quotaFileCache={Quotas.minimumAvailableMemoryForServerStart}\n";
                return True;
            });
            Route("GET", "/agent/logfile", call => new RetString { value = AgentLog.ToString() });
            Route("GET", "/agent/log/download", call =>
            {
                call.Raw = Encoding.UTF8.GetBytes(AgentLog.ToString());
                return null;
            });
            Route("GET", "/agent/configuration/download", call =>
            {
                call.Raw = Encoding.UTF8.GetBytes(AgentConfiguration);
                return null;
            });
            Route("PUT", "/managedmodel/{id}/renamemanagedmodel", call =>
            {
                Bearer(call);
                var models = Models(call.Id).ToList();
                if (models.Count == 0)
                {
                    throw Fault(404, "NOT_EXACTLY_ONE_MODEL", $"no model {call.Id}");
                }
                models.ForEach(m => m.name = call.Query["name"]);
                return True;
            });
            Route("GET", "/managedmodel/{id}/nameconstraints", call =>
                NameConstraints.TryGetValue(call.Id, out var c) ? c : new ManagedModelNameConstraintsDTO());
            Route("PUT", "/managedmodel/{id}/nameconstraints", call =>
            {
                Bearer(call);
                NameConstraints[call.Id] = call.Json<ManagedModelNameConstraintsDTO>();
                return True;
            });
            Route("GET", "/managedmodel/{id}/quotas", call =>
                ModelQuotas.TryGetValue(call.Id, out var q) ? q : new ManagedModelQuotasDTO());
            Route("PUT", "/managedmodel/{id}/quotas", call =>
            {
                Bearer(call);
                ModelQuotas[call.Id] = call.Json<ManagedModelQuotasDTO>();
                return True;
            });
        }

        private static void Bearer(Call call)
        {
            if (string.IsNullOrEmpty(call.Bearer))
            {
                throw Fault(401, "TOKEN_INVALID", "the token is missing or invalid");
            }
        }

        private RetBoolean Start(Repository rep, bool readOnly)
        {
            if (rep.Details.markDeletion != null)
            {
                throw Fault(409, "REPOSITORY_INVALID_STATE", "the repository is marked for deletion");
            }
            rep.Details.state = RepositoryState.WORK;
            rep.Details.inosrv.isReadOnly = readOnly;
            rep.Details.inosrv.startedAt = Now;
            rep.Details.inosrv.startedBy = Environment.UserName;
            return True;
        }

        private Repository RepOfBackup(string backupId)
        {
            return Repositories.Values.FirstOrDefault(r => r.Backups.ContainsKey(backupId))
                ?? throw Fault(404, "RECOVER_BACKUP_DETAILS_NOT_FOUND", $"no recovery backup {backupId}");
        }

        /// <summary>The content of the first file in a multipart/form-data body.</summary>
        private static byte[] FilePart(Call call)
        {
            var boundary = "--" + call.Headers["Content-Type"].Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Trim('"');
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(call.Body);
            var start = text.IndexOf("\r\n\r\n", StringComparison.Ordinal) + 4;
            var end = text.IndexOf("\r\n" + boundary, start, StringComparison.Ordinal);
            return call.Body.Skip(start).Take(end - start).ToArray();
        }
    }
}
