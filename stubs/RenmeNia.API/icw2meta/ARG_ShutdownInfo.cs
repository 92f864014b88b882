// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_ShutdownInfo
	{
		public string DemoLimit { get; set; }
		public List<string> SeqLoggedIn { get; set; } = new List<string>();
	}
}
