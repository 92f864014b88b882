// Starts the server stand-in as a console program:
//   RenmeNia.ServerStandIn [agentPort [inoHostPort [identityPort [user password]]]]
// It answers on 127.0.0.1 at the agent port, the hub (INOHOST port + 2), the REST-API (INOHOST
// port + 6) and the identity/subscription port (what idsrv.host.url and cam.service.url name), until
// Enter is pressed. With a user and password, that user can sign in.
using System;
using System.Linq;

namespace RenmeNia.ServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int Arg(int i, int fallback) => args.Length > i ? int.Parse(args[i]) : fallback;
            var agentPort = Arg(0, 18400);
            var inoHostPort = Arg(1, agentPort);
            var ports = new[] { agentPort, inoHostPort + 2, inoHostPort + 6, Arg(2, 18470) }.Distinct().ToArray();

            using (var server = new StandInServer("127.0.0.1", ports).Start())
            {
                if (args.Length > 4)
                {
                    server.AddAccount("default", server.AddUser(args[3], args[4], args[3]));
                }
                Console.WriteLine("server stand-in on 127.0.0.1, ports " + string.Join(", ", ports) + "; Enter stops it");
                Console.ReadLine();
            }
        }
    }
}
