// Stand-in for the signing server that the console and the connector manage, which is a host
// program of its own and not part of these sources. Started from the README to try the console
// against; no part of the product.
using System;
using System.Threading;

namespace AutosignerStandIn
{
	static class Program
	{
		/// <summary>
		/// Arguments, all optional: port, user name, password, instance name.
		/// </summary>
		static void Main(string[] args)
		{
			int port = args.Length > 0 ? Int32.Parse(args[0]) : 4711;
			string user = args.Length > 1 ? args[1] : "admin";
			string password = args.Length > 2 ? args[2] : "geheim";
			string name = args.Length > 3 ? args[3] : "Testinstanz";

			StandInServer server = new StandInServer(name, user, password, StandInServer.ReadCertificates());
			port = server.Start(port);
			Console.WriteLine("Stand-in signing server \"" + name + "\" listening on 127.0.0.1:" + port + ", user " + user + ". Ctrl+C ends it.");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
