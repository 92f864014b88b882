// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>Attributes with a fixed meaning.</summary>
	public static class MM2ElemConstants
	{
		public static readonly K_VATTR PropID_CReferencedByHistory = (K_VATTR)100001;
		public static readonly K_VATTR PropID_CReferencesHistory = (K_VATTR)100002;
	}
}
