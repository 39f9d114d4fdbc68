/*
 * Carries a numeric remote result code as an exception, with named constants for the codes and a
 * helper that turns a code into a readable line. The constructor passes only the decimal digits of
 * the code to the base class, so Message reads, for example, "202".
 */
using System;
using de.zalritec.As.management.connector;
using de.zalritec.As.management.connector.impl;
using de.zalritec.As.management.connector.entities;


namespace de.zalritec.As.management.connector
{
	public class AutosignerRemoteException : System.Exception
	{
		/// <summary>
		/// Codes are grouped by hundreds: 1xx for success and warning, 2xx for errors and access,
		/// 3xx for request problems, 5xx for internal and crypto errors, and 6xx for connection
		/// failure.
		/// </summary>
		public const int RES_SUCCESS			= 100;
		public const int RES_WARNING			= 101;
		public const int RES_ERROR			    = 200;
		public const int RES_AUTH_REQUIRED	    = 201;
		public const int RES_PERMISSION_DENIED	= 202;
		public const int RES_NOT_UNDERSTAND		= 300;
		public const int RES_SYNTAX_INVALID		= 301;
		public const int RES_LIFECYCLE_ERROR	= 302;
		public const int RES_INTERNAL_ERROR		= 500;		
		public const int RES_CRYPTO_ERROR		= 501;		
		public const int RES_CONNECTION_FAILED	= 600;		
		public AutosignerRemoteException(int errcode) : base(errcode.ToString())
		{			
		}

		/// <summary>
		/// Returns the code, a space and its label, so 202 gives "202 PERMISSION DENIED". A code
		/// not listed, such as 999, takes the default branch and gives "999 &lt;UNKNOWN&gt;".
		/// </summary>
		private static String decodeErrorCode(int errcode)
		{
			String errorstatement = "";
			String errorText = "<UNKNOWN>";

			switch (errcode) {
				case RES_SUCCESS: errorText = "SUCCESS"; break;
				case RES_WARNING: errorText = "WARNING"; break;
				case RES_ERROR: errorText = "ERROR"; break;
				case RES_AUTH_REQUIRED: errorText = "AUTHENTICATION REQUIRED"; break;
				case RES_PERMISSION_DENIED: errorText = "PERMISSION DENIED"; break;
				case RES_NOT_UNDERSTAND: errorText = "REQUEST NOT UNDERSTOOD"; break;
				case RES_SYNTAX_INVALID: errorText = "SYNTAY INVALID"; break;
				case RES_LIFECYCLE_ERROR: errorText = "LIFECYCLE ERROR"; break;
				case RES_INTERNAL_ERROR: errorText = "INTERNAL ERROR"; break;
				case RES_CRYPTO_ERROR: errorText = "CRYPTO ERROR"; break;
				case RES_CONNECTION_FAILED: errorText = "CONNECTION BROKEN"; break;
				default: break;
			}
			errorstatement = errcode + " " + errorText;
			return errorstatement;
		}
	}
}
