// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2er
{
	public static class ERViewHelper
	{
		/// <summary>What a view may be completed with: the entities and attributes of the model.</summary>
		public static ARG_TreeArgNameAbleSelectDlgNode GetViewCompletion(SrvContext context, IEnumerable<ELElement> selection) =>
			ADM2AttrModifyAbleHelper.GetAsTree(context, context.Elements.Values.Where(e => e is EREntity || e is ERAttribute).OfType<ADClientAble>().ToList(), null, true, true, true);
	}
}
