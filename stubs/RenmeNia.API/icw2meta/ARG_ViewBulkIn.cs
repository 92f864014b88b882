// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_ViewBulkIn
	{
		public List<ELElement> SeqElem { get; set; } = new List<ELElement>();
		public ARG_View ValView { get; set; }
	}
}
