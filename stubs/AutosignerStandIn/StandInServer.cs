// Stand-in for the signing server that the console and the connector manage, which is a host
// program of its own and not part of these sources. It answers the management protocol exactly as
// AutosignerConnectorImpl speaks it and keeps one state for all its connections; it signs nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace AutosignerStandIn
{
	public class StandInServer
	{
		// session states, as the connector's AS_STAT numbers them
		private const int STARTED = 1, PAUSED = 2, STOPPED = 3, INITIALIZED = 4;
		private static readonly string[] STATUS_TEXT = { "Unbekannt", "Signaturvorgang aktiv", "Signaturvorgang unterbrochen", "Signaturvorgang beendet", "Bereit" };
		// event severities and sources, as the connector's LogEntry numbers them
		private const int SUCCESS = 1, WARNING = 2, ERROR = 3;
		private const int SRC_SIGNATURE = 1, SRC_SIGNATURESESSION = 2, SRC_CONFIGURATION = 4, SRC_REMOTECONN = 14;
		private const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

		private readonly string instanceName, user, password;
		private readonly string[] certificates;

		// shared by all connections, guarded by itself
		private readonly List<string> events = new List<string>();
		private string selectedCert;
		private int status = INITIALIZED, total, successful, failed;
		private DateTime activeSince;

		private TcpListener listener;

		public StandInServer(string instanceName, string user, string password, string[] certificates)
		{
			this.instanceName = instanceName;
			this.user = user;
			this.password = password;
			this.certificates = certificates;
		}

		/// <summary>
		/// The certificate lines of certificates.txt beside the program.
		/// </summary>
		public static string[] ReadCertificates()
		{
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "certificates.txt");
			return File.ReadAllLines(file).Where(l => l.Trim().Length > 0).ToArray();
		}

		/// <summary>
		/// Listens on 127.0.0.1 at the port (0 takes a free one) and returns the port.
		/// </summary>
		public int Start(int port)
		{
			this.listener = new TcpListener(IPAddress.Loopback, port);
			this.listener.Start();
			Thread accept = new Thread(this.Accept);
			accept.IsBackground = true;
			accept.Start();
			return ((IPEndPoint) this.listener.LocalEndpoint).Port;
		}

		public void Stop()
		{
			this.listener.Stop();
		}

		private void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient client = this.listener.AcceptTcpClient();
					Thread serve = new Thread(() => this.Serve(client));
					serve.IsBackground = true;
					serve.Start();
				}
			}
			catch (SocketException)
			{
				// the listener was stopped
			}
		}

		/// <summary>
		/// What one connection knows: the user name LOGON gave and whether PASSWD matched it.
		/// </summary>
		private class Connection
		{
			public string user;
			public bool loggedOn;
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
				StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
				Connection conn = new Connection();
				try
				{
					writer.Write("100 " + this.instanceName + " ready\r\n\r\n");
					writer.Flush();
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						int space = line.IndexOf(' ');
						string command = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
						string argument = space < 0 ? "" : line.Substring(space + 1).Trim();
						// every answer is closed by one empty line
						writer.Write(this.Execute(conn, command, argument) + "\r\n\r\n");
						writer.Flush();
						if (command == "QUIT")
							break;
					}
				}
				catch (IOException)
				{
					// the client went away
				}
			}
		}

		private string Execute(Connection conn, string command, string argument)
		{
			switch (command)
			{
				case "LOGON":
					conn.loggedOn = false;
					conn.user = argument;
					if (argument == this.user)
						return "100 send password";
					this.Log(ERROR, SRC_REMOTECONN, "", "Anmeldung abgelehnt: unbekannter Benutzer " + argument);
					return "202 unknown user";
				case "PASSWD":
					conn.loggedOn = conn.user == this.user && argument == this.password;
					if (!conn.loggedOn)
					{
						this.Log(ERROR, SRC_REMOTECONN, "", "Anmeldung abgelehnt: falsches Passwort für " + conn.user);
						return "202 permission denied";
					}
					this.Log(SUCCESS, SRC_REMOTECONN, "", "Benutzer " + conn.user + " angemeldet");
					return "100 logged on";
				case "WHOAMI":
					return conn.loggedOn ? "100 " + conn.user : "201 authentication required";
				case "LOGOFF":
					conn.loggedOn = false;
					return "100 logged off";
				case "QUIT":
					return "100 bye";
				case "VERSION":
					return "100 version\r\nStand-in 1.0";
				case "STATUS": case "START": case "PAUSE": case "RESUME": case "STOP": case "GETCERTS": case "SELECTCERT":
				case "SIGNERCERT": case "EVENTCOUNT": case "EVENTLOG": case "APPMODE": case "SIGN":
					if (!conn.loggedOn)
						return "202 permission denied";
					lock (this.events)
					{
						return this.Manage(command, argument);
					}
				default:
					return "300 not understood";
			}
		}

		private string Manage(string command, string argument)
		{
			switch (command)
			{
				case "STATUS":
					return "100 status\r\nstatus\t" + this.status + "\r\nstatusmsg\t" + STATUS_TEXT[this.status]
						+ "\r\ntotal\t" + this.total + "\r\nsuccessful\t" + this.successful + "\r\nfailed\t" + this.failed
						+ "\r\nactivesince\t" + this.activeSince.ToString(DATE_FORMAT) + "\r\ninstancename\t" + this.instanceName;
				case "START":
					if (this.selectedCert == null || (this.status != INITIALIZED && this.status != STOPPED))
						return "302 cannot start now";
					this.activeSince = DateTime.Now;
					return this.Move(STARTED, "Signaturvorgang gestartet");
				case "PAUSE":
					return this.status != STARTED ? "302 not running" : this.Move(PAUSED, "Signaturvorgang unterbrochen");
				case "RESUME":
					return this.status != PAUSED ? "302 not paused" : this.Move(STARTED, "Signaturvorgang fortgesetzt");
				case "STOP":
					return this.status != STARTED && this.status != PAUSED ? "302 not running" : this.Move(STOPPED, "Signaturvorgang beendet");
				case "GETCERTS":
					return "100 certificates\r\n" + this.certificates.Length + " certificates" + String.Concat(this.certificates.Select(c => "\r\n" + c));
				case "SELECTCERT":
					string cert = this.certificates.FirstOrDefault(c => c.Split('|')[1] == argument);
					if (cert == null)
					{
						this.Log(WARNING, SRC_CONFIGURATION, "", "Zertifikat " + argument + " ist nicht vorhanden");
						return "200 no such certificate";
					}
					this.selectedCert = cert;
					this.Log(SUCCESS, SRC_CONFIGURATION, "", "Zertifikat " + cert.Split('|')[2] + " ausgewählt");
					return "100 certificate selected";
				case "SIGNERCERT":
					return "100 signer certificate" + (this.selectedCert == null ? "" : "\r\n" + this.selectedCert);
				case "EVENTCOUNT":
					// ids start at 1 and none is dropped, so the lowest is 1 and the next is count + 1
					return "100 eventcount\r\ncount\t" + this.events.Count + "\r\nlowest\t1\r\nnext\t" + (this.events.Count + 1);
				case "EVENTLOG":
					string[] bounds = argument.Split(' ');
					int first, last;
					if (bounds.Length != 2 || !Int32.TryParse(bounds[0], out first) || !Int32.TryParse(bounds[1], out last))
						return "301 syntax: EVENTLOG first last";
					List<string> range = new List<string>();
					for (int id = Math.Max(first, 1); id < last && id <= this.events.Count; id++)
						range.Add(this.events[id - 1]);
					return "100 eventlog\r\n" + range.Count + " events" + String.Concat(range.Select(e => "\r\n" + e));
				case "APPMODE":
					return "100 appmode\r\nappmode Stand-in";
				default: // SIGN
					if (this.status != STARTED)
						return "302 session not running";
					this.total++;
					try
					{
						File.ReadAllBytes(argument);
					}
					catch (Exception ex)
					{
						this.failed++;
						this.Log(ERROR, SRC_SIGNATURE, argument, "Dokument konnte nicht gelesen werden");
						return "200 signature failed\r\nSignatur fehlgeschlagen\r\nerrorcode\t1\r\n" + ex.Message.Replace("\r", " ").Replace("\n", " ");
					}
					this.successful++;
					this.Log(SUCCESS, SRC_SIGNATURE, argument, "Dokument signiert");
					return "100 signed";
			}
		}

		private string Move(int newStatus, string message)
		{
			this.status = newStatus;
			this.Log(newStatus == STARTED ? SUCCESS : WARNING, SRC_SIGNATURESESSION, "", message);
			return "100 " + message;
		}

		private void Log(int severity, int module, string file, string message)
		{
			lock (this.events)
			{
				this.events.Add((this.events.Count + 1) + "|" + severity + "|" + module + "|" + DateTime.Now.ToString(DATE_FORMAT) + "|" + file + "|" + message);
			}
		}
	}
}
