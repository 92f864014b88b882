// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_TextTransElem
	{
		public List<ARG_TextTransTextValue> SeqValue { get; set; } = new List<ARG_TextTransTextValue>();

		public ADM2AttrModifyAble OhElem { get; set; }
	}
}
