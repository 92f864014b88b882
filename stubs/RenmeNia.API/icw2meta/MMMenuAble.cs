// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class MMMenuAble : ADLoginAble
	{
		/// <summary>The menu of the kind: the menu items of the model that belong to it.</summary>
		public List<ARG_MMMenuOut> GetMenu(K_MENU kind) =>
			new List<ARG_MMMenuOut> { new ARG_MMMenuOut { Seq = Context.Elements.Values.OfType<MMMenuItem>().Where(i => i.Menu == kind).Select(i => i.ToArg()).ToList() } };
	}
}
