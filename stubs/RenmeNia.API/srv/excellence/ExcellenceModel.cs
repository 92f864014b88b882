// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;

namespace RenmeNia.API.srv.excellence
{
	/// <summary>A model of the common kind: it has a root element under which its content lives.</summary>
	public class ExcellenceModel : Model
	{
		public ExcellenceModel(RepositoryServer server, string name) : base(server, name, K_ADMODEL.Excellence)
		{
			ModelRoot = Add(new ADModel());
			ModelRoot.Name = name;
		}

		public override ExcellenceModel AsExcellenceModel => this;
		public ADModel ModelRoot { get; }

		/// <summary>True when the logged-in user holds the model administrator's rights, or this machine's user is one of the model's administrators.</summary>
		public bool UserHasAdminPrivileges =>
			Login?.LoginId is ADLogin id && (id.MdlAdmin != null || id.IsSuperUser) || AdminUsers.Contains(util.SystemUtils.SystemUser, System.StringComparer.OrdinalIgnoreCase);

		public void GetAllowedLogins(out ARG_LoginAllow usersAllowed, out ARG_LoginAllow guestAllowed)
		{
			usersAllowed = new ARG_LoginAllow(NormalLoginAllowed, NormalLoginAllowed ? null : "Login of users is not allowed.");
			guestAllowed = new ARG_LoginAllow(GuestLoginAllowed, GuestLoginAllowed ? null : "Login as guest is not allowed.");
		}

		public bool UseRecentChangeSet { get; set; }
		public bool UserHasApiAdminPrivileges => UserHasAdminPrivileges;

		/// <summary>Copies the model's content into a new backup model of the version on the server.</summary>
		public ARG_CreateRepository VersionCreateBackup(RepositoryServer server, string versionName, string description)
		{
			var backup = (ExcellenceModel)server.CreateModel(Name + "_" + versionName, K_ADMODEL.Excellence);
			backup.IsVersionModelBackup = true;
			backup.XmlInfo = new ModelXmlInfo { VersionName = versionName, VersionDescription = description, ParentVersionUUID = XmlInfo?.VersionUUID, CreatedBy = Login?.LoginId?.DisplayName };
			foreach (var e in ModelRoot.Owned.ToList())
				Copy(e, backup, backup.ModelRoot);
			return new ARG_CreateRepository { RepositoryPathBelowInoprj = server.Name + "/" + backup.Name };
		}

		private static void Copy(ELElement source, SrvContext target, ELElement owner)
		{
			var copy = (ELElement)Activator.CreateInstance(source.GetType());
			copy.UUID = source.UUID;
			copy.Stereotype = source.Stereotype;
			foreach (var v in source.Values)
				copy.Values[v.Key] = v.Value;
			foreach (var v in source.DefValues)
				copy.DefValues[v.Key] = v.Value;
			target.Add(copy, owner);
			foreach (var child in source.Owned.ToList())
				Copy(child, target, copy);
		}
	}
}
