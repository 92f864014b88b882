// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace RenmeNia.API.util
{
	/// <summary>Host, address and user facts of this machine.</summary>
	public static class SystemUtils
	{
		public static string SystemUser => Environment.UserName;
		public static string Domain => Environment.UserDomainName;
		public static string DomainSystemUser => Domain + "\\" + SystemUser;
		public static string SystemUserDisplayName => SystemUser;
		public static string FQHostName => GetFQHostName(Dns.GetHostName());

		private static string GetFQHostName(string host)
		{
			try { return Dns.GetHostEntry(host).HostName; }
			catch (SocketException) { return host; }
		}

		public static bool IsIpv6Address(string host) => IPAddress.TryParse(host, out var a) && a.AddressFamily == AddressFamily.InterNetworkV6;

		public static bool IsLocalHost(string host)
		{
			if (string.IsNullOrEmpty(host) || host.Equals("localhost", StringComparison.OrdinalIgnoreCase) || host.Equals(Dns.GetHostName(), StringComparison.OrdinalIgnoreCase))
				return true;
			return IPAddress.TryParse(host, out var a) && IPAddress.IsLoopback(a);
		}

		public static string GetHostName(string ipAdr)
		{
			try { return Dns.GetHostEntry(ipAdr).HostName; }
			catch (Exception) { return null; }
		}

		public static string GetIPAddress(string host, bool ipv6 = false, bool throwOnError = false)
		{
			try
			{
				var family = ipv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork;
				return Dns.GetHostAddresses(host).FirstOrDefault(a => a.AddressFamily == family)?.ToString();
			}
			catch (Exception)
			{
				if (throwOnError)
					throw;
				return null;
			}
		}

		public static bool IsHostReachable(string host)
		{
			try
			{
				using (var ping = new Ping())
					return ping.Send(host, 1000)?.Status == IPStatus.Success;
			}
			catch (Exception) { return false; }
		}

		/// <summary>Writes the stream to the file; where no file is named, to a new temporary file, whose name comes back in file.</summary>
		public static void WriteStreamToFile(ref string file, Stream stream)
		{
			if (file == null)
				file = Path.GetTempFileName();
			WriteStreamToFile(stream, file);
		}

		public static void WriteStreamToFile(Stream stream, string fileName)
		{
			using (var file = File.Create(fileName))
				stream.CopyTo(file);
		}
	}
}
