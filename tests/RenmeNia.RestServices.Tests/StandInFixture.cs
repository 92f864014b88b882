using System;
using RenmeNia.API.client;
using RenmeNia.Core.Registry;
using RenmeNia.Core.Services;
using RenmeNia.ServerStandIn;
using Xunit;

namespace RenmeNia.RestServices.Tests
{
    /// <summary>
    /// Starts the server stand-in once: the agent on AGENT_PORT, the hub and the REST-API at their
    /// offsets from the INOHOST port, the identity/subscription services at the port the settings'
    /// idsrv.host.url names.
    /// </summary>
    public sealed class StandInFixture : IDisposable
    {
        public const string HOST = "127.0.0.1";
        public const int AGENT_PORT = 18400;
        public const int INOHOST_PORT = 18400;

        public StandInServer Server { get; }
        public InoHost InoHost { get; } = new InoHost($"{HOST}.{INOHOST_PORT}");

        public StandInFixture()
        {
            StaticServices.InitDefault();
            // The stand-in answers plain http; calls keep their own timeouts.
            SetRegistry(RegistryEntry.INO_TLS_USE, "0");
            SetRegistry(RegistryEntry.AgentClientRequestTimeout, "0");
            var identityPort = new Uri(StaticServices.Configuration["idsrv.host.url"]).Port;
            Server = new StandInServer(HOST, AGENT_PORT, INOHOST_PORT + 2, INOHOST_PORT + 6, identityPort).Start();
        }

        public static void SetRegistry(RegistryEntry entry, string value) =>
            StaticServices.Environment.WriteEntry(RegMan.CurrentVersion, entry, value, null);

        public void Dispose() => Server.Dispose();
    }

    [CollectionDefinition("stand-in")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
