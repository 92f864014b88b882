// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2class;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;
using System.Linq;

namespace RenmeNia.API.icw2meta
{
	public class MMTypeSystem : ADM2AttrModifyAble
	{
	

		public List<MMStereotypeTSOption> SeqTsOption { get; set; } = new List<MMStereotypeTSOption>();
	

		public T GetTypedTSOption<T>() where T : MMStereotypeTSOption => SeqTsOption.OfType<T>().FirstOrDefault() ?? GetOwnedElement<T>().FirstOrDefault();
	}
}
