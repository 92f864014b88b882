// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_XBrowserOut
	{
		public List<ARG_XBrowserNodeRep> SeqNode { get; set; } = new List<ARG_XBrowserNodeRep>();

		public List<string> SeqBitmap { get; set; } = new List<string>();
	}
}
