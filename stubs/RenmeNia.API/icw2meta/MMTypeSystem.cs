// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class MMTypeSystem : ADM2AttrModifyAble
	{
		/// <summary>The type system's own options of type T.</summary>
		public List<T> GetTypedTSOption<T>() where T : MMStereotypeTSOption => GetOwnedElement<T>();
	}
}
