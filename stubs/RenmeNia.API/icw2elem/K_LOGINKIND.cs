// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public enum K_LOGINKIND
	{
		ACTSRV,
		LOGIN_KIND_EVENTHANDLER,
		LOGIN_KIND_REGULAR,
		LOGIN_KIND_WEBSERVICE,
		MODEL,
		NET
	}
}
