// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public enum K_M3TYPE
	{
		K_M3STRING,
		K_STR,
		K_STX,
		Pars,
		km3Boolean
	}
}
