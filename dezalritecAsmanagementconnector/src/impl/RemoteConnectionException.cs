/*
 * Exception that carries only a message and is marked serializable.
 */
using System;

namespace de.zalritec.As.management.connector.impl
{
	[Serializable()]
	public class RemoteConnectionException : Exception
	{		
		public RemoteConnectionException(string msg) : base(msg)
		{			
			
		}

	}
}
