// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ARG_XFontRep
	{
		public string StrName { get; set; }

		public ARG_XFontRep(string name) { StrName = name; }
	}
}
