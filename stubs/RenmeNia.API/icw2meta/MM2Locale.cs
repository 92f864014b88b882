// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class MM2Locale : ADM2AttrModifyAble
	{
		public K_LOCALE LocaleCode { get; set; }
	}
}
