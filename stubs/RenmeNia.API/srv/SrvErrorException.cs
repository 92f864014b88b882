// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;

namespace RenmeNia.API.srv
{
	/// <summary>An error the server reports for a call.</summary>
	public class SrvErrorException : Exception
	{
		public SrvErrorException(string message) : base(message) { }
		public SrvErrorException(string message, Exception inner) : base(message, inner) { }
	}
}
