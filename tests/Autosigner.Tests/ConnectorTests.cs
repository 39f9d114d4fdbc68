/*
 * Exercises the connector library through the AutosignerConnector interface against a StandIn
 * server that each test gets fresh. The constructor starts the server and obtains a connector that
 * is already connected and logged on, and Dispose disconnects that connector before stopping the
 * server. Tests call selectCertificate and start before anything that needs a running session,
 * such as sign or reading session events. They check returned values, or the remote error codes
 * that exceptions carry as their message.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

using de.zalritec.As.management.connector;
using de.zalritec.As.management.connector.entities;
using de.zalritec.As.management.connector.impl;
using Xunit;

namespace Autosigner.Tests
{
	/// <summary>
	/// The library's jobs the console does not use, through the interface, against the stand-in.
	/// </summary>
	public class ConnectorTests : IDisposable
	{
		/// <summary>
		/// Fingerprint of a certificate the server holds; selecting it succeeds, and getSignerCert
		/// then reports it with serial 1002.
		/// </summary>
		private const string FINGERPRINT = "7C:19:E4:05:B2:8A:3D:F1:90:6E:12:CB:48:77:A0:5D:E6:31:9F:04";

		private readonly StandIn instance = new StandIn();
		private readonly AutosignerConnector connector;

		public ConnectorTests()
		{
			// xUnit creates a new instance of the class for every test, so every test gets its own
			// server, port and logged-on connector.
			this.connector = this.instance.Connector(StandIn.User, StandIn.Password);
		}

		public void Dispose()
		{
			// Runs after every test, including one that already disconnected; the result is not
			// checked, so a repeated disconnect does not fail the test.
			this.connector.disconnect();
			this.instance.Dispose();
		}

		[Fact]
		public void ClosedConnectionIsOpenedAgain()
		{
			Assert.True(this.connector.disconnect());
			Assert.False(this.connector.isConnected());

			// Reopening needs both steps again, as StandIn.Connector does; the version reply then
			// shows that the reopened connection answers.
			Assert.True(this.connector.connect());
			Assert.True(this.connector.logon());
			Assert.Equal("Stand-in 1.0", this.connector.getVersion().Trim());
		}

		[Fact]
		public void IPv6AddressIsConnected()
		{
			// Port 0 lets the system pick a free port, which is read back from LocalEndpoint; the
			// address is passed as the text IPv6 form "::1".
			TcpListener listener = new TcpListener(IPAddress.IPv6Loopback, 0);
			listener.Start();
			listener.BeginAcceptTcpClient(accepted =>
			{
				// The listener only sends a 100 reply and a blank line, which is all connect needs
				// to return true; no logon follows, so no credentials are set.
				byte[] greeting = Encoding.ASCII.GetBytes("100 bereit\r\n\r\n");
				listener.EndAcceptTcpClient(accepted).GetStream().Write(greeting, 0, greeting.Length);
			}, null);
			ASConnection conn = new ASConnection();
			conn.setAddress(IPAddress.IPv6Loopback.ToString());
			conn.setPort(((IPEndPoint) listener.LocalEndpoint).Port);
			AutosignerConnector ipv6 = new AutosignerConnectorImpl();
			ipv6.setConnection(conn);

			Assert.True(ipv6.connect());
			listener.Stop();
		}

		[Fact]
		public void SignCountsAReadableDocumentAsSignedAndAMissingOneAsFailed()
		{
			// GetTempFileName creates an empty file, so this path exists and can be read;
			// appending .fehlt gives a path that does not exist.
			string document = Path.GetTempFileName();
			// no document is signed outside a running session
			Assert.Equal("302", Assert.Throws<AutosignerRemoteException>(() => this.connector.sign(document)).Message);

			this.connector.selectCertificate(FINGERPRINT);
			Assert.True(this.connector.start());

			Assert.True(this.connector.sign(document));
			Exception failed = Assert.ThrowsAny<Exception>(() => this.connector.sign(document + ".fehlt"));
			// The exception is matched by its type's name, and its message must name the missing
			// path.
			Assert.Equal("SignatureException", failed.GetType().Name);
			Assert.Contains(".fehlt", failed.Message);

			StatusInfo status = this.connector.getStatusInfo();
			// The missing document still counts: total 2 = 1 signed + 1 failed; the attempt
			// refused before start is not counted.
			Assert.Equal(new[] { 2, 1, 1 }, new[] { status.getTotal(), status.getSuccesful(), status.getFailed() });
		}

		[Fact]
		public void VersionAndApplicationModeAreRead()
		{
			Assert.Equal("Stand-in 1.0", this.connector.getVersion().Trim());
			Assert.Equal("Stand-in", this.connector.getAppmode().Trim());
		}

		[Fact]
		public void CertificateSelectedByFingerprintIsTheSignerCertificate()
		{
			Assert.Null(this.connector.getSignerCert());
			// An unknown fingerprint is refused with remote code 200 as the message, and no signer
			// is chosen before that.
			Assert.Equal("200", Assert.Throws<AutosignerRemoteException>(() => this.connector.selectCertificate("00:11")).Message);

			Assert.True(this.connector.selectCertificate(FINGERPRINT));

			Certinfo signer = this.connector.getSignerCert();
			// Object arrays let one assertion check five fields, but each element must also match
			// in type: 192 must come back as an int and the expiry as a DateTime.
			Assert.Equal(new object[] { "1002", FINGERPRINT, "max@example.org", 192, new DateTime(2027, 5, 31, 23, 59, 59) },
				new object[] { signer.getSerial(), signer.getFingerprint(), signer.getEmail(), signer.getKeyusage(), signer.getNotafter() });
		}

		[Fact]
		public void EventsFromOneBoundRunToTheNewest()
		{
			this.connector.selectCertificate(FINGERPRINT);
			this.connector.start();

			LogEntry[] events = this.connector.getEvents(2);

			// The result is in ascending order: ids 2 and 3, the newest entry coming from the
			// signature session source.
			Assert.Equal(new[] { 2, 3 }, events.Select(e => e.getId()));
			Assert.Equal(new[] { LogEntry.EVT_SRC_CONFIGURATION, LogEntry.EVT_SRC_SIGNATURESESSION }, events.Select(e => e.getModule()));
		}
	}
}
