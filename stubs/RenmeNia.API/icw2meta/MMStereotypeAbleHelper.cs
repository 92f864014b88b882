// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	public static class MMStereotypeAbleHelper
	{
		/// <summary>The options of the type system (those the classification owns where one is given).</summary>
		public static List<ARG_XM2TypedElementProperties> GetXFindTSOptionInfo(SrvContext context, MM2Classification classification, MMTypeSystem typeSystem) =>
			typeSystem.GetOwnedElement<MMStereotypeTSOption>()
				.Where(o => classification == null || o.OwnerElement == classification || o.OwnerElement == typeSystem)
				.Select(o => new ARG_XM2TypedElementProperties { OhM2TypedElement = o, StrName = o.Name }).ToList();
	}
}
