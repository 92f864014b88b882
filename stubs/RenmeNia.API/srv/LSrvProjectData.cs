// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.client;

namespace RenmeNia.API.srv
{
	/// <summary>A project of a licence server: its repositories and agents.</summary>
	public class LSrvProjectData
	{
		public LSrvProjectData(LicenseServer licSrv, string name)
		{
			LicSrv = licSrv;
			Name = name;
		}

		public LicenseServer LicSrv { get; }
		public string Name { get; }
		public string DisplayName => Name.Trim();
		public InoHost InoHost => LicSrv.InoHost;
		public bool IsMainLicSrv => string.IsNullOrEmpty(LicSrv.MainInohost) || LicSrv.InoHost.IsEqual(LicSrv.MainInohost);
		public bool IsReachable => LicSrv.IsRunning;
		public InoVersion Version { get; set; } = new InoVersion(null);
		public List<RepositoryServer> RepositoryList { get; } = new List<RepositoryServer>();
		public List<InoProgramAgent> AgentList { get; } = new List<InoProgramAgent>();

		public bool IsExtern { get; set; }
	}
}
