// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_IRefM2ClassificationSpecification
	{
		public List<ARG_IRefStereotypeSpecification> SeqStereoSpec { get; set; } = new List<ARG_IRefStereotypeSpecification>();
		public bool UseNotMode { get; set; }
		public ARG_IRefM2ClassSpecification ValM2ClassSpec { get; set; }
	}
}
