// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ARG_IRefM2ClassSpecification
	{
		public bool IsExact { get; set; }
		public string M2ClassName { get; set; }
	}
}
