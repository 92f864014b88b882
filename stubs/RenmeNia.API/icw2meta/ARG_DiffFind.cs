// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_DiffFind
	{
		public List<ARG_DiffMap> SeqMappedInstances { get; set; } = new List<ARG_DiffMap>();
	}
}
