// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.srv
{
	/// <summary>The connection of a session to its repository server.</summary>
	public class SrvConnection
	{
		private readonly RepositoryServer _server;

		internal SrvConnection(RepositoryServer server) { _server = server; }

		public int Port => _server.Port;
		public string RepositoryFullName => _server.FullName;
		public int CacheClears { get; private set; }

		/// <summary>Drops what the client cached; the in-memory repository is read afresh on the next call.</summary>
		public void CacheClear() => CacheClears++;
	}
}
