/*
 * Signals a RES_PERMISSION_DENIED reply; most connector methods catch and translate it.
 */
using System;

namespace de.zalritec.As.management.connector
{
    class PermissionDeniedException : System.Exception
    {
        public PermissionDeniedException(string msg) : base(msg)
        {
        }
    }
}
