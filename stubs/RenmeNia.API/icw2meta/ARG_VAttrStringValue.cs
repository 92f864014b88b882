// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_VAttrStringValue
	{
		public bool HasAccess { get; set; }
		public bool IsMultiLineString { get; set; }
		public K_LOCKSTATUS KLockStatus { get; set; }
		public K_VATTR KVAttr { get; set; }
		public ADClientAble OhElem { get; set; }
		public string StrValue { get; set; }

		public ARG_VAttrStringValue() { }

		public ARG_VAttrStringValue(K_VATTR vattr, string value, bool throwOnWrongName = true, ELElement pContainingElement = null, bool unlockThisAttr = false, K_LOCKSTATUS desiredAccess = default(K_LOCKSTATUS))
		{
			KVAttr = vattr; StrValue = value; KLockStatus = desiredAccess; OhElem = pContainingElement as ADClientAble;
		}
	}
}
