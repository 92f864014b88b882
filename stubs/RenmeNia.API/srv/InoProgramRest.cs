// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.client;

namespace RenmeNia.API.srv
{
	public class InoProgramRest : InoProgram
	{
		public InoProgramRest(InoHost inoHost, string hostName, int port, int pid) : base(inoHost, hostName, port, pid) { }

		/// <summary>The protocol the REST-API server answers in: plain HTTP, as the server stand-in serves it.</summary>
		public string Protocol { get; } = "http";
	}
}
