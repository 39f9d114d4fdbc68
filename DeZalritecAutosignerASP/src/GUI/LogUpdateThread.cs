/*
 * Polls the parent form until stopped: while connected, it fetches events and hands them to the
 * form as LogEntry array, then waits about ten seconds in one-second sleeps. start() blocks until
 * stop() clears the running flag.
 */
using System.Windows.Forms;

using log4net;

using de.zalritec.As.management.connector.entities;

namespace De.Zalritec.Autosigner.ASP.GUI
{
	class LogUpdateThread
	{
		const int REFRESH_INTERVAL=10;
		private MainForm parent;

		private bool connected, running = true;

		public LogUpdateThread(MainForm parent)
		{
			this.parent = parent;
			connected = false;
		}

		public void stop() {
			running = false;
		}

		public void start()
		{
			while (running)
			{

				if (connected) {
					System.Collections.ArrayList list = this.parent.retrieveEvents( );
					logger.Debug("result contains " + list.Count + " events");
					this.parent.LogEvents((LogEntry[]) list.ToArray(typeof(LogEntry)) );
				}
			
				// One-second sleeps let stop() end the wait within a second; status refreshes when
				// i is even, every other second.
				for(int i=0;i<REFRESH_INTERVAL;i++)
				{
					if (running) {
						System.Threading.Thread.Sleep(1000);
					}

					if (running && connected) {
						if (i % 2 == 0) {
							this.parent.UpdateStatus();
						}
					}
					
				}
					
			}//while
		}//start

		public bool Connected {
			get {
				return this.connected;
			}
			set {
				this.connected = value;
			}
		}

		
		private static ILog logger = LogManager.GetLogger(typeof(LogUpdateThread));
	}
}
