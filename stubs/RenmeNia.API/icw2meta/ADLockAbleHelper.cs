// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	public static class ADLockAbleHelper
	{
		public static void LockCmd(SrvContext model, IEnumerable<ELElement> elements) => ELElementHelper.LockUnit(model, elements.ToList());

		public static void UnlockCmd(SrvContext model, IEnumerable<ELElement> elements)
		{
			foreach (var e in elements)
				e.UnlockUnit();
		}
	}
}
