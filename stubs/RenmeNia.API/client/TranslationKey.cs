// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2class;
using RenmeNia.API.srv;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.client
{
	public class TranslationKey
	{
		public string AuthKey { get; set; }
	}
}
