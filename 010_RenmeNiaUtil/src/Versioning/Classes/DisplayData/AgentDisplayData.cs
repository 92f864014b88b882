/*
 * Turns one program agent and the service state fetched for it into display properties. The
 * constructor looks up the agent's `AgentService`, takes a snapshot of its static system info and
 * the user-right flags, and can also total the running version repositories on the agent's host.
 * Host, port and request timing are read live from the agent or service on every get. Version,
 * paths and start data come from the snapshot taken at construction. `HintMsg` combines a service
 * error or any missing user rights into one localized text.
 */
using RenmeNia.API.srv;
using RenmeNia.Nls;
using RenmeNia.RestServices.Classes.Agent;
using RenmeNia.Util.Services;
using System.Collections.Generic;
using System.Text;

namespace RenmeNia.Util.Versioning.Classes.DisplayData
{
    public class AgentDisplayData
    {
        private readonly InoProgramAgent _agent;
        private readonly AgentService _agentService;
        private readonly SystemInfoStaticDTO _systemInfoStatic;
        private readonly bool _isKnownUser;
        private readonly bool _hasEnvironRight;
        private readonly bool _hasAdminRight;
        private readonly string _domainUser;

        public string HostName => _agent.FullQualifiedHostName;
        public string IpAdr => _agent.IpAdr;
        /// <summary>
        /// A zero port or pid is shown as null, so the field stays blank instead of reading "0".
        /// </summary>
        public string Port => _agent.Port != 0 ? _agent.Port.ToString() : null;
        public string Pid => _agent.Pid != 0 ? _agent.Pid.ToString() : null;
        public string InoPrj => !string.IsNullOrEmpty(_agent.InoPrj) ? _agent.InoPrj : null;
        public string InoPrjUUIDFile => _agentService.InoPrjUuidFile;
        public string InoPrjUUID => _agent.InoPrjUUID;

        public string LastRequestHasTimeout => _agentService.LastRequestHasTimeout.ToString();
        public string LastRequestDuration => _agentService.LastRequestDuration.ToString() + " ms";
        public string LastFailedRequestDuration => _agentService.LastFailedRequestDuration.ToString() + " ms";

        public string HintMsg
        {
            get
            {
                StringBuilder hint = new StringBuilder();
                // A service error takes precedence, and no rights are checked while it is set. The
                // rights checks also need static info, because the flags stay false without it and
                // would otherwise produce false warnings.
                if (_agentService.ErrorMsg != null)
                    hint.Append(_agentService.ErrorMsg);
                else if (_systemInfoStatic != null)
                {
                    // The unknown-user and missing-environment-right hints exclude each other,
                    // since the environment right is only checked for a known user.
                    if (!_isKnownUser)
                    {
                        if (hint.Length > 0) hint.AppendLine();
                        hint.Append(NlsText.Get(NlsErr.AgentMissingInUserManagement, _domainUser));
                    }
                    else if (!_hasEnvironRight)
                    {
                        if (hint.Length > 0) hint.AppendLine();
                        hint.Append(NlsText.Get(NlsErr.AgentMissingEnvironmentPrivilege, _domainUser));
                    }

                    // The admin hint is checked separately from the two above. A known user with
                    // neither the environment nor the admin right gets two lines.
                    if (!_hasAdminRight)
                    {
                        if (hint.Length > 0) hint.AppendLine();
                        hint.Append(NlsText.Get(NlsErr.AgentMissingAdminPrivilege, _domainUser));
                    }
                }

                // An empty hint becomes null rather than "", so callers can test for null.
                if (hint.Length <= 0)
                    return null;

                return hint.ToString();
            }
        }

        public string Version => _systemInfoStatic?.AgentVersion;
        public string BuildTime => _systemInfoStatic?.AgentBuildTime;
        public string InoExe => _systemInfoStatic?.InoExe;
        public string LogDir => _systemInfoStatic?.LogDir;
        public string DBPath => _systemInfoStatic?.DBPath;
        /// <summary>
        /// With no static info this reads "0 ms" instead of null.
        /// </summary>
        public string InosrvStartLag => (_systemInfoStatic?.InosrvStartLag ?? 0).ToString() + " ms";
        public string JavaVendor => _systemInfoStatic?.JavaVendor;
        public string JavaVersion => _systemInfoStatic?.JavaVersion;
        public string StartedBy => _systemInfoStatic?.UserName;
        public string StartedAt => _systemInfoStatic == null ? null : DateTimeHelper.GetDateTimeStringFromUtc(_systemInfoStatic.StartedAt, false);


        /// <summary>
        /// Reads the service's current `SystemInfoStatic`, not the constructor snapshot. It can
        /// therefore become false after construction while the snapshot-based properties still show
        /// null.
        /// </summary>
        public bool WaitingForAnser => _agentService.ErrorMsg == null && _agentService.SystemInfoStatic == null;
        public AgentService.AgentStatus AgentState => _agentService.State;
        /// <summary>
        /// `RunningCnt` and `MemoryUsed` stay 0 when the constructor gets no repository list.
        /// </summary>
        public int RunningCnt { get; }
        public long MemoryUsed { get; }

        public AgentDisplayData(InoProgramAgent agent, List<RepositoryDetailsDTO> repDetailsList = null)
        {
            _agent = agent;
            _agentService = AgentService.Get(agent);
            _systemInfoStatic = _agentService.SystemInfoStatic;
            
            // Without static info the four user fields keep their defaults (false and null).
            if (_systemInfoStatic != null)
            {
                _isKnownUser = _systemInfoStatic.IsKnownUser;
                _hasAdminRight = _systemInfoStatic.IsAdmin;
                _hasEnvironRight = _systemInfoStatic.HasEnvironRight;
                _domainUser = _systemInfoStatic.DomainUser;
            }

            if (repDetailsList == null) return;
            int cnt = 0;
            long memoryUsed = 0;
            foreach (RepositoryDetailsDTO repDetails in repDetailsList)
            {
                // Only entries that are versions, are running and are on the same host as the
                // agent count. With three running version entries, one of them on another host,
                // the count is 2 and only their memory is summed.
                if (!repDetails.IsVersion || !repDetails.IsRuning || !Host.IsEqual(agent, repDetails)) continue;
                cnt++;
                memoryUsed += (repDetails.MemoryUsed);
            }

            RunningCnt = cnt;
            MemoryUsed = memoryUsed;
        }
    }
}
