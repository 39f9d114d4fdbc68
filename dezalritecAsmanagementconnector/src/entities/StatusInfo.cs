/*
 * Holds one parsed STATUS reply. getStatusInfo fills the fields in the order of the reply lines,
 * so a field whose line is missing keeps its default value.
 */
using System;
using de.zalritec.As.management.connector;

namespace de.zalritec.As.management.connector.entities
{
    public class StatusInfo
    {
        /// <summary>
        /// Set from an int cast, so a code that matches no AS_STAT member is stored as it is; an
        /// unparseable code arrives as 0, which is UNKNOWN.
        /// </summary>
        private AS_STAT status;
        private string statusmsg;
        /// <summary>
        /// Taken from the seventh STATUS line, and stays null if the reply is shorter.
        /// </summary>
        private string instancename;
        private int total;
        private int succesful;
        private int failed;
        /// <summary>
        /// Stays at the default DateTime when the reply lacks this line or decodeDate cannot parse
        /// it.
        /// </summary>
        private DateTime activeSince;

        public AS_STAT getStatus()
        {
            return status;
        }

        public void setStatus(AS_STAT status)
        {
            this.status = status;
        }

        public string getStatusmsg()
        {
            return statusmsg;
        }

        public void setStatusmsg(string statusmsg)
        {
            this.statusmsg = statusmsg;
        }

        public int getTotal()
        {
            return total;
        }

        public void setTotal(int total)
        {
            this.total = total;
        }

        public int getSuccesful()
        {
            return succesful;
        }

        public void setSuccesful(int succesful)
        {
            this.succesful = succesful;
        }

        public int getFailed()
        {
            return failed;
        }

        public void setFailed(int failed)
        {
            this.failed = failed;
        }

        public DateTime getActiveSince()
        {
            return activeSince;
        }

        public void setActiveSince(DateTime activeSince)
        {
            this.activeSince = activeSince;
        }

        public string getInstancename()
        {
            return instancename;
        }

        public void setInstancename(string instancename)
        {
            this.instancename = instancename;
        }
    }
}
