using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NATS.Client.Core;
using RenmeNia.API.client;
using RenmeNia.Core.Logging;
using RenmeNia.Core.Registry;

namespace RenmeNia.Util.Bus
{
    /// <summary>
    /// Connection to the message bus (NATS) of a server host; the bus listens on the host's port + <see cref="BUS_PORT_OFFSET"/>.
    /// One connection per host; a bus that can't be reached leaves the connection closed (<see cref="IsConnected"/> false).
    /// </summary>
    public class BusConnection
    {
        public const int BUS_PORT_OFFSET = 4;

        private static readonly Dictionary<string, BusConnection> Connections = new Dictionary<string, BusConnection>();
        private static readonly Tracer BusTracer = Tracer.Get("Bus");

        private readonly NatsConnection _nats;

        private BusConnection(InoHost host)
        {
            Url = $"nats://{host.FullQualifiedName}:{host.Port + BUS_PORT_OFFSET}";
            _nats = new NatsConnection(new NatsOpts { Url = Url, ConnectTimeout = TimeSpan.FromSeconds(RegMan.CurrentVersion.GetIntValue(RegistryEntry.INOBUS_TIMEOUT, 2)) });
        }

        public string Url { get; }

        public bool IsConnected => _nats.ConnectionState == NatsConnectionState.Open;

        /// <summary> the connection of the host; with connect, a closed connection is opened (errors are traced) </summary>
        public static BusConnection Get(InoHost host, bool connect)
        {
            BusConnection connection;
            lock (Connections)
            {
                if (!Connections.TryGetValue(host.InoHostStr, out connection))
                {
                    connection = new BusConnection(host);
                    Connections[host.InoHostStr] = connection;
                }
            }
            if (connect && !connection.IsConnected)
            {
                try
                {
                    connection._nats.ConnectAsync().AsTask().Wait();
                    BusTracer.Print($"BusConnection.Get({connection.Url}) -> connected");
                }
                catch (Exception ex)
                {
                    Trace($"BusConnection.Get({connection.Url})", ex, null);
                }
            }
            return connection;
        }

        /// <summary> calls handler for each message of the subject (wildcards allowed); null when not connected </summary>
        public InoSubscription Subscribe(string subject, Action<NatsMsg<string>> handler)
        {
            if (!IsConnected)
                return null;
            var sub = _nats.SubscribeCoreAsync<string>(subject).AsTask().Result;
            var reader = Task.Run(async () =>
            {
                while (await sub.Msgs.WaitToReadAsync())
                {
                    while (sub.Msgs.TryRead(out var msg))
                    {
                        try
                        {
                            handler(msg);
                        }
                        catch (Exception ex)
                        {
                            Trace($"BusConnection.Subscribe({subject})", ex, msg);
                        }
                    }
                }
            });
            return new InoSubscription(subject, sub, reader);
        }

        /// <summary> subscribes on the connection of the host (see <see cref="Get"/>) </summary>
        public static InoSubscription Subscribe(InoHost host, string subject, Action<NatsMsg<string>> handler)
        {
            return Get(host, true).Subscribe(subject, handler);
        }

        public void Unsubscribe(InoSubscription subscription)
        {
            subscription?.Close();
        }

        /// <summary> sends a message (e.g. a JSON text) to the subject </summary>
        public void Publish(string subject, string data)
        {
            _nats.PublishAsync(subject, data).AsTask().Wait();
        }

        /// <summary> sends the message as a JSON text to the subject </summary>
        public void Publish(string subject, object data)
        {
            Publish(subject, RestSharp.SimpleJson.SerializeObject(data));
        }

        public static void CloseAll()
        {
            List<BusConnection> all;
            lock (Connections)
            {
                all = Connections.Values.ToList();
                Connections.Clear();
            }
            foreach (var connection in all)
                connection._nats.DisposeAsync().AsTask().Wait();
        }

        public static void Trace(string where, Exception ex, NatsMsg<string>? msg)
        {
            BusTracer.Print($"{where}: {ex.Message}" + (msg.HasValue ? $" ({msg.Value.Subject}: {msg.Value.Data})" : ""));
        }
    }
}
