// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public enum K_MENU
	{
		ILX_DOCU_MENU,
		ILX_ENGIN_MENU,
		ILX_VERIFY_MENU
	}
}
