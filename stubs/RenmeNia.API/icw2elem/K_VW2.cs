// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public enum K_VW2
	{
		CHILD_REL_TYPES_EXT,
		CLTNYPE_SYNCED_ELEMENTS,
		K_ALLOCATION,
		LVW_PRES,
		MY_RELATIONSHIP_TYPES,
		StereotypeId,
		VW2_EL,
		VW2_LOCK,
		WHERE_CONTAINED
	}
}
