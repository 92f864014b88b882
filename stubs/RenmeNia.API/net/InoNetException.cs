// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;

namespace RenmeNia.API.net
{
	/// <summary>A connection to a server failed.</summary>
	public class InoNetException : Exception
	{
		public InoNetException(string message) : base(message) { }
	}
}
