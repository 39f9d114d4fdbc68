/*
 * Holds the settings that AutosignerConnectorImpl reads when it opens its socket and logs on:
 * address, port, user name, password and timeout.
 */
namespace de.zalritec.As.management.connector.entities
{
    public class ASConnection
    {
        /// <summary>
        /// Seconds. establishconnection multiplies this by 1000 for the socket send timeout and
        /// treats any value below 1 as infinite, so the default of 20 gives 20000 ms.
        /// </summary>
        private int timeout = 20;
        private string username;
        private string password;
        /// <summary>
        /// Either an IP literal or a host name; establishconnection resolves a name through DNS and
        /// uses the first address returned.
        /// </summary>
        private string address;
        private int port;

        public int getTimeout()
        {
            return timeout;
        }

        public void setTimeout(int timeout)
        {
            this.timeout = timeout;
        }

        public string getUsername()
        {
            return username;
        }

        public void setUsername(string username)
        {
            this.username = username;
        }

        public string getPassword()
        {
            return password;
        }

        public void setPassword(string password)
        {
            this.password = password;
        }

        public string getAddress()
        {
            return address;
        }

        public void setAddress(string address)
        {
            this.address = address;
        }

        public int getPort()
        {
            return port;
        }

        public void setPort(int port)
        {
            this.port = port;
        }
    }
}
