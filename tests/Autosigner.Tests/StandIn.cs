using System;

using AutosignerStandIn;
using de.zalritec.As.management.connector.entities;
using de.zalritec.As.management.connector.impl;

namespace Autosigner.Tests
{
	/// <summary>
	/// The stand-in signing server from stubs/, on a free loopback port for one test.
	/// </summary>
	sealed class StandIn : IDisposable
	{
		public const string User = "admin", Password = "geheim", Name = "Testinstanz";

		private readonly StandInServer server = new StandInServer(Name, User, Password, StandInServer.ReadCertificates());
		public readonly int Port;

		public StandIn()
		{
			this.Port = this.server.Start(0);
		}

		/// <summary>
		/// A connector of the library's own, connected; logged on when the password is right.
		/// </summary>
		public AutosignerConnectorImpl Connector(string user, string password)
		{
			ASConnection conn = new ASConnection();
			conn.setAddress("127.0.0.1");
			conn.setPort(this.Port);
			conn.setUsername(user);
			conn.setPassword(password);
			AutosignerConnectorImpl connector = new AutosignerConnectorImpl();
			connector.setConnection(conn);
			connector.connect();
			connector.logon();
			return connector;
		}

		public void Dispose()
		{
			this.server.Stop();
		}
	}
}
