// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ARG_ADClientAbleItemOut
	{
		public string StrName { get; set; }

		public ADM2AttrModifyAble OhItem { get; set; }
		public string StrBitmap { get; set; }
	}
}
