// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.srv
{
	public class SrvExceptionRestart : SrvErrorException
	{
		public SrvExceptionRestart(string message) : base(message) { }
	}
}
