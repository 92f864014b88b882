// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.util;

namespace RenmeNia.API.client
{
	/// <summary>A user of a model: names, password and the roles the user may take.</summary>
	public class InoUser
	{
		public InoUser() { }

		public InoUser(string domain, string systemLoginName, string displayName, string modelLoginName, string email, string password)
		{
			Domain = domain; SystemLoginName = systemLoginName; DisplayName = displayName; Name = modelLoginName; Email = email; Password = password;
		}

		public string Email { get; set; }
		public string Name { get; set; }
		public string Password { get; set; }
		public string Domain { get; set; }
		public string SystemLoginName { get; set; }
		public string ModelLoginName { get => _modelLoginName ?? Name; set => _modelLoginName = value; }
		private string _modelLoginName;
		public string DisplayName { get; set; }
		public bool IsDisabled { get; set; }
		public List<string> Roles { get; } = new List<string>();
		public string RecentRole { get; set; }

		/// <summary>The user this machine's account stands for.</summary>
		public static InoUser CreateSystemUser() => new InoUser { Name = SystemUtils.SystemUser, SystemLoginName = SystemUtils.SystemUser, Domain = SystemUtils.Domain, DisplayName = SystemUtils.SystemUserDisplayName };

		public override string ToString() => Name;

		public string DomainSystemLogin => Domain + "\\" + SystemLoginName;
	}
}
