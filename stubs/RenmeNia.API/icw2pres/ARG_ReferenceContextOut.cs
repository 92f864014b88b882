// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2pres
{
	/// <summary>A reference shown in a diagram.</summary>
	public class ARG_ReferenceContextOut
	{
	}
}
