// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.net;

namespace RenmeNia.API.util
{
	/// <summary>A connection failure that names the port it failed on.</summary>
	public class InoNlsException : InoNetException
	{
		public InoNlsException(string message, int port) : base(message) { Port = port; }

		public int Port { get; }
	}
}
