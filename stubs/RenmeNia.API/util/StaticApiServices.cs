// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Reflection;

namespace RenmeNia.API.util
{
	/// <summary>
	/// Default initialisation of the services the API works with; the core's dependency service
	/// finds it by name. It sets up the core's default services (configuration, environment, logging).
	/// </summary>
	public static class StaticApiServices
	{
		public static void InitDefault()
		{
			var type = Type.GetType("RenmeNia.Core.Services.StaticServices, RenmeNia.Core", false);
			type?.GetMethod("InitDefault", BindingFlags.Public | BindingFlags.Static)?.Invoke(null, new object[] { null });
		}
	}
}
