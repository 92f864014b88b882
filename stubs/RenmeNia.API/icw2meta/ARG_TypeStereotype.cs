// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ARG_TypeStereotype
	{
		public int IdStereo { get; set; }
		public MMStereotype OhStereo { get; set; }

		public string StrBitmap { get; set; }
		public string StrName { get; set; }
	}
}
