// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_MMEvalSequence
	{
		public K_ENGINEERING KEngineering { get; set; }
		public List<ARG_MMEvalAction> Seq { get; set; } = new List<ARG_MMEvalAction>();
	}
}
