using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace De.Zalritec.Autosigner.ASP.Config
{
	/// <summary>
	/// The console's settings: the saved instance connections and the five colours of the
	/// settings dialog, kept as one XML file in the user's application data folder.
	/// </summary>
	public class Configuration
	{
		private ConnectionWrapper[] connections = new ConnectionWrapper[0];

		/// <summary>
		/// Colours are kept as HTML colour strings; an unset one reads back as Color.Empty.
		/// </summary>
		private string colorSuccess, colorWarning, colorError, colorFatal, colorLocal;

		public static string ConfigfileName
		{
			get { return Path.Combine(Application.UserAppDataPath, "Configuration.xml"); }
		}

		public ConnectionWrapper[] Connections
		{
			get { return this.connections; }
			set { this.connections = value; }
		}

		public string ColorSuccess
		{
			get { return this.colorSuccess; }
			set { this.colorSuccess = value; }
		}

		public string ColorWarning
		{
			get { return this.colorWarning; }
			set { this.colorWarning = value; }
		}

		public string ColorError
		{
			get { return this.colorError; }
			set { this.colorError = value; }
		}

		public string ColorFatal
		{
			get { return this.colorFatal; }
			set { this.colorFatal = value; }
		}

		public string ColorLocal
		{
			get { return this.colorLocal; }
			set { this.colorLocal = value; }
		}

		/// <summary>
		/// Reads the configuration file; while there is none, the configuration is empty.
		/// </summary>
		public static Configuration loadConfiguration()
		{
			if (!File.Exists(ConfigfileName))
			{
				return new Configuration();
			}
			using (FileStream stream = File.OpenRead(ConfigfileName))
			{
				return (Configuration) new XmlSerializer(typeof(Configuration)).Deserialize(stream);
			}
		}

		public static void saveConfiguration(Configuration config)
		{
			using (FileStream stream = File.Create(ConfigfileName))
			{
				new XmlSerializer(typeof(Configuration)).Serialize(stream, config);
			}
		}
	}
}
