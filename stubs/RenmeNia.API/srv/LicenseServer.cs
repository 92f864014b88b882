// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using RenmeNia.API.client;
using RenmeNia.API.srv.protocol;

namespace RenmeNia.API.srv
{
	/// <summary>
	/// The licence server of an INOHOST address: it knows the repository servers, agents and
	/// projects registered with it, the user configuration and the processes it watches. It grants
	/// no licence: every licence request is refused, whatever key, setting or date is given.
	/// </summary>
	public class LicenseServer
	{
		/// <summary>Licensed features.</summary>
		public enum License
		{
			None,
			MappingEditor,
			PM,
		}

		private static readonly Dictionary<string, LicenseServer> Servers = new Dictionary<string, LicenseServer>(StringComparer.OrdinalIgnoreCase);
		private readonly List<string> _userConfProtocol = new List<string>();
		private XmlDocument _userConfiguration;

		private LicenseServer(InoHost inoHost) { InoHost = inoHost; }

		/// <summary>The licence server of the address (null or empty: INOHOST of the environment).</summary>
		public static LicenseServer GetLicenseServer(InoHost inoHost) => GetLicenseServer(inoHost?.InoHostStr);

		public static LicenseServer GetLicenseServer(string inoHost = null)
		{
			var host = new InoHost(inoHost);
			lock (Servers)
			{
				if (!Servers.TryGetValue(host.InoHostStr, out var server))
					Servers[host.InoHostStr] = server = new LicenseServer(host);
				return server;
			}
		}

		public InoHost InoHost { get; }
		public string Host => InoHost.Name;
		public int Port => InoHost.Port;
		public string MainInohost { get; set; }
		public bool IsRunning { get; set; } = true;
		public string UserToken { get; set; }
		public string Bus { get; set; }
		/// <summary>The hub of this address: the one that answers two ports above it (where the server stand-in runs it); null while none answers.</summary>
		public InoProgramHub Hub
		{
			get
			{
				try
				{
					using (var client = new System.Net.Sockets.TcpClient())
						if (client.ConnectAsync(Host, Port + 2).Wait(1000))
							return new InoProgramHub(InoHost, Host, Port + 2, 0);
				}
				catch (Exception)
				{
					// nothing answers there
				}
				return null;
			}
		}
		public InoProgramNotify Notify { get; set; }
		public TranslationKey TranslationKey { get; set; }
		public InoSubscriptionUser SubscriptionUser { get; private set; }

		public List<RepositoryServer> RepositoryServers { get; } = new List<RepositoryServer>();
		public List<InoProgramAgent> Agents { get; } = new List<InoProgramAgent>();
		public List<LSrvProjectData> Projects { get; } = new List<LSrvProjectData>();
		/// <summary>Version administrators: "model" -> user names.</summary>
		public Dictionary<string, List<string>> VersionAdmins { get; } = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
		public List<string> EnvironRightUsers { get; } = new List<string>();
		public List<string> UserRightUsers { get; } = new List<string>();

		/// <summary>Registers a repository server with this licence server.</summary>
		public RepositoryServer AddServer(string name, string hostName, int port)
		{
			var server = new RepositoryServer(this, name, hostName, port);
			lock (RepositoryServers)
				RepositoryServers.Add(server);
			return server;
		}

		public List<RepositoryServer> GetServerList(bool contactBus) => GetServerList(null, contactBus);

		public List<RepositoryServer> GetServerList(InoVersion version, bool contactBus)
		{
			CheckRunning();
			lock (RepositoryServers)
				return RepositoryServers.Where(s => version == null || s.Version.IsEqual(version, true)).ToList();
		}

		public RepositoryServer FindServer(string name, bool refresh = false)
		{
			lock (RepositoryServers)
				return RepositoryServers.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		public List<InoProgramAgent> GetAgentList(bool refresh = false) { CheckRunning(); return Agents.ToList(); }

		public LSrvProjectData ProjectGetData(string name) => Projects.FirstOrDefault(p => string.Equals(p.Name.Trim(), name?.Trim(), StringComparison.OrdinalIgnoreCase));

		public List<LSrvProjectData> ProjectGetDataList(bool onlyReachable, InoVersion version = null) =>
			Projects.Where(p => (!onlyReachable || p.IsReachable) && (version == null || p.Version.IsEqual(version, true))).ToList();

		private string CurrentUser => SubscriptionUser?.Name ?? util.SystemUtils.SystemUser;
		public bool ChkVersionAdmin(string modelName) => VersionAdmins.TryGetValue(modelName, out var users) && users.Contains(CurrentUser, StringComparer.OrdinalIgnoreCase);
		public bool ChkVersMdlAdmin(string modelName, string repositoryName, string versionName) => ChkVersionAdmin(modelName) && FindServer(repositoryName) != null;
		public List<string> GetVersRoleList(string repositoryName, string modelName, int kind, string versionName) =>
			ChkVersMdlAdmin(modelName, repositoryName, versionName) ? new List<string> { "Admin" } : new List<string>();

		public bool HasUserEnvironRight() => EnvironRightUsers.Contains(CurrentUser, StringComparer.OrdinalIgnoreCase);
		public bool HasUserUserRight() => UserRightUsers.Contains(CurrentUser, StringComparer.OrdinalIgnoreCase);

		public XmlDocument GetUserConfiguration(bool closeConnection = false)
		{
			var doc = new XmlDocument();
			if (_userConfiguration != null)
				doc.LoadXml(_userConfiguration.OuterXml);
			else
				doc.AppendChild(doc.CreateElement("UserConfig"));
			return doc;
		}

		public void ReplaceUserConfiguration(XmlDocument doc, bool closeConnection = false) => _userConfiguration = (XmlDocument)doc.Clone();

		/// <summary>Adds the document element's children to what is stored.</summary>
		public void MergeUserConfiguration(XmlDocument doc, bool closeConnection = false)
		{
			if (_userConfiguration?.DocumentElement == null || doc.DocumentElement == null)
			{
				ReplaceUserConfiguration(doc);
				return;
			}
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
				_userConfiguration.DocumentElement.AppendChild(_userConfiguration.ImportNode(node, true));
		}

		public void AddUserConfProtocol(string text) => _userConfProtocol.Add(text);
		public IReadOnlyList<string> UserConfProtocol => _userConfProtocol;

		public void SetSubscriptionUser(InoSubscriptionUser user) => SubscriptionUser = user;

		public void RemoveProcess(string hostName, string ipAdr, int pid)
		{
			lock (RepositoryServers)
				RepositoryServers.RemoveAll(s => s.Pid == pid && string.Equals(s.HostName, hostName, StringComparison.OrdinalIgnoreCase));
			Agents.RemoveAll(a => a.Pid == pid && string.Equals(a.HostName, hostName, StringComparison.OrdinalIgnoreCase));
		}

		public void CloseConnection() { }

		private void CheckRunning()
		{
			if (!IsRunning)
				throw new LicSrvErrorException("Licence server " + InoHost + " is not running.");
		}

		#region Licences: always refused
		public bool IsRegistered => false;
		public bool IsLicenseAvailable(License license) => false;
		public void Lock(License license) => throw Refused();

		/// <summary>Registers a program for a licence: refused.</summary>
		public void Register(InoProgram.ProgType progType, License license) => throw Refused();
		/// <summary>Gives back the licence a model's login holds: none was granted, so there is nothing to give back.</summary>
		public void Unlock(Model model) { }

		/// <summary>Gives back the program's seat: none was granted, so there is nothing to give back.</summary>
		public void Unregister() { }

		/// <summary>The editions whose licences are installed: none.</summary>
		public List<string> GetInstalledEditions() => new List<string>();
		/// <summary>The expiry date of an edition's licence: refused, none is installed.</summary>
		public string GetExpiredDate(string edition) => throw Refused();

		private LicSrvErrorException Refused() => new LicSrvErrorException("The licence server " + InoHost + " grants no licence.");
		#endregion

		/// <summary>The users known to the licence server.</summary>
		public List<InoUser> Users { get; } = new List<InoUser>();
		public List<InoUser> GetUserList() => Users.ToList();
		public bool IsMainLicSrv => string.IsNullOrEmpty(MainInohost) || InoHost.IsEqual(MainInohost);
		public bool IsDemo => false;
	}
}
