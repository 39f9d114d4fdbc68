/*
 * Drives one instance through the connector in a fixed order: connect, logon, read version and
 * mode, list certificates, select the first, start, sign one document, stop, print the events, log
 * off and disconnect. The step variable names the stage in progress, so any failure prints which
 * stage failed, disconnects and exits with 1. A wrong argument count exits with 2 and success with
 * 0.
 */
using System;

using de.zalritec.As.management.connector;
using de.zalritec.As.management.connector.entities;
using de.zalritec.As.management.connector.impl;

namespace ConnectorExample
{
	/// <summary>
	/// Signs one document on an instance through the connector library.
	/// Arguments: address port user password document.
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length != 5)
			{
				Console.WriteLine("usage: ConnectorExample address port user password document");
				return 2;
			}

			ASConnection conn = new ASConnection();
			conn.setAddress(args[0]);
			conn.setPort(Int32.Parse(args[1]));
			conn.setUsername(args[2]);
			conn.setPassword(args[3]);

			AutosignerConnector connector = new AutosignerConnectorImpl();
			connector.setConnection(conn);
			string step = "connect";
			try
			{
				if (!connector.connect())
					throw new Exception("no connection to " + args[0] + ":" + args[1]);
				step = "logon";
				if (!connector.logon())
					throw new Exception("user name or password refused");

				step = "version";
				Console.WriteLine("Version: " + connector.getVersion().Trim());
				step = "application mode";
				Console.WriteLine("Application mode: " + connector.getAppmode().Trim());

				step = "certificates";
				Certinfo[] certs = connector.getCertificates();
				foreach (Certinfo cert in certs)
				{
					Console.WriteLine("Certificate " + cert.getSerial() + ": " + cert.getSubject() + ", issued by " + cert.getIssuer()
						+ ", valid " + cert.getNotbefore().ToString("yyyy-MM-dd") + " to " + cert.getNotafter().ToString("yyyy-MM-dd"));
				}

				step = "select certificate";
				// With no certificates, certs[0] throws, and the outer catch reports "select
				// certificate failed".
				connector.selectCertificate(certs[0].getFingerprint());
				Console.WriteLine("Signer certificate: " + connector.getSignerCert().getSubject());

				step = "start";
				if (!connector.start())
					throw new Exception("the session did not start");

				step = "sign";
				// A failed signature is printed but not treated as fatal: the session is still
				// stopped and the events are still listed.
				try
				{
					connector.sign(args[4]);
					Console.WriteLine("Signed: " + args[4]);
				}
				catch (Exception ex)
				{
					Console.WriteLine("Not signed: " + args[4] + " (" + ex.Message + ")");
				}

				step = "stop";
				if (!connector.stop())
					throw new Exception("the session did not stop");

				step = "events";
				foreach (LogEntry evt in connector.getEvents(connector.getEventlogInfo().getLowerbound()))
				{
					Console.WriteLine("Event " + evt.getId() + " [" + evt.getSeverity() + "/" + evt.getModule() + "] "
						+ evt.getTstamp().ToString("yyyy-MM-dd HH:mm:ss") + " " + evt.getFile() + " " + evt.getMsg());
				}

				step = "logoff";
				connector.logoff();
				step = "disconnect";
				connector.disconnect();
				return 0;
			}
			catch (Exception ex)
			{
				Console.WriteLine(step + " failed: " + ex.Message);
				// Disconnect runs on every failure path, even when the connect step itself failed.
				connector.disconnect();
				return 1;
			}
		}
	}
}
