// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.client;

namespace RenmeNia.API.srv
{
	public class InoProgramHub : InoProgram
	{
		public InoProgramHub(InoHost inoHost, string hostName, int port, int pid) : base(inoHost, hostName, port, pid) { }
	}
}
