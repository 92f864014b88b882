// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2class;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.icw2meta
{
	public class MMStereotypeAble : MMLabelAble
	{
		public string MetaName { get; set; }
	

		/// <summary>The name the element's type is shown with: its stereotype, else its class.</summary>
		public string GetDisplayType(K_CLIENT_LOCATION location) => Stereotype?.DisplayName ?? GetType().Name;
	}
}
