// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_XBrowserNodeRep
	{
		public bool IsLeaf { get; set; }
		public ADM2AttrModifyAble OhElem { get; set; }
		public List<ARG_XTextRep> SeqText { get; set; } = new List<ARG_XTextRep>();
		public System.DateTime TimeCreation { get; set; }
		public System.DateTime TimeModification { get; set; }

		public int IdxBitmap { get; set; }
		public ADM2AttrModifyAble OhThis { get; set; }
		public string StrValue { get; set; }
	}
}
