/*
 * Wraps the REST client of one remote agent process, with one instance per program agent kept in a
 * locked static registry. Most operations follow one sequence: WaitWhileScanning throws if the
 * agent is shutting down or waits out a scan, the REST call runs on a background thread that
 * ExecuteWithTimeout joins with a bounded wait, and any captured exception is recorded by SetError
 * and rethrown by ThrowException. Bus handlers drive State and drop cached system info, and
 * repository details are cached for CacheTime seconds. Static helpers merge version trees across
 * agents and poll for newly created repositories.
 */
using RenmeNia.API.client;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.API.srv.excellence;
using RenmeNia.API.util;
using RenmeNia.Core.Logging;
using RenmeNia.Core.Registry;
using RenmeNia.Nls;
using RenmeNia.RestServices;
using RenmeNia.RestServices.Classes.Agent;
using RenmeNia.RestServices.Exceptions.Agent;
using RenmeNia.Util.Bus;
using static RenmeNia.Util.Bus.Classes;
using RenmeNia.Util.Public;
using RenmeNia.Util.RegistryManager;
using RenmeNia.Util.Versioning;
using RenmeNia.Util.Versioning.Classes;
using RenmeNia.Util.Windows;
using NATS.Client.Core;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenmeNia.Util.Services;

/// <summary>
/// Liste der besondere behandelten HTTP Error Codes:
/// 4xx = Client Error, 5xx = Server Error
/// Returns <see cref="AgentException.Type"/>
/// Agent
/// 400 => <see cref="Exceptions.Agent.ErrorType.PathInvalid"/> <see cref="RenmeNia.RestServices.Classes.BadRequestData"/>
/// 404 => <see cref="Exceptions.Agent.ErrorType.InvalidRepository"/> <see cref="RenmeNia.RestServices.Classes.PathNotFoundData"/>
/// 416 => <see cref="Exceptions.Agent.ErrorType.MissingConfiguration"/>
/// 500 => <see cref="Exceptions.Agent.ErrorType.InvalidFileContent"/>
/// 507 => <see cref="Exceptions.Agent.ErrorType.ToSmallQuota"/></summary>
public class AgentService
{
    /// <summary>
    /// Lifecycle of the remote agent as this instance sees it. The constructor picks StartPending
    /// or Running, the bus handler moves between the other values, and WaitWhileScanning throws on
    /// the two stopping values and blocks on Scanning.
    /// </summary>
    public enum AgentStatus
    {
        /// <summary>
        /// Set by the constructor when no system info could be fetched; WaitWhileScanning lets
        /// calls through in this state.
        /// </summary>
        StartPending,
        Running,
        /// <summary>
        /// Entered on the scan-started bus message and left on scan-finished; calls made meanwhile
        /// block in WaitWhileScanning for up to its timeout.
        /// </summary>
        Scanning,
        /// <summary>
        /// Any call that reaches WaitWhileScanning in this state fails with the agent-is-shutdown
        /// text.
        /// </summary>
        StoppedPending,
        /// <summary>
        /// Set by CleanUp; this instance is then out of the registry, and every call that starts
        /// with WaitWhileScanning throws.
        /// </summary>
        Stopped
    }

    /// <summary>
    /// Milliseconds, shared by every instance. It is written only through SetTimeout, which takes
    /// seconds, so a registry value of 2 ends up here as 2000.
    /// </summary>
    public static int AgentTimeout { get; private set; }

    #region RepDetailList - Cache

    /// <summary>
    /// Lifetime of the repository-details cache in seconds, fixed once by the static constructor
    /// and compared against TimeDiff.Seconds in CanUseCache.
    /// </summary>
    static readonly int CacheTime;
    /// <summary>
    /// Last list fetched by GetRepositoryDetails; null means no usable cache. ClearCache sets it
    /// back to null before calls that change repositories, so the next read goes to the agent.
    /// </summary>
    private List<RepositoryDetailsDTO> _repDetailsListCache;
    /// <summary>
    /// DateTime ticks taken when the cache was filled; ClearCache sets it to 0.
    /// </summary>
    private long _repDetailsListCacheTime;
    /// <summary>
    /// Fetched lazily through SystemInfoStatic. The user-management bus message sets it to null so
    /// that the next read fetches it again.
    /// </summary>
    private SystemInfoStaticDTO _systemInfoStatic;
    /// <summary>
    /// Set and reset inside the worker thread of GetSystemInfoStatic; a second call that sees it
    /// true returns at once instead of starting another request.
    /// </summary>
    private bool _isInGetSystemInfoStatic;
    /// <summary>
    /// Reentrancy flag for the list overload of GetRepositoryDetails; while it is true, a
    /// concurrent call answers from the cache and marks a timeout error.
    /// </summary>
    private bool _isInGetRepositoryDetails;
    /// <summary>
    /// Never null: an empty list stands in when nothing is cached, so callers can read Count
    /// without a check.
    /// </summary>
    public List<RepositoryDetailsDTO> RepDetailsListCache => _repDetailsListCache ?? [];
    /// <summary>
    /// Global switch for all instances; when false, CanUseCache is always false and every
    /// GetRepositoryDetails call goes to the agent.
    /// </summary>
    public static bool UseCache { get; set; } = true;

    /// <summary>
    /// Derives CacheTime through a fallback chain and then sets the shared agent timeout. Example:
    /// AgentCacheTime 0 and AgentTimeout 5000 give 5000 / 1000 = 5 seconds; an AgentTimeout below
    /// 1000 gives 0 by integer division and drops to the default of 3.
    /// </summary>
    static AgentService()
    {
        CacheTime = RegMan.CurrentVersion.GetIntValue(RegistryEntry.AgentCacheTime);
        if (CacheTime <= 0)
		{
            // The AgentTimeout registry value is read as milliseconds here and turned into whole
            // seconds.
            CacheTime = RegMan.CurrentVersion.GetIntValue(RegistryEntry.AgentTimeout) / 1000;
		}
        if (CacheTime <= 0)
        {
            CacheTime = 3; //Default 3 Sek
        }
        // Agent Timeout
        var agentTimeout_Sec = RegistryManager.RegistryManager.GetIntValue(RegistryEntry.VersioningAgentTimeout);
        // A missing or non-positive registry value becomes 2 seconds, which SetTimeout stores as
        // 2000 ms.
        if (agentTimeout_Sec <= 0)
        {
            agentTimeout_Sec = 2;
        }
        SetTimeout(agentTimeout_Sec);
    }

    /// <summary>
    /// Written by ExecuteWithTimeout after every joined call. SystemInfoStatic uses it to retry a
    /// fetch after a timeout even while ErrorMsg is set.
    /// </summary>
    public bool LastRequestHasTimeout { get; private set; }

    /// <summary>
    /// Elapsed milliseconds of the last call that finished within its wait; only updated on
    /// success.
    /// </summary>
    public long LastRequestDuration { get; private set; }

    /// <summary>
    /// Elapsed milliseconds of the last call that hit the timeout.
    /// </summary>
    public long LastFailedRequestDuration { get; private set; }

    /// <summary>
    /// The cache is used only when caching is enabled, a list exists, and its age in whole seconds
    /// is at most CacheTime. Example: CacheTime 3 and a list fetched 2 s ago is reused, while one
    /// fetched 4 s ago triggers a new request.
    /// </summary>
    private bool CanUseCache => UseCache && _repDetailsListCache != null && TimeDiff.Seconds(_repDetailsListCacheTime) <= CacheTime;
    #endregion RepDetailList - Cache

    /// <summary>
    /// Takes seconds and stores milliseconds, returning the previous value in seconds, so a caller
    /// can write old = SetTimeout(30) and later SetTimeout(old) to restore it.
    /// </summary>
    public static int SetTimeout(int timeout)
    {
        int retVal = AgentTimeout / 1000;
        AgentTimeout = timeout * 1000;
        return retVal;
    }

    /// <summary>
    /// Clears ErrorMsg on every registered instance under the registry lock. This restores the full
    /// AgentTimeout, because _AgentTimeout drops to 1000 ms while an error is recorded.
    /// </summary>
    public static void ResetError()
    {
        lock (AGENT_SERVICE_DICT)
        {
            foreach (var agentService in AGENT_SERVICE_DICT.Values)
            {
                agentService.ClearError();
            }
        }
    }

    /// <summary>
    /// Drops the repository-details cache of every registered instance under the registry lock,
    /// forcing the next GetRepositoryDetails on each agent to ask it again.
    /// </summary>
    public static void ResetCache()
    {
        lock (AGENT_SERVICE_DICT)
        {
            foreach (var agentService in AGENT_SERVICE_DICT.Values)
            {
                agentService.ClearCache();
            }
        }
    }

    /// <summary>
    /// Both fields are reset together: the null list makes CanUseCache false, and
    /// RepDetailsListCache then returns an empty list.
    /// </summary>
    private void ClearCache()
    {
        _repDetailsListCacheTime = 0;
        _repDetailsListCache = null;
    }

    /// <summary>
    /// One AgentService per InoProgramAgent, keyed with the agent's own equality. It is locked for
    /// creation, removal in CleanUp and the static reset loops.
    /// </summary>
    private static readonly Dictionary<InoProgramAgent, AgentService> AGENT_SERVICE_DICT = new();
    /// <summary>
    /// Returns the registered instance, creating it under the lock on first use. The constructor
    /// therefore runs inside the lock, including its reachability checks and first system-info
    /// request, so concurrent Get calls for any agent wait for it.
    /// </summary>
    public static AgentService Get(InoProgramAgent agent)
    {

        AgentService agentService = null;
        lock (AGENT_SERVICE_DICT)
        {
            if (!AGENT_SERVICE_DICT.ContainsKey(agent))
            {
                agentService = new AgentService(agent);
                AGENT_SERVICE_DICT.Add(agent, agentService);
            }
        }
        // Only a newly created instance gets its bus connection fetched again here; an existing
        // instance keeps the one it already has.
        if (agentService != null)
        {
            agentService._busConnection = BusConnection.Get(agent.InoHost, true);
        }
        return AGENT_SERVICE_DICT[agent];
    }

    public string FullQualifiedHostName => Agent.FullQualifiedHostName;

    /// <summary>
    /// Starts as the agent's host name, but the constructor may replace it with a reverse-resolved
    /// name or the plain IP address. All REST calls, traces and bus host checks use this value.
    /// </summary>
    public string HostName { get; }

    public string IpAdr => Agent.IpAdr;

    public InoProgramAgent Agent { get; }

    public int Port => Agent.Port;

    public int Pid => Agent.Pid;

    public string InoPrjUuid => Agent.InoPrjUUID;

    /// <summary>
    /// Built once from the first alive bus message: lowercased host name, the InoHost port and the
    /// fixed suffix. Example: host "SRV1" with port 4000 gives "srv1.4000.inoprj.uuid".
    /// </summary>
    public string InoPrjUuidFile { get; private set; }



    /// <summary>
    /// Text of the last recorded failure; null means no error is pending. A non-null value shortens
    /// _AgentTimeout to 1000 ms, and SetError compares against it so an identical message is logged
    /// only once.
    /// </summary>
    public string ErrorMsg { get; private set; }

    /// <summary>
    /// Lazy accessor. When no value is cached it fetches only if no error is pending or the last
    /// request timed out, so an agent that answered with a non-timeout error is not asked again.
    /// Fetch failures are only traced, and the getter then returns null.
    /// </summary>
    public SystemInfoStaticDTO SystemInfoStatic
    {
        get
        {
            if (_systemInfoStatic == null)
            {
                if (ErrorMsg == null || LastRequestHasTimeout)
                {
                    long startTime = DateTime.Now.Ticks;
                    string traceText = $"SystemInfoStatic({HostName}.{Port}, PID={Pid})";
                    try
                    {
                        GetSystemInfoStatic();
                    }
                    catch (Exception e)
                    {
                        Trace(startTime, traceText, e.Message);
                    }
                }
            }
            return _systemInfoStatic;
        }
    }


    /// <summary>
    /// Effective wait per call: 1000 ms while an error is recorded, otherwise the shared
    /// AgentTimeout. A failing agent therefore holds each caller for about one second instead of
    /// the full timeout.
    /// </summary>
    int _AgentTimeout => ErrorMsg != null ? 1000 : AgentTimeout;

    public LicenseServer LicSrv { get; }

    /// <summary>
    /// User token of this agent's license server, passed to most REST calls that change or start
    /// repositories.
    /// </summary>
    private string Token => LicSrv.UserToken;

    /// <summary>
    /// REST client bound to the resolved HostName and the agent's Port when the instance is
    /// constructed.
    /// </summary>
    private readonly RestServices.AgentClientService _agentServiceClient;

    /// <summary>
    /// Bus connection for the agent's InoHost. Subscribe and every WaitForBusMessage waiter use it,
    /// and waiters are created only while it reports IsConnected.
    /// </summary>
    private BusConnection _busConnection;

    /// <summary>
    /// Public field without locking, written from bus callbacks, worker threads and the
    /// constructor, and read by WaitWhileScanning's polling loop.
    /// </summary>
    public AgentStatus State;

    /// <summary>
    /// Read and written under a lock on this instance; it holds the ticks of the last scan start,
    /// and the scan-finished trace uses it to report the scan's length.
    /// </summary>
    private long ScanStartTime
    {
        get { lock (this) { return _scanStartTime; } }
        set { lock (this) { _scanStartTime = value; } }
    }

    /// <summary>
    /// Resolves a usable host, then wires up the license server, the REST client and the bus,
    /// subscribes, and fetches system info once to pick the initial State. Hosts routed through the
    /// socket proxy skip the name checks.
    /// </summary>
    private AgentService(InoProgramAgent agent)
    {
        long t1 = DateTime.Now.Ticks;
        var logPrefix = $"AgentService({agent.HostName}.{agent.Port}, PID={agent.Pid})";

        Agent = agent;
        HostName = agent.HostName;
        if (!SystemUtilsService.SocketProxy.IsUsed(HostName))
        {
            // When the name does not resolve or is unreachable, the IP is reverse-resolved; a
            // reachable result replaces HostName, otherwise the bare IP is used, and the log
            // prefix records the switch.
            if (SystemUtils.GetIPAddress(HostName) is null || !SystemUtils.IsHostReachable(HostName))
            {
                var host = SystemUtils.GetHostName(IpAdr);
                if (SystemUtils.IsHostReachable(host))
                {
                    HostName = host;
                }
                else
                {
                    HostName = IpAdr;
                }
                logPrefix = $"{logPrefix} -> ({HostName}.{Port})";
            }
        }

        LicSrv = LicenseServer.GetLicenseServer(Agent.InoHost);

        _agentServiceClient = new RestServices.AgentClientService(HostName, Port);
        _busConnection = BusConnection.Get(Agent.InoHost, true);
        Subscribe();
        // Reading SystemInfoStatic triggers the first fetch; a successful fetch has already set
        // State to Running inside GetSystemInfoStatic, and a failure leaves null and therefore
        // StartPending.
        State = (SystemInfoStatic is null) ? AgentStatus.StartPending : AgentStatus.Running;

        Trace(t1, logPrefix, $"{State}");
    }

    /// <summary>
    /// Retires this instance: State becomes Stopped, the agent is removed from the registry so the
    /// next Get builds a fresh instance, and both bus subscriptions are dropped and cleared.
    /// </summary>
    private void CleanUp()
    {
        State = AgentStatus.Stopped;
        lock (AGENT_SERVICE_DICT)
        {
            AGENT_SERVICE_DICT.Remove(Agent);
            _busConnection.Unsubscribe(_licSrvSubscription);
            _licSrvSubscription = null;
            _busConnection.Unsubscribe(_inoagentSubscription);
            _inoagentSubscription = null;
            Trace($"AgentService.CleanUp({HostName}.{Port}, PID={Pid})");
        }
    }

    private InoSubscription _inoagentSubscription;
    private InoSubscription _licSrvSubscription;

    /// <summary>
    /// The wildcard "inoagent.&gt;" delivers every agent subject from all agents on the bus;
    /// BusAgentMessageHandler discards messages whose host or port differ from this instance.
    /// </summary>
    private void Subscribe()
    {
        _inoagentSubscription = _busConnection.Subscribe("inoagent.>", BusAgentMessageHandler);
        _licSrvSubscription = _busConnection.Subscribe(Classes.SUBJECT_INOLSRV_userManagementChanged, BusLicSrvMessageHandler);
    }

    /// <summary>
    /// Renames a model through the agent and, when the bus is connected, waits for the matching
    /// model-renamed message. The waiter is created before the REST call so that the message cannot
    /// arrive before anyone listens. Returns true whenever no exception is thrown.
    /// </summary>
    public bool RenameModel(string adModelUUID, string newModelName)
    {
        WaitForBusMessage<InoagentManagedModelRenamed> waitForBus = null;
        if (_busConnection.IsConnected)
        {
            waitForBus = new(_busConnection,
                             Classes.SUBJECT_INOAGENT_managedModelRenamed,
                             WaitForBusMessage<InoagentManagedModelRenamed>.CheckModelRenamed,
                             adModelUUID);
        }
        try
        {
            WaitWhileScanning();

            var startTime = DateTime.Now.Ticks;
            var traceText = $"RenameModel({HostName}, {adModelUUID}, {newModelName})";

            Exception exception = null;

            // The cache is dropped before the call, so the next GetRepositoryDetails fetches the
            // renamed state from the agent.
            ClearCache();
            var execution = new Thread(() =>
            {
                try
                {
                    _agentServiceClient.RenameModel(Token, adModelUUID, newModelName);
                }
                catch (Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }
            });

            // Waits for the worker with the default timeout; a timeout surfaces here as
            // TimeoutException and skips the bus wait, while the finally block still releases the
            // waiter.
            ExecuteWithTimeout(startTime, traceText, execution);
            if (exception != null)
            {
                ThrowException(exception);
            }
            // The result of Wait is ignored: a missing confirmation does not fail the rename.
            waitForBus?.Wait(10);
            Trace(startTime, traceText, "ok");

            return true;
        }
        finally
        {
            waitForBus?.CleanUp();
        }
    }

    /// <summary>
    /// Creates a repository at repPath without a user token. A timeout of 0, or any value below
    /// _AgentTimeout, is raised to _AgentTimeout by ExecuteWithTimeout.
    /// </summary>
    public void CreateRepository(string repPath, int timeout = 0)
    {
        WaitWhileScanning();

        var startTime = DateTime.Now.Ticks;
        var traceText = $"CreateRepository({HostName}, {repPath})";

        Exception exception = null;
        var execution = new Thread(() =>
        {
            try
            {
                _agentServiceClient.CreateRepository(repPath);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
    }

    /// <summary>
    /// Neues temporäres Repository anlegen für die Verwendung von $(backup) 
    /// </summary>
    /// <returns>Repository-UUID</returns>
    public string CreateVersionRepository(int timeout = 0)
    {
        // Returns the UUID handed back by the REST client, which stays null only if the client
        // returned null; failures and timeouts throw.
        WaitWhileScanning();

        var startTime = DateTime.Now.Ticks;
        var traceText = $"CreateVersionRepository({HostName})";

        string uuid = null;
        Exception exception = null;
        var execution = new Thread(() =>
        {
            try
            {
                uuid = _agentServiceClient.CreateVersionRepository(Token);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });
        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, $"CreateVersionRepository({HostName}) -> ok");
        return uuid;
    }

    /// <summary>
    /// Fire-and-check start of several repositories: no scan wait, no worker thread and no timeout
    /// wrapper. A missing environment variable on the local host throws before any start, while
    /// failures of single repositories are only logged as warnings, so the result is true whenever
    /// the loop is reached.
    /// </summary>
    public bool StartRepositories(List<VersionRepository> versReps)
    {
        // The environment variables are checked only when the agent runs on this machine, since
        // CheckSystemEnvVariable reads the local registry.
        if (Host.IsEqual(SystemUtils.FQHostName, FullQualifiedHostName))
        {
            CheckNeededSystemEnvVariable();
        }

        // Jedes Git-Repository mit schneller Funktion holen
        foreach (var versRep in versReps)
        {
            try
            {
                _agentServiceClient.StartRepository(Token, versRep.RepositoryID);
            }
            catch (Exception ex)
            {
                Logger.Warning($"StartRepositories({versRep.RepositoryName}) -> {ex.Message}");
            }
        }

        return true;
    }

    /// <summary>
    /// Starts a repository known from a VersionRepository. When that object belongs to another
    /// AgentService, its stored ID is not used; the ID is looked up on this agent by relative path.
    /// </summary>
    public bool StartRepository(VersionRepository versRep, bool readOnly = false, bool wait = false)
    {
        WaitWhileScanning();

        string repPath = versRep.RelRepositoryPath;
        string repName = versRep.RepositoryName;

        string repId = versRep.RepositoryID;
        if (versRep.AgentService != this)
        {
            repId = GetRepositoryIdWait(repPath);
        }
        return StartRepository(repPath, repName, repId, readOnly, wait);
    }

    /// <summary>
    /// Resolves the ID by path with retries before starting; an ID not found within _AgentTimeout
    /// leads to false from the private overload.
    /// </summary>
    public bool StartRepository(string repPath, string repName, bool wait = false)
    {
        WaitWhileScanning();

        var repId = GetRepositoryIdWait(repPath);
        return StartRepository(repPath, repName, repId, false, wait);
    }


    /// <summary>
    /// Core start sequence: reject an empty ID, register a bus waiter for a state change away from
    /// STOPPED when asked to wait, check local environment variables, require the repository to be
    /// STOPPED, then call the read-only or normal start on a worker thread.
    /// </summary>
    private bool StartRepository(string repPath, string repName, string repId, bool readOnly, bool wait)
    {
        if (repId.IsEmpty())
            return false;

        WaitForBusMessage<InosrvData> waitForBus = null;
        if (wait && _busConnection.IsConnected)
        {
            waitForBus = new(_busConnection,
                             Classes.SUBJECT_INOSRV_stateChanged,
                             WaitForBusMessage<InosrvData>.CheckRepositoryStatusChangedFrom,
                             repPath,
                             new List<RepositoryState>() { RepositoryState.STOPPED });
        }
        try
        {
            WaitWhileScanning();

            var startTime = DateTime.Now.Ticks;
            var traceText = $"StartRepository({HostName}, {repName}, {readOnly})";

            Exception exception = null;

            if (Host.IsEqual(SystemUtils.FQHostName, FullQualifiedHostName))
            {
                try
                {
                    CheckNeededSystemEnvVariable();
                }
                catch (Exception ex)
                {
                    Trace(startTime, traceText, ex.Message);
                    throw;
                }
            }

            // Returns null only when the agent reports no details; on timeout it returns the last
            // details seen, whose state then fails the STOPPED check below.
            var repDetails = AgentWaitForRepositoryState(repName, repId, RepositoryState.STOPPED); // Timeout 5 sec!
            if (repDetails == null)
            {
                Trace(startTime, traceText, "failed (timeout)");
                return false;
            }
            // Any state other than STOPPED, such as an already running repository, ends with false
            // rather than an exception.
            if (repDetails.State != RepositoryState.STOPPED)
            {
                Trace(startTime, traceText, $"failed (State={repDetails.State})");
                return false;
            }

            var execution = new Thread(() =>
            {
                try
                {
                    if (readOnly)
                    {
                        _agentServiceClient.StartRepositoryReadOnly(Token, repId);
                    }
                    else
                    {
                        _agentServiceClient.StartRepository(Token, repId);
                    }
                }
                catch (Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }
            });

            ExecuteWithTimeout(startTime, traceText, execution);
            if (exception != null)
            {
                ThrowException(exception);
            }
            // Waits for the state-change message when a waiter exists; its result does not affect
            // the return value.
            waitForBus?.Wait(10);
            Trace(startTime, traceText, "ok");

            return true;
        }
        finally
        {
            waitForBus?.CleanUp();
        }
    }

    /// <summary>
    /// Polls GetRepositoryId every SLEEP_TIME ms until an ID arrives or _AgentTimeout has elapsed.
    /// Example: with 2000 ms and quick null answers, about eight retries run before null is
    /// returned. With RegMan.Debug set, running out of time throws instead; non-timeout errors from
    /// GetRepositoryId also propagate.
    /// </summary>
    private string GetRepositoryIdWait(string repPath)
    {
        var startTime = DateTime.Now.Ticks;
        var traceText = $"GetRepositoryIDWait({HostName}, {repPath})";

        string repId = null;
        int retry = 0;
        try
        {
            while (true)
            {
                repId = GetRepositoryId(repPath);

                if (repId != null)
                    break;

                if (TimeDiff.MilliSeconds(startTime) >= _AgentTimeout)
                {
                    var t = $"{traceText} -> null";
                    if (RegMan.Debug)
                        ThrowException(new Exception(t));
                    Trace(startTime, t);
                    break;
                }
                retry++;
                Thread.Sleep(SLEEP_TIME);
            }
            return repId;
        }
        finally
        {
            // Runs on every exit, including exceptions, so each lookup leaves one trace with the
            // ID and the retry count.
            Trace(startTime, traceText, $"{repId} Retry=#{retry}");
        }
    }

    /// <summary>
    /// Single ID lookup by relative path. A timeout is swallowed and returns null, so polling
    /// callers treat a slow agent like a repository that is not yet known; any other failure is
    /// rethrown.
    /// </summary>
    private string GetRepositoryId(string repPath, int timeout = 0)
    {
        var startTime = DateTime.Now.Ticks;
        var traceText = $"GetRepositoryID({HostName}, {repPath})";

        string repId = null;
        Exception exception = null;
        var execution = new Thread(() =>
        {
            try
            {
                repId = _agentServiceClient.GetRepositoryId(repPath);
                if (repId == null)
                {
                    Trace(startTime, $"{traceText}", "null");
                }
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        try
        {
            ExecuteWithTimeout(startTime, traceText, execution, timeout);
        }
        catch (TimeoutException)
        {
            return null;
        }
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, repId);
        return repId;
    }

    /// <summary>
    /// Returns at once: the whole sequence runs on a thread that is started but never joined, and
    /// failures are only traced. It waits for the license server to list the repository, stops it,
    /// and deletes it only after the stopped bus message is confirmed.
    /// </summary>
    public void StopAndDeleteRepository(RepositoryServer rep)
    {
        WaitWhileScanning();

        var startTime = DateTime.Now.Ticks;
        var traceText = $"StopAndDeleteRepository({HostName}, {rep.RelRepositoryPath})";

        ClearCache();
        var execution = new Thread(() =>
        {
            WaitForBusMessage<InosrvStopped> waitForBus = null;
            if (_busConnection.IsConnected)
            {
                waitForBus = new(_busConnection,
                        Classes.SUBJECT_INOSRV_stopped,
                        WaitForBusMessage<InosrvStopped>.CheckRepositoryStopped,
                        rep.RelRepositoryPath);
            }

            try
            {
                // Timeout 60 Sek
                for (int i = 0; i < 60; i++)
                {
                    // Polls once per second; if the license server never lists the repository, the
                    // loop ends after its last try and the stop is attempted anyway.
                    if (rep.LicenseServer.FindServer(rep.Name, true) is not null)
                    {
                        break;
                    }
                    Thread.Sleep(1000);
                }

                var repId = GetRepositoryId(rep.RelRepositoryPath);

                _agentServiceClient.StopRepository(Token, repId);
                // Without a bus connection the waiter is null, the comparison with true fails, and
                // the repository is stopped but not deleted.
                if (waitForBus?.Wait(30) == true)
                {
                    _agentServiceClient.DeleteRepository(Token, repId);
                }
                Trace(startTime, traceText, "ok");
            }
            catch (Exception ex)
            {
                waitForBus?.CleanUp();
                Trace(startTime, traceText, ex.Message);
            }
        });
        execution.Start();
    }

    /// <summary>
    /// Stops the repository by its stored ID. With wait set and a connected bus, a waiter on
    /// state-change messages for this path is registered before the call and awaited afterwards,
    /// without affecting the outcome.
    /// </summary>
    public void StopRepository(VersionRepository versRep, bool wait = false)
    {
        WaitWhileScanning();

        WaitForBusMessage<InosrvData> waitForBus = null;
        if (wait && _busConnection.IsConnected)
        {
            waitForBus = new(_busConnection,
                             Classes.SUBJECT_INOSRV_stateChanged,
                             WaitForBusMessage<InosrvData>.CheckRepositoryStatusChangedTo,
                             versRep.RelRepositoryPath,
                             new List<RepositoryState>() { RepositoryState.RUNNING });
        }
        try
        {
            var repPath = versRep.RelRepositoryPath;
            var repId = versRep.RepositoryID;

            var startTime = DateTime.Now.Ticks;
            var traceText = $"StopRepository({HostName}, {repPath})";

            Exception exception = null;
            var execution = new Thread(() =>
            {
                try
                {
                    _agentServiceClient.StopRepository(Token, repId);
                }
                catch (Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }
            });

            ExecuteWithTimeout(startTime, traceText, execution);
            if (exception != null)
            {
                ThrowException(exception);
            }
            waitForBus?.Wait(10);
            Trace(startTime, traceText, "ok");
        }
        finally
        {
            waitForBus?.CleanUp();
        }
    }

    /// <summary>
    /// Fire-and-forget stop: the ID is resolved and the stop sent on an unjoined thread, so the
    /// method returns before the agent answers and failures appear only in the trace.
    /// </summary>
    public void StopRepository(RepositoryServer rep)
    {
        WaitWhileScanning();

        var startTime = DateTime.Now.Ticks;
        var traceText = $"StopRepository({HostName}, {rep.RelRepositoryPath})";

        var execution = new Thread(() =>
        {
            try
            {
                var repId = GetRepositoryId(rep.RelRepositoryPath);
                _agentServiceClient.StopRepository(Token, repId);
                Trace(startTime, traceText, "ok");
            }
            catch (Exception ex)
            {
                Trace(startTime, traceText, ex.Message);
            }
        });
        execution.Start();
    }
    /// <summary>
    /// Stops every repository of the agent in one REST call; the optional waiter is bound to no
    /// path, so it reacts to state-change messages of any repository.
    /// </summary>
    public void StopAllRepositories(bool wait = false)
    {
        WaitWhileScanning();

        WaitForBusMessage<InosrvData> waitForBus = null;
        if (wait && _busConnection.IsConnected)
        {
            waitForBus = new(_busConnection,
                             Classes.SUBJECT_INOSRV_stateChanged,
                             WaitForBusMessage<InosrvData>.CheckRepositoryStatusChangedTo,
                             new List<RepositoryState>() { RepositoryState.RUNNING });
        }
        try
        {
            var startTime = DateTime.Now.Ticks;
            var traceText = $"StopAllRepositories({HostName})";

            Exception exception = null;
            var execution = new Thread(() =>
            {
                try
                {
                    _agentServiceClient.StopAllRepositories(Token);
                }
                catch (Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }
            });

            ExecuteWithTimeout(startTime, traceText, execution);
            if (exception != null)
            {
                ThrowException(exception);
            }
            waitForBus?.Wait(10);
            Trace(startTime, traceText, "ok");
        }
        finally
        {
            waitForBus?.CleanUp();
        }
    }

    /// <summary>
    /// Kopieren von Backup-Repository in produktives Repository.
    /// </summary>
    public void BackupReplace(VersionRepository backup, int timeout = 0)
    {
        // The cache is cleared before the worker starts, so any list read later reflects the
        // replaced repository.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"BackupReplace({HostName}, {backup.RepositoryID}, {backup.RepositoryID})";

        Exception exception = null;
        ClearCache();
        var execution = new Thread(() =>
        {
            try
            {
                _agentServiceClient.BackupReplace(Token, backup.RepositoryID);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
    }

    /// <summary>
    /// Recovery Funktion
    /// </summary>
    public void RecoverRepository(VersionRepository versRep, bool wait = false)
    {
        // With wait set, the waiter watches for this repository to leave the DAMAGED state after
        // the recovery call.
        WaitWhileScanning();
        WaitForBusMessage<InosrvData> waitForBus = null;
        if (wait && _busConnection.IsConnected)
        {
            waitForBus = new(_busConnection,
                             Classes.SUBJECT_INOSRV_stateChanged,
                             WaitForBusMessage<InosrvStopped>.CheckRepositoryStatusChangedFrom,
                             versRep.RelRepositoryPath,
                             new List<RepositoryState>() { RepositoryState.DAMAGED });
        }
        try
        {
            var startTime = DateTime.Now.Ticks;
            var traceText = $"RecoverRepository({HostName}, {versRep.RepositoryID})";

            Exception exception = null;
            var execution = new Thread(() =>
            {
                try
                {
                    _agentServiceClient.RecoverRepository(Token, versRep.RepositoryID);
                }
                catch (Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }
            });

            ExecuteWithTimeout(startTime, traceText, execution);
            if (exception != null)
            {
                ThrowException(exception);
            }
            waitForBus?.Wait(10);
            Trace(startTime, traceText, "ok");
        }
        finally
        {
            waitForBus?.CleanUp();
        }
    }

    /// <summary>
    /// Replacing des produktiven Repositories durch das Recovery Backup
    /// </summary>
    public void ReplaceRepository(VersionRepository versRep, string fileName, int timeout = 60 * 1000)
    {
        // The same timeout, 60 000 ms by default, bounds both the REST request and the join;
        // ExecuteWithTimeout raises it to _AgentTimeout if it is smaller.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"ReplaceRepository({HostName}, {versRep.RepositoryID}, {fileName})";

        Exception exception = null;
        ClearCache();
        var execution = new Thread(() =>
        {
            try
            {
                _agentServiceClient.ReplaceRepository(Token, versRep.RepositoryID, fileName, timeout);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
    }

    /// <summary>
    /// Löschen des Repository
    /// </summary>
    public void DeleteRepository(VersionRepository versRep, int timeout = 0)
    {
        // Unlike most changing calls, this one leaves the repository-details cache in place, so a
        // cached list can still show the repository for up to CacheTime seconds.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"DeleteRepository({HostName}, {versRep.RepositoryID})";

        Exception exception = null;
        var execution = new Thread(() =>
        {
            try
            {
                _agentServiceClient.DeleteRepository(Token, versRep.RepositoryID);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
    }

    public bool SetStartReadOnlyRepository(VersionRepository versRep, bool readOnly, bool startServer)
    {
        // Returns the agent's boolean answer; errors and timeouts throw instead of returning
        // false.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"SetStartReadOnlyRepository({HostName}, {versRep.RepositoryID}, {readOnly}, {startServer})";

        Exception exception = null;
        var retVal = false;
        ClearCache();
        var execution = new Thread(() =>
        {
            try
            {
                retVal = _agentServiceClient.SetStartReadOnlyRepository(Token, versRep.RepositoryID, readOnly, startServer);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
        return retVal;
    }


    public bool SetDeletionMark(VersionRepository versRep, bool deletionMark)
    {
        // Sets or clears the deletion mark and returns the agent's answer; the cache is cleared
        // first so the mark shows up in the next details read.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"SetDeletionMark({HostName}, {versRep.RepositoryID}, {deletionMark})";

        Exception exception = null;
        var retVal = false;
        ClearCache();
        var execution = new Thread(() =>
        {
            try
            {
                retVal = _agentServiceClient.SetDeletionMark(Token, versRep.RepositoryID, deletionMark);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
        return retVal;
    }

    public bool SetNameAndDescription(VersionRepository versRep, string name, string descr)
    {
        // The name and description are also written into the trace text on every call.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"SetNameAndDescription({HostName}, {versRep.RepositoryID}, {name}, {descr})";

        Exception exception = null;
        var retVal = false;
        ClearCache();
        var execution = new Thread(() =>
        {
            try
            {
                retVal = _agentServiceClient.SetNameAndDescription(Token, versRep.RepositoryID, name, descr);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
        return retVal;
    }

    public bool SetInactivity(VersionRepository versRep, bool logoutUsers, int timeLimitUser, int timeLimitRepository)
    {
        // Passes the inactivity limits through unchanged; this code applies no range checks to
        // timeLimitUser or timeLimitRepository.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"SetInactivity({HostName}, {versRep.RepositoryID}, {logoutUsers}, {timeLimitUser}, {timeLimitRepository})";

        Exception exception = null;
        var retVal = false;
        ClearCache();
        var execution = new Thread(() =>
        {
            try
            {
                retVal = _agentServiceClient.SetInactivity(Token, versRep.RepositoryID, logoutUsers, timeLimitUser, timeLimitRepository);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
        return retVal;
    }

    public bool SetRepositoryShutdownRequiresEnvironmentRight(VersionRepository versRep, bool isRequired, int timeout = 0)
    {
        // The only setter here with a caller-supplied timeout besides the quota and
        // model-constraint calls; 0 means the default wait.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"SetShutdownRequiresEnvironmentRight({HostName}, {versRep.DisplayName}, {isRequired})";

        Exception exception = null;
        var retVal = false;
        ClearCache();
        var execution = new Thread(() =>
        {
            try
            {
                retVal = _agentServiceClient.SetRepositoryShutdownRequiresEnvironmentRight(Token, versRep.RepositoryID, isRequired);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
        return retVal;
    }


    public void DeleteRecoveryBackup(RecoveryBackup recoveryBackup, int timeout = 0)
    {
        // Deletes a recovery backup by its ID; the cache is cleared first so later reads reflect
        // the change.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"DeleteRecoveryBackup({HostName}, {recoveryBackup.ID})";

        Exception exception = null;
        ClearCache();
        var execution = new Thread(() =>
        {
            try
            {
                _agentServiceClient.DeleteRecoveryBackup(Token, recoveryBackup.ID);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });
        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
    }

    public string DownloadRecoveryBackup(RecoveryBackup recoveryBackup, int timeout = 60 * 1000)
    {
        // Returns whatever the REST client returns for the download; the trace logs it as-is.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"DownloadRecoveryBackup({HostName}, {recoveryBackup.ID})";

        Exception exception = null;
        string file = null;

        ClearCache();
        var execution = new Thread(() =>
        {
            try
            {
                file = _agentServiceClient.DownloadRecoveryBackup(Token, recoveryBackup.ID, timeout);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });
        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, $"{file}");
        return file;
    }

    public string GetLogFile(int timeout = 60 * 1000)
    {
        // The trace reads log.Length, so a null result from the client would raise a
        // NullReferenceException after a successful call.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"GetLogFile({HostName})";

        Exception exception = null;
        string log = null;
        var execution = new Thread(() =>
        {
            try
            {
                log = _agentServiceClient.GetLogFile(timeout);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, $"{log.Length} Bytes");
        return log;
    }

    private byte[] GetLogData(int timeout = 60 * 1000)
    {
        // Private; reachable through the static GetLogData(agent) wrapper, which first obtains the
        // registered instance.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"GetLogData({HostName})";

        Exception exception = null;
        byte[] file = [];
        var execution = new Thread(() =>
        {
            try
            {
                file = _agentServiceClient.GetLogData(timeout);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, $"{file.Length} Bytes");
        return file;
    }

    private byte[] GetConfigData(int timeout = 60 * 1000)
    {
        // Private counterpart of GetLogData for configuration data, reached through the static
        // GetConfigData(agent).
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"GetConfigData({HostName})";

        Exception exception = null;
        byte[] file = [];
        var execution = new Thread(() =>
        {
            try
            {
                file = _agentServiceClient.GetConfigData(timeout);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, $"{file.Length} Bytes");
        return file;
    }

    public string GetRepositoryLogFile(string repId, int timeout = 60 * 1000)
    {
        // Fetches the log of one repository by ID with the same 60 s default wait as the agent
        // log.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"GetRepositoryLogFile({HostName}, {repId})";

        Exception exception = null;
        string log = null;
        var execution = new Thread(() =>
        {
            try
            {
                log = _agentServiceClient.GetRepositoryLogFile(repId, timeout);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, $"{log.Length} Bytes");
        return log;
    }

    /// <summary>
    /// Triggers a repository scan without ExecuteWithTimeout: the error is cleared first so the
    /// join uses the full AgentTimeout, no busy cursor is registered, and a timeout yields null
    /// instead of an exception. With wait set, it then blocks in WaitWhileScanning while the bus
    /// reports a running scan.
    /// </summary>
    public List<string> ScanForRepositories(bool wait = false)
    {
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"ScanForRepositories({HostName})";

        Exception exception = null;
        var repNameList = new List<string>();
        var execution = new Thread(() =>
        {
            try
            {
                repNameList = _agentServiceClient.ScanForRepositories();
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ClearError();
        execution.IsBackground = true;
        execution.Start();
        execution.Join(_AgentTimeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        if (wait)
        {
            WaitWhileScanning();
        }
        // A worker still running after the join, and possibly after the scan wait, means timeout;
        // the caller sees null rather than a partial list.
        if (execution.IsAlive)
        {
            Trace(startTime, traceText, "timeout");
            return null;
        }
        Trace(startTime, traceText, $"{repNameList.Count} Reps");
        return repNameList;
    }

    public AgentDetailsDTO GetAgentDetails(int timeout = 0)
    {
        // The trace reads agentDetails.scanning, so this relies on the client returning a non-null
        // object on success.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"GetAgentDetails({HostName})";

        Exception exception = null;
        AgentDetailsDTO agentDetails = null;
        var execution = new Thread(() =>
        {
            try
            {
                agentDetails = _agentServiceClient.GetAgentDetails();
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, $"scan={agentDetails.scanning}");
        return agentDetails;
    }

    /// <summary>
    /// Fetches the static system info and stores it in _systemInfoStatic instead of returning it. A
    /// throwing WaitWhileScanning means a stopped agent and ends silently; a fetch already in
    /// progress makes the call return at once.
    /// </summary>
    private void GetSystemInfoStatic(int timeout = 0)
    {
        try
        {
            WaitWhileScanning();
        }
        catch
        {
            return;
        }

        var startTime = DateTime.Now.Ticks;
        var traceText = $"GetSystemInfoStatic({HostName}.{Port}, PID={Pid})";

        Exception exception = null;
        if (_isInGetSystemInfoStatic)
        {
            Trace(traceText, "IsInGetSystemInfoStatic", false);
            return;
        }

        var execution = new Thread(() =>
        {
            _isInGetSystemInfoStatic = true;
            try
            {
                _systemInfoStatic = _agentServiceClient.GetSystemInfoStatic();
                // A successful answer is also proof that the agent is up, so State leaves
                // StartPending here and any recorded error is cleared.
                State = AgentStatus.Running;
                ClearError();
            }
            catch (Exception ex)
            {
                // Passing false keeps this failure out of the logger; it is still recorded in
                // ErrorMsg and traced.
                exception = SetError(startTime, traceText, ex, false);
            }
            finally
            {
                _isInGetSystemInfoStatic = false;
            }
        });
        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
    }

    public SystemInfoDynamicDTO GetSystemInfoDynamic(int timeout = 0)
    {
        // Returns the dynamic system info as delivered; it is never cached.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"GetSystemInfoDynamic({HostName})";

        Exception exception = null;
        SystemInfoDynamicDTO systemInfo = null;
        var execution = new Thread(() =>
        {
            try
            {
                systemInfo = _agentServiceClient.GetSystemInfoDynamic();
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
        return systemInfo;
    }

    public QuotasDTO GetQuotas(int timeout = 0)
    {
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"GetQuotas({HostName})";

        Exception exception = null;
        QuotasDTO quota = null;
        var execution = new Thread(() =>
        {
            try
            {
                quota = _agentServiceClient.GetQuotas();
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        // The trace divides the quota value by 1024 and labels it MBytes; 2 097 152 would print as
        // 2048 MBytes.
        Trace(startTime, traceText, $"{quota.MinimumAvailableMemoryForServerStart / 1024} MBytes");
        return quota;
    }

    public bool SetQuotas(int? quota, int timeout = 0)
    {
        // A null quota is handed to the client unchanged; what the agent does with it is up to the
        // REST service.
        WaitWhileScanning();
        bool ret = false;
        var startTime = DateTime.Now.Ticks;
        var traceText = $"SetQuotas({HostName})";

        Exception exception = null;
        ClearCache();
        var execution = new Thread(() =>
        {
            try
            {
                ret = _agentServiceClient.SetQuotas(Token, quota);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
        return ret;
    }

    /// <summary>
    /// Builds the model trees of this agent. Each repository detail becomes a VersionRepository
    /// according to its kind and state, sons are linked to their parent version, and only
    /// repositories without a found parent are grouped into VersionModels by ModelUUID. A timeout
    /// yields an empty list; other errors propagate.
    /// </summary>
    public List<VersionModel> GetVersionModels(List<RepositoryDetailsDTO> repDetailsList = null)
    {
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        try
        {

            // Callers may pass a prepared list; otherwise details come from the cache or the
            // agent.
            repDetailsList ??= GetRepositoryDetails();

            // Nur verfügbare Server - AvailableServerList holt ISMASTER aus der Registry
            var repList = LicSrv.GetServerList(true);

            // Alles Repositorys vom Agent
            var versReps = new List<VersionRepository>();
            foreach (var repDetail in repDetailsList)
            {
                // Version repositories are paired with the running model found in the license
                // server's server list, which may be null.
                if (repDetail.IsVersion)
                {
                    // Versions-Superuser Model
                    var model = GetRunningVersModel(repDetail, repList);
                    var versRep = new VersionRepository(this, repDetail, true, model);
                    versReps.Add(versRep);
                }
                else if (repDetail.State == RepositoryState.UNDEFINED)
                {
                    // UNDEFINED details are kept without a model; RUNNING details that are not
                    // versions, and any state not named here, are left out.
                    var versRep = new VersionRepository(this, repDetail);
                    versReps.Add(versRep);
                }
                else if (repDetail.State == RepositoryState.INVALID)
                {
                    // Läuft mit ungültiges Passwort - Eintrag in Lic-Server?
                    var model = GetRunningInvalidVersModel(repDetail, repList);
                    // Matched against every single-model server, not only version models, so a
                    // running server still gets its model.
                    var versRep = new VersionRepository(this, repDetail, true, model);
                    versReps.Add(versRep);
                }
                else if (repDetail.State == RepositoryState.STOPPED)
                {
                    // reines Excenllenz Repository
                    var versRep = new VersionRepository(this, repDetail);
                    versReps.Add(versRep);
                }
            }
            // Sorting before linking means each Sons list receives its entries in
            // VersionRepository order.
            versReps.Sort();

            // Vererbung der VersRepDetail Variablen in alle Versionen des Models
            var mdlDict = new Dictionary<string, VersionModel>();
            foreach (var versRep in versReps)
            {
                string parentVersionUUID = versRep.ParentVersionUUID;
                // Haben wir eine Parent-Version?
                if (!parentVersionUUID.IsEmpty())
                {
                    VersionRepository parentVersRep = null;
                    // Linear search over all repositories for each one with a parent; fine for
                    // per-agent counts but quadratic in the number of repositories.
                    foreach (var versRep1 in versReps)
                    {
                        if (parentVersionUUID.Equals(versRep1.VersionUUID))
                        {
                            parentVersRep = versRep1;
                            break;
                        }
                    }
                    if (parentVersRep != null)
                    {
                        parentVersRep.Sons.Add(versRep);
                        versRep.SetParent(parentVersRep);
                        // Linked sons are not added to a model directly; they are reached through
                        // their parent's Sons.
                        continue;
                    }
                    // A parent UUID with no matching repository is traced and the repository falls
                    // through to be treated as a root of its model.
                    Trace(startTime, $"GetVersionModels({HostName}) -> Vaterversion {parentVersionUUID} nicht gefunden");
                }

                // Modelliste
                string modelUUID = versRep.ModelUUID;
                // The first repository seen for a ModelUUID supplies the model's name; later ones
                // with a different name do not change it.
                string modelName = versRep.ModelName;

                VersionModel versModel;
                if (mdlDict.TryGetValue(modelUUID, out var value))
                {
                    versModel = value;
                }
                else
                {
                    versModel = new VersionModel(this, modelUUID, modelName);
                    mdlDict.Add(modelUUID, versModel);
                }

                versModel.Sons.Add(versRep);
            }
            // Models come out sorted by VersionModel's own ordering.
            var mdlList = new List<VersionModel>(mdlDict.Values);
            mdlList.Sort();
            return mdlList;
        }
        catch (TimeoutException)
        {
            return [];
        }
    }

    public ManagedModelNameConstraintsDTO GetModelNameContraints(string modelUUid, int timeout = 0)
    {
        // Reads the version and backup naming rules of a model; the trace reads four properties,
        // so a null result would fail after the call.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"GetModelNameContraints({HostName})";

        Exception exception = null;
        ManagedModelNameConstraintsDTO nameConstraints = null;
        var execution = new Thread(() =>
        {
            try
            {
                nameConstraints = _agentServiceClient.GetModelNameContraints(modelUUid);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, $"{nameConstraints.ExpressionForVersion}, {nameConstraints.TemplateForVersion}, {nameConstraints.ExpressionForBackup}, {nameConstraints.TemplateForBackup}");
        return nameConstraints;
    }

    public bool SetModelNameContraints(string modelUuid, ManagedModelNameConstraintsDTO dto, int timeout = 0)
    {
        // Writes the naming rules and returns the agent's answer; the cache is cleared first.
        WaitWhileScanning();
        bool ret = false;
        var startTime = DateTime.Now.Ticks;
        var traceText = $"SetModelNameContraints({HostName})";

        Exception exception = null;
        ClearCache();
        var execution = new Thread(() =>
        {
            try
            {
                ret = _agentServiceClient.SetModelNameContraints(Token, modelUuid, dto);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, "ok");
        return ret;
    }

    public ManagedModelQuotasDTO GetVersionModelQuotas(string modelUUid, int timeout = 0)
    {
        // Shares the "GetQuotas" trace label with the agent-wide quota call; the values are traced
        // in KiB.
        WaitWhileScanning();
        var startTime = DateTime.Now.Ticks;
        var traceText = $"GetQuotas({HostName})";

        Exception exception = null;
        ManagedModelQuotasDTO quota = null;
        var execution = new Thread(() =>
        {
            try
            {
                quota = _agentServiceClient.GetVersionModelQuotas(modelUUid);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, $"{quota.MainMemory} KiB, {quota.DiskSpace} KiB");
        return quota;
    }

    public bool SetVersionModelQuotas(string modelUuid, ManagedModelQuotasDTO dto, int timeout = 0)
    {
        // Returns the agent's boolean answer, which is also what the trace records.
        WaitWhileScanning();
        bool ret = false;
        var startTime = DateTime.Now.Ticks;
        var traceText = $"SetQuotas({HostName})";

        Exception exception = null;
        ClearCache();
        var execution = new Thread(() =>
        {
            try
            {
                ret = _agentServiceClient.SetVersionModelQuotas(Token, modelUuid, dto);
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
        });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        Trace(startTime, traceText, $"{ret}");
        return ret;
    }

    /// <summary>
    /// Collects the running models of this agent's version repositories. Details without a matching
    /// single-model version server yield null and are skipped, and each hit is cast to
    /// ExcellenceModel, so another Model type would throw InvalidCastException. Timeouts give an
    /// empty list.
    /// </summary>
    public List<ExcellenceModel> GetRunningModels()
    {
        WaitWhileScanning();
        try
        {
            var repDetailsList = GetRepositoryDetails();
            // Nur verfügbare Server - AvailableServerList holt ISMASTER aus der Registry
            var repList = LicSrv.GetServerList(true);
            var retList = new List<ExcellenceModel>();
            foreach (var repDetail in repDetailsList)
            {
                Model model = GetRunningVersModel(repDetail, repList);
                if (model != null)
                {
                    retList.Add((ExcellenceModel)model);
                }
            }
            return retList;
        }
        catch (TimeoutException)
        {
            return [];
        }
    }

    /// <summary>
    /// Returns the repository list of this agent, preferring the cache. A stopped agent yields an
    /// empty list instead of an exception. A concurrent fetch makes this call return the cache at
    /// once and set the timeout text, which shortens _AgentTimeout to 1000 ms until an error is
    /// cleared again.
    /// </summary>
    public List<RepositoryDetailsDTO> GetRepositoryDetails(int timeout = 0)
    {
        try
        {
            WaitWhileScanning();
        }
        catch (Exception ex)
        {
            return [];
        }

        var traceText = $"GetRepositoryDetails({HostName})";

        if (CanUseCache)
        {
            // A cache hit counts as a successful call, so a pending error is cleared.
            ClearError();
            Trace(traceText, $"from Cache: {RepDetailsListCache.Count} Reps", false);
            return RepDetailsListCache;
        }

        if (_isInGetRepositoryDetails)
        {
            // GetRepositoryDetails blockiert
            ErrorMsg = NlsErr.TimeoutExceptionText;
            Trace(traceText, $"IsInGettingData - Cache: {RepDetailsListCache.Count} Reps", false);
            return RepDetailsListCache;
        }

        var startTime = DateTime.Now.Ticks;
        Exception exception = null;
        var repDetailsList = _repDetailsListCache;
        var execution = new Thread(() =>
        {
            _isInGetRepositoryDetails = true;
            try
            {
                // The cache and its timestamp are updated only when the fetch succeeds; a failure
                // leaves the old cache untouched.
                repDetailsList = _agentServiceClient.GetRepositoryDetails();
                _repDetailsListCache = repDetailsList;
                _repDetailsListCacheTime = DateTime.Now.Ticks;
                // Statistik
                var cnt = repDetailsList.Count;
                var cntRunning = 0;
                foreach (var item in repDetailsList)
                {
                    // Counts every entry whose IsRuning is not false; the count only feeds the
                    // trace.
                    cntRunning += item.IsRuning != false ? 1 : 0;
                }
                Trace(startTime, traceText, $"{cnt} Reps ({cntRunning} running)");
            }
            catch (Exception ex)
            {
                exception = SetError(startTime, traceText, ex);
            }
            finally
            {
                _isInGetRepositoryDetails = false;
            }
        });

        // On timeout this throws TimeoutException, which GetVersionModels and GetRunningModels
        // turn into empty lists.
        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        return repDetailsList;
    }

    /// <summary>
    /// Fetches details of one repository and returns the first entry, or null when the agent
    /// returns an empty list. It bypasses the cache, and a stopped agent yields null.
    /// </summary>
    public RepositoryDetailsDTO GetRepositoryDetails(string repId, int timeout = 0)
    {
        try
        {
            WaitWhileScanning();
        }
        catch (Exception ex)
        {
            return null;
        }

        var startTime = DateTime.Now.Ticks;
        var traceText = $"GetRepositoryDetails({HostName}, {repId})";

        Exception exception = null;
        RepositoryDetailsDTO repDetails = null;
        var execution = new Thread(
            () =>
            {
                try
                {
                    var repList = _agentServiceClient.GetRepositoryDetails(repId);
                    if (repList.Count > 0)
                    {
                        repDetails = repList[0];
                    }
                }
                catch (Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }
            });

        ExecuteWithTimeout(startTime, traceText, execution, timeout);
        if (exception != null)
        {
            ThrowException(exception);
        }
        // A null result is traced as UNDEFINED.
        Trace(startTime, traceText, $"{repDetails?.State ?? RepositoryState.UNDEFINED}");
        return repDetails;
    }

    // ModelDetails usually custom model 
    public List<RepositoryDetailsDTO> GetModelDetails(string modelId, int timeout = 0)
    {
        // The modelId is not used: the full, possibly cached repository list of this agent is
        // returned.
        return GetRepositoryDetails(timeout);
    }


    /// <summary>
    /// Finds the running model for a version repository. A server qualifies when it is a version
    /// model with exactly one model, its Pid matches, its InoPrjUuid equals this agent's, and its
    /// relative path matches the detail's path.
    /// </summary>
    private Model GetRunningVersModel(RepositoryDetailsDTO repDetail, List<RepositoryServer> repList)
    {
        // war ein Versions-Repository
        if (!repDetail.IsVersion)
        {
            return null;
        }

        // wurde von der Version gestartet
        foreach (var rep in repList)
        {
            if (rep.IsVersionModel && rep.Models.Count == 1)
            {
                // Hier muss nur Pid InoPrj und Pfad geprüft werden
                // beim RepDetail kann ich die Modelluuid nicht abfragen
                if (rep!.Pid == repDetail.Pid &&
                    string.Equals(rep.InoPrjUuid, InoPrjUuid) &&
                    rep.RelRepositoryPath.Equals(repDetail.RelRepositoryPath))
                {
                    return rep.Models[0];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same match as GetRunningVersModel but for invalid-state repositories: no IsVersion check on
    /// the detail and no IsVersionModel check on the server.
    /// </summary>
    private Model GetRunningInvalidVersModel(RepositoryDetailsDTO repDetail, List<RepositoryServer> repList)
    {
        // wurde von der Version gestartet
        foreach (var rep in repList)
        {
            if (rep.Models.Count == 1)
            {
                // Hier muss nur Pid InoPrj und Pfad geprüft werden
                // beim RepDetail kann ich die Modelluuid nicht abfragen
                if (rep!.Pid == repDetail.Pid &&
                    string.Equals(rep.InoPrjUuid, InoPrjUuid) &&
                    rep.RelRepositoryPath.Equals(repDetail.RelRepositoryPath))
                {
                    return rep.Models[0];
                }
            }
        }
        return null;
    }

    private static Tracer _tracer;

    /// <summary>
    /// Created once on first use; a DebugLevel of exactly 99 selects the "Agent" channel, any other
    /// level "AgentService".
    /// </summary>
    private static Tracer Tracer => _tracer ??= Tracer.Get(RegMan.DebugLevel == 99 ? "Agent" : "AgentService");

    /// <summary>
    /// Appends " -&gt; result" when a result is given; example: ("GetX(h)", "ok") prints "GetX(h)
    /// -&gt; ok".
    /// </summary>
    static void Trace(string msg, string result = null, bool withStack = false)
    {
        if (result != null) msg = msg + " -> " + result;
        Tracer.Print(msg, withStack);
    }

    /// <summary>
    /// Same formatting as the other overload, but printed with the elapsed time since startTime.
    /// </summary>
    static void Trace(long startTime, string msg, string result = null)
    {
        if (result != null) msg = msg + " -> " + result;
        Tracer.PrintTime(startTime, msg);
    }

    /// <summary>
    /// Polling interval in milliseconds for ID lookups and state waits.
    /// </summary>
    private const int SLEEP_TIME = 250;
    private long _scanStartTime;

    /// <summary>
    /// Gate at the start of nearly every call. The stopping states set ErrorMsg and throw; Scanning
    /// is polled every 50 ms until it ends or timeout ms pass. On timeout it only traces and
    /// returns, so the caller proceeds while the scan may still run.
    /// </summary>
    private void WaitWhileScanning(long timeout = 20000)
    {
        switch (State)
        {
            case AgentStatus.StoppedPending:
                ErrorMsg = NlsErr.AgentIsShutdown;
                ThrowException(ErrorMsg);
                break;
            case AgentStatus.Stopped:
                ErrorMsg = NlsErr.AgentWasShutdown;
                ThrowException(ErrorMsg);
                break;
            case AgentStatus.Scanning:
                long startTime = DateTime.Now.Ticks;
                var traceText = $"WaitWhileScanning({HostName}, {timeout})";
                while (State == AgentStatus.Scanning && TimeDiff.MilliSeconds(startTime) < timeout)
                {
                    Thread.Sleep(50);
                }
                Trace(startTime, traceText, (State == AgentStatus.Scanning) ? "timeout" : "ok");
                break;
        }
    }

    /// <summary>
    /// Polls the details of one repository every SLEEP_TIME ms until its state equals the wanted
    /// one; with the 5000 ms default that is about 20 polls. It returns null only when the agent
    /// reports no details; after a timeout it returns the last details seen.
    /// </summary>
    private RepositoryDetailsDTO AgentWaitForRepositoryState(string repName, string repId, RepositoryState state, int timeout = 5000)
    {
        long startTime = DateTime.Now.Ticks;
        var traceText = $"AgentWaitForRepositoryState({HostName}, {repName}, {state})";
        RepositoryState repState;
        RepositoryDetailsDTO repDetail;
        do
        {
            repDetail = GetRepositoryDetails(repId);
            if (repDetail == null)
            {
                Trace(startTime, traceText, "repDetail=null");
                return null;
            }
            if (state == repDetail.State)
            {
                Trace(startTime, $"AgentWaitForRepositoryState({HostName}, {repName}, {state}) -> ok");
                return repDetail;
            }
            repState = repDetail.State;
            Thread.Sleep(SLEEP_TIME);
        } while (TimeDiff.MilliSeconds(startTime) < timeout);
        Trace(startTime, traceText, $"timeout: {repState}");
        return repDetail;
    }

    #region Bus
    /// <summary>
    /// Handles every message below the agent subject for the whole bus. Messages from other hosts
    /// or ports are ignored; matching ones update State, the scan start time or the UUID file name.
    /// Any failure, including bad JSON, is traced through BusConnection rather than rethrown.
    /// </summary>
    private void BusAgentMessageHandler(NatsMsg<string> natsMsg)
    {
        var subject = natsMsg.Subject;
        var json = natsMsg.Data;

        try
        {
            InoagentData busMessage = SimpleJson.DeserializeObject<InoagentData>(json);

            if (busMessage is null)
            {
                return;
            }

            // The port is compared first, since it is a plain integer; host names are then
            // compared through Host.IsEqual.
            if (busMessage.port != Port)
            {
                return;
            }
            if (!Host.IsEqual(busMessage.hostName, HostName))
            {
                return;
            }

            switch (subject)
            {
                // regelmäßige Pulsbotschaft
                case Classes.SUBJECT_INOAGENT_alive:
                    {
                        // Derived only once, from the host name in the first alive message.
                        if (InoPrjUuidFile is null)
                        {
                            InoPrjUuidFile = $"{busMessage.hostName.ToLower()}.{Agent.InoHost.Port}.inoprj.uuid";
                            Trace($"BusMessage.AgentAlive({HostName}.{Port}, PID={Pid}) : InoPrjUUIDFile={InoPrjUuidFile}");
                        }
                        // falls ein Rest von einem Crash
                        if (busMessage.pid == Pid)
                        {
                            // A matching PID confirms this process is alive, which moves State out
                            // of StartPending or Scanning back to Running.
                            State = AgentStatus.Running;
                        }
                        else
                        {
                            // A different PID on the same host and port means another agent
                            // process now answers there; this instance is retired so the next Get
                            // builds one for the new process.
                            CleanUp();
                        }
                        break;
                    }

                case Classes.SUBJECT_INOAGENT_started:
                    Trace($"BusMessage.AgentStarted({HostName}.{Port}, PID={Pid})");
                    State = AgentStatus.Running;
                    break;

                case Classes.SUBJECT_INOAGENT_stoppedPending:
                    Trace($"BusMessage.AgentStoppedPending({HostName}.{Port}, PID={Pid})");
                    State = AgentStatus.StoppedPending;
                    break;

                case Classes.SUBJECT_INOAGENT_stopped:
                    Trace($"BusMessage.AgentStopped({HostName}.{Port}, PID={Pid})");
                    CleanUp();
                    // CleanUp already set Stopped; the value is set again after it.
                    State = AgentStatus.Stopped;
                    break;

                case Classes.SUBJECT_INOAGENT_scanStarted:
                    Trace($"BusMessage.ScanStarted({HostName}.{Port}, PID={Pid})");
                    // The start time is only used to report the scan's length when the finished
                    // message arrives.
                    ScanStartTime = DateTime.Now.Ticks;
                    State = AgentStatus.Scanning;
                    break;

                case Classes.SUBJECT_INOAGENT_scanFinished:
                    Trace($"BusMessage.ScanFinished({HostName}.{Port}, PID={Pid}) -> {TimeDiff.MilliSeconds(ScanStartTime)} ms");
                    State = AgentStatus.Running;
                    ScanStartTime = 0;
                    break;
            }
        }
        catch (Exception ex)
        {
            BusConnection.Trace($"{nameof(AgentService)}::BusAgentMessageHandler", ex, natsMsg);
        }
    }

    /// <summary>
    /// Any user-management change drops the cached system info, so the next SystemInfoStatic read
    /// fetches it again if no error is pending.
    /// </summary>
    private void BusLicSrvMessageHandler(NatsMsg<string> natsMsg)
    {
        switch (natsMsg.Subject)
        {
            case Classes.SUBJECT_INOLSRV_userManagementChanged:
                _systemInfoStatic = null;
                Trace($"BusMessage.{nameof(Classes.SUBJECT_INOLSRV_userManagementChanged)}({Agent.InoHost.InoHostStr})");
                break;
        }
    }
    #endregion Bus


    /// <summary>
    /// AgentExceptions that carry a Type are rethrown unchanged so callers can react to the
    /// specific error. Everything else becomes a plain Exception with the text "host: message"; a
    /// TimeoutException raised inside a worker therefore loses its type here.
    /// </summary>
    private void ThrowException(Exception exception)
    {
        if (exception is AgentException agentException)
        {
            if (agentException.Type != null)
            {
                throw exception;
            }
        }


        string text = $"{HostName}: {exception.Message}";
        ThrowException(text);
    }

    private void ThrowException(string errMsg)
    {
        throw new Exception(errMsg);
    }

    /// <summary>
    /// Runs the worker and waits at most timeout ms. A timeout of 0, or anything below
    /// _AgentTimeout, is raised to it; example: 500 with AgentTimeout 2000 becomes 2000, and while
    /// an error is pending 500 becomes 1000. The thread counts as a busy object for the mouse
    /// cursor during the wait.
    /// </summary>
    private void ExecuteWithTimeout(long startTime, string traceText, Thread thread, int timeout = 0)
    {
        if (timeout == 0 || timeout < _AgentTimeout)
        {
            timeout = _AgentTimeout;
        }

        var untimedMouse = MouseCursor.RegisterUntimedBusyObject(thread);
        // A background thread does not keep the process alive if it is still stuck in the REST
        // call when the application exits.
        thread.IsBackground = true;
        thread.Start();
        thread.Join(timeout);
        MouseCursor.UnregisterUntimedBusyObject(untimedMouse);

        // On a timeout, the message text from NlsErr goes into ErrorMsg and the log. The caller
        // then receives a TimeoutException without that text, prefixed as "host: message".
        if (thread.IsAlive)
        {
            var timeText = NlsErr.TimeoutExceptionText;
            LastRequestHasTimeout = true;
            // Recorded before throwing, so callers can read how long the failed wait lasted.
            LastFailedRequestDuration = TimeDiff.MilliSeconds(startTime);
            var ex = new TimeoutException(timeText);
            SetError(startTime, traceText, ex);
            // The TimeoutException raised here keeps its type, so callers that catch
            // TimeoutException receive it from this path.
            throw new TimeoutException($"{HostName}: {new TimeoutException().Message}");
        }
        else
        {
            LastRequestHasTimeout = false;
            LastRequestDuration = TimeDiff.MilliSeconds(startTime);
        }
        // Reached only when the worker finished. A worker failure has already set ErrorMsg, but it
        // is cleared here as well; callers learn of that failure through the exception captured by
        // the worker instead.
        ClearError();
    }

    /// <summary>
    /// Records a failure and returns it for the worker's captured variable. AgentExceptions with a
    /// Type leave ErrorMsg untouched and are not logged; other exceptions replace ErrorMsg, and are
    /// logged only when logMsg is true and the text differs from the previous message, so a
    /// repeating failure is logged once.
    /// </summary>
    private Exception SetError(long startTime, string traceText, Exception ex, bool logMsg = true)
    {
        if (ex is not AgentException ae || ae.Type == null)
        {
            bool doLog = logMsg && !string.Equals(ex.Message, ErrorMsg);

            ErrorMsg = ex.Message;

            if (doLog)
            {
                Logger.ExceptionOut(HostName, ex, false);
            }
        }
        Trace(startTime, traceText, ErrorMsg);
        return ex;
    }

    private void ClearError()
    {
        ErrorMsg = null;
    }

    /// <summary>
    /// Checks three registry entries in turn; the first missing one throws and the rest are not
    /// checked.
    /// </summary>
    private static void CheckNeededSystemEnvVariable()
    {
        CheckSystemEnvVariable(RegistryEntry.License);
        CheckSystemEnvVariable(RegistryEntry.DataBase);
        CheckSystemEnvVariable(RegistryEntry.DataBase1);
    }

    private static void CheckSystemEnvVariable(RegistryEntry regEntry)
    {
        // Reads the entry from the machine-wide environment section for the current version; null
        // or empty counts as missing.
        string envEntry = RegistryManager.RegistryManager.ReadEntryLocalMachineVersionEnviron(regEntry);
        if (!string.IsNullOrEmpty(envEntry))
        {
            return;
        }

        var msg = string.Format(NlsErr.ServiceMissingInSystemEnvironment, regEntry.ToString());
        // With the patch section in use, the message gains a hint naming INO_PATCHSECTION.
        if (RegMan.UsePatchSection)
        {
            msg += $"\n\n{NlsDlg.Hint}: INO_PATCHSECTION";
        }
        throw new Exception(msg);
    }

    #region Static Methodes

    /// <summary>
    /// These wrappers obtain or create the registered instance first, so calling them can construct
    /// an AgentService.
    /// </summary>
    public static string GetLogFile(InoProgramAgent agent) => Get(agent).GetLogFile();
    public static byte[] GetLogData(InoProgramAgent agent) => Get(agent).GetLogData();
    public static byte[] GetConfigData(InoProgramAgent agent) => Get(agent).GetConfigData();

    /// <summary>
    /// Merges the version models of all agents known to the license server. DebugLevel 100 runs the
    /// agents one by one; otherwise they run in parallel, and a failure of any agent surfaces as an
    /// AggregateException from Parallel.ForEach. The merged list is sorted.
    /// </summary>
    public static List<VersionModel> GetVersionModels(LicenseServer licSrv)
    {
        var versList = new List<VersionModel>();
        var agentList = licSrv.GetAgentList();
        if (RegMan.DebugLevel == 100)
        {
            foreach (var agent in agentList)
            {
                var modelList = GetVersionModels(agent);
                versList.AddRange(modelList);
            }
        }
        else
        {
            // Every agent gets an entry before the parallel loop, so the loop only replaces the
            // values of existing keys.
            Dictionary<InoProgramAgent, List<VersionModel>> dictAgent = [];
            foreach (var agent in agentList)
            {
                dictAgent[agent] = [];
            }
            // Each agent goes through Get, so agents without an instance are constructed here,
            // possibly several at once.
            Parallel.ForEach(agentList, agent =>
                {
                    var modelList = GetVersionModels(agent);
                    dictAgent[agent] = modelList;
                });

            foreach (var modelList in dictAgent.Values)
            {
                versList.AddRange(modelList);
            }
        }
        versList.Sort();
        return versList;
    }

    /// <summary>
    /// Uses the registered instance, creating it if needed, and returns its model list.
    /// </summary>
    public static List<VersionModel> GetVersionModels(InoProgramAgent agent) =>
        Get(agent).GetVersionModels() ?? [];

    /// <summary>
    /// Same parallel scheme as GetVersionModels, but it asks the license server for its agent list
    /// with the true flag and returns flattened repositories.
    /// </summary>
    public static List<VersionRepository> GetVersReps(LicenseServer licSrv)
    {
        var retList = new List<VersionRepository>();
        var agentList = licSrv.GetAgentList(true);
        if (RegMan.DebugLevel == 100)
        {
            foreach (var agent in agentList)
            {
                retList.AddRange(GetVersReps(agent));
            }
        }
        else
        {
            Dictionary<InoProgramAgent, List<VersionRepository>> dictAgent = [];
            foreach (var agent in agentList)
            {
                dictAgent[agent] = [];
            }

            Parallel.ForEach(agentList, agent =>
                {
                    dictAgent[agent] = GetVersReps(agent);
                });
            foreach (var versReps in dictAgent.Values)
            {
                retList.AddRange(versReps);
            }
        }
        retList.Sort();
        return retList;
    }

    /// <summary>
    /// Flattens every model tree of one agent into a single sorted list.
    /// </summary>
    public static List<VersionRepository> GetVersReps(InoProgramAgent agent)
    {
        // Nur verfügbare Agents - alle verfügbaren Excellence-Repositorys
        var versList = GetVersionModels(agent);

        var versReps = new List<VersionRepository>();
        foreach (var vers in versList)
        {
            versReps.AddRange(GetVersReps(vers));
        }
        versReps.Sort();
        return versReps;
    }


    /// <summary>
    /// Each son of the model is expanded with its whole subtree before the combined list is sorted.
    /// </summary>
    public static List<VersionRepository> GetVersReps(VersionModel versModel)
    {
        var versReps = new List<VersionRepository>();
        foreach (var vers in versModel.Sons)
        {
            versReps.AddRange(GetVersReps(vers));
        }
        versReps.Sort();
        return versReps;
    }

    /// <summary>
    /// Pre-order walk: the node first, then each son's subtree. Example: A with sons B (son C) and
    /// D yields A, B, C, D.
    /// </summary>
    private static List<VersionRepository> GetVersReps(VersionRepository versRep)
    {
        var ret = new List<VersionRepository> { versRep };
        foreach (var son in versRep.Sons)
        {
            ret.AddRange(GetVersReps(son));
        }
        return ret;
    }

    /// <summary>
    /// Rebuilds the version trees of the repository's agent and returns the model whose flattened
    /// repositories contain versRep. The match relies on List.Contains, so VersionRepository's
    /// Equals decides; null means no model matched.
    /// </summary>
    public static VersionModel GetVersionModel(VersionRepository versRep)
    {
        AgentService agent = versRep.AgentService;
        List<RepositoryDetailsDTO> modelDetails = agent.GetModelDetails(versRep.ModelUUID);
        var versModels = agent.GetVersionModels(modelDetails);
        foreach (var versModel in versModels ?? [])
        {
            var model = GetVersReps(versModel);
            if (model.Contains(versRep)) { return versModel; }
        }
        return null;
    }

    /// <summary>
    /// Like GetVersionModel, but searches the rebuilt trees for the repository whose Model equals
    /// mdl and returns the first match or null.
    /// </summary>
    public VersionRepository GetVersionRepositoryFromModel(Model mdl)
    {
        var modelDetails = GetModelDetails(mdl.UUID);
        var versModels = GetVersionModels(modelDetails);
        foreach (var versModel in versModels ?? [])
        {
            var found = GetVersReps(versModel).FirstOrDefault(vr => mdl.Equals(vr.Model));
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>
    /// Creates a branch of a running version through its model server and returns the new
    /// repository as seen by this agent. It logs in as repository admin only if no login exists and
    /// logs out again only in that case. The default display name template is passed through
    /// unchanged, and null comes back when the agent does not report the new repository in time.
    /// </summary>
    public static VersionRepository CreateBranch(InoProgramAgent agent,
                                                 VersionRepository versRep,
                                                 string versionName,
                                                 string description,
                                                 bool subBranch = true,
                                                 bool withChangeSets = true,
                                                 bool withNotifications = true,
                                                 string displayName = "$(model) - $(version)")
    {
        var model = versRep.Model;
        var modelServer = model?.Server;
        // A stopped version or a model without a server is rejected before anything is changed.
        if (!versRep.IsRunning || modelServer == null)
        {
            throw new Exception(NlsText.Get(NlsErr.ModelNotRunning, versRep.VersionName));
        }

        // The version object is registered as busy for the mouse cursor and released in the
        // finally block, even when the branch creation throws.
        object busy = MouseCursor.RegisterUntimedBusyObject(versRep);
        bool repLogin = false;
        ARG_CreateRepository newRepo;
        try
        {
            if (!modelServer.HasLogin)
            {
                modelServer.RepositoryAdminLogin();
                repLogin = true;
            }
            // hier kommt man nur wenn (Parent-Version + Excellence - Model)
            newRepo = ADModelHelper.CreateBranch(modelServer,
                                                 model.AsExcellenceModel.ModelRoot,
                                                 versionName,
                                                 description,
                                                 subBranch,
                                                 withChangeSets,
                                                 withNotifications,
                                                 displayName);

            // Das neue Repository bekommt von der InnovatorAdmin UUID und type == 2 , allerdings ist ein DatenRepository, also GIT muss neu gestartet werden.
            // GIT kann aber erst starten, wen die neuen Daten aus der Datenbank gezogen wurden - also 1 Sec warten. 
            // Damit der VersMgmt sieht, dass es eine neues Repository mit neuer UUID und type == null gibt.
            Thread.Sleep(1000);
        }
        finally
        {
            MouseCursor.UnregisterUntimedBusyObject(busy);

            if (repLogin)
            {
                modelServer.Logout();
            }
        }

        // der Aufruf ist immer für GIT auf dem "Admin"-Repository model.InnovatorAdminPort
        var agentService = Get(agent);
        // The new repository is located by its path below the project, polling for the ID and then
        // for a defined state.
        var repositoryDetailsDTO = GetRepositoryDetailsByPath(agentService, newRepo.RepositoryPathBelowInoprj);
        // neuen Excellenz - Accelerator zum Rückgabe
        if (repositoryDetailsDTO != null)
        {
            return new VersionRepository(agentService, repositoryDetailsDTO);
        }
        // Sollte es nicht geben
        return null;
    }

    /// <summary>
    /// Same flow as CreateBranch, but the model creates a backup, and no pause follows before the
    /// new repository is looked up.
    /// </summary>
    public static VersionRepository CreateBackup(InoProgramAgent agent,
                                                 VersionRepository versRep,
                                                 string versionName,
                                                 string description)
    {
        var model = versRep.Model;
        var modelServer = model?.Server;
        if (!versRep.IsRunning || modelServer == null)
        {
            throw new Exception(NlsText.Get(NlsErr.ModelNotRunning, versRep.VersionName));
        }

        object busy = MouseCursor.RegisterUntimedBusyObject(versRep);
        bool repLogin = false;
        ARG_CreateRepository newRepo;
        try
        {
            if (!modelServer.HasLogin)
            {
                modelServer.RepositoryAdminLogin();
                repLogin = true;
            }
            newRepo = model.AsExcellenceModel.VersionCreateBackup(modelServer, versionName, description);
        }
        finally
        {
            MouseCursor.UnregisterUntimedBusyObject(busy);

            if (repLogin)
            {
                modelServer.Logout();
            }
        }

        // der Aufruf ist immer für GIT auf dem "Admin"-Repository model.InnovatorAdminPort
        var agentService = Get(agent);
        var repositoryDetailsDTO = GetRepositoryDetailsByPath(agentService, newRepo.RepositoryPathBelowInoprj);
        // neuen Excellenz - Accelerator zum Rückgabe
        if (repositoryDetailsDTO != null)
        {
            return new VersionRepository(agentService, repositoryDetailsDTO);
        }
        // Sollte es nicht geben
        return null;
    }

    /// <summary>
    /// Polls the agent for a repository created moments before. Up to five ID lookups one second
    /// apart, then up to five detail reads until the state is no longer UNDEFINED; worst case is
    /// about ten seconds plus request time. It returns null when no ID appears, and otherwise the
    /// last details read, which may still be UNDEFINED or null.
    /// </summary>
    private static RepositoryDetailsDTO GetRepositoryDetailsByPath(AgentService agentService, string pathBelowInoprj)
    {
        RepositoryDetailsDTO repDetail = null;
        // bekommt GIT nun auch die neue Repository UUID heraus
        string repId = null;
        int count = 5;
        while (count-- > 0)
        {
            // GetRepositoryId turns timeouts into null, so slow answers count as "not yet known"
            // and are retried; other errors end the polling with an exception.
            repId = agentService.GetRepositoryId(pathBelowInoprj);
            if (repId is not null)
            {
                break;
            }
            Thread.Sleep(1000);
        }
        if (repId is null)
        {
            return null;
        }

        // Repository Detail HOLEN bis der Status != UNDEFINED ist, muss noch geladen werden.
        count = 5;
        while (count-- > 0)
        {
            repDetail = agentService.GetRepositoryDetails(repId);
            if (repDetail is not null && repDetail.State != RepositoryState.UNDEFINED)
            {
                break;
            }
            Thread.Sleep(1000);
        }
        return repDetail;
    }

    #endregion Static Methodes
}
