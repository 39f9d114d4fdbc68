/*
 * Describes one log record: an id, a severity, a source module, a timestamp, a file and a message.
 * MessageSource is exposed as a property, while the other fields use get and set methods. The
 * constants give named values for severity and module.
 */
using System;

namespace de.zalritec.As.management.connector.entities
{
	public class LogEntry
	{
		/// <summary>
		/// Severity values run from 1 to 4, and setSeverity accepts any int without checking it
		/// against them.
		/// </summary>
		public const int EVT_SUCCESS = 1;
		public const int EVT_WARNING = 2;
		public const int EVT_ERROR = 3;
		public const int EVT_FATAL = 4;
		/// <summary>
		/// Module values run from 1 to 15 and reuse the same small numbers as severity, so a bare 1
		/// does not show which set it belongs to.
		/// </summary>
		public const int EVT_SRC_SIGNATURE = 1;
		public const int EVT_SRC_SIGNATURESESSION = 2;
		public const int EVT_SRC_VERIFICATION = 3;
		public const int EVT_SRC_CONFIGURATION = 4;
		public const int EVT_SRC_PREPROCESSING = 5;
		public const int EVT_SRC_POSTPROCESSING = 6;
		public const int EVT_SRC_IMAGECONVERSION = 7;
		public const int EVT_SRC_COREAPP = 8;
		public const int EVT_SRC_COPYPROTECTION = 9;
		public const int EVT_SRC_SOAP = 10;
		public const int EVT_SRC_KOFAX = 11;
		public const int EVT_SRC_SMTP = 12;
		public const int EVT_SRC_MESSAGEQUEUE = 13;
		public const int EVT_SRC_REMOTECONN = 14;
		public const int EVT_SRC_LOCAL = 15;
		public string MessageSource
		{
			get
			{
				return messageSource;
			}
			set
			{
				messageSource = value;
			}
		}

		private int id;
		private int severity;
		private int module;
		private System.DateTime tstamp;
		private string file;
		private string msg;
		/// <summary>
		/// Starts as an empty string, while file and msg stay null until they are set.
		/// </summary>
		private string messageSource = string.Empty;
			
		public int getId()
		{
			return id;
		}

		public void setId(int id)
		{
			this.id = id;
		}

		public int getSeverity()
		{
			return severity;
		}

		public void setSeverity(int severity)
		{
			this.severity = severity;
		}

		public int getModule()
		{
			return module;
		}

		public void setModule(int module)
		{
			this.module = module;
		}

		public System.DateTime getTstamp()
		{
			return tstamp;
		}

		public void setTstamp(System.DateTime tstamp)
		{
			this.tstamp = tstamp;
		}

		public string getFile()
		{
			return file;
		}

		public void setFile(string file)
		{
			this.file = file;
		}

		public string getMsg()
		{
			return msg;
		}

		public void setMsg(string msg)
		{
			this.msg = msg;
		}
	}
}
