// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public class ELType : RenmeNia.API.icw2meta.ADM2AttrModifyAble
	{
	}
}
