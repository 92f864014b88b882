// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.net
{
	/// <summary>A request or answer was larger than a connection takes.</summary>
	public class InoNetDataTooLargeException : InoNetException
	{
		public InoNetDataTooLargeException(string message) : base(message) { }
	}
}
