// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2class;

namespace RenmeNia.API.icw2meta
{
	public class ARG_VisibleTemplateTypes
	{
		public List<ARG_TemplateElement> SeqType { get; set; } = new List<ARG_TemplateElement>();
	}
}
