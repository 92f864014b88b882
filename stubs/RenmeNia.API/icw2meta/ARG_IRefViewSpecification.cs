// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_IRefViewSpecification
	{
		public int Kind { get; set; }
		public int Mode { get; set; }
		public string Patt { get; set; }
		public ARG_IRefRestriction ValRestrictIn { get; set; }
		public ARG_IRefRestriction ValRestrictOut { get; set; }
		public K_VW2 What { get; set; }
	}
}
