// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_TypeModelProfile
	{
		public long IdModel { get; set; }
		public List<ARG_TypeNamespace> SeqProfile { get; set; } = new List<ARG_TypeNamespace>();
	}
}
