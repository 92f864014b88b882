// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2meta;

namespace RenmeNia.API.icw2gc
{
	public class GCConcept : ADM2AttrModifyAble
	{
	}
}
