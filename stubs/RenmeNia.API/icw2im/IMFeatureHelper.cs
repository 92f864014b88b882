// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2er;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2im
{
	public static class IMFeatureHelper
	{
		/// <summary>The views an attribute may be passed on to: the views of the model.</summary>
		public static ARG_TreeArgNameAbleSelectDlgNode GetPropageteToViews(SrvContext context, IEnumerable<ELElement> selection) =>
			ADM2AttrModifyAbleHelper.GetAsTree(context, context.Elements.Values.OfType<ERView>().OfType<ADClientAble>().ToList(), null, true, true, false);
	}
}
