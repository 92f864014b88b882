// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public enum K_CW2
	{
		CW2_NAM_DISPLAY,
		ConpatName,
		DisplayName,
		IS_CLASSIFICATIONS,
		Name,
		SuperclassSubwareVocl,
		TypeName,
		UUID,
		WFORK_BY_TIME
	}
}
