// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;

namespace RenmeNia.API.icw2dg
{
	public class DGCommand : ADM2AttrModifyAble
	{
		public K_DOCU_TYPE OutputKind { get; set; }
	}
}
