// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_InfoIn
	{
		public K_CW2 CWhat { get; set; }
		public int Kind { get; set; }
	}
}
