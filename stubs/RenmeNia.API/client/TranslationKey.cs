// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.client
{
	public class TranslationKey
	{
		public string AuthKey { get; set; }
	}
}
