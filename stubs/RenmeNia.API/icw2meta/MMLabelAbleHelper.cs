// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	public static class MMLabelAbleHelper
	{
		/// <summary>The labels of the model.</summary>
		public static List<ARG_XM2TypedElementProperties> GetXFindLabelInfo(SrvContext model, object filter) =>
			model.Elements.Values.OfType<MMLabel>().Select(l => new ARG_XM2TypedElementProperties { OhM2TypedElement = l, StrName = l.Name }).ToList();
	}
}
