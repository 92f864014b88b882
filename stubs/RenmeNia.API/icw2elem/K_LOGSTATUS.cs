// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public enum K_LOGSTATUS
	{
		ActSrv,
		ED_DOMODELLOGIN,
		ED_DOROLELOGIN,
		Guest,
		K_LS_ADMIN,
		K_LS_GUEST,
		LOG_ADMIN,
		LOG_GUEST,
		LoggedInAsGuest,
		ModelAdmin,
		Normal,
		Simulate,
		User
	}
}
