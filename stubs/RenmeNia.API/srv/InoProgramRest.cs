// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.client;
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2class;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.srv
{
	public class InoProgramRest : InoProgram
	{
		public InoProgramRest(InoHost inoHost, string hostName, int port, int pid) : base(inoHost, hostName, port, pid) { }
	

		public string Protocol { get; set; }
	}
}
