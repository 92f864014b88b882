// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_IRefRestriction
	{
		public List<ARG_IRefM2ClassificationSpecification> SeqClassSpec { get; set; } = new List<ARG_IRefM2ClassificationSpecification>();
		public bool UseAndMode { get; set; }
	}
}
