// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace RenmeNia.API.icw2meta
{
	public class ARG_ADMdlUserListRole
	{
		public ARG_ADMdlUserListRole(List<ADUsrRole> roles, string recentRole)
		{
			SeqRole = roles;
			SeqName = roles.Select(r => r.Name).ToList();
			RecentRole = recentRole;
		}

		public List<ADUsrRole> SeqRole { get; }

		public string RecentRole { get; }
		public List<string> SeqName { get; }
	}
}
