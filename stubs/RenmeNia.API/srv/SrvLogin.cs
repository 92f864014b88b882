// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2meta;

namespace RenmeNia.API.srv
{
	/// <summary>A log-in to a model: who is logged in, in which role.</summary>
	public class SrvLogin
	{
		internal SrvLogin(ADLogin loginId) { LoginId = loginId; }

		public excellence.ExcellenceLogin AsExcellence => this as excellence.ExcellenceLogin;
		public ADLogin LoginId { get; }

		/// <summary>The role the user logged in with (or changed to).</summary>
		public string RoleName => LoginId?.RoleName;

		public ADLogin ID => LoginId;
	}
}
