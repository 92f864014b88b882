// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_VisibleTypes
	{
		public List<ARG_TypeModelProfile> SeqModel { get; set; } = new List<ARG_TypeModelProfile>();
		public List<ARG_TypeStereotype> SeqStereotype { get; set; } = new List<ARG_TypeStereotype>();
		public List<ARG_TypeElement> SeqType { get; set; } = new List<ARG_TypeElement>();
	}
}
