// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ARG_NameAbleSelectCreateUniqueSelection
	{
		public string Msg { get; set; }
		public ADM2AttrModifyAble OhSelection { get; set; }
		public ADM2AttrModifyAble OhTemplate { get; set; }
	}
}
