// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_MMMenuOut
	{
		public List<ARG_MMMenuItemOut> Seq { get; set; } = new List<ARG_MMMenuItemOut>();
	}
}
