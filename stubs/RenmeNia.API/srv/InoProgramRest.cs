// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.client;

namespace RenmeNia.API.srv
{
	public class InoProgramRest : InoProgram
	{
		public InoProgramRest(InoHost inoHost, string hostName, int port, int pid) : base(inoHost, hostName, port, pid) { }

		public string Protocol { get; set; }
	}
}
