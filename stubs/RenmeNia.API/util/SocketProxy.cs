// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;

namespace RenmeNia.API.util
{
	/// <summary>Proxy settings for socket and HTTP connections, taken from the environment (INOPROXY = "host:port").</summary>
	public class SocketProxy
	{
		public SocketProxy()
		{
			var proxy = Environment.GetEnvironmentVariable("INOPROXY");
			if (string.IsNullOrEmpty(proxy))
				return;
			var colon = proxy.LastIndexOf(':');
			ProxyHost = colon < 0 ? proxy : proxy.Substring(0, colon);
			ProxyPort = colon < 0 ? 0 : int.Parse(proxy.Substring(colon + 1));
			ProxyUser = Environment.GetEnvironmentVariable("INOPROXYUSER");
			ProxyPass = Environment.GetEnvironmentVariable("INOPROXYPASS");
		}

		public bool IsActive => !string.IsNullOrEmpty(ProxyHost);
		public string ProxyHost { get; set; }
		public int ProxyPort { get; set; }
		public string ProxyUser { get; set; }
		public string ProxyPass { get; set; }

		/// <summary>True when connections to the host go through the proxy (local addresses never do).</summary>
		public bool IsUsed(string host) => IsActive && !SystemUtils.IsLocalHost(host);
	}
}
