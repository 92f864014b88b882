// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2db
{
	public static class DBViewHelper
	{
		/// <summary>What a view may be completed with: the tables and columns of the model.</summary>
		public static ARG_TreeArgNameAbleSelectDlgNode GetViewCompletion(SrvContext context, IEnumerable<ELElement> selection) =>
			ADM2AttrModifyAbleHelper.GetAsTree(context, context.Elements.Values.Where(e => e is DBTable || e is DBTableColumn).OfType<ADClientAble>().ToList(), null, true, true, true);
	}
}
