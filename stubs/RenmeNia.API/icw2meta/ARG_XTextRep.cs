// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2class;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.icw2meta
{
	public class ARG_XTextRep
	{
		public bool BHardWrap { get; set; }
		public bool BUnderline { get; set; }
		public K_TEXT_REP KText { get; set; }
		public List<ARG_VAttrStringValue> SeqAttr { get; set; } = new List<ARG_VAttrStringValue>();
		public string StrText { get; set; }
		public ARG_XColorRep ValColor { get; set; }
		public ARG_XFontRep ValFont { get; set; }
	}
}
