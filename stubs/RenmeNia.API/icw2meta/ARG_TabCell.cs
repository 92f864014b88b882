// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_TabCell
	{
		public bool IsNull { get; set; }
		public bool IsReadOnly { get; set; }
		public K_TYPE KType { get; set; }
		public K_VATTR KVAttr { get; set; }
		public ADM2AttrModifyAble OhCell { get; set; }
		public ADM2AttrModifyAble OhValue { get; set; }
		public List<string> SeqRange { get; set; } = new List<string>();
		public string StrInfo { get; set; }
		public string StrName { get; set; }
		public string StrValue { get; set; }
	}
}
