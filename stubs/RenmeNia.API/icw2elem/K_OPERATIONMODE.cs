// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	[System.Flags]
	public enum K_OPERATIONMODE
	{
		None = 0,
		OP_MODE_MUTE_CONFIGURATION = 1,
		OP_MODE_BULK = 2,
		OP_MODE_NO_ELEMENT_DELETION = 4
	}
}
