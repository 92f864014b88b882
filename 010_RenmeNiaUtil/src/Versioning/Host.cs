/*
 * Decides whether an agent runs on a given host, or whether two host names refer to the same
 * machine. The first three overloads pass the host name and IP address of a repository server,
 * repository or details record to the agent's own check. The string overload resolves both names
 * to IP addresses and compares them.
 */
using System;
using RenmeNia.API.srv;
using RenmeNia.RestServices.Classes.Agent;
using RenmeNia.Util.Versioning.Classes;

namespace RenmeNia.Util.Versioning
{
    public static class Host
    {
        public static bool IsEqual(InoProgramAgent agent, RepositoryServer repSrv)
        {
            return agent.IsRunningOn(repSrv.HostName, repSrv.IpAdr);
        }

        public static bool IsEqual(InoProgramAgent agent, VersionRepository versRep)
        {
            return agent.IsRunningOn(versRep.HostName, versRep.IpAdr);
        }

        public static bool IsEqual(InoProgramAgent agent, RepositoryDetailsDTO repDetails)
        {
            return agent.IsRunningOn(repDetails.HostName, repDetails.IpAdr);
        }

        public static bool IsEqual(string hostName1, string hostName2)
        {
            // Null or empty names never match, and a name that resolves to no address also
            // compares as different.
            if (string.IsNullOrEmpty(hostName1)) return false;
            if (string.IsNullOrEmpty(hostName2)) return false;

            var ipAdr1 = RenmeNia.API.util.SystemUtils.GetIPAddress(hostName1, true, true);
            var ipAdr2 = RenmeNia.API.util.SystemUtils.GetIPAddress(hostName2, true, true);

            return ipAdr1 != null && ipAdr2 != null && ipAdr1.Equals(ipAdr2);
        }
    }
}
