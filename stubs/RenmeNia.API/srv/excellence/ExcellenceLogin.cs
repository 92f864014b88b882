// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2meta;

namespace RenmeNia.API.srv.excellence
{
	/// <summary>A log-in to a model of the common kind.</summary>
	public class ExcellenceLogin : SrvLogin
	{
		internal ExcellenceLogin(ADLogin loginId) : base(loginId) { }
	}
}
