// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv.excellence;

namespace RenmeNia.API.srv
{
	/// <summary>
	/// A repository server known to a licence server: its address, its state and the models it
	/// holds in memory.
	/// </summary>
	public class RepositoryServer : InoProgram
	{
		private static int _statusCacheTime;

		public RepositoryServer(LicenseServer licenseServer, string name, string hostName, int port)
			: base(licenseServer?.InoHost, hostName, port, 0)
		{
			LicenseServer = licenseServer;
			Name = name;
			Connection = new SrvConnection(this);
			_session = new RepositorySession(this);
			Status = ServerStatus.Running | ServerStatus.IsAccessible | ServerStatus.CanBeConnected;
		}

		public LicenseServer LicenseServer { get; }
		public string Name { get; private set; }
		public string FullName => HostName + "." + Port + "/" + Name;
		public string Uuid { get; } = Guid.NewGuid().ToString();
		public string InoPrjUuid { get => InoPrjUUID; set => InoPrjUUID = value; }
		public SrvConnection Connection { get; }

		/// <summary>The log-in of the repository administrator, while logged in.</summary>
		public SrvLogin Login { get => _session.Login; private set => _session.Login = value; }
		public bool HasLogin => Login != null;

		private readonly RepositorySession _session;

		/// <summary>The server as a session (for the calls that take one).</summary>
		public static explicit operator SrvContext(RepositoryServer server) => server?._session;

		/// <summary>The session on a repository server itself.</summary>
		internal class RepositorySession : SrvContext
		{
			public RepositorySession(RepositoryServer server) { Server = server; Connection = server.Connection; }

			public RepositoryServer Server { get; }
		}
		public InoVersion Version { get; set; } = new InoVersion(null);
		public string RelRepositoryPath { get; set; }
		public ServerStatus Status { get; set; }
		public bool IsLocal => util.SystemUtils.IsLocalHost(HostName);
		public bool IsPrivate { get; set; }
		public bool IsCompany => Status.HasFlag(ServerStatus.COMPANY);
		public bool IsReadOnly { get; set; }
		public bool IsSingleSignOn { get; set; }
		public bool IsReachable => Status.HasFlag(ServerStatus.Running);
		public string NotReachableText => IsReachable ? null : "Repository server '" + Name + "' is not running.";
		public bool IsVersionModel => Models.Any(m => m.IsVersionModel);
		public List<Model> Models { get; } = new List<Model>();
		public bool IsConnected { get; private set; }

		/// <summary>Password of the repository administrator; null or empty lets the administrator in without one.</summary>
		public string AdminPassword { get; set; }
		/// <summary>System users who may take the repository administrator's rights.</summary>
		public List<string> AdminUsers { get; } = new List<string>();
		public bool UserHasAdminPrivileges => HasLogin || AdminUsers.Contains(util.SystemUtils.SystemUser, StringComparer.OrdinalIgnoreCase);
		public bool UserHasVersionPrivileges => UserHasAdminPrivileges || LicenseServer != null && Models.Any(m => LicenseServer.ChkVersionAdmin(m.Name));

		public static void SetStatusCacheTime(int seconds) => _statusCacheTime = seconds;

		internal void CheckRunning()
		{
			if (!IsReachable)
				throw new SrvExceptionNotRunning(NotReachableText);
		}

		public void Connect() { CheckRunning(); IsConnected = true; }
		public void Disconnect() => IsConnected = false;

		public void RepositoryAdminLogin(string password = null)
		{
			CheckRunning();
			if (!string.IsNullOrEmpty(AdminPassword) && AdminPassword != password)
				throw new SrvErrorException("Login as repository administrator refused.");
			Login = new excellence.ExcellenceLogin(new icw2meta.ADLogin(null, null, K_LOGSTATUS.ActSrv));
		}

		public void Logout() => Login = null;

		/// <summary>Creates a model (the repository administrator must be logged in).</summary>
		public Model CreateModel(string name, K_ADMODEL modelType, string fromZipFile = null)
		{
			if (!HasLogin)
				throw new SrvErrorException("Repository administrator login needed.");
			if (Models.Any(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)))
				throw new SrvErrorException("Model '" + name + "' exists.");
			if (fromZipFile != null && !File.Exists(fromZipFile))
				throw new SrvErrorException("File '" + fromZipFile + "' not found.");
			var model = modelType == K_ADMODEL.Excellence ? new ExcellenceModel(this, name) : new Model(this, name, modelType);
			Models.Add(model);
			return model;
		}

		/// <summary>Writes the server's state (kept in memory here).</summary>
		public void Update() => CheckRunning();

		public void Shutdown()
		{
			foreach (var m in Models)
				m.Logout();
			Login = null;
			IsConnected = false;
			Status = ServerStatus.Shutdown;
		}

		public void Rename(string name) => Name = name;
		public override string ToString() => Name;

		public bool IsUsable => IsReachable;

		public Model GetModel(string name, K_ADMODEL modelType) =>
			Models.FirstOrDefault(m => m.ModelType == modelType && string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));

		/// <summary>The repository administrator's log-in, while logged in.</summary>
	}
}
