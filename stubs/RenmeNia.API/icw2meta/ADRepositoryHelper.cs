// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	public static class ADRepositoryHelper
	{
		/// <summary>Who is logged in to the server's models ("user (model)").</summary>
		public static List<string> GetListModelLogin(RepositoryServer server) =>
			server.Models.SelectMany(m => m.Logins.Select(l => (l.UserName ?? l.DisplayName) + " (" + m.Name + ")")).ToList();

		/// <summary>What a shutdown of the server would end: the log-ins; no demo limit (the licence server grants no demo).</summary>
		public static ARG_ShutdownInfo GetShutdown(SrvContext server)
		{
			var info = new ARG_ShutdownInfo();
			if (server is RepositoryServer.RepositorySession rep)
				info.SeqLoggedIn.AddRange(GetListModelLogin(rep.Server));
			return info;
		}

		public static ARG_ShutdownInfo GetShutdown(RepositoryServer server) => GetShutdown((SrvContext)server);

		/// <summary>Demo limits come from the licence server, which grants none: nothing changes.</summary>
		public static void UpdateDemo(RepositoryServer server) => server.Update();
	}
}
