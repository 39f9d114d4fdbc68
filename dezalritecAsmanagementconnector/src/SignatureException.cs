/*
 * Exception that pairs a message with an integer error code, which getErrorcode returns.
 */
using System;

namespace de.zalritec.As.management.connector
{
	class SignatureException : Exception
	{
		private int errorcode;

		public SignatureException(int errorcode, String msg) : base(msg)
		{
			this.errorcode = errorcode;
		}

		public int getErrorcode() {
			return errorcode;
		}	
	}
}
