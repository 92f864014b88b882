// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ARG_ElementUUID
	{
		public ADM2AttrModifyAble OhElem { get; set; }
	}
}
