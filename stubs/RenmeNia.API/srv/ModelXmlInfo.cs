// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;

namespace RenmeNia.API.srv
{
	/// <summary>Version facts of a version model.</summary>
	public class ModelXmlInfo
	{
		public string VersionName { get; set; }
		public string VersionUUID { get; set; } = Guid.NewGuid().ToString();
		public string VersionDescription { get; set; }
		public string ParentVersionUUID { get; set; }
		public string CreatedBy { get; set; }
		/// <summary>UTC milliseconds since 1970, as the agent gives them.</summary>
		public long CreatedAt { get; set; } = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		public string StartedBy { get; set; }
		/// <summary>UTC milliseconds since 1970; 0 while the version model has not been started.</summary>
		public long StartedAt { get; set; }
		public string XmlInfo { get; set; }
	}
}
