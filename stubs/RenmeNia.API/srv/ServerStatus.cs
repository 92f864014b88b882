// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;

namespace RenmeNia.API.srv
{
	/// <summary>State flags of a repository server.</summary>
	[Flags]
	public enum ServerStatus : long
	{
		None = 0,
		Running = 1L << 0,
		Run = Running,
		IsAccessible = 1L << 1,
		CanBeConnected = 1L << 2,
		Load = 1L << 3,
		MODEL_LOAD = Load,
		Lock = 1L << 4,
		MODEL_DATABASE_LOCK_READ = 1L << 5,
		MODEL_DATABASE_LOCK_READ_WRITE = 1L << 6,
		Shutdown = 1L << 7,
		MODEL_SHUTDOWN = Shutdown,
		Update = 1L << 8,
		UPDATE = Update,
		Recover = 1L << 9,
		DATABASE_RECOVER = Recover,
		Maintenance = 1L << 10,
		COMPANY = 1L << 11,
		ForceNonRestAccess = 1L << 12,
		GUEST_DISABLED = 1L << 13,
		USER_DISABLED = 1L << 14,
		HBiR = 1L << 15,
		PRINT_SVG_DISABLED = 1L << 16,
		PrivateCloudPending = 1L << 17,
		PrivateUnknownHost = 1L << 18,
	}
}
