// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class MMStereotypeAble : MMLabelAble
	{
		public string MetaName => Stereotype?.Name ?? GetType().Name;

		/// <summary>The name the element's type is shown with: its stereotype, else its class.</summary>
		public string GetDisplayType(K_CLIENT_LOCATION location) => Stereotype?.DisplayName ?? GetType().Name;
	}
}
