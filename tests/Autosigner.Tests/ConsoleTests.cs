/*
 * Drives the console's MainForm through the Ui helper with no server running, checking what it
 * loads from the configuration file, shows and saves back. The constructor gives each test an
 * empty configuration folder. Save and Connection then write a starting file before a Ui is
 * created, because the form reads the file when it starts. A dialog the form opens modally is
 * handled by registering WhenOpen or WhenMessageBox before the click that opens it, since the
 * click returns only after that dialog closes. Save and Connection are also used by InstanceTests.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using De.Zalritec.Autosigner.ASP.Config;
using De.Zalritec.Autosigner.ASP.GUI;
using Xunit;

namespace Autosigner.Tests
{
	/// <summary>
	/// The console's jobs that need no instance, clicked through MainForm.
	/// </summary>
	public class ConsoleTests
	{
		public ConsoleTests()
		{
			// xUnit builds a new instance for every test, so each test starts with no
			// configuration file instead of one saved by an earlier test.
			Ui.FreshConfigFolder();
		}

		internal static ConnectionWrapper Connection(string alias, string address, int port, string user, string password)
		{
			// Fills all five fields the console keeps per connection; with an empty alias the
			// console lists the entry as address:port.
			ConnectionWrapper conn = new ConnectionWrapper();
			conn.Alias = alias;
			conn.Address = address;
			conn.Port = port;
			conn.Username = user;
			conn.Password = password;
			return conn;
		}

		internal static void Save(params ConnectionWrapper[] connections)
		{
			// A new Configuration leaves every setting except Connections at its default.
			Configuration config = new Configuration();
			config.Connections = connections;
			Configuration.saveConfiguration(config);
		}

		private static string[] Items(ComboBox box)
		{
			// Items are compared by their ToString text, which is what the combo box displays,
			// whatever type they are stored as.
			return box.Items.Cast<object>().Select(o => o.ToString()).ToArray();
		}

		[Fact]
		public void StartShowsTheSavedConnectionsTheStartEventsAndNoSessionControls()
		{
			// The second entry has an empty alias, so its listing falls back to localhost:4712.
			Save(Connection("Produktion", "localhost", 4711, "admin", "geheim"), Connection("", "localhost", 4712, "admin", "geheim"));

			using (Ui ui = new Ui())
			{
				// an unaliased connection is listed as address:port
				Assert.Equal(new[] { "Produktion", "localhost:4712" }, Items(ui.Get<ComboBox>("cbInstance")));
				// Column 4 holds an event's message and column 5 its origin; both start events are
				// logged before any connection exists.
				Assert.Equal(new[] { "Die Konfiguration wird geladen", "Die Anwendung wurde gestartet" }, ui.Column(4));
				Assert.Equal(new[] { "lokal", "lokal" }, ui.Column(5));
				Assert.Equal("Nicht verbunden", ui.Get<ToolStripStatusLabel>("tsStatus").Text);
				// With no connection, every session control in the toolbar and in the menu is
				// disabled.
				foreach (string control in new[] { "tbBtnStart", "tbBtnPause", "tbBtnStop", "miStartSignSession", "miPauseSignSession", "miStopSignSession" })
				{
					Assert.False(ui.Get<ToolStripItem>(control).Enabled, control);
				}
			}
		}

		[Fact]
		public void InstancesChangedAndAddedAreSavedAndShown()
		{
			Save(Connection("Alt", "localhost", 4711, "admin", "geheim"));

			using (Ui ui = new Ui())
			{
				// Registered before the click, so it runs inside the dialog's modal loop: Ändern
				// renames the selected entry in place, the fields are then refilled, Hinzufügen
				// appends a second entry, and Ok confirms both.
				Ui.WhenOpen<InstanceConfigurator>(dlg =>
				{
					Ui.Field<ListBox>(dlg, "lbConnections").SelectedIndex = 0;
					Ui.Field<TextBox>(dlg, "txtAlias").Text = "Neu";
					Ui.ButtonOf(dlg, "Ändern").PerformClick();
					Ui.Field<TextBox>(dlg, "txtAlias").Text = "Zweit";
					Ui.Field<TextBox>(dlg, "txtAddress").Text = "127.0.0.1";
					Ui.Field<NumericUpDown>(dlg, "numPort").Value = 4800;
					Ui.Field<TextBox>(dlg, "txtUsername").Text = "signer";
					Ui.Field<TextBox>(dlg, "txtPassword").Text = "pw";
					Ui.ButtonOf(dlg, "Hinzufügen").PerformClick();
					Ui.ButtonOf(dlg, "Ok").PerformClick();
				});
				ui.Click("ToolStripMenuItem_instances");

				Assert.Equal(new[] { "Neu", "Zweit" }, Items(ui.Get<ComboBox>("cbInstance")));
			}

			// Read back from disk after the form is gone, which shows that Ok saved both changes;
			// the renamed entry keeps its address.
			ConnectionWrapper[] saved = Configuration.loadConfiguration().Connections;
			Assert.Equal(new[] { "Neu", "Zweit" }, saved.Select(c => c.Alias));
			Assert.Equal("localhost", saved[0].Address);
			Assert.Equal(new object[] { "127.0.0.1", 4800, "signer", "pw" }, new object[] { saved[1].Address, saved[1].Port, saved[1].Username, saved[1].Password });
		}

		[Fact]
		public void FailedSaveOfInstancesKeepsTheOtherSettingsForTheNextSave()
		{
			Configuration config = new Configuration();
			config.Connections = new[] { Connection("Alt", "localhost", 4711, "admin", "geheim") };
			// A non-default success colour is set, so a later save can be checked for keeping it.
			config.ColorSuccess = "Green";
			Configuration.saveConfiguration(config);

			using (Ui ui = new Ui())
			{
				// a folder in the file's place makes the save fail
				File.Delete(Configuration.ConfigfileName);
				Directory.CreateDirectory(Configuration.ConfigfileName);
				string message = null;
				// Both callbacks are registered before the click: Ok closes the dialog, the
				// failing save then opens an error box, and its text is captured.
				Ui.WhenOpen<InstanceConfigurator>(dlg => Ui.ButtonOf(dlg, "Ok").PerformClick());
				Ui.WhenMessageBox(text => message = text);
				ui.Click("ToolStripMenuItem_instances");
				Assert.StartsWith("Fehler beim Zugriff auf die Konfigurationsdatei", message);

				// With the folder gone, a second Ok saves successfully, and the file must still
				// hold the success colour the form loaded at start.
				Directory.Delete(Configuration.ConfigfileName);
				Ui.WhenOpen<InstanceConfigurator>(dlg => Ui.ButtonOf(dlg, "Ok").PerformClick());
				ui.Click("ToolStripMenuItem_instances");
			}
			Configuration saved = Configuration.loadConfiguration();
			Assert.Equal("Green", saved.ColorSuccess);
			Assert.Equal(new[] { "Alt" }, saved.Connections.Select(c => c.Alias));
		}

		[Fact]
		public void CancelledInstanceEditsChangeNothing()
		{
			Save(Connection("Alt", "localhost", 4711, "admin", "geheim"), Connection("Zweit", "localhost", 4712, "admin", "geheim"));

			using (Ui ui = new Ui())
			{
				// An alias change and a removal are made in the dialog, and then Abbrechen
				// discards both.
				Ui.WhenOpen<InstanceConfigurator>(dlg =>
				{
					Ui.Field<ListBox>(dlg, "lbConnections").SelectedIndex = 0;
					Ui.Field<TextBox>(dlg, "txtAlias").Text = "Neu";
					Ui.ButtonOf(dlg, "Ändern").PerformClick();
					Ui.ButtonOf(dlg, "Entfernen").PerformClick();
					Ui.ButtonOf(dlg, "Abbrechen").PerformClick();
				});
				ui.Click("ToolStripMenuItem_instances");

				Assert.Equal(new[] { "Alt", "Zweit" }, Items(ui.Get<ComboBox>("cbInstance")));
				// the instance box still holds the unchanged entries
				Ui.WhenOpen<InstanceConfigurator>(dlg =>
				{
					Assert.Equal(new[] { "Alt", "Zweit" }, Ui.Field<ListBox>(dlg, "lbConnections").Items.Cast<string>());
					Ui.ButtonOf(dlg, "Abbrechen").PerformClick();
				});
				ui.Click("ToolStripMenuItem_instances");
			}
			// The file still holds both original entries, so cancelling saved nothing.
			Assert.Equal(new[] { "Alt", "Zweit" }, Configuration.loadConfiguration().Connections.Select(c => c.Alias));
		}

		[Fact]
		public void ChosenInstanceIsDescribedInTheTooltipAndCanBeConnected()
		{
			Save(Connection("Eins", "localhost", 4711, "admin", "geheim"), Connection("Zwei", "127.0.0.1", 4712, "signer", "geheim"));

			using (Ui ui = new Ui())
			{
				// Choosing the second entry sets the combo box's tooltip and enables Connect.
				ui.Get<ComboBox>("cbInstance").SelectedIndex = 1;

				string tip = ui.Get<ToolTip>("toolTip_instance2").GetToolTip(ui.Get<ComboBox>("cbInstance"));
				// Labels are padded to one width and lines end in CRLF; Contains leaves any text
				// around these four lines unchecked.
				Assert.Contains("Alias   : Zwei\r\nAdresse : 127.0.0.1\r\nPort    : 4712\r\nUsername: signer", tip);
				Assert.True(ui.Get<ToolStripItem>("toolStripButtonConnect").Enabled);
			}
		}

		[Fact]
		public void WithoutSavedInstancesConnectOnlyLogsAHint()
		{
			using (Ui ui = new Ui())
			{
				ui.Click("toolStripButtonConnect");

				// With no saved entry nothing is chosen, so the click only adds an Information
				// event as the first row and the status stays disconnected.
				Assert.StartsWith("Bitte wählen Sie eine gespeicherte Verbindung aus", ui.Column(4)[0]);
				Assert.Equal("Information", ui.Column(0)[0]);
				Assert.Equal("Nicht verbunden", ui.Get<ToolStripStatusLabel>("tsStatus").Text);
			}
		}

		[Fact]
		public void DoubleClickedEventIsShownInDetail()
		{
			using (Ui ui = new Ui())
			{
				ListViewItem item = ui.Get<ListView>("lvEvents").Items[0];
				// The row is selected first, as it would be under a user's double-click.
				item.Selected = true;
				string[] shown = null;
				Ui.WhenOpen<EventDetailDlg>(dlg =>
				{
					shown = Ui.All(dlg).OfType<TextBox>().Select(t => t.Text).ToArray();
					Ui.ButtonOf(dlg, "Schließen").PerformClick();
				});
				// OnDoubleClick is protected, so it is invoked by reflection to raise DoubleClick
				// on the list as a real double-click would.
				typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(ui.Get<ListView>("lvEvents"), new object[] { EventArgs.Empty });

				// The dialog's text boxes, in control order, repeat the row's first five columns;
				// the fourth holds the configuration file path that was logged at start.
				Assert.Equal(item.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text), shown);
				Assert.Equal(Configuration.ConfigfileName, shown[3]);
			}
		}

		[Fact]
		public void ClearingTheEventListLeavesOneLocalEvent()
		{
			using (Ui ui = new Ui())
			{
				ui.Click("tbBtnClearEvtlog");

				// Clearing logs one local event about the clearing, so the list is not left empty.
				Assert.Equal(new[] { "Inhalt der Erreignisanzeige wurde gelöscht" }, ui.Column(4));
				Assert.Equal(new[] { "Lokal" }, ui.Column(1));
			}
		}

		[Fact]
		public void AboutBoxShowsTheProgramAndCloses()
		{
			using (Ui ui = new Ui())
			{
				string text = null;
				Ui.WhenOpen<AboutBox>(dlg =>
				{
					// Single requires the about box to have exactly one label, which holds both
					// lines of text.
					text = Ui.All(dlg).OfType<Label>().Single().Text;
					Ui.ButtonOf(dlg, "Ok").PerformClick();
				});
				ui.Click("miAbout");

				Assert.Equal("DeZalritecAutosignerASP\r\nVersion 1.0.0.0", text);
				// After Ok the box is no longer among the open forms.
				Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is AboutBox);
			}
		}

		[Fact]
		public void ChosenColourIsSavedWithTheOthersShownAsSaved()
		{
			Configuration config = new Configuration();
			config.ColorSuccess = "Green";
			Configuration.saveConfiguration(config);

			using (Ui ui = new Ui())
			{
				Color shown = Color.Empty;
				Ui.WhenOpen<ConfigurationDialog>(dlg =>
				{
					// The success button's background shows the colour loaded from the file.
					shown = Ui.Field<Button>(dlg, "btn_Success").BackColor;
					// the colour dialog starts from the button's colour; OK there chooses it
					Button warn = Ui.Field<Button>(dlg, "btn_Warn");
					warn.BackColor = Color.Red;
					// The colour dialog is modal, so its handler is registered before the click
					// and the dialog is found by its type name.
					Ui.WhenOpen(f => f.GetType().Name == "DialogForm", colours => Ui.ButtonOf(colours, "OK").PerformClick());
					warn.PerformClick();
					Ui.ButtonOf(dlg, "Ok").PerformClick();
				});
				// the designer hides the menu entry; its handler is the one the entry calls
				ui.Click("miSettingsGeneral");

				// ToArgb compares only the colour value, because Color.Equals also compares
				// whether a colour is a named one.
				Assert.Equal(Color.Green.ToArgb(), shown.ToArgb());
			}
			Configuration saved = Configuration.loadConfiguration();
			// The warning colour chosen in the dialog is saved, and the loaded success colour is
			// saved alongside it.
			Assert.Equal("Red", saved.ColorWarning);
			Assert.Equal("Green", saved.ColorSuccess);
		}

		[Fact]
		public void ExitStopsThePollerAndClosesTheWindow()
		{
			using (Ui ui = new Ui())
			{
				ui.Click("miExit");

				// logthread is the form's polling thread; exit must end it and dispose the form.
				Assert.False(ui.Get<Thread>("logthread").IsAlive);
				Assert.True(ui.Form.IsDisposed);
			}
		}
	}
}
