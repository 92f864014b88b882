// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;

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

		public ARG_XTextRep() { }

		public ARG_XTextRep(K_TEXT_REP kText, string text, ARG_XColorRep color, ARG_XFontRep font, bool underline, bool hardWrap, List<ARG_VAttrStringValue> attributes, bool readOnly)
		{
			KText = kText; StrText = text; ValColor = color; ValFont = font; BUnderline = underline; BHardWrap = hardWrap; SeqAttr = attributes; IsReadOnly = readOnly;
		}

		public bool IsReadOnly { get; set; }
	}
}
