// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.srv
{
	public class SrvExceptionRelogin : SrvErrorException
	{
		public SrvExceptionRelogin(string message) : base(message) { }
	}
}
