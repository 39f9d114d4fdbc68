/*
 * Runs the console against a StandIn server that each test starts on its own port and stops in
 * Dispose, checking connecting, session control and the event display. Connected saves a single
 * entry named Test that points at the server, opens the form and clicks Connect, so each test
 * begins connected or refused. Status and Buttons turn the status bar and the enabled session
 * controls into strings, and AssertButtonsBecome waits until the console's poller has updated
 * them. Some tests also open connectors of their own to the same server to watch it or change its
 * state.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

using de.zalritec.As.management.connector;
using de.zalritec.As.management.connector.entities;
using de.zalritec.As.management.connector.impl;
using De.Zalritec.Autosigner.ASP.GUI;
using Xunit;

namespace Autosigner.Tests
{
	/// <summary>
	/// The console's jobs with an instance, against the stand-in server.
	/// </summary>
	public class InstanceTests : IDisposable
	{
		/// <summary>
		/// The field initializer starts the server, so it is already listening when a test
		/// connects.
		/// </summary>
		private readonly StandIn instance = new StandIn();

		public InstanceTests()
		{
			Ui.FreshConfigFolder();
		}

		public void Dispose()
		{
			this.instance.Dispose();
		}

		private static Ui Connected(int port, string password)
		{
			// The entry is saved before the Ui is created because the form reads the configuration
			// at start; the click returns once the connect attempt, including any message box, has
			// finished.
			ConsoleTests.Save(ConsoleTests.Connection("Test", "127.0.0.1", port, StandIn.User, password));
			Ui ui = new Ui();
			ui.Click("toolStripButtonConnect");
			return ui;
		}

		private static string Status(Ui ui)
		{
			// The two labels are joined with " | ", so an empty instance label leaves the
			// separator at the end.
			return ui.Get<ToolStripStatusLabel>("tsStatus").Text + " | " + ui.Get<ToolStripStatusLabel>("tsInstanceStatusLabel").Text;
		}

		/// <summary>
		/// Start, pause and stop in the toolbar and in the menu, as UpdateStatus set them.
		/// </summary>
		private static string Buttons(Ui ui)
		{
			string[] toolbar = { "tbBtnStart", "tbBtnPause", "tbBtnStop" };
			string[] menu = { "miStartSignSession", "miPauseSignSession", "miStopSignSession" };
			// Each string has one digit per control, 1 when it is enabled: 011 means start is
			// disabled while pause and stop are enabled. Every read also checks that the menu
			// agrees with the toolbar.
			string shown = String.Concat(toolbar.Select(b => ui.Get<ToolStripItem>(b).Enabled ? "1" : "0"));
			Assert.Equal(shown, String.Concat(menu.Select(b => ui.Get<ToolStripItem>(b).Enabled ? "1" : "0")));
			return shown;
		}

		/// <summary>
		/// Waits for the console's poller to show the buttons as expected.
		/// </summary>
		private static void AssertButtonsBecome(Ui ui, string expected)
		{
			// Pump's result is ignored, so the assertion after it reports whatever state was
			// reached when the five seconds ran out.
			Ui.Pump(() => Buttons(ui) == expected, 5000);
			Assert.Equal(expected, Buttons(ui));
		}

		[Fact]
		public void ConnectShowsTheInstanceAndItsStatus()
		{
			using (Ui ui = Connected(this.instance.Port, StandIn.Password))
			{
				Assert.Equal("Verbunden mit Testinstanz | Status: Bereit", Status(ui));
				// an initialized session can only be started
				Assert.Equal("100", Buttons(ui));
			}
		}

		[Fact]
		public void WrongPasswordIsDeniedAccess()
		{
			using (Ui ui = Connected(this.instance.Port, "falsch"))
			{
				// A refused logon leaves the instance label empty and all three controls disabled.
				Assert.Equal("Zugriff verweigert. Bitte Zugangsdaten prüfen. | ", Status(ui));
				Assert.Equal("000", Buttons(ui));
			}
		}

		[Fact]
		public void ConnectWhereNothingListensShowsTheError()
		{
			// Binding port 0 and stopping again gives a port that was free a moment ago, so the
			// connect attempt finds nothing listening there.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint) free.LocalEndpoint).Port;
			free.Stop();

			string message = null;
			// Registered before Connected, because the click inside it shows the error box.
			Ui.WhenMessageBox(text => message = text);
			using (Ui ui = Connected(port, StandIn.Password))
			{
				Assert.Equal("Fehler beim Verbinden zum Dienst. Bitte überprüfen Sie die Einstellungen.", message);
				Assert.Equal("Nicht verbunden | ", Status(ui));
			}
		}

		[Fact]
		public void SessionStartsWithTheChosenCertificatePausesResumesAndStops()
		{
			// A separate connector to the same server shows which certificate the console
			// selected.
			AutosignerConnectorImpl observer = this.instance.Connector(StandIn.User, StandIn.Password);
			using (Ui ui = Connected(this.instance.Port, StandIn.Password))
			{
				Ui.WhenOpen<CertSelector>(dlg =>
				{
					ListView certs = Ui.Field<ListView>(dlg, "lvCerts");
					// Three certificates are listed by subject, and the second one is picked; the
					// server then reports serial 1002.
					Assert.Equal(new[] { "CN=Erika Mustermann, O=Beispiel GmbH", "CN=Max Mustermann, O=Beispiel GmbH", "CN=Signaturstelle, O=Beispiel AG" }, certs.Items.Cast<ListViewItem>().Select(i => i.Text));
					certs.Items[1].Selected = true;
					Ui.ButtonOf(dlg, "Ok").PerformClick();
				});
				ui.Click("tbBtnStart");

				Assert.Equal("1002", observer.getSignerCert().getSerial());
				// The buttons follow the server status only through the poller, hence the wait;
				// 011 means a session is running.
				AssertButtonsBecome(ui, "011");
				Assert.StartsWith("Verbunden mit Testinstanz | Status: Signaturvorgang aktiv / Dokumente: 0 gesamt, 0 fehlerhaft / Aktiv seit: ", Status(ui));

				ui.Click("miPauseSignSession");
				// 101: a paused session can be started again or stopped.
				AssertButtonsBecome(ui, "101");
				Assert.Equal("Verbunden mit Testinstanz | Status: Signaturvorgang unterbrochen", Status(ui));

				// a paused session is resumed with its certificate, without asking for one
				bool asked = false;
				Ui.WhenOpen<CertSelector>(dlg => { asked = true; dlg.Close(); });
				ui.Click("tbBtnStart");
				AssertButtonsBecome(ui, "011");
				Assert.False(asked);

				ui.Click("tbBtnStop");
				AssertButtonsBecome(ui, "100");
				Assert.Equal("Verbunden mit Testinstanz | Status: Signaturvorgang beendet", Status(ui));

				// exit closes the connection (with QUIT)
				AutosignerConnectorImpl connector = ui.Get<AutosignerConnectorImpl>("serviceConnector");
				ui.Click("miExit");
				// The reference is taken before exit because the form keeps it privately;
				// afterwards it reports no connection.
				Assert.False(connector.isConnected());
			}
		}

		[Fact]
		public void CancelledCertificateChoiceStartsNothing()
		{
			using (Ui ui = Connected(this.instance.Port, StandIn.Password))
			{
				string message = null;
				Ui.WhenOpen<CertSelector>(dlg => Ui.ButtonOf(dlg, "Abbrechen").PerformClick());
				Ui.WhenMessageBox(text => message = text);
				ui.Click("tbBtnStart");

				Assert.Equal("Kein gültiges Zertifikat ausgewählt!", message);
				// With no certificate chosen the console only shows a message, and a fresh
				// connector confirms the server is still INITIALIZED.
				Assert.Equal(AS_STAT.INITIALIZED, this.instance.Connector(StandIn.User, StandIn.Password).getStatus());
			}
		}

		[Fact]
		public void InstanceEventsArriveOnceNewestFirstAndTheStatusFollows()
		{
			// more events than the console asks for at once: refused logons of their own users
			AutosignerConnectorImpl other = this.instance.Connector(StandIn.User, StandIn.Password);
			for (int i = 0; i < 80; i++)
			{
				ASConnection refused = new ASConnection();
				refused.setUsername("u" + i);
				other.setConnection(refused);
				other.logon();
			}
			// A fresh connector logs on properly and starts a session, so the console finds the
			// session running when it connects.
			other = this.instance.Connector(StandIn.User, StandIn.Password);
			other.selectCertificate(other.getCertificates()[0]);
			other.start();

			using (Ui ui = Connected(this.instance.Port, StandIn.Password))
			{
				// 011 right after connecting: the running session is shown without any wait.
				Assert.Equal("011", Buttons(ui));
				other.pause();
				AssertButtonsBecome(ui, "101");

				LogEntry[] held = other.getEvents(1);
				// Reading from id 1 returns every event the server holds, well over the 80
				// refusals.
				Assert.True(held.Length > 85);
				// Waits up to 20 seconds, over several polls, until there are as many rows from
				// origin Test as events the server holds.
				Ui.Pump(() => ui.Column(5).Count(s => s == "Test") >= held.Length, 20000);

				ListViewItem[] shown = ui.Get<ListView>("lvEvents").Items.Cast<ListViewItem>().Where(i => i.SubItems[5].Text == "Test").ToArray();
				// Rows equal the server's events in reverse order: newest first, each listed once.
				Assert.Equal(held.Reverse().Select(e => e.getMsg()), shown.Select(i => i.SubItems[4].Text));
				ListViewItem refusedFirst = shown.Single(i => i.SubItems[4].Text.EndsWith(" u0"));
				// The oldest refusal, for u0, is shown as an error from the network connector, and
				// its row uses image index 2.
				Assert.Equal(new[] { "Fehler", "Netzwerk-Konnektor", "Anmeldung abgelehnt: unbekannter Benutzer u0" }, new[] { refusedFirst.Text, refusedFirst.SubItems[1].Text, refusedFirst.SubItems[4].Text });
				Assert.Equal(2, refusedFirst.ImageIndex);
			}
		}
	}
}
