// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;

namespace RenmeNia.API.client
{
	/// <summary>A program process registered with a licence server: where it runs and under which id.</summary>
	public class InoProgram
	{
		/// <summary>Kinds of client programs.</summary>
		public enum ProgType
		{
			None,
			PMAdv,
		}

		public InoProgram(InoHost inoHost, string hostName, int port, int pid)
		{
			InoHost = inoHost;
			HostName = hostName;
			Port = port;
			Pid = pid;
		}

		public InoHost InoHost { get; }
		public string HostName { get; }
		public string FullQualifiedHostName => HostName;
		public string IpAdr => util.SystemUtils.GetIPAddress(HostName);
		public int Port { get; }
		public int Pid { get; set; }
		public string UserName { get; set; }
		public string InoPrj { get; set; }
		public string InoPrjUUID { get; set; }

		public bool IsRunningOn(string hostName, string ipAdr) =>
			string.Equals(HostName, hostName, StringComparison.OrdinalIgnoreCase) || ipAdr != null && ipAdr == IpAdr;

		public static InoProgram.ProgType InoProgramType { get; set; }
	}
}
