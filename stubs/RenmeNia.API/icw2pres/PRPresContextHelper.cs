// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Linq;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2pres
{
	public static class PRPresContextHelper
	{
		/// <summary>The diagrams that may be opened.</summary>
		public static ARG_TreeArgNameAbleSelectDlgNode GetOpen(SrvContext context, object filter) =>
			ADM2AttrModifyAbleHelper.GetAsTree(context, context.Elements.Values.OfType<PRDia>().OfType<ADClientAble>().ToList(), null, false, true, false);
	}
}
