// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2meta;

namespace RenmeNia.API.icw2bc
{
	public class BCProperty : ADM2AttrModifyAble
	{
	}
}
