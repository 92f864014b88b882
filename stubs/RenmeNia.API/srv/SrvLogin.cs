// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2meta;
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2class;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.srv
{
	/// <summary>A log-in to a model: who is logged in, in which role.</summary>
	public class SrvLogin
	{
		internal SrvLogin(ADLogin loginId) { LoginId = loginId; }

		public SrvLogin AsExcellence => this;
		public ADLogin LoginId { get; }
	

		public string RoleName { get; set; }
	

		public ADLogin ID => LoginId;
	}
}
