// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public enum K_NAMEABLE_CREATE
	{
		ForbidsDialogs,
		ForbidsDialogsChoiceStart,
		IwNameAbleCreateImplNA,
		NO_DIRECT_CREATE,
		ino_nameable_create_yourself
	}
}
