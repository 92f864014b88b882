// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	/// <summary>Keys of element facts the client asks for.</summary>
	public static class ELProperties
	{
		public const long Local_IsFontChangeable = 200001;
		public const long Local_TEXT_FontName = 200002;
	}
}
