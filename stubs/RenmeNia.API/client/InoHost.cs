// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Reflection;

namespace RenmeNia.API.client
{
	/// <summary>
	/// Address of a licence server as "host.port" (the form INOHOST holds). No default address:
	/// without a value it is the INOHOST setting the program reads (the core's registry settings,
	/// else the environment variable INOHOST).
	/// </summary>
	public class InoHost
	{
		/// <summary>The host of the INOHOST setting.</summary>
		public InoHost() : this(null) { }

		public InoHost(string inoHost)
		{
			InoHostStr = string.IsNullOrEmpty(inoHost) ? Configured() : inoHost.Trim();
			var dot = InoHostStr.LastIndexOf('.');
			if (dot >= 0 && int.TryParse(InoHostStr.Substring(dot + 1), out var port))
			{
				Name = InoHostStr.Substring(0, dot);
				Port = port;
			}
			else
				Name = InoHostStr;
		}

		private static string Configured()
		{
			var settings = Type.GetType("RenmeNia.Util.RegistryManager.RegistryManager, RenmeNia.Core", false);
			try
			{
				if (settings?.GetProperty("INOHOST")?.GetValue(null) is string value && value.Length > 0)
					return value;
			}
			catch (TargetInvocationException)
			{
				// the core's settings are not set up: the environment decides
			}
			return Environment.GetEnvironmentVariable("INOHOST") ?? string.Empty;
		}

		public string InoHostStr { get; }
		public string Name { get; }
		public int Port { get; }
		public string FullQualifiedName => Name;

		public bool IsEqual(InoHost other) => other != null && string.Equals(InoHostStr, other.InoHostStr, StringComparison.OrdinalIgnoreCase);
		public bool IsEqual(string other) => IsEqual(new InoHost(other));

		public override string ToString() => InoHostStr;
	}
}
