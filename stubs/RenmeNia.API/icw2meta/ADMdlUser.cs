// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.client;

namespace RenmeNia.API.icw2meta
{
	/// <summary>A user of a model as an element of the model.</summary>
	public class ADMdlUser : ADM2AttrModifyAble
	{
		public ADMdlUser() { }
		public ADMdlUser(InoUser user) { User = user; Name = user.Name; }

		public InoUser User { get; }
		public override string DisplayName => User?.DisplayName ?? Name;

		public ARG_ADMdlUserListRole GetListRole(string pattern) => new ARG_ADMdlUserListRole(GetUsrRoleByPattern(pattern), User?.RecentRole);

		/// <summary>The user's roles whose names match the pattern ("*" and "?" as wildcards).</summary>
		public List<ADUsrRole> GetUsrRoleByPattern(string pattern) =>
			(User?.Roles ?? new List<string>()).Where(r => Wildcard.IsMatch(r, pattern)).Select(r => new ADUsrRole { Name = r }).ToList();
	}
}
