// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2class;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.icw2meta
{
	public class ARG_IRefM2ClassificationSpecification
	{
		public List<ARG_IRefStereotypeSpecification> SeqStereoSpec { get; set; } = new List<ARG_IRefStereotypeSpecification>();
		public bool UseNotMode { get; set; }
		public ARG_IRefM2ClassSpecification ValM2ClassSpec { get; set; }
	}
}
