// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_View
	{
		public bool SortIt { get; set; }
		public K_VW2 VWhat { get; set; }
		public System.Type VoclTrg { get; set; }
	}
}
