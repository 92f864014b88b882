// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	/// <summary>Who is logged in to a model, in which role.</summary>
	public class ADLogin : ADM2AttrModifyAble
	{
		internal ADLogin(InoUser user, string roleName, K_LOGSTATUS status)
		{
			User = user;
			RoleName = roleName;
			LogStatus = status;
			if (user != null)
				MdlUser = new ADMdlUser(user);
			else if (status == K_LOGSTATUS.ModelAdmin)
				MdlAdmin = new ADMdlAdmin();
		}

		public InoUser User { get; }
		public Model Model { get; internal set; }
		public string RoleName { get; private set; }
		public K_LOGSTATUS LogStatus { get; }
		public ADMdlUser MdlUser { get; }
		public ADMdlAdmin MdlAdmin { get; }
		public bool IsSuperUser { get; internal set; }
		public override string DisplayName => MdlUser?.DisplayName ?? MdlAdmin?.DisplayName ?? LogStatus.ToString();

		/// <summary>The language the login shows the model in.</summary>
		public void SetDisplayLocale(MM2Locale locale) => Locale = locale;
		/// <summary>Whether the login's role in the model gives it the operation mode.</summary>
		public bool HasOperationMode(K_OPERATIONMODE mode) =>
			Model?.AsExcellenceModel?.ModelRoot.GetOwnedUsrRole().FirstOrDefault(r => r.Name == RoleName)?.OperationMode.HasFlag(mode) ?? false;
		public ADLogin GetLoginCache() => this;

		public ADLoginAble LoginAble => (ADLoginAble)MdlUser ?? MdlAdmin;
		public string UserName => User?.Name;

		public string HostDisplay => util.SystemUtils.FQHostName;

		/// <summary>The roles of the logged-in user whose names match the pattern (none for the model administrator).</summary>
		public ARG_ADMdlUserListRole GetListRole(string pattern) => MdlUser?.GetListRole(pattern) ?? new ARG_ADMdlUserListRole(new List<ADUsrRole>(), null);

		/// <summary>Gives up the locks this login holds on the elements; null: on every element of the model.</summary>
		public void UnlockCmd(IEnumerable<ADClientAble> elements)
		{
			if (elements != null)
				ADLockAbleHelper.UnlockCmd(Model, elements);
			else if (Model != null)
				foreach (var e in Model.Elements.Values.OfType<ADLockAble>().Where(l => l.HasOwnLock).ToList())
					e.Unlock();
		}

		/// <summary>Gives up the locks this login holds on the elements and on everything they contain.</summary>
		public void UnlockRecursive(List<ADClientAble> elements)
		{
			foreach (var e in elements)
			{
				e.UnlockUnit();
				foreach (var d in e.OwnedTransitive().OfType<ADLockAble>())
					d.Unlock();
			}
		}

		/// <summary>Changes the role of the logged-in user to another of the user's roles.</summary>
		public void ModifyRole(string role)
		{
			if (User == null || !User.Roles.Contains(role))
				throw new SrvErrorException("Role '" + role + "' is not allowed.");
			RoleName = role;
			User.RecentRole = role;
		}
	}
}
