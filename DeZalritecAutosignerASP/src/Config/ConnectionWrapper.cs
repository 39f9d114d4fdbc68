using System;

using de.zalritec.As.management.connector.entities;

namespace De.Zalritec.Autosigner.ASP.Config
{
	/// <summary>
	/// A saved instance connection: the connector's ASConnection under an alias, with the
	/// properties the configuration file stores.
	/// </summary>
	public class ConnectionWrapper : ASConnection
	{
		private string alias = String.Empty;

		public string Alias
		{
			get { return this.alias; }
			set { this.alias = value; }
		}

		public string Address
		{
			get { return getAddress(); }
			set { setAddress(value); }
		}

		public int Port
		{
			get { return getPort(); }
			set { setPort(value); }
		}

		public string Username
		{
			get { return getUsername(); }
			set { setUsername(value); }
		}

		public string Password
		{
			get { return getPassword(); }
			set { setPassword(value); }
		}
	}
}
