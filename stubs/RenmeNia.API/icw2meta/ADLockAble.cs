// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2meta
{
	/// <summary>An element that can be locked by one user at a time.</summary>
	public class ADLockAble : ADClientAble
	{
		/// <summary>Name of the user who holds the lock; null when unlocked.</summary>
		public string LockedBy { get; private set; }

		private string CurrentUser => (Context?.Login?.LoginId?.DisplayName) ?? util.SystemUtils.SystemUser;

		public bool HasClutch() => LockedBy != null;

		public void Lock()
		{
			if (LockedBy != null && LockedBy != CurrentUser)
				throw new srv.SrvErrorException("Locked by " + LockedBy + ".");
			LockedBy = CurrentUser;
		}

		public void Unlock()
		{
			if (LockedBy == CurrentUser)
				LockedBy = null;
		}

		internal bool HasOwnLock => LockedBy != null && LockedBy == CurrentUser;
	}
}
