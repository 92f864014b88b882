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
		public DateTime CreatedAt { get; set; } = DateTime.Now;
		public string StartedBy { get; set; }
		public DateTime StartedAt { get; set; }
		public string XmlInfo { get; set; }
	}
}
