// Stand-in for the agent, hub, REST-API and subscription/token servers that RenmeNia.RestServices
// calls (they can't be had): one HttpListener on 127.0.0.1 that answers on every port it is given,
// routes by path and keeps in memory what the clients tell it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Threading;

namespace RenmeNia.ServerStandIn
{
    /// <summary>
    /// One request as the handlers see it, and the answer they give.
    /// </summary>
    public class Call
    {
        public string Method;
        public string Path;
        public NameValueCollection Query;
        public NameValueCollection Headers;
        public byte[] Body;
        public Match Route;
        public int Status = 200;
        public byte[] Raw;

        public string Id => Route.Groups["id"].Value;
        public string Text => Encoding.UTF8.GetString(Body);
        public T Json<T>() => JsonSerializer.Deserialize<T>(Text, StandInServer.JsonOptions);
        public JsonElement JsonBody => JsonDocument.Parse(Text).RootElement;

        /// <summary>The token of an "Authorization: Bearer ..." header; null without the header.</summary>
        public string Bearer
        {
            get
            {
                var auth = Headers["Authorization"];
                return auth == null ? null : auth.StartsWith("Bearer ") ? auth.Substring(7).Trim() : string.Empty;
            }
        }
    }

    /// <summary>
    /// Thrown by a handler to answer with an error status and body.
    /// </summary>
    public class CallException : Exception
    {
        public int Status { get; }
        public object Body { get; }

        public CallException(int status, object body) : base(status.ToString())
        {
            Status = status;
            Body = body;
        }
    }

    public partial class StandInServer : IDisposable
    {
        /// <summary>
        /// The agent's serializer settings: camelCase names, enums as camelCase strings.
        /// </summary>
        public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web)
        {
            Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, true) }
        };

        private readonly HttpListener _listener = new HttpListener();
        private readonly List<(string Method, Regex Path, Func<Call, object> Handler)> _routes = new List<(string, Regex, Func<Call, object>)>();
        private readonly object _lock = new object();

        public string Host { get; }
        public int[] Ports { get; }
        /// <summary>Base URL on the first port, e.g. http://127.0.0.1:18400.</summary>
        public string BaseUrl => $"http://{Host}:{Ports[0]}";
        /// <summary>Milliseconds every answer is held back; lets a caller's timeout run out.</summary>
        public int Delay { get; set; }

        public StandInServer(string host, params int[] ports)
        {
            Host = host;
            Ports = ports;
            foreach (var port in ports)
            {
                _listener.Prefixes.Add($"http://{host}:{port}/");
            }
            AddAgentRoutes();
            AddHubRoutes();
            AddRestApiRoutes();
            AddSubscriptionRoutes();
        }

        public StandInServer Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "ServerStandIn" }.Start();
            return this;
        }

        public void Dispose()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }
            _listener.Close();
        }

        private void Route(string method, string pattern, Func<Call, object> handler)
        {
            _routes.Add((method, new Regex("^" + pattern.Replace("{id}", "(?<id>[^/]+)") + "/?$", RegexOptions.IgnoreCase), handler));
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                var body = new MemoryStream();
                request.InputStream.CopyTo(body);
                var call = new Call
                {
                    Method = request.HttpMethod,
                    Path = Uri.UnescapeDataString(request.Url.AbsolutePath),
                    Query = request.QueryString,
                    Headers = request.Headers,
                    Body = body.ToArray()
                };
                object result;
                try
                {
                    result = Dispatch(call);
                }
                catch (CallException e)
                {
                    call.Status = e.Status;
                    result = e.Body;
                }
                catch (Exception e)
                {
                    call.Status = 500;
                    result = new { fault = e.GetType().Name + ": " + e.Message, status = 500 };
                }
                if (Delay > 0)
                {
                    Thread.Sleep(Delay);
                }

                var bytes = call.Raw ?? Encoding.UTF8.GetBytes(JsonSerializer.Serialize(result, JsonOptions));
                response.StatusCode = call.Status;
                response.ContentType = call.Raw != null ? "application/octet-stream" : "application/json; charset=utf-8";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception)
            {
                // the caller has gone (e.g. its timeout ran out)
                try { response.Abort(); } catch { }
            }
        }

        private object Dispatch(Call call)
        {
            foreach (var route in _routes)
            {
                var match = route.Path.Match(call.Path);
                if (match.Success && route.Method == call.Method)
                {
                    call.Route = match;
                    lock (_lock)
                    {
                        return route.Handler(call);
                    }
                }
            }
            throw new CallException(404, new { fault = $"no route {call.Method} {call.Path}", status = 404 });
        }

        private static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
