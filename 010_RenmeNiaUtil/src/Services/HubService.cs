/*
 * Gives access to a hub service per host or per project: each instance wraps a HubServiceClient
 * and is kept in a shared static dictionary. Each blocking client call runs on a background
 * thread, and the caller waits for it with a join timeout, so a hung hub turns into a
 * TimeoutException or a null result instead of a blocked caller. Alias lookups are cached per
 * instance until a bus message on the "inosrv.>" subjects clears the cache. Callers resolve an
 * alias URL against one hub with ResolveAlias, or fan out across reachable projects with
 * ParallelResolveAlias. When several locations match, the registered framework callback lets the
 * user choose one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Documents;
using RenmeNia.Core.Logging;
using RenmeNia.Core.Registry;
using RenmeNia.API.client;
using RenmeNia.API.srv;
using RenmeNia.Nls;
using RenmeNia.RestServices;
using RenmeNia.RestServices.Classes.Hub;
using RenmeNia.RestServices.Exceptions.Hub;
using RenmeNia.Util.Bus;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.Public;
using RenmeNia.Util.RegistryManager;
using RenmeNia.Util.Url;
using NATS.Client.Core;

namespace RenmeNia.Util.Services
{
    public class HubService
    {
        //--------------------------------------------------------------------------
        //--- Static

        private static readonly int _HubTimeout;

        static HubService()
        {
            // The registry value is in seconds. A zero falls back to 2, so the default wait is
            // 2000 ms; a registry value of 5 gives 5000 ms.
            _HubTimeout = RegistryManager.RegistryManager.GetIntValue(RegistryEntry.HubServiceTimeout);
            if (_HubTimeout == 0) { _HubTimeout = 2; }
            _HubTimeout *= 1000; // in ms
        }

        /// <summary>
        /// Holds one instance per key, for the life of the process. Get(InoHost) keys by the
        /// lowercased host string and Get(LSrvProjectData) keys by the project name as given, and
        /// both kinds of key share this one dictionary.
        /// </summary>
        private static readonly Dictionary<string, HubService> HubServiceDict = new Dictionary<string, HubService>();
        private static Tracer _tracer;

        //--------------------------------------------------------------------------
        //--- Public Statics

        public static string GetLogFile(InoProgramHub hub)
        {
            // Goes through the per-host instance and uses the private overload's default wait of
            // 60000 ms, not HubTimeout.
            return Get(hub.InoHost).GetLogFile();
        }

        public static byte[] GetLogData(InoProgramHub hub)
        {
            return Get(hub.InoHost).GetLogData();
        }

        public static byte[] GetConfigData(InoProgramHub hub)
        {
            return Get(hub.InoHost).GetConfigData();
        }

        public static HubService Get(InoHost inoHost = null)
        {
            // A null argument means a default-constructed InoHost. Lowercasing the key makes hosts
            // that differ only in case share one instance.
            if(inoHost == null) { inoHost = new InoHost(); }
            string hostKey = inoHost.InoHostStr.ToLower();

            HubService hubSrv;
            // The check and the insert sit under one lock, so two threads asking for a new host
            // cannot both build an instance and overwrite each other's entry.
            lock(HubServiceDict)
            {
                if(!HubServiceDict.ContainsKey(hostKey))
                {
                    HubServiceDict[hostKey] = new HubService(inoHost);
                }
                hubSrv = HubServiceDict[hostKey];
            }

            // This subscription is made on every call to this overload, after the lock, and the
            // constructor also subscribes when a new instance is created.
            BusConnection.Subscribe(inoHost, "inosrv.>", hubSrv.BusMessageHandler);

            return hubSrv;
        }

        public static HubService Get(LSrvProjectData prjData)
        {
            // The project name is used exactly as given, with no lowercasing. Unlike the host
            // overload, this one makes no extra subscription beyond the constructor's.
            string hostKey = prjData.Name;

            lock(HubServiceDict)
            {
                if(!HubServiceDict.ContainsKey(hostKey))
                {
                    HubServiceDict[hostKey] = new HubService(prjData);
                }
                return HubServiceDict[hostKey];
            }
        }

        private HubService(LSrvProjectData prjData) : this(prjData.InoHost, prjData.Name) { }

        private readonly Dictionary<string, List<ModelOfAlias>> _modelOfAliasDict = new Dictionary<string, List<ModelOfAlias>>();

        private HubService(InoHost inoHost, string projectName = null)
        {
 
            // The client talks to the hub on the host's port plus two; for example, port 8000
            // gives 8002.
            int port = inoHost.Port + 2;
            _inoHost = inoHost;
            _projectName = projectName;
            _hubServiceClient = new HubServiceClient(inoHost.FullQualifiedName, port);
            LicSrv = LicenseServer.GetLicenseServer(inoHost);


            // Subscribes so that server start, stop and model-change messages reach
            // BusMessageHandler, which empties the alias cache.
            BusConnection.Subscribe(_inoHost, "inosrv.>", BusMessageHandler);
            
            Trace($"HubService({HostName}.{Port}, {projectName})");
        }

        //--------------------------------------------------------------------------
        //--- Public Statics

        public static InnoUrl GetInnoUrl(Hyperlink hyperLink, Model mdl)
        {
            string uri;
            // If NavigateUri is missing or reading it throws, the hyperlink gives no URL at all.
            try { uri = hyperLink.NavigateUri.OriginalString; } catch { return null; }

            try
            {
                string alias = ExtUri.GetAlias(uri);
                // Asks the hub of the model's license server for every location of the alias. The
                // URL is rewritten to point at this model only when one of those locations has a
                // RepositoryName equal to the model's server name (ordinal comparison).
                var dict = Get(mdl.Server.LicenseServer.InoHost).GetModelLocationsByAlias(alias);
                if(dict != null)
                {
                    string server = mdl.Server.Name;
                    foreach(var m in dict)
                    {
                        if(String.Equals(m.RepositoryName, server))
                        {
                            return InnoUrl.Parse(ExtUri.MakeUrlString(server, mdl.Name, hyperLink.NavigateUri.Query));
                        }
                    }
                }
            }
            catch { }

            // Fallback
            if(InnoUrl.CheckValid(uri))
            {
                return InnoUrl.Parse(uri);
            }

            return null;
        }

        //--------------------------------------------------------------------------
        //--- Properties

        public string HostName => _hubServiceClient.HostName;
        public int Port => _hubServiceClient.Port;
        /// <summary>
        /// True when the license server reports a hub; the lookup methods check this before making
        /// a network call.
        /// </summary>
        public bool IsRunning => LicSrv.Hub != null;
        public string ErrorMsg { get; private set; }

        /// <summary>
        /// Once ErrorMsg is set, each later wait that uses this property shrinks to 1000 ms until
        /// ExecuteWithTimeout reaches ClearError again.
        /// </summary>
        private int HubTimeout => ErrorMsg != null ? 1000 : _HubTimeout;

        public LicenseServer LicSrv { get; }

        //--------------------------------------------------------------------------
        //--- Instance Public Methods

        //--- GetLogFile
        private String GetLogFile(Int32 timeout = 60000)
        {
            // The timeout serves both as the client call's own limit and as the join wait. On a
            // timeout, ExecuteWithTimeout throws a TimeoutException before the exception check
            // below runs.
            Int64 startTime = DateTime.Now.Ticks;
            string traceText = $"GetLogFile({HostName})";

            Exception exception = null;
            string result = null;

            Thread thread = new Thread(() =>
            {
                try {
                    result = _hubServiceClient.GetLogFile(timeout);
                } catch(Exception ex) { exception = SetError(startTime, traceText, ex);  }
            });

            ExecuteWithTimeout(startTime, traceText, thread, timeout);

            // An exception caught on the worker thread is rethrown here on the caller's thread,
            // either as it is or wrapped with the host name.
            if(exception != null) { ThrowException(exception);  }
            Trace(startTime, traceText, $"{result.Length} Bytes");
            return result;
        }

        //--- GetLogData
        private Byte[] GetLogData(Int32 timeout = 60000)
        {
            Int64 startTime = DateTime.Now.Ticks;
            string traceText = $"GetLogData({HostName})";

            Exception exception = null;
            // Starts as an empty array, so the byte count traced below has a value before the
            // worker assigns the real result.
            Byte[] result = Array.Empty<Byte>();

            Thread thread = new Thread(() =>
            {
                try
                {
                    result = _hubServiceClient.GetLogData(timeout);
                }
                catch(Exception ex) { exception = SetError(startTime, traceText, ex);  }
            });

            ExecuteWithTimeout(startTime, traceText, thread, timeout);

            if(exception != null) { ThrowException(exception);  }
            Trace(startTime, traceText, $"{result.Length} Bytes");
            return result;
        }

        //--- GetConfigData
        private Byte[] GetConfigData(Int32 timeout = 60000)
        {
            Int64 startTime = DateTime.Now.Ticks;
            string traceText = $"GetConfigData({HostName})";

            Exception exception = null;
            // Works the same way as GetLogData, but calls the client's config download instead.
            Byte[] result = Array.Empty<Byte>();

            Thread thread = new Thread(() =>
            {
                try
                {
                    result = _hubServiceClient.GetConfigData(timeout);
                }
                catch(Exception ex) { exception = SetError(startTime, traceText, ex);  }
            });

            ExecuteWithTimeout(startTime, traceText, thread, timeout);

            if(exception != null) { ThrowException(exception);  }
            Trace(startTime, traceText, $"{result.Length} Bytes");
            return result;
        }

        public static AliasResolveData ParallelResolveAlias(string url, List<LSrvProjectData> prjDataList = null)
        {
            // With no project list given, the method collects only the reachable projects of the
            // main license server. If listing them throws, it falls back to the single project
            // named by the literal below.
            if(prjDataList == null)
            {
                LicenseServer mainLicSrv = LicenseManager.Instance.LicenseServer;
                LicenseServer licSrv = LicenseServer.GetLicenseServer(mainLicSrv.MainInohost);

                prjDataList = new List<LSrvProjectData>();
                try
                {
                    var prjDataList2 = licSrv.ProjectGetDataList(true, new InoVersion(null));
                    foreach(var prjData in prjDataList2)
                    {
                        if(prjData.IsReachable)
                        {
                            prjDataList.Add(prjData);
                        }
                    }
                }
                catch
                {
                    prjDataList = new List<LSrvProjectData> { mainLicSrv.ProjectGetData(" Default Project ") };
                }

            }

            ExtUri uri = new ExtUri(url);

            // Per-hub errors and timeouts are swallowed inside the fan-out. This method therefore
            // never returns the HubTimeout or HubException states that ResolveAlias can return.
            List<ModelOfAlias> mdlLocs = ParallelGetModelLocationsByAlias(ExtUri.GetAlias(uri), prjDataList);

            if(mdlLocs.Count == 0)
            {
                return new AliasResolveData(url, AliasResolveState.NotResolved);
            }

            ModelOfAlias modelOfAlias;
            // One match, or no chooser callback registered, means the first location is taken
            // without asking.
            if(mdlLocs.Count == 1 || FrameworkAccess.ResolveAliasCb == null)
            {
                modelOfAlias = mdlLocs[0];
            }
            else
            {
                modelOfAlias = FrameworkAccess.ResolveAlias(mdlLocs);
                if(modelOfAlias == null)
                {
                    // A null result from the chooser is read as the user cancelling the dialog.
                    return new AliasResolveData(url, AliasResolveState.SelectDialogCanceled);
                }
            }

            // The alias part of the URL is replaced by repository and model, and the original
            // query string is kept.
            string resolvedUrl = ExtUri.MakeUrlString(modelOfAlias.RepositoryName, modelOfAlias.ModelName, uri.Query);

            return new AliasResolveData(url, resolvedUrl, modelOfAlias.InoHost);
        }


        // Resolve Alias ------------------------------------------------------------
        public class AliasResolveData
        {
            public InoHost InoHost { get; internal set; }
            public string OriginalUrl { get; internal set; }

            public string ResolvedUrl { get; internal set; }
            public AliasResolveState State { get; internal set; }

            public Exception HubException { get; internal set; }

            public string ErrorMsg
            {
                get
                {
                    // Only the three hub failure states give a message; Resolved, NotResolved and
                    // SelectDialogCanceled all give null.
                    switch(State)
                    {
                        case AliasResolveState.HubNotRunning:
                            return NlsErr.HubNotRunning;
                        case AliasResolveState.HubTimeout:
                            return NlsErr.HubTimeout;
                        case AliasResolveState.HubException:
                            return HubException.Message;
                        default:
                            return null;
                    }
                }
            }

            internal AliasResolveData(string originalUrl, string resolvedUrl, InoHost inoHost = null)
            {
                OriginalUrl = originalUrl;
                ResolvedUrl = resolvedUrl;
                InoHost = inoHost;
                State = AliasResolveState.Resolved;
            }

            internal AliasResolveData(string originalUrl, AliasResolveState state, InoHost inoHost = null)
            {
                OriginalUrl = originalUrl;
                State = state;
                InoHost = inoHost;
            }

            internal AliasResolveData(string originalUrl, Exception ex, InoHost inoHost = null)
            {
                OriginalUrl = originalUrl;
                HubException = ex;
                InoHost = inoHost;
                State = AliasResolveState.HubException;
            }

            public override string ToString()
            {
                StringBuilder message = new StringBuilder();
                message.AppendLine("Inohost:     " + InoHost?.InoHostStr);
                message.AppendLine("OriginalUrl: " + OriginalUrl);
                message.AppendLine("ResolvedUrl: " + ResolvedUrl);
                message.AppendLine("State:       " + State.ToString());
                if(HubException != null)
                {
                    message.AppendLine("Exception:   " + HubException.Message);
                }
                return message.ToString();
            }
        }

        /// <summary>
        /// Each member is a distinct bit, but the constructors set exactly one state per result.
        /// </summary>
        [Flags]
        public enum AliasResolveState: long
        {
            Resolved                = 1L << 0,
            NotResolved             = 1L << 1,
            SelectDialogCanceled    = 1L << 2,
            HubNotRunning           = 1L << 3,
            HubTimeout              = 1L << 4,
            HubException            = 1L << 5
        }

        public AliasResolveData ResolveAlias(string url)
        {
            // When the hub is not running, a demo license reports NotResolved rather than
            // HubNotRunning, so no hub error message is shown.
            if(!IsRunning)
            {
                if(LicenseManager.IsDemo(LicSrv))
                {
                    return new AliasResolveData(url, AliasResolveState.NotResolved, LicSrv.InoHost);
                }

                return new AliasResolveData(url, AliasResolveState.HubNotRunning, LicSrv.InoHost);
            }

            ExtUri uri = new ExtUri(url);
            string alias = ExtUri.GetAlias(uri);

            List<ModelOfAlias> mdlLocs;
            try
            {
                // Blocks for up to HubTimeout, or 1000 ms after an earlier error. A cached entry
                // returns at once.
                mdlLocs = GetModelLocationsByAlias(alias); // Blocking!
            }
            catch(Exception ex)
            {
                return new AliasResolveData(url, ex, LicSrv.InoHost);
            }

            // Because IsRunning was checked above, a null list here stands for the wait running
            // out.
            if(mdlLocs == null)
            {
                return new AliasResolveData(url, AliasResolveState.HubTimeout, LicSrv.InoHost);
            }

            if(mdlLocs.Count == 0)
            {
                return new AliasResolveData(url, AliasResolveState.NotResolved, LicSrv.InoHost);
            }

            ModelOfAlias modelOfAlias;
            if(mdlLocs.Count == 1 || FrameworkAccess.ResolveAliasCb == null)
            {
                modelOfAlias = mdlLocs[0];
            }
            else
            {
                modelOfAlias = FrameworkAccess.ResolveAlias(mdlLocs);
                if(modelOfAlias == null)
                {
                    // Unlike the other results, a cancel carries no InoHost.
                    return new AliasResolveData(url, AliasResolveState.SelectDialogCanceled);
                }
            }

            string resolvedUrl = ExtUri.MakeUrlString(modelOfAlias.RepositoryName, modelOfAlias.ModelName, uri.Query);

            return new AliasResolveData(url, resolvedUrl, modelOfAlias.InoHost);
        }

        public static List<ModelOfAlias> ParallelGetModelLocationsByAlias(string alias, List<LSrvProjectData> prjDataList = null)
        {
            // The version built from null is the reference version: a project whose version
            // differs from it, in the comparison called with true, is skipped.
            InoVersion version = new InoVersion(null);

            if(prjDataList == null)
            {
                LicenseServer licSrv = LicenseServer.GetLicenseServer(LicenseManager.Instance.LicenseServer.MainInohost);
                prjDataList = licSrv.IsRunning ? licSrv.ProjectGetDataList(true, version) : new List<LSrvProjectData>();
            }

            List<HubService> hubServices = new List<HubService>();
            foreach(LSrvProjectData prjData in prjDataList)
            {
                try
                {
                    if(!prjData.IsReachable) { continue; }
                    if(!prjData.Version.IsEqual(version, true)) { continue; }
                    // Demo-licensed projects are skipped, and an error from any filter or from Get
                    // only traces its message and drops that project.
                    if(LicenseManager.IsDemo(prjData.LicSrv)) { continue; }

                    HubService hubService = Get(prjData);

                    hubServices.Add(hubService);
                }
                catch(Exception ex) { Trace(ex.Message ?? ""); }
            }


            Dictionary<HubService, List<ModelOfAlias>> dict = new Dictionary<HubService, List<ModelOfAlias>>();

            // Debug level 100 queries the hubs one after another, which makes traces easier to
            // follow; any other level queries them in parallel.
            if(RegMan.DebugLevel == 100)
            {
                foreach(HubService hubService in hubServices)
                {
                    try
                    {
                        dict[hubService] = hubService.GetModelLocationsByAlias(alias);
                    }
                    catch { }
                }
            }
            else
            {
                foreach(HubService hubService in hubServices)
                {
                    // Every hub gets an empty list first, so a hub whose lookup throws keeps that
                    // empty entry.
                    dict[hubService] = new List<ModelOfAlias>();
                }
                System.Threading.Tasks.Parallel.ForEach(hubServices, hubService =>
                {
                    try
                    {
                        dict[hubService] = hubService.GetModelLocationsByAlias(alias);
                    }
                    catch { }
                });
            }

            List<ModelOfAlias> results = new List<ModelOfAlias>();
            foreach(var modelOfAliasList in dict.Values)
            {
                // A timed-out hub stores null, which is skipped here, so the merged list holds
                // only real matches in dictionary order.
                if(modelOfAliasList != null) { results.AddRange(modelOfAliasList); }
            }

            return results;
        }

        /// <summary>
        /// The cache is checked before IsRunning, so a cached answer returns even when the hub is
        /// down. The list returned is the cached object itself. Only successful lookups are stored.
        /// A null return means the hub is down or the wait timed out, and a failed call throws.
        /// </summary>
        public List<ModelOfAlias> GetModelLocationsByAlias(string alias)
        {
            string traceText = $"GetModelLocationsByAlias({HostName}, {alias})";

            Int64 startTime = DateTime.Now.Ticks;
            Exception exception = null;
            List<ModelOfAlias> result = null;

            // Try cached result first
            lock(_modelOfAliasDict)
            {
                if(_modelOfAliasDict.TryGetValue(alias, out List<ModelOfAlias> mdls))
                {
                    result = mdls;
                    Trace(traceText, $"{result.Count} Entries from Cache");
                    return result;
                }
            }

            if(!IsRunning)
            {
                Trace(traceText, "hub not reachable");
                return null;
            }

            // An empty alias gives an empty list without any network call, and that list is not
            // cached.
            if(String.IsNullOrEmpty(alias))
            {
                Trace(traceText, "empty alias");
                return new List<ModelOfAlias>();
            }

            Thread thread = new Thread(() =>
            {
                try
                {
                    var mdlOfAliasDtoList = _hubServiceClient.GetModelLocationsByAlias(alias);
                    result = new List<ModelOfAlias>();
                    foreach(var dto in mdlOfAliasDtoList)
                    {
                        // Each result is tagged with this instance's host and project, so callers
                        // can tell which hub found which model.
                        var m = new ModelOfAlias(alias, _inoHost, _projectName, dto);
                        result.Add(m);
                    }
                }
                catch(Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }

            });

            try
            {
                ExecuteWithTimeout(startTime, traceText, thread);
            }
            catch(TimeoutException)
            {
                // A timeout becomes null instead of an exception, which callers such as
                // ResolveAlias map to the HubTimeout state; nothing is cached.
                return null;
            }

            if(exception != null) { ThrowException(exception); }

            lock (_modelOfAliasDict)
            {
                // Stays cached until one of the bus subjects handled below empties the whole
                // dictionary.
                _modelOfAliasDict[alias] = result;
            }
            Trace(startTime, traceText, $"{result.Count} Entries");
            return result;
        }

        private void BusMessageHandler(NatsMsg<string> natsMsg)
        {
            // Any of these three subjects clears every cached alias; all other "inosrv." subjects
            // are ignored.
            switch(natsMsg.Subject)
            {
                case "inosrv.started":
                case "inosrv.stopped":
                case "inosrv.modelChanged":
                    lock(_modelOfAliasDict) { _modelOfAliasDict.Clear(); }
                    return;
            }
        }

        private void ThrowException(Exception exception)
        {
            // HubException is passed on as it is. Any other exception becomes a plain Exception
            // whose message starts with the host name, with no inner exception attached.
            if(exception is HubException) {
                throw exception;
            }

            throw new Exception(GetErrMsg(exception));
        }

        private string GetErrMsg(Exception exception)
        {
            // For example, host "srv1" and message "refused" give "srv1", a blank line, then
            // "refused".
            return $"{HostName}\n\n{exception.Message}";
        }

        private void ExecuteWithTimeout(Int64 startTime, string traceText, Thread thread)
        {
            ExecuteWithTimeout(startTime, traceText, thread, HubTimeout);
        }

        private void ExecuteWithTimeout(Int64 startTime, string traceText, Thread thread, int joinTimeout)
        {
            // A background thread does not keep the process alive. A call that times out keeps
            // running, and its later writes to the captured locals are never read.
            thread.IsBackground = true;
            thread.Start();
            // This wait is bounded by HubTimeout, or by the timeout argument of the Get* methods,
            // which also goes to the client call itself.
            thread.Join(joinTimeout);

            if(thread.IsAlive)
            {
                Trace(startTime, traceText, "timeout");
                throw new TimeoutException(GetErrMsg(new TimeoutException()));
            }
            // Reached whenever the thread ends within the wait, even when it ended by catching an
            // exception. So ErrorMsg stays set only when a call that had already timed out fails
            // afterwards.
            ClearError();
        }

        //--------------------------------------------------------------------------
        //--- Private Instance

        private Exception SetError(Int64 startTime, string traceText, Exception ex)
        {
            // The message is kept for the shorter wait in HubTimeout and logged with the host
            // name. The same exception object is returned for the worker to store.
            ErrorMsg = ex.Message;
            Logger.ExceptionOut(HostName, ex);

            Trace(startTime, traceText, ErrorMsg);

            return ex;
        }
        
        private void ClearError()
        {
            ErrorMsg = null;
        }
        
        //--------------------------------------------------------------------------
        //--- Tracer

        private static Tracer Tracer => _tracer 
                ?? (_tracer = Tracer.Get(RegMan.DebugLevel == 99 ? "Hub" : "HubService"));

        /// <summary>
        /// Appends the result after an arrow, so "GetLogFile(h)" with "12 Bytes" prints
        /// "GetLogFile(h) -&gt; 12 Bytes". The tracer is created lazily and is named "Hub" at debug
        /// level 99.
        /// </summary>
        private static void Trace(string msg, string result = null, bool withStack = false)
        {
            if(result != null) { msg += " -> " + result; }
            Tracer.Print(msg, withStack);
        }

        /// <summary>
        /// Gives the start ticks to PrintTime, so the trace line can include how long the call
        /// took.
        /// </summary>
        private static void Trace(Int64 startTime, string msg, string result = null)
        {
            if(result != null) { msg += " -> " + result; }
            Tracer.PrintTime(startTime, msg, false);
        }

        //--------------------------------------------------------------------------
        //--- Private Instance

        private readonly HubServiceClient _hubServiceClient;
        /// <summary>
        /// The host and project name are stamped onto every ModelOfAlias built by this instance;
        /// the project name stays null for instances created through Get(InoHost).
        /// </summary>
        private readonly InoHost _inoHost;
        private readonly string _projectName;
    }
}
