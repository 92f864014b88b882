// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ARG_IRefStereotypeSpecification
	{
		public bool IsExact { get; set; }
		public string ProfileName { get; set; }
		public string StereoName { get; set; }
	}
}
