/*
 * Main window of a client for remote signing instances: it shows their status and event log and
 * sends start, pause, stop and resume commands to them. The constructor loads the configuration,
 * fills the instance combo box from it, and starts a LogUpdateThread on its own thread, whose
 * Connected flag is switched as connections open and close. Connecting creates an
 * AutosignerConnectorImpl for the chosen entry, and retrieveEvents reads that instance's log in
 * batches under the static connmutex. OnStart, OnStop and OnPause send commands under the same
 * lock, and connect also holds it while it replaces the connector. UpdateStatus, LogEvents and
 * LogEvent re-invoke themselves on the UI thread when called from another thread, so background
 * code can feed the list view and status bar.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using De.Zalritec.Autosigner.ASP.GUI;
using De.Zalritec.Autosigner.ASP.Config;
using de.zalritec.As.management.connector;
using de.zalritec.As.management.connector.entities;
using de.zalritec.As.management.connector.impl;
using log4net;

namespace De.Zalritec.Autosigner.ASP
{
	public partial class MainForm : Form
	{
		#region MemberVariables

		/// <summary>
		/// Largest batch retrieveEvents asks getEvents for in one call; a longer range is split
		/// into several calls.
		/// </summary>
		private const int MAX_EVENTS_TO_RETRIEVE = 75;
		private static ILog logger = LogManager.GetLogger(typeof(MainForm));

		private ToolTip toolTip_instance2;
		private CustomToolTip toolTip_instance;
		private Configuration config;
		private int[] lvProportions;
		private bool lvChanging;
		private AutosignerConnectorImpl serviceConnector;
		/// <summary>
		/// Static, so one lock covers every MainForm; it keeps connect from swapping
		/// serviceConnector while retrieveEvents or a command handler is still using it.
		/// </summary>
		private static object connmutex = new object();
		/// <summary>
		/// Entry chosen at the last connect; null while not connected, and UpdateStatus tests it to
		/// pick the "not connected" display.
		/// </summary>
		private ConnectionWrapper conn;
		/// <summary>
		/// Upper bound of the last batch read by retrieveEvents and the lowest id the next read may
		/// start from; connect resets it to 0 for a new instance.
		/// </summary>
		private int newestEventId = 0;
		private LogUpdateThread logupdater;
		private Thread logthread;
		private String tooltipText = "";

		/// <summary>
		/// Holds ConnectionWrapper objects at the same index as their display text in cbInstance,
		/// so SelectedIndex picks the entry directly.
		/// </summary>
		private ArrayList connections = new ArrayList();
		private bool connected;

		//Log-Event-Quellen
		private string[] evtsources;
		/// <summary>
		/// Indexed directly by LogEntry.getSeverity(), as evtsources is by getModule(), so those
		/// values must stay within 0..4 and 0..15.
		/// </summary>
		private string[] evtseverity;

		#endregion

		#region Constructors

		///<summary>
		///Standard-ctor
		///</summary>
		public MainForm()
		{
			logger.Info("entering ctor");
			this.toolTip_instance = new CustomToolTip();

			// The controls must exist before label1 is moved next to cbInstance.
			InitializeComponent();
			Point labelLocation = this.label1.Location;
			// Puts the label 10 pixels left of the combo box; with the designer values X 615 and
			// width 74 it lands at X 531.
			int newXLoc = (this.cbInstance.Location.X - 10) - this.label1.Width;
			labelLocation.X = newXLoc;
			this.label1.Location = labelLocation;

			// Must run before the first LogInternalEvent below, because LogEvent looks up the
			// severity and module texts in these arrays.
			this.InitEventlogView();

			this.Disposed += new EventHandler(this.MainForm_Disposed);

			logger.Info("loading configuration");
			//load config on instantiation
			try
			{
				config = Configuration.loadConfiguration();
			}
			catch(IOException)
			{
				MessageBox.Show("Fehler beim Zugriff auf die Konfigurationsdatei (" + Configuration.ConfigfileName + ")\r\nBitte stellen Sie sicher, dass die Datei nicht verwendet wird.", "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// On any load failure the form keeps working with a fresh default Configuration
				// instead of stopping.
				this.config = new Configuration();
			}
			catch (UnauthorizedAccessException)
			{
				MessageBox.Show("Fehler beim Zugriff auf die Konfigurationsdatei (" + Configuration.ConfigfileName + ")\r\nBitte stellen Sie sicher, dass der momentan angemeldete Nutzer entsprechende Zugriffsrechte hat.", "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.config = new Configuration();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unbekannter Fehler beim Zugriff auf die Konfigurationsdatei (" + Configuration.ConfigfileName + ")", "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				logger.Warn("Unexpected Exception thrown opening the Configfile (" + ex.Message + ")");
				this.config = new Configuration();
			}

			//Applikationsstart als Event loggen
			string msg = "Die Anwendung wurde gestartet";
			LogInternalEvent(LogEntry.EVT_SUCCESS, msg, null);

			msg = "Die Konfiguration wird geladen";
			LogInternalEvent(LogEntry.EVT_SUCCESS, msg, Configuration.ConfigfileName);

			logger.Info("found " + config.Connections.Length + " connection configurations");
			// Fills the combo box; selecting index 0 there raises SelectedIndexChanged, which
			// enables the connect button and builds the tooltip.
			this.SetConnections(config.Connections);
			
			this.logupdater = new LogUpdateThread(this);
			// The updater starts as not connected; OnConnect sets Connected to true only after a
			// successful connect.
			this.logupdater.Connected = false;

			this.logthread = new System.Threading.Thread(new ThreadStart(logupdater.start));
			this.logthread.Start();

			// conn is still null here, so the status bar shows "Nicht verbunden" and every session
			// button is disabled.
			this.UpdateStatus();
		}

		private void MainForm_Disposed(object sender, EventArgs e)
		{
			// Closing the form this way also stops the updater thread and disconnects the
			// connector through OnExit.
			this.OnExit();
		}
		#endregion

		#region Methods

		private void InitEventlogView()
		{
			logger.Debug("entering InitEventlogView");
			this.getLvProportions();

			evtsources = new String[16];
			evtsources[0]	= "Unbekannt";
			evtsources[1]	= "Signatur";
			evtsources[2]	= "Signatursitzung";
			evtsources[3]	= "Verifikation";
			evtsources[4]	= "Konfiguration";
			evtsources[5]	= "Vorverarbeitung";
			evtsources[6]	= "Nachverarbeitung";
			evtsources[7]	= "TIFF-Konvertierung";
			evtsources[8]	= "Anwendung";
			evtsources[9]	= "Lizenzierung";
			evtsources[10]	= "SOAP-Modul";
			evtsources[11]	= "KOFAX-Modul";
			evtsources[12]	= "SMTP-Modul";
			evtsources[13]	= "MQ-Modul";
			evtsources[14]	= "Netzwerk-Konnektor";
			evtsources[15]	= "Lokal";

			evtseverity		= new String[5];
			evtseverity[0]	= "Unbekannt";
			evtseverity[1]	= "Erfolgreich";
			evtseverity[2]	= "Information";
			evtseverity[3]	= "Fehler";
			evtseverity[4]	= "Ausnahmefehler";
		}


		/// <summary>
		/// Replaces both the combo items and the parallel connections list, so an index stays valid
		/// in both; an entry without an alias is shown as its address and port joined by a colon.
		/// </summary>
		private void SetConnections(ConnectionWrapper[] conns)
		{
			logger.Debug("entering SetConnections");
			this.connections.Clear();
			this.cbInstance.Items.Clear();

			string displayString;
			foreach (ConnectionWrapper nc in conns)
			{
				if (String.Empty == nc.Alias)
				{
					displayString = nc.Address + ":" + nc.Port;
				}
				else
				{
					displayString = nc.Alias;
				}
				
				this.cbInstance.Items.Add(displayString);
				this.connections.Add(nc);
			}

			if (conns.Length > 0)
			{
				// Setting the index raises cbInstance_SelectedIndexChanged; with no entries
				// nothing is selected and no connection can be made.
				this.cbInstance.SelectedIndex = 0;
			}
		}

		public void UpdateStatus()
		{
			//trigger statusupdate
			if (this.InvokeRequired)
			{
				UpdateStatusDelegate d = new UpdateStatusDelegate(UpdateStatus);
				try
				{
					this.Invoke(d);
				}
				catch (AutosignerRemoteException rex)
				{
					this.logupdater.Connected = false;
					logger.Warn("A remote exception occured - service is not reachable. (" + rex.Message +")");
					logger.Debug("Adding warn-event");
					string msg = "Verbindung zur Autosigner-Instanz wurde unterbrochen.";
					LogInternalEvent(LogEntry.EVT_ERROR, msg, null);

					this.serviceConnector.logoff();
					this.serviceConnector.disconnect();
					this.serviceConnector = null;
				}
				catch (ObjectDisposedException e)
				{
					logger.Fatal("a fatal lifecycle exception is occured, a referenced object is still disposed", e);
				}
				return;
			}

			// Stays idle when not connected or when the status query fails, which disables all
			// three session actions below.
			AS_STAT statusFlag = AS_STAT.idle;

			//refresh statusbar
			if (conn == null)
			{
				this.tsStatus.Text = "Nicht verbunden";
				this.tsInstanceStatusLabel.Text = "";
			}
			else
			{
				try
				{
					StatusInfo info = this.serviceConnector.getStatusInfo();
					string serviceName = info.getInstancename();

					this.tsStatus.Text = "Verbunden mit " + serviceName;

					string instancestatus = "Status: " + info.getStatusmsg();

					if (info.getStatus() == AS_STAT.active)
					{
						// Extra counters and the active-since time are shown only while the
						// instance is active.
						string activeSince = info.getActiveSince().ToShortDateString() + " " + info.getActiveSince().ToShortTimeString();
						//Datum an ProgressLabel anhaengen
						instancestatus = instancestatus +
							" / Dokumente: " + info.getTotal() +
							" gesamt, " + info.getFailed() +
							" fehlerhaft / Aktiv seit: " + activeSince;
					}
					this.tsInstanceStatusLabel.Text = instancestatus;

					statusFlag = info.getStatus();
				}
				catch (AutosignerRemoteException ex)
				{
					int errorCode = -1;
					// The remote exception carries its result code in Message; a text that is not
					// a number makes TryParse set errorCode to 0, so it falls to the default
					// branch unless 0 is one of the listed codes.
					Int32.TryParse(ex.Message, out errorCode);

					switch (errorCode)
					{
						case AutosignerRemoteException.RES_AUTH_REQUIRED:
						case AutosignerRemoteException.RES_PERMISSION_DENIED:
							//authentication failed
							logger.Debug("Permission was denied.");
							this.tsStatus.Text = "Zugriff verweigert. Bitte Zugangsdaten prüfen.";
							this.tsInstanceStatusLabel.Text = "";
							break;
						default:
							logger.Debug("A AutosignerRemoteException was caught.");
							this.tsStatus.Text = "Nicht verbunden";
							this.tsInstanceStatusLabel.Text = "";
							break;
					}
				}
			}

			bool startEnabled = false;
			bool pauseEnabled = false;
			bool stopEnabled = false;

			// Maps the instance state to the allowed actions: active lets the user pause and stop,
			// paused lets them resume through Start or stop, inactive or unconnected only lets
			// them start.
			switch (statusFlag)
			{
				case AS_STAT.active:
					startEnabled = false;
					pauseEnabled = true;
					stopEnabled = true;
					break;
				
				case AS_STAT.inactive:
					startEnabled = true;
					pauseEnabled = false;
					stopEnabled = false;
					break;
				
				case AS_STAT.unconnected:
					startEnabled = true;
					pauseEnabled = false;
					stopEnabled = false;
					break;
				
				case AS_STAT.paused:
					startEnabled = true;
					pauseEnabled = false;
					stopEnabled = true;
					break;
				
				case AS_STAT.idle:
					startEnabled = false;
					pauseEnabled = false;
					stopEnabled = false;
					break;
			}

			// Toolbar buttons and menu items get the same flags so both paths allow the same
			// commands.
			this.tbBtnStart.Enabled = startEnabled;
			this.tbBtnStop.Enabled = stopEnabled;
			this.tbBtnPause.Enabled = pauseEnabled;

			this.miStartSignSession.Enabled = startEnabled;
			this.miStopSignSession.Enabled = stopEnabled;
			this.miPauseSignSession.Enabled = pauseEnabled;
		}

		/// <summary>
		/// haengt die aktuellen Ereignisse {@link de.zalritec.AutosignerDce.connector.entities.LogEntry} an die Eventview-ListBox aufsteigend an
		/// </summary>
		/// <param name="evt"></param>
		public void LogEvents(LogEntry[] evt)
		{
			if (evt != null)
			{
				if (this.InvokeRequired)
				{
					LogEventsDelegate d = new LogEventsDelegate(LogEvents);
					this.Invoke(d, new object[] { evt });
					return;
				}


				// BeginUpdate and EndUpdate keep the list from repainting once per entry; since
				// LogEvent inserts each entry at the top, the last element of evt ends up in the
				// first row.
				this.lvEvents.BeginUpdate();

				foreach (LogEntry le in evt)
				{
					LogEvent(le);
				}
				
				this.lvEvents.EndUpdate();
			}
		}

		/// <summary>
		/// haengt das aktuelle Ereignis {@link de.zalritec.AutosignerDce.connector.entities.LogEntry} an die Eventview-ListBox aufsteigend an
		/// </summary>
		/// <param name="evt"></param>
		public void LogEvent(LogEntry evt)
		{
			if (null == evt)
				return;

			if (this.InvokeRequired)
			{
				LogEventDelegate d = new LogEventDelegate(LogEvent);
				this.Invoke(d, new object[] { evt });
				return;
			}

			logger.Debug("Adding event " + evt.getId());

			ListViewItem lvit = new ListViewItem();

			// Severity 1 gives "Erfolgreich" and image index 0, the first image of evtViewImages;
			// severity 4 gives index 3; severity 0 gives index -1, which shows no image.
			String ownSeverity = evtseverity[evt.getSeverity()];
			lvit.Text = ownSeverity;
			lvit.ImageIndex = evt.getSeverity() - 1;

			String source = evtsources[evt.getModule()];
			lvit.SubItems.Add(source);

			lvit.SubItems.Add(evt.getTstamp().ToShortDateString() + " " + evt.getTstamp().ToShortTimeString());
			// A null file still adds an empty cell, so the message and source always stay in
			// columns 4 and 5, where lvEvents_DoubleClick reads them by index.
			if (evt.getFile() == null)
				lvit.SubItems.Add("");
			else
				lvit.SubItems.Add(evt.getFile());
			lvit.SubItems.Add(evt.getMsg());
			lvit.SubItems.Add(evt.MessageSource);

			// Entries created on this client are told apart from the instance's entries by a beige
			// background.
			if (LogEntry.EVT_SRC_LOCAL == evt.getModule())
			{
				lvit.BackColor = Color.Beige;
			}

			// Inserting at index 0 keeps the newest entry in the top row.
			lvEvents.Items.Insert(0, lvit);
		}

		public void LogInternalEvent(string msg)
		{
			// Short form for a success entry with an empty file column.
			LogInternalEvent(LogEntry.EVT_SUCCESS, msg, "");
		}

		/// <summary>
		/// haengt ein neues lokales Ereignis {@link de.zalritec.AutosignerDce.connector.entities.LogEntry} an die Eventview-ListBox aufsteigend an
		/// </summary>
		/// <param name="msg"></param>
		public void LogInternalEvent(int severity, string msg, string file)
		{
			logger.Debug("Adding internal event: " + msg);

			// Builds a local LogEntry with the current time and id 0; only the display uses it,
			// and newestEventId is not touched.
			LogEntry evt = new LogEntry();
			evt.setFile(file);
			evt.setMsg(msg);
			evt.setSeverity(severity);
			evt.setTstamp(DateTime.Now);
			evt.setModule(LogEntry.EVT_SRC_LOCAL);
			evt.MessageSource = "lokal";

			evt.setId(0);

			this.LogEvent(evt);
		}

		private bool connect(ConnectionWrapper connection)
		{
			// Any previous connector is logged off and disconnected before a new one replaces it,
			// under connmutex, so the event retrieval never uses the old one or its bounds.
			lock (MainForm.connmutex)
			{
			if (null != this.serviceConnector)
			{
				this.serviceConnector.logoff();
				this.serviceConnector.disconnect();
				this.serviceConnector = null;
			}

			this.serviceConnector = new AutosignerConnectorImpl();
			this.serviceConnector.setConnection(connection);
			
			bool success = this.serviceConnector.connect();
			// Records the result before logon, so a failed connect also leaves connected false.
			this.connected = success;
			
			if (success)
			{
				// A new instance numbers its events on its own, so the next retrieveEvents starts
				// from its lower bound instead of the old instance's last id.
				this.newestEventId = 0;
				this.serviceConnector.logon();
				this.UpdateStatus();
			}

			return success;
			}//END LOCK

		}

		private void OnConnect() 
		{
			// Stops event polling until the new connection succeeds, so the updater doesn't run
			// against a connector being replaced.
			logupdater.Connected = false;

			int idx = this.cbInstance.SelectedIndex;
			if (idx > this.connections.Count)
			{
				this.connProgressbar.Visible = false;
				return;
			}
			// With no combo entries, nothing is selected and the user only gets a local warning
			// entry.
			if (-1 == idx)
			{
				string msg = "Bitte wählen Sie eine gespeicherte Verbindung aus oder legen Sie eine Autosigner-Verbindung an.";
				LogInternalEvent(LogEntry.EVT_WARNING, msg, null);
				return;
			}

			this.conn = (ConnectionWrapper) this.connections[idx];

			if (!this.connect(conn))
			{
				// Clearing conn makes the next UpdateStatus show the unconnected state.
				this.conn = null;
				MessageBox.Show("Fehler beim Verbinden zum Dienst. Bitte überprüfen Sie die Einstellungen.");
			}
			else
			{
				logupdater.Connected = true;
			}
		}

		/// <summary>
		/// Reachable only through miSettingsGeneral, which the designer hides; on OK the edited
		/// configuration replaces the current one even if saving fails.
		/// </summary>
		private void OnSettings()
		{
			ConfigurationDialog dlg = new ConfigurationDialog(config);
            DialogResult r = dlg.ShowDialog();
			if (r == DialogResult.OK)
			{
				config = dlg.Configuration;
				try
				{
					Configuration.saveConfiguration(config);
				}
				catch (Exception)
				{
					MessageBox.Show("Fehler beim Zugriff auf die Konfigurationsdatei (" + Configuration.ConfigfileName + ")", "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private void OnStart()
		{
			lock (MainForm.connmutex)
			{
				if (null == this.serviceConnector)
				{
					MessageBox.Show("ein interner Fehler ist beim Verarbeiten aufgetreten - bitte versuchen Sie es erneut.");
					logger.Fatal("service connector was null when OnStart was called!");
					return;
				}

				this.connProgressbar.Visible = true;

				if (!this.serviceConnector.isLoggedOn())
				{
					this.serviceConnector.logon();
				}
				
				// A logon attempt may fail, so both logon and connection are checked again before
				// any command is sent.
				if (this.serviceConnector.isLoggedOn() && this.serviceConnector.isConnected())
				{
					AS_STAT status = this.serviceConnector.getStatus();
					
					// A paused session is resumed with its current certificate; any other state
					// asks for a certificate first and then starts.
					if (status == AS_STAT.paused)
					{
						this.serviceConnector.resume();
					}
					else
					{
						// The certificate dialog is shown while connmutex is held, so event
						// retrieval waits until the dialog closes.
						Certinfo inf = getCertSelection(this.serviceConnector);
						
						if (null == this.serviceConnector)
						{
							MessageBox.Show("ein interner Fehler ist beim Verarbeiten aufgetreten - bitte versuchen Sie es erneut.");
							logger.Fatal("service connector was null when OnStart was called!");
							return;
						}
						if (null == inf)
						{
							MessageBox.Show("Kein gültiges Zertifikat ausgewählt!");
							return;
						}
						if (!this.serviceConnector.selectCertificate(inf))
						{
							MessageBox.Show("Zertifikat konnte in der Instanz nicht ausgewählt werden!");
							return;
						}
						if (!this.serviceConnector.start())
						{
							MessageBox.Show("Beim Starten des Signaturvorgangs ist ein Fehler aufgetreten. Bitte versuchen Sie es erneut.");
							return;
						}
					}
				}
			}//END LOCK
			this.connProgressbar.Visible = false;
		}

		/// <summary>
		/// Returns null when the dialog is cancelled or closed without OK, which OnStart reports as
		/// no valid certificate.
		/// </summary>
		private Certinfo getCertSelection(AutosignerConnectorImpl service)
		{
			Certinfo inf = null;
			this.connProgressbar.Visible = true;
			CertSelector dlg = new CertSelector(service);
            DialogResult r = dlg.ShowDialog();
			if (r == DialogResult.OK)
			{
				inf = dlg.SelectedCert;
			}

			this.connProgressbar.Visible = false;
			return inf;
		}

		private void OnStop()
		{
			if (this.serviceConnector != null)
			{
				if (this.serviceConnector.isConnected())
				{
					lock (MainForm.connmutex) {
					AS_STAT status = this.serviceConnector.getStatus();
					// Stop is sent only to an active or paused session; other states are left
					// alone.
					if ((AS_STAT.active == status) || (AS_STAT.paused == status))
					{
						try
						{
							this.serviceConnector.stop();
						}
						catch (Exception e)
						{
							logger.Error("Exception occured", e);
							MessageBox.Show("Fehler beim Stoppen des Dienstes.");
						}
					}
					}//END LOCK
				}
			}
		}

		private void OnPause()
		{
			if (null != this.serviceConnector)
			{
				if (this.serviceConnector.isConnected())
				{
					lock (MainForm.connmutex)
					{
						AS_STAT status = this.serviceConnector.getStatus();
						
						// Only an active session can be paused; a paused or inactive one is left
						// as it is.
						if (AS_STAT.active == status)
						{
							try
							{
								this.serviceConnector.pause();
							}
							catch(Exception e)
							{
								logger.Error("Exception occured", e);
								MessageBox.Show("Fehler beim Unterbrechen des Dienstes.");
							}
						}
					}//END LOCK
				}
			}
		}

		private void OnClearEvents()
		{
			this.lvEvents.Items.Clear();
			// The list never stays empty after clearing, because an entry recording the clear is
			// added at once.
			this.LogInternalEvent("Inhalt der Erreignisanzeige wurde gelöscht");
		}


		private void OnExit()
		{
			logupdater.stop();
			// Waits at most 4000 ms for the updater thread and then goes on with the disconnect
			// even if the thread is still running.
			this.logthread.Join(4000);

			if (null != this.serviceConnector)
				this.serviceConnector.disconnect();

			this.Close();
		}

		private void onSelectedIndexChanged()
		{
			int idx = this.cbInstance.SelectedIndex;
			ConnectionWrapper cc = null;
			// An index of -1, meaning nothing selected, disables the connect button and gives the
			// tooltip its no-instances text.
			if (idx > this.connections.Count ||
				idx < 0)
			{
				this.toolStripButtonConnect.Enabled = false;
				cc = null;
			}
			else
			{
				this.toolStripButtonConnect.Enabled = true;
				try
				{
					// If the lookup throws, cc stays null and the tooltip says no instances are
					// configured.
					cc = (ConnectionWrapper) this.connections[idx];
				}
				catch (Exception)
				{
				}
			}

			string tooltip = "Wählen Sie hier eine konfigurierte Instanz aus.\r\n\r\n";

			if (null == cc)
			{
				tooltip += "Momentan sind keine Instanzen konfiguriert.";
			}
			else
			{
				tooltip += "Aktuell gewählt:\r\n" +
					"Alias   : " + cc.Alias + "\r\n" +
					"Adresse : " + cc.Address + "\r\n" +
					"Port    : " + cc.Port + "\r\n" +
					"Username: " + cc.Username;
			}
			// Stored so cbInstance_MouseHover can set the same text again later.
			this.tooltipText = tooltip;

			this.toolTip_instance2.SetToolTip(this.cbInstance, tooltip);
		}

		/// <summary>
		/// Copies the ArrayList into a typed array for the dialog; on OK the dialog's result
		/// replaces the combo entries, the list and the configuration.
		/// </summary>
		private void OnConfigInstances()
		{
			int count = this.connections.Count;
			ConnectionWrapper[] arr = new ConnectionWrapper[count];
			for (int i = 0; i < count; i++)
			{
				arr[i] = (ConnectionWrapper) this.connections[i];
			}

			InstanceConfigurator dlg = new InstanceConfigurator(arr);
			DialogResult dres = dlg.ShowDialog();
			if (DialogResult.OK == dres)
			{
				this.SetConnections(dlg.Connections);
				// The combo box, the list and config are updated before saving, so a failed save
				// still leaves the new entries in use, and config keeps them with the other
				// settings for the next save.
				this.config.Connections = dlg.Connections;

				try
				{
					Configuration.saveConfiguration(this.config);
				}
				catch (IOException)
				{
					MessageBox.Show("Fehler beim Zugriff auf die Konfigurationsdatei (" + Configuration.ConfigfileName + ")\r\nBitte stellen Sie sicher, dass die Datei nicht verwendet wird.", "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				catch (UnauthorizedAccessException)
				{
					MessageBox.Show("Fehler beim Zugriff auf die Konfigurationsdatei (" + Configuration.ConfigfileName + ")\r\nBitte stellen Sie sicher, dass der momentan angemeldete Nutzer entsprechende Zugriffsrechte hat.", "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				catch (Exception)
				{
					MessageBox.Show("Unbekannter Fehler beim Zugriff auf die Konfigurationsdatei (" + Configuration.ConfigfileName + ")", "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private void OnAbout()
		{
			AboutBox box = new AboutBox();
			box.ShowDialog();
		}

		private String GetAppSettingsDir()
		{
			return Application.UserAppDataPath;
		}
		#endregion

		#region Eventhandling

		/// <summary>
		/// zeigt die Details der ausgewaehlten Eintraege der Ereignisanzeige in einem Dialog an
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvEvents_DoubleClick(object sender, EventArgs e)
		{
			// MultiSelect is off, so this loop opens at most one detail dialog; the source column
			// (index 5) is not passed on.
			ListView.SelectedListViewItemCollection sel = this.lvEvents.SelectedItems;
			foreach(ListViewItem lvi in sel)
			{
				string status = lvi.SubItems[0].Text;

				string source = lvi.SubItems[1].Text;
				
				String timestamp = lvi.SubItems[2].Text;

				String file = lvi.SubItems[3].Text;

				String msg = lvi.SubItems[4].Text;

				EventDetailDlg dlg = new EventDetailDlg(status, source, timestamp, file, msg);
				dlg.ShowDialog();
			}

		}

		private void tbBtnStart_Click(object sender, EventArgs e)
		{
			this.OnStart();
		}

		private void tbBtnPause_Click(object sender, EventArgs e)
		{
			this.OnPause();
		}

		private void tbBtnStop_Click(object sender, EventArgs e)
		{
			this.OnStop();
		}

		private void miStartSignSession_Click(object sender, EventArgs e)
		{
			this.OnStart();
		}

		private void miPauseSignSession_Click(object sender, EventArgs e)
		{
			this.OnPause();
		}

		private void miStopSignSession_Click(object sender, EventArgs e)
		{
			this.OnStop();
		}

		private void miExit_Click(object sender, EventArgs e)
		{
			this.OnExit();		
		}

		private void miClearEvts_Click(object sender, EventArgs e)
		{
			this.OnClearEvents();
		}

		private void tbBtnClearEvtlog_Click(object sender, EventArgs e)
		{
			this.OnClearEvents();
		}

		private void tbBtnAbout_Click(object sender, EventArgs e)
		{
			this.OnAbout();
		}

		private void miAbout_Click(object sender, EventArgs e)
		{
			this.OnAbout();
		}

		private void ToolStripMenuItem_instances_Click(object sender, EventArgs e)
		{
			this.OnConfigInstances();
		}

		private void toolStripButtonConnect_Click(object sender, EventArgs e)
		{
			this.OnConnect();
			// Runs again after OnConnect so a failed connect, which skips the UpdateStatus inside
			// connect, still refreshes the status bar.
			this.UpdateStatus();
		}

		private void MainForm_SizeChanged(object sender, EventArgs e)
		{
			this.adjustListView();
		}

		private void lvEvents_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			// Any manual column resize becomes the new base for later form resizes.
			this.getLvProportions();
		}

		private void cbInstance_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.onSelectedIndexChanged();
		}

		private void miSettingsGeneral_Click(object sender, EventArgs e)
		{
			this.OnSettings();
		}
		#endregion

		public ArrayList retrieveEvents()
		{
			ArrayList evtlst = new ArrayList();

			// The connector is checked under connmutex as well, so connect cannot replace it
			// between the check and the retrieval.
			lock (MainForm.connmutex)
			{
			if (null != this.serviceConnector)
			{
				// Events are read only when the connector is both connected and logged on;
				// otherwise an empty list is returned.
				if (this.serviceConnector.isConnected() && this.serviceConnector.isLoggedOn())
				{
					try
					{
						// The interval is read once, so events that arrive during the loop are
						// picked up by a later call.
						EventLogInfo lastIvl = this.serviceConnector.getEventlogInfo();
						bool cont = true;

						do
						{
							// Starts at the higher of the instance's lowest id and the last
							// fetched bound, so earlier batches are not read again from the start.
							int lowerbound = System.Math.Max(lastIvl.getLowerbound(), this.newestEventId);
							int upperbound = lastIvl.getUpperbound();
							int diffbounds = upperbound - lowerbound;

							// Stops once the start bound reaches the upper bound; with a lower
							// bound 10, an upper bound 200 and newestEventId 0, the passes read
							// 10..84, 84..158 and 158..200, and the fourth pass ends the loop.
							if (0 == diffbounds)
							{
								cont = false;
							}
							else
							{
								if (diffbounds > MAX_EVENTS_TO_RETRIEVE)
								{
									//fetch only MAX_EVENTS_TO_RETRIEVE
									upperbound = lowerbound + (MAX_EVENTS_TO_RETRIEVE - 1);
								}

								// Saved before the call, so if getEvents throws, the next call
								// starts after this range and does not repeat it.
								this.newestEventId = upperbound;

								LogEntry[] evts = this.serviceConnector.getEvents(lowerbound, upperbound);
								foreach(LogEntry evt in evts)
								{
									// Tags each remote event with the alias of the current
									// connection, which shows in the source column.
									evt.MessageSource = this.conn.Alias;
									evtlst.Add(evt);
								}
							}

						} while (cont);
					} catch (Exception e) {
						// A failure ends the loop but keeps the events already collected, which
						// are still returned.
						logger.Error("fatal exception occured", e);
					}
				}
			}
			}//END LOCK
			return evtlst;
		}
		
		#region ListViewHandling
		private void getLvProportions()
		{
			// Set by adjustListView, whose width changes raise ColumnWidthChanged; without this
			// guard the base sizes would be overwritten halfway through the adjustment.
			if (lvChanging)
				return;

			List<int> proportions = new List<int>();

			// Element 0 is the form width and elements 1..n are the column widths in order, so
			// lvProportions[i] belongs to column i-1.
			proportions.Add(this.Width);
			
			//Liste mit Breitenanteilen der einzelnen Spalten erstellen
			for (int i = 0; i < this.lvEvents.Columns.Count; i++)
			{
				int width = 0;
				// Negative widths, such as the auto-size values, are stored as 0 so every column
				// keeps its position in the array.
				if (this.lvEvents.Columns[i].Width > 0)
				{
					width = this.lvEvents.Columns[i].Width;
				}
				proportions.Add(width); //stets hinzufuegen, da auf Anteile zugegriffen wird!
			}

			this.lvProportions = proportions.ToArray();
		}

		private void adjustListView()
		{
			this.lvEvents.BeginUpdate();
			this.lvChanging = true;
			// Runs 1-based to match lvProportions; a column without a captured width is skipped.
			for (int i = 1; i <= this.lvEvents.Columns.Count; i++)
			{
				if (i < this.lvProportions.Length)
				{
					int width = lvProportions[i];

					//count and set width of resizable columns - col 4,5
					if (i == 4 || i == 5)
					{
						// Integer division drops the remainder: a 201 pixel growth adds 100 to
						// each of the two columns.
						int resizableColumns = 2;
						// lvProportions[0] is the form width when the proportions were captured.
						// Any growth or shrink is split evenly over columns 4 and 5 (1-based
						// here). With a captured width 816 and a current width 1016, each of these
						// columns grows by 100 pixels. Negative results are clamped to 0.
						width = ((this.Width - this.lvProportions[0]) / resizableColumns) + this.lvProportions[i];
						if (width < 0) width = 0;
					}
					// Columns other than 4 and 5 get their captured width back unchanged.
					this.lvEvents.Columns[i - 1].Width = width;
				}
			}
			this.lvChanging = false;
			this.lvEvents.EndUpdate();
		}

		#endregion

		private void cbInstance_MouseHover(object sender, EventArgs e)
		{
			// Sets the saved text again when the tooltip is inactive, so hovering still shows the
			// current selection.
			if (!this.toolTip_instance2.Active)
			{
				this.toolTip_instance2.SetToolTip(this.cbInstance, this.tooltipText);
			}
		}

		/// <summary>
		/// Their signatures match LogEvent, LogEvents and UpdateStatus, so Control.Invoke can run
		/// these methods again on the UI thread.
		/// </summary>
		private delegate void LogEventDelegate(LogEntry evt);
		private delegate void LogEventsDelegate(LogEntry[] evt);
		private delegate void UpdateStatusDelegate();
		private delegate void LogInternalEventDelegate(int severity, string msg, string file);

	}
}
