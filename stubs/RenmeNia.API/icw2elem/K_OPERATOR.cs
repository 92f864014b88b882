// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public enum K_OPERATOR
	{
		CON,
		DEFAULT,
		EQ,
		GT,
		IsNull,
		K_EQ,
		K_OPLike,
		LIKE,
		LT,
		NULL,
		OP_EQUALS,
		OR,
		Pars,
		RE,
		kEqual
	}
}
