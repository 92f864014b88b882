// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public enum K_ENUM
	{
		ENUM_VOCL,
		ENUM_YES_NO,
		E_THE_PREFIXED_OCL_CLASS,
		K_VATTR,
		K_VOCL
	}
}
