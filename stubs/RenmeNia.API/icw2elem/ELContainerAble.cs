// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace RenmeNia.API.icw2elem
{
	public class ELContainerAble : ELContAsgnAble
	{
		/// <summary>Puts the owned elements into the given order; those not named keep their place after them.</summary>
		public void SetOwnedElementOrder(List<ELContAsgnAble> order)
		{
			var rest = Owned.Where(e => !order.Contains(e)).ToList();
			Owned.Clear();
			Owned.AddRange(order.Where(e => e.OwnerElement == this));
			Owned.AddRange(rest);
			Touch();
		}
	}
}
