// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2meta
{
	/// <summary>Lock state of a lock unit as the client shows it.</summary>
	public class ARG_LockableCache
	{
		public ARG_LockableCache(ADLockAble unit)
		{
			HasLock = unit?.LockedBy != null;
			HasOwnLock = unit != null && unit.HasOwnLock;
			LockName = unit?.LockedBy;
			HasAccess = unit == null || !HasLock || HasOwnLock;
			HasRead = true;
		}

		public bool HasAccess { get; }
		public bool HasRead { get; }
		public bool HasLock { get; }
		public bool HasOwnLock { get; }
		public string LockName { get; }
	}
}
