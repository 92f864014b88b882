// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_TabElement
	{
		public ADM2AttrModifyAble OhElem { get; set; }
		public List<ARG_TabCell> SeqCell { get; set; } = new List<ARG_TabCell>();
		public string StrDisplayBitmap { get; set; }
		public string StrDisplayType { get; set; }
		public string StrInfoCreate { get; set; }
		public string StrInfoModify { get; set; }
		public string StrName { get; set; }
		public string StrNameNamespace { get; set; }
		public string StrQualifiedNamespace { get; set; }
		public string StrUUID { get; set; }
	}
}
