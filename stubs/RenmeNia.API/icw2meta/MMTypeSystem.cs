// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Linq;

namespace RenmeNia.API.icw2meta
{
	public class MMTypeSystem : ADM2AttrModifyAble
	{
		public T GetTypedTSOption<T>() where T : MMStereotypeTSOption => GetOwnedElement<T>().FirstOrDefault();
	}
}
