// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>What the client shows of an element, taken from the element when asked.</summary>
	public class ARG_ElementCache
	{
		public ARG_ElementCache(ELElement element)
		{
			Element = element;
			DisplayName = element.DisplayName;
			DisplayBitmap = element.DisplayBitmap;
			NamespaceName = (element.OwnerElement)?.DisplayName;
			UnitToLock = element.Unit;
			ValLockable = new ARG_LockableCache(UnitToLock);
		}

		public ELElement Element { get; }
		public string DisplayName { get; }
		public string DisplayBitmap { get; }
		public string DisplayColor { get; set; }
		public string NamespaceName { get; }
		public ADLockAble UnitToLock { get; }
		public ARG_LockableCache ValLockable { get; }
	}
}
