// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2class;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.icw2meta
{
	public class ARG_VAttrStringValue
	{
		public bool HasAccess { get; set; }
		public bool IsMultiLineString { get; set; }
		public K_LOCKSTATUS KLockStatus { get; set; }
		public K_VATTR KVAttr { get; set; }
		public ADM2AttrModifyAble OhElem { get; set; }
		public string StrValue { get; set; }
	

		public ARG_VAttrStringValue() { }

		public ARG_VAttrStringValue(K_VATTR vattr, string value, bool throwOnWrongName = true, ELElement pContainingElement = null, bool unlockThisAttr = false, K_LOCKSTATUS desiredAccess = default(K_LOCKSTATUS))
		{
			KVAttr = vattr; StrValue = value; KLockStatus = desiredAccess; OhElem = pContainingElement as ADM2AttrModifyAble;
		}
	}
}
