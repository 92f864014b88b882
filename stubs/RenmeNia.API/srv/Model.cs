// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;

namespace RenmeNia.API.srv
{
	/// <summary>
	/// A model in a repository. Log-in checks the user, role and password against the users the
	/// model holds (<see cref="GetUsers"/> hands out the model's own list) and the model
	/// administrator's password.
	/// </summary>
	public class Model : SrvContext
	{
		private readonly List<InoUser> _users = new List<InoUser>();

		public Model(RepositoryServer server, string name, K_ADMODEL modelType)
		{
			Server = server;
			Name = name;
			ModelType = modelType;
			Connection = server != null ? new SrvConnection(server) : null;
		}

		public RepositoryServer Server { get; }
		public string Name { get; private set; }
		public string UUID { get; } = Guid.NewGuid().ToString();
		public string Description { get; set; }
		public string IconName { get; set; }
		public K_ADMODEL ModelType { get; }
		public string VersionName => XmlInfo?.VersionName;
		public ModelXmlInfo XmlInfo { get; set; }
		public bool IsVersionModel => XmlInfo != null;
		public bool IsVersionModelBackup { get; set; }
		public bool IsSingleSignOn => Server?.IsSingleSignOn ?? false;

		/// <summary>Password of the model administrator; null or empty lets the administrator in without one.</summary>
		public string AdminPassword { get; set; }
		public string GuestPassword { get; set; }
		/// <summary>System users who may take the model administrator's rights.</summary>
		public List<string> AdminUsers { get; } = new List<string>();
		public bool AdminLoginAllowed { get; set; } = true;
		public bool NormalLoginAllowed { get; set; } = true;
		public bool GuestLoginAllowed { get; set; }
		public bool LoginAllowed => AdminLoginAllowed || NormalLoginAllowed || GuestLoginAllowed;

		public void Rename(string name) { Name = name; }

		/// <summary>The model's users; what a caller adds here can log in.</summary>
		public List<InoUser> GetUsers(bool withDisabled = true) => withDisabled ? _users : _users.Where(u => !u.IsDisabled).ToList();

		/// <summary>The roles the user may take (null: the system user); the last role used comes back in recentRole.</summary>
		public List<string> GetUserRoleList(InoUser user, out string recentRole)
		{
			user = user == null ? FindUser(util.SystemUtils.SystemUser) : FindUser(user.Name) ?? user;
			recentRole = user?.RecentRole;
			return user == null ? new List<string>() : new List<string>(user.Roles);
		}

		private InoUser FindUser(string name) => _users.FirstOrDefault(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(u.ModelLoginName, name, StringComparison.OrdinalIgnoreCase));

		public SrvLogin LoginUser(string userName, string password, string roleName)
		{
			if (!NormalLoginAllowed)
				throw new SrvErrorException("Login of users is not allowed for model '" + Name + "'.");
			var user = FindUser(userName);
			if (user == null || !string.Equals(user.Password ?? string.Empty, password ?? string.Empty, StringComparison.Ordinal))
				throw new SrvErrorException("Unknown user or wrong password.");
			if (string.IsNullOrEmpty(roleName))
				roleName = user.RecentRole ?? user.Roles.FirstOrDefault();
			if (roleName == null || !user.Roles.Contains(roleName))
				throw new SrvErrorException("User '" + user.Name + "' has no role '" + roleName + "'.");
			user.RecentRole = roleName;
			return SetLogin(new ADLogin(user, roleName, K_LOGSTATUS.User));
		}

		/// <summary>Logs the system user in (single sign-on), in the given or the last role.</summary>
		public SrvLogin LoginUser(string roleName = null) => LoginUser(util.SystemUtils.SystemUser, FindUser(util.SystemUtils.SystemUser)?.Password, roleName);

		public SrvLogin LoginModelAdmin(string password)
		{
			if (!AdminLoginAllowed || !string.IsNullOrEmpty(AdminPassword) && AdminPassword != password)
				throw new SrvErrorException("Login as model administrator refused.");
			return SetLogin(new ADLogin(null, null, K_LOGSTATUS.ModelAdmin));
		}

		/// <summary>Without a password: only under single sign-on (or when the model's administrator has none).</summary>
		public SrvLogin LoginModelAdmin(bool askPassword = false) => LoginModelAdmin(IsSingleSignOn ? AdminPassword : null);

		public SrvLogin LoginModelGuest(string password)
		{
			if (!GuestLoginAllowed || !string.IsNullOrEmpty(GuestPassword) && GuestPassword != password)
				throw new SrvErrorException("Login as guest refused.");
			return SetLogin(new ADLogin(null, null, K_LOGSTATUS.Guest));
		}

		/// <summary>Switches the logged-in user into (login true) or out of the administrator's rights.</summary>
		public void LoginSuperUser(bool login, string password)
		{
			if (Login == null)
				throw new SrvErrorException("Not logged in.");
			if (login && !string.IsNullOrEmpty(AdminPassword) && AdminPassword != password)
				throw new SrvErrorException("Wrong password.");
			Login.LoginId.IsSuperUser = login;
		}

		/// <summary>Uses the session that already exists, if any.</summary>
		public bool TryReLogin(K_LOGINKIND kind, string userName = null) => TryReLogin(userName);

		public bool TryReLogin(string userName)
		{
			var id = Login?.LoginId;
			return id != null && (userName == null || string.Equals(id.MdlUser?.Name, userName, StringComparison.OrdinalIgnoreCase));
		}

		public void ResetHasLogin() => Login = null;

		public void Logout(bool closeConnection = false) => Login = null;

		private SrvLogin SetLogin(ADLogin id)
		{
			Server?.CheckRunning();
			id.Model = this;
			Login = new excellence.ExcellenceLogin(id);
			return Login;
		}

		/// <summary>The roles a user may take.</summary>
		public List<string> GetRolesForUser(string userName) => FindUser(userName)?.Roles.ToList() ?? new List<string>();

		/// <summary>The log-ins to the model (this client's, while logged in).</summary>
		public List<ADLogin> Logins => Login != null ? new List<ADLogin> { Login.LoginId } : new List<ADLogin>();
	}
}
