// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ARG_XColorRep
	{
		public string StrName { get; set; }

		public ARG_XColorRep(string name) { StrName = name; }
	}
}
