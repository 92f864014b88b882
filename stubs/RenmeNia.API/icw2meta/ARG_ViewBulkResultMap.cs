// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_ViewBulkResultMap
	{
		public ADM2AttrModifyAble OhElem { get; set; }
		public List<ELElement> SeqResult { get; set; } = new List<ELElement>();
	}
}
