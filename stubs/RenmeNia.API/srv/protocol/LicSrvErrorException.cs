// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;

namespace RenmeNia.API.srv.protocol
{
	/// <summary>A refusal or error reported by the licence server.</summary>
	public class LicSrvErrorException : Exception
	{
		public LicSrvErrorException(string message) : base(message) { }
	}
}
