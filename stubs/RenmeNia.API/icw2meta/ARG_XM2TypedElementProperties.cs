// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_XM2TypedElementProperties
	{
		public ADM2AttrModifyAble OhM2TypedElement { get; set; }
		public string StrName { get; set; }
		public K_VATTR Vattr { get; set; }
	}
}
