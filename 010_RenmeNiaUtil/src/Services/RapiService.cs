/*
 * Wraps a remote REST client so that each call for a program instance runs on its own background
 * thread with a bounded wait, and any failure comes back as a plain exception that carries only
 * the message. The static entry points look up or create one shared instance per host and process
 * id, then call the matching private instance method with a 60000 ms limit. Each instance method
 * starts a worker thread that calls the client and captures either a result or an exception. It
 * then hands the thread to ExecuteWithTimeout, and afterwards either rethrows or traces and
 * returns the result. ErrorMsg is state shared between the workers and ExecuteWithTimeout:
 * SetError sets it on failure, it is cleared when a worker finishes in time, and while set it
 * lowers the timeout floor.
 */
using RenmeNia.Core.Logging;
using RenmeNia.RestServices;
using RenmeNia.RestServices.Classes.RestApi;
using System;
using System.Collections.Generic;
using System.Threading;

namespace RenmeNia.Util.Services
{
    public class RapiService
    {
        /// <summary>
        /// Minimum wait in milliseconds, assigned only by the static constructor.
        /// </summary>
        private static readonly int TIMEOUT;

        private readonly RapiClientService _rapiClientService;
        /// <summary>
        /// Cache of instances keyed "host-pid", guarded by locking on the dictionary itself in Get;
        /// entries are never removed.
        /// </summary>
        private static readonly Dictionary<string, RapiService> SERVICE_DICT = new Dictionary<string, RapiService>();
        public string HostName => _rapiClientService.HostName;
        public int Port => _rapiClientService.Port;
        /// <summary>
        /// Last failure message recorded by SetError; while it is non-null, Timeout lowers the
        /// floor to 1000 ms.
        /// </summary>
        public string ErrorMsg { get; private set; }

        /// <summary>
        /// Floor that ExecuteWithTimeout applies: 1000 ms after a recorded failure, otherwise
        /// TIMEOUT, which is 2000 ms.
        /// </summary>
        private int Timeout
        {
            get
            {
                if (ErrorMsg != null)
                {
                    return 1000;
                }
                return TIMEOUT;
            }
        }

        /// <summary>
        /// TIMEOUT has no initializer, so the check sees 0 and sets 2, and the multiplication turns
        /// that into 2000 ms.
        /// </summary>
        static RapiService()
        {
            if (TIMEOUT == 0)
            {
                TIMEOUT = 2;
            }
            TIMEOUT *= 1000;
        }

        /// <summary>
        /// Each static entry point resolves the cached instance for the program and forwards with a
        /// 60000 ms limit; because 60000 exceeds either floor, ExecuteWithTimeout keeps it
        /// unchanged.
        /// </summary>
        public static string GetLogFile(API.srv.InoProgramRest rest, string pwd)
        {
            var rapiService = Get(rest);
            return rapiService.GetLogFile(pwd, 60000);
        }

        public static byte[] GetLogData(API.srv.InoProgramRest rest, string pwd)
        {
            var rapiService = Get(rest);
            return rapiService.GetLogData(pwd, 60000);
        }

        public static byte[] GetConfigData(API.srv.InoProgramRest rest, string pwd)
        {
            var rapiService = Get(rest);
            return rapiService.GetConfigData(pwd, 60000);
        }

        public static RestApiConfigurationDTO GetConfigFile(API.srv.InoProgramRest rest, string pwd, string configFile)
        {
            var rapiService = Get(rest);
            return rapiService.GetConfigFile(configFile, pwd, 60000);
        }

        public static bool SetConfigFile(API.srv.InoProgramRest rest, string pwd, string configFile, string content)
        {
            var rapiService = Get(rest);
            return rapiService.SetConfigFile(configFile, pwd, content, 60000);
        }

        public static bool RestartServer(API.srv.InoProgramRest rest, string pwd)
        {
            var rapiService = Get(rest);
            return rapiService.RestartServer(pwd, 60000);
        }

        public static bool ChangeConfigPassword(API.srv.InoProgramRest rest, string oldPwd, string newPwd)
        {
            var rapiService = Get(rest);
            return rapiService.ChangeConfigPassword(oldPwd, newPwd, 60000);
        }

        private static RapiService Get(API.srv.InoProgramRest rest)
        {
            string protocol = rest.Protocol;
            string host = rest.FullQualifiedHostName;
            int pid = rest.Pid;
            int port = rest.Port;

            // Protocol and port are not part of the key, so a later call with the same host and
            // pid but a different port reuses the first instance and its port.
            string key = string.Format("{0}-{1}", host, pid);

            lock (SERVICE_DICT)
            {
                if (!SERVICE_DICT.ContainsKey(key))
                {
                    // Created inside the lock, so two threads asking for the same key receive the
                    // same instance.
                    SERVICE_DICT[key] = new RapiService(protocol, host, port);
                }
                return SERVICE_DICT[key];
            }
        }

        private RapiService(string protocol, string hostName, int port)
        {
            _rapiClientService = new RapiClientService(protocol, hostName, port, null);
            Trace(string.Format("RapiService({0}, {1}.{2})", protocol, hostName, port));
        }

        #region PublicSurface

        private string GetLogFile(string pwd, int timeout = 60000)
        {
            // Ticks are captured so the trace lines can report elapsed time through
            // Tracer.PrintTime.
            long startTime = DateTime.Now.Ticks;
            string traceText = "GetLogFile(" + HostName + ")";
            Exception exception = null;
            string returnValue = null;
            // The worker writes returnValue or exception through the closure, and the caller reads
            // them only after Join returns. If the wait times out, the worker keeps running, and
            // anything it writes later is not read.
            Thread thread = new Thread(() =>
            {
                try
                {
                    returnValue = _rapiClientService.GetLogFile(pwd, timeout);
                }
                catch (Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }
            });
            ExecuteWithTimeout(startTime, traceText, thread, timeout);
            if (exception != null)
            {
                // Rethrows as a plain Exception carrying only the message; the original type and
                // stack appear only in the logging done by SetError.
                ThrowException(exception);
            }
            // A null result from the client is returned as an empty string, so callers never
            // receive null from this method.
            if (returnValue == null)
            {
                returnValue = string.Empty;
            }
            Trace(startTime, traceText, string.Format("{0} Bytes", returnValue.Length));
            return returnValue;
        }

        private byte[] GetLogData(string pwd, int timeout = 60000)
        {
            long startTime = DateTime.Now.Ticks;
            string traceText = "GetLogData(" + HostName + ")";
            Exception exception = null;

            string data = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    data = _rapiClientService.GetLogData(pwd, timeout);
                }
                catch (Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }
            });
            ExecuteWithTimeout(startTime, traceText, thread, timeout);
            if (exception != null)
            {
                ThrowException(exception);
            }
            // The traced length is that of the Base64 text, not of the decoded bytes; for example,
            // 8 Base64 characters decode to 6 bytes.
            Trace(startTime, traceText, string.Format("{0} Bytes", data?.Length ?? 0));
            if (data == null)
            {
                // A null payload yields an empty array rather than being passed to Convert.
                return Array.Empty<byte>();
            }
            // Convert.FromBase64String throws FormatException on text that is not valid Base64,
            // and that exception is not wrapped by ThrowException.
            return Convert.FromBase64String(data);
        }

        private byte[] GetConfigData(string pwd, int timeout = 60000)
        {
            long startTime = DateTime.Now.Ticks;
            string traceText = "GetConfigData(" + HostName + ")";
            Exception exception = null;

            string data = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    data = _rapiClientService.GetConfigData(pwd, timeout);
                }
                catch (Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }
            });
            ExecuteWithTimeout(startTime, traceText, thread, timeout);
            if (exception != null)
            {
                ThrowException(exception);
            }
            // Traces and decodes exactly like GetLogData: null gives an empty array, and any other
            // text is decoded from Base64.
            Trace(startTime, traceText, string.Format("{0} Bytes", data?.Length ?? 0));
            if (data == null)
            {
                return Array.Empty<byte>();
            }
            return Convert.FromBase64String(data);
        }

        private RestApiConfigurationDTO GetConfigFile(string configFile, string pwd, int timeout = 60000)
        {
            long startTime = DateTime.Now.Ticks;
            string traceText = "GetConfigFile(" + configFile + ", " + HostName + ")";
            Exception exception = null;

            RestApiConfigurationDTO returnValue = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    returnValue = _rapiClientService.GetConfigFile(configFile, pwd, timeout);
                }
                catch (Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }
            });
            ExecuteWithTimeout(startTime, traceText, thread, timeout);
            if (exception != null)
            {
                ThrowException(exception);
            }
            // When returnValue is null the length is null, which string.Format prints as empty,
            // giving " Bytes".
            Trace(startTime, traceText, string.Format("{0} Bytes", returnValue?.ToString()?.Length));
            return returnValue;
        }

        private bool SetConfigFile(string configFile, string pwd, string content, int timeout = 60000)
        {
            long startTime = DateTime.Now.Ticks;
            string traceText = "SetConfigFile(" + configFile + ", " + HostName + ")";
            Exception exception = null;

            // retVal stays false if the worker fails, but that failure is rethrown below, so false
            // is returned only when the client itself returned false.
            bool retVal = false;
            Thread thread = new Thread(() =>
            {
                try
                {
                    retVal = _rapiClientService.SetConfigFile(configFile, pwd, content, timeout);
                }
                catch (Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }
            });
            ExecuteWithTimeout(startTime, traceText, thread, timeout);
            if (exception != null)
            {
                ThrowException(exception);
            }
            Trace(startTime, traceText, string.Format("{0}", retVal));
            return retVal;
        }

        /// <summary>
        /// Follows the same worker, wait and rethrow sequence as SetConfigFile and returns the
        /// client's bool.
        /// </summary>
        private bool RestartServer(string pwd, int timeout = 60000)
        {
            long startTime = DateTime.Now.Ticks;
            string traceText = "RestartServer(" + HostName + ")";
            Exception exception = null;

            bool retVal = false;
            Thread thread = new Thread(() =>
            {
                try
                {
                    retVal = _rapiClientService.RestartServer(pwd, timeout);
                }
                catch (Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }
            });
            ExecuteWithTimeout(startTime, traceText, thread, timeout);
            if (exception != null)
            {
                ThrowException(exception);
            }
            Trace(startTime, traceText, string.Format("{0}", retVal));
            return retVal;
        }

        private bool ChangeConfigPassword(string oldPwd, string newPwd, int timeout = 60000)
        {
            long startTime = DateTime.Now.Ticks;
            string traceText = "ChangeConfigPassword(" + HostName + ")";
            Exception exception = null;

            bool retVal = false;
            Thread thread = new Thread(() =>
            {
                try
                {
                    retVal = _rapiClientService.ChangeConfigPassword(oldPwd, newPwd, timeout);
                }
                catch (Exception ex)
                {
                    exception = SetError(startTime, traceText, ex);
                }
            });
            ExecuteWithTimeout(startTime, traceText, thread, timeout);
            if (exception != null)
            {
                ThrowException(exception);
            }
            Trace(startTime, traceText, string.Format("{0}", retVal));
            return retVal;
        }

        #endregion PublicSurface

        #region ErrorHandling

        private void ThrowException(Exception exception)
        {
            // For a timeout, the message is the default text of a new TimeoutException.
            throw new Exception(GetErrMsg(exception));
        }

        private string GetErrMsg(Exception exception)
        {
            return exception.Message;
        }

        #endregion ErrorHandling

        /// <summary>
        /// Runs the worker with at least the Timeout floor. A timeout of 500 becomes 2000, or 1000
        /// after a recorded failure, and 0 also means use the floor. A timeout of 60000 stays
        /// 60000.
        /// </summary>
        private void ExecuteWithTimeout(long startTime, string traceText, Thread thread, int timeout)
        {
            if (timeout == 0 || timeout < Timeout)
            {
                timeout = Timeout;
            }
            // Marked as background so that a worker abandoned after a timeout does not keep the
            // process alive.
            thread.IsBackground = true;
            thread.Start();
            thread.Join(timeout);
            // A thread still alive after the wait means a timeout. The worker is not stopped, and
            // ClearError below is skipped, so ErrorMsg keeps whatever value it had.
            if (thread.IsAlive)
            {
                Trace(startTime, traceText, "timeout");
                ThrowException(new TimeoutException());
            }
            // Runs whenever the worker finished in time, even after a failure that SetError
            // recorded. As a result, ErrorMsg stays set only when a worker fails after its caller
            // has already timed out.
            ClearError();
        }

        #region Error Handling

        /// <summary>
        /// Called on the worker thread. It records the message, logs the full exception under the
        /// host name, traces with the elapsed time, and returns ex so the lambda can store it.
        /// </summary>
        private Exception SetError(long startTime, string traceText, Exception ex)
        {
            ErrorMsg = ex.Message;
            Public.Logger.ExceptionOut(HostName, ex, false);
            Trace(startTime, traceText, ErrorMsg);
            return ex;
        }

        private void ClearError()
        {
            ErrorMsg = null;
        }

        #endregion

        #region Loggin

        private static Tracer _tracer;

        /// <summary>
        /// Fetched on first use under the name "RapiService" and then shared by all instances.
        /// </summary>
        private static Tracer Tracer
        {
            get { return _tracer ?? (_tracer = Tracer.Get("RapiService")); }
        }

        /// <summary>
        /// Appends " -&gt; result" when a result is given; for example, msg "X" with result "ok"
        /// prints "X -&gt; ok".
        /// </summary>
        private static void Trace(string msg, string result = null, bool withStack = false)
        {
            if (result != null)
            {
                msg += " -> " + result;
            }
            Tracer.Print(msg, withStack);
        }

        /// <summary>
        /// This timed variant passes startTime to PrintTime and is used for per-call results, for
        /// "timeout" and for error messages.
        /// </summary>
        private static void Trace(long startTime, string msg, string result = null)
        {
            if (result != null)
            {
                msg += " -> " + result;
            }
            Tracer.PrintTime(startTime, msg, false);
        }

        #endregion
    }
}
