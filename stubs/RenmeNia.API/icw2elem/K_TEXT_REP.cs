// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public enum K_TEXT_REP
	{
		K_XTEXT_PLAIN,
		PATH,
		TEXT_REP_HIERABSNAME,
		TYPE,
		X,
		_STRINGTEXT
	}
}
