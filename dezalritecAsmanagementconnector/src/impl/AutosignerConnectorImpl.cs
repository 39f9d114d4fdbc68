/*
 * Implements the AutosignerConnector client over a single TCP socket, exchanging line-based text
 * commands with a remote signing service. Callers set an ASConnection and call connect, which
 * opens the socket and reads the greeting. Before commands that may be refused with
 * RES_PERMISSION_DENIED they call logon, and they call disconnect at the end. Each command goes
 * through execute, which writes one CRLF-terminated line and returns the reply that readResponse
 * collects up to the first blank line. The public methods then take the numeric result code from
 * the front of that reply with getErrorCode, cut the remaining lines with extractPayload and parse
 * them with the decode helpers, turning most failures into AutosignerRemoteException codes or a
 * false result. The connected flag, socket and stream fields are shared state: establishconnection
 * sets them, and disconnect, closeconnection or a socket error while reading clears them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using log4net;
using System.Net.Sockets;
using System.Net;
using System.IO;
using de.zalritec.As.management.connector.entities;
using de.zalritec.As.management.connector;

namespace de.zalritec.As.management.connector.impl
{
    public class AutosignerConnectorImpl : AutosignerConnector
    {
        /// <summary>
        /// Reply codes are read from the first word of each response. RES_SUCCESS is the only value
        /// the methods here treat as success. RES_CONNECTION_FAILED is also raised locally when the
        /// exchange itself fails.
        /// </summary>
        public const int RES_SUCCESS = 100;
        public const int RES_WARNING = 101;
        public const int RES_ERROR = 200;
        public const int RES_AUTH_REQUIRED = 201;
        public const int RES_PERMISSION_DENIED = 202;
        public const int RES_NOT_UNDERSTAND = 300;
        public const int RES_SYNTAX_INVALID = 301;
        public const int RES_LIFECYCLE_ERROR = 302;
        public const int RES_INTERNAL_ERROR = 500;
        public const int RES_CRYPTO_ERROR = 501;
        public const int RES_CONNECTION_FAILED = 600;

        
        /// <summary>
        /// Supplied through setConnection and must be set before connect, because
        /// establishconnection returns false while it is null.
        /// </summary>
        private ASConnection conn;
        /// <summary>
        /// Only establishconnection sets this to true, after a successful connect; disconnect or a
        /// SocketException in readResponse sets it to false. isConnected and execute rely on it
        /// without probing the socket.
        /// </summary>
        private bool connected;

        /// <summary>
        /// closeconnection nulls this and the next establishconnection replaces it; readResponse
        /// closes it on socket errors without nulling it.
        /// </summary>
        private System.Net.Sockets.Socket assocket;
        private System.Net.Sockets.NetworkStream netStream;

        /// <summary>
        /// Both streams are created over netStream for each new connection. Replies are decoded
        /// with Encoding.Default, while commands are written with StreamWriter's default encoding.
        /// </summary>
        private StreamReader inStream;
        private StreamWriter outStream;

        public AutosignerConnectorImpl()
        {
            assocket = null;
        }

        /// <summary>
        /// Disconnects while the flag is set, then closes the stream and socket directly. The null
        /// checks cover a connection that was never opened and a socket already released by
        /// closeconnection.
        /// </summary>
        protected void finalize() 
        {        
            if( isConnected() ) 
            {
                disconnect();
            }
            
            if( netStream != null )
                netStream.Close();
            
            if( assocket != null )
                assocket.Close();
        }

        public void setConnection( ASConnection conn ) 
        {
            this.conn = conn;
        }

        /// <summary>
        /// Sends APPMODE and returns the payload text after its first space. For example, payload
        /// "mode x\r\n" gives "x\r\n", keeping the line break that readResponse appends; a payload
        /// with no space gives an empty string.
        /// </summary>
        public String getAppmode() 
        {	  	
            logger.Debug( "entering getAppmode" );
            string appmode = "";
            
            try 
            {
                string result = execute ("APPMODE");
                int errcode = getErrorCode( result );
                if( errcode == RES_PERMISSION_DENIED ) 
                {
                    throw new PermissionDeniedException("Not logged on");
                }
                if( errcode != RES_SUCCESS ) 
                {
                    throw new AutosignerRemoteException( errcode );
                }
                string payload = extractPayload( result );
                
                int index_appmode = payload.IndexOf( ' ' );
                if( -1 != index_appmode ) 
                {
                    appmode = payload.Substring( index_appmode + 1 );
                }
            }
            catch( AutosignerRemoteException ) 
            {
                // Codes raised above pass through unchanged. This catch must stay ahead of the
                // general one, which would otherwise relabel them RES_CONNECTION_FAILED.
                throw;
            }
            catch( PermissionDeniedException ) 
            {
                throw new AutosignerRemoteException( RES_PERMISSION_DENIED );
            }
            catch( Exception ) 
            {
                // Anything else, including a RemoteConnectionException from execute, is reported
                // as RES_CONNECTION_FAILED.
                throw new AutosignerRemoteException( RES_CONNECTION_FAILED );
            }
            
            logger.Debug( "appmode = " + appmode );
            return appmode;
        }


        /// <summary>
        /// Opens the socket, then consumes the greeting the service sends first, so the next
        /// execute reads its own reply and not the greeting. Returns false without throwing if
        /// either step fails.
        /// </summary>
        public bool connect() 
        {
            logger.Debug( "entering connect" );
            bool result = false;
            
            if( !establishconnection() ) 
            {
                result = false;
                logger.Error( "unable to connect to remote Autosigner" );
            }
            else 
            {
                try 
                {
                    logger.Debug( "read greetings" );
                    string greetings = readResponse ();
                    logger.Info ( "GREETINGS:" + greetings );
                    result = true;
                }
                catch (Exception ex) 
                {
                    logger.Error ("unable to establish connection", ex);
                    result = false;
                }
                
            }
            return result;
        }


        /// <summary>
        /// Sends QUIT and closes the socket only while connected. A failed QUIT still closes the
        /// socket and clears the flag, but makes the result false.
        /// </summary>
        public bool disconnect() 
        {
            logger.Debug( "entering disconnect" );
            bool result = true;

            if( isConnected() ) 
            {
                string quitCommand = "QUIT";
                try 
                {
                    execute (quitCommand);
                }
                catch (Exception ex) {
                    logger.Error( "unable to send QUIT command", ex );
                    result = false;
                }
                if( !closeconnection() ) 
                {
                    logger.Error( "unable to disconnect from remote Autosigner" );
                    result = false;
                }
                connected = false;
            }
            
            // Closing the stream is attempted even when not connected; any error here, including a
            // stream that was never created, is ignored.
            try 
            {
                netStream.Close();
            }
            catch(Exception)
            {}
            
            return result;
        }


        /// <summary>
        /// Reports the flag only, so a dropped peer goes unnoticed until a read throws
        /// SocketException.
        /// </summary>
        public bool isConnected() 
        {
            logger.Debug( "entering is connected, value=" + connected );
            return connected;
        }


        /// <summary>
        /// Sends SIGNERCERT and decodes the payload as one '|' separated certificate record; an
        /// empty payload gives null. Every exception, including the permission and reply-code ones
        /// raised here, leaves as AutosignerRemoteException(RES_CONNECTION_FAILED).
        /// </summary>
        public Certinfo getSignerCert() 
        {
            logger.Debug( "entering getSignerCert" );
            Certinfo result = null;
            try 
            {
                string retmsg = execute ("SIGNERCERT");
                int errcode = getErrorCode( retmsg );
                if( errcode == RES_PERMISSION_DENIED ) 
                {
                    throw new PermissionDeniedException("Not logged on");
                }
                if( errcode != RES_SUCCESS ) 
                {
                    throw new AutosignerRemoteException( errcode );
                }
                string payload = extractPayload( retmsg );
                
                if( payload != null && String.Empty != payload ) 
                {
                    result = decodeCert( payload );
                }
            }
            catch( Exception ) 
            {
                throw new AutosignerRemoteException( RES_CONNECTION_FAILED );
            }
            return result;
        }


        /// <summary>
        /// Throws whatever getStatusInfo throws; there is no fallback value.
        /// </summary>
        public AS_STAT getStatus() 
        {       
            return getStatusInfo().getStatus();
        }

        /// <summary>
        /// Sends STATUS and maps the payload lines by position: 1 status code, 2 message, 3 total,
        /// 4 successful, 5 failed, 6 active-since date, 7 instance name. Lines after the seventh
        /// are ignored.
        /// </summary>
        public StatusInfo getStatusInfo() 
        {
            logger.Debug( "entering getStatusInfo" );
            StatusInfo result = new StatusInfo();
            // These defaults survive only if the reply succeeds but lacks the first two payload
            // lines.
            result.setStatus( AS_STAT.INITIALIZED );
            result.setStatusmsg( "<UNKNOWN>" );
            
            try
            {
                string retmsg = execute("STATUS");
                int errcode = getErrorCode( retmsg );
                if( errcode == RES_PERMISSION_DENIED ) 
                {
                    throw new PermissionDeniedException("Not logged on");
                }
                if( errcode != RES_SUCCESS ) 
                {
                    throw new AutosignerRemoteException( errcode );
                }
                string payload = extractPayload( retmsg );
                
                // One-based position of the current payload line, which selects the field it
                // fills.
                int i = 1;
                foreach(string infoString in payload.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries))
                {
                    switch( i ) 
                    {
                        case 1:
                            result.setStatus (
                                (AS_STAT)decodeInt(getMsgValue( infoString ))
                                );
                            break;
                        case 2:
                            result.setStatusmsg( getMsgValue( infoString ) );
                            break;
                        case 3:
                            result.setTotal( decodeInt(getMsgValue( infoString ))  );
                            break;
                        case 4:
                            result.setSuccesful( decodeInt(getMsgValue( infoString )) );
                            break;
                        case 5:
                            result.setFailed( decodeInt(getMsgValue( infoString )) );
                            break;
                        case 6:  
                            result.setActiveSince( decodeDate( getMsgValue( infoString ) )  );
                            break;
                        case 7:
                            result.setInstancename( getMsgValue( infoString ) );
                            break;
                    }
                    i++;
                }
            }
            catch (AutosignerRemoteException) 
            {
                // Codes raised above keep their value. The catches below translate other failures:
                // RemoteConnectionException to RES_CONNECTION_FAILED, PermissionDeniedException to
                // RES_PERMISSION_DENIED, and anything else to RES_ERROR.
                throw;
            }
            catch (RemoteConnectionException) 
            {
                logger.Info ("RemoteException occured on connection-attempt");
                throw new AutosignerRemoteException( RES_CONNECTION_FAILED );
            }
            catch(PermissionDeniedException ) 
            {
                logger.Info("permissin denied when connecting to remote instance");
                throw new AutosignerRemoteException( RES_PERMISSION_DENIED );
            }
            catch(Exception ex) 
            {
                logger.Warn("an unexpected " + ex.GetType().ToString() + " occured");                 
                throw new AutosignerRemoteException( RES_ERROR);
            }
            return result;
        }

        /// <summary>
        /// Returns the whole payload after the result line, line breaks included. It does not
        /// handle RES_PERMISSION_DENIED separately, and it translates only
        /// RemoteConnectionException, so other exceptions reach the caller unchanged.
        /// </summary>
        public string getVersion() 
        {
            logger.Debug( "entering getVersion" );
            string result = "";
            try 
            {
                string retmsg = execute ("VERSION");
                int errcode = getErrorCode( retmsg );
                if( errcode != RES_SUCCESS ) 
                {
                    throw new AutosignerRemoteException( errcode );
                }
                result = extractPayload( retmsg );
            }
            catch( RemoteConnectionException ) 
            {
                throw new AutosignerRemoteException( RES_CONNECTION_FAILED );
            }
            logger.Debug( "version = " + result );
            return result;
        }


        
        public EventLogInfo getEventlogInfo() 
        {
            logger.Debug( "entering getEventlogInfo" );

            EventLogInfo result = new EventLogInfo();
            
            string cmd = "EVENTCOUNT ";
            try 
            {
                string retmsg = execute( cmd );
                int errcode = getErrorCode( retmsg );
                if( errcode == RES_SUCCESS ) 
                {
                    string payload = extractPayload( retmsg );
                    int i = 1;
                    foreach(string infoString in payload.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries))
                    {
                        switch( i ) 
                        {
                            case 2:
                                result.setLowerbound( decodeInt(getMsgValue( infoString ))  );
                                break;
                            case 3:
                                result.setUpperbound( decodeInt(getMsgValue( infoString )) );
                                break;
                        }
                        i++;
                    }
                }
            }
            catch( RemoteConnectionException remex ) 
            {
                logger.Error("RemoteConnectionException", remex);
                result.setLowerbound( -1 );
                result.setUpperbound( -1 );
            }
            return result;
        }

        /// <summary>
        /// Fetches the events from firstevent up to the current upper bound, which takes two round
        /// trips. If the EVENTCOUNT query fails, the bound passed on is 0 or -1.
        /// </summary>
        public LogEntry[] getEvents( int firstevent ) 
        {
            logger.Debug( "entering getEvents" );
            EventLogInfo evi = getEventlogInfo();
            return getEvents( firstevent, evi.getUpperbound() );
        }

        /// <summary>
        /// Sends EVENTLOG with both bounds. The first payload line holds the event count before its
        /// first space, and exactly that many following lines are decoded into the array. For
        /// example, payload "2 x\r\nA\r\nB\r\n" yields two entries decoded from A and B; any
        /// further lines are ignored.
        /// </summary>
        public LogEntry[] getEvents( int firstevent, int lastevent) 
        {
            logger.Debug( "entering getEvents, first=" + firstevent+ ", last=" + lastevent);
            LogEntry[] result = null;

            try 
            {
                string cmd = "EVENTLOG " + firstevent + " " + lastevent;
                string retmsg = execute (cmd);
                int errcode = getErrorCode( retmsg );
                if( errcode == RES_PERMISSION_DENIED ) 
                {
                    throw new PermissionDeniedException("Not logged on");
                }
                
                if( errcode != RES_SUCCESS ) 
                {
                    throw new AutosignerRemoteException( errcode );
                }
                string payload = extractPayload( retmsg );

                
                string [] rx = payload.Split( new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
                System.Collections.IEnumerator myEnumerator = rx.GetEnumerator();
                
                // firstline contains count of events
                myEnumerator.Reset();
                // No payload lines, or a count line without a space, gives RES_NOT_UNDERSTAND.
                if( myEnumerator.MoveNext()) 
                {
                    string count = (string)myEnumerator.Current;
                    int spaceindex = count.IndexOf(' ');
                    if( -1 != spaceindex ) 
                    {
                        int cnt = Int32.Parse( count.Substring( 0, spaceindex ) );
                        logger.Info( "response contains " + cnt + " events" );
                        result = new LogEntry[cnt];
                        for( int i = 0; i < cnt; i++) 
                        {
                            // Fewer lines than the count throws here, and the general catch below
                            // reports that as RES_CONNECTION_FAILED.
                            if( !myEnumerator.MoveNext()) 
                            {
                                throw new System.ArgumentOutOfRangeException("Invalid Certcount found!");
                            }
                            string logmsg = (string) myEnumerator.Current;

                            // create new log entry from message
                            LogEntry entry = decodeLogEntry( logmsg );
                            // An undecodable line is logged but still stored, which leaves a null
                            // slot in the result.
                            if( entry == null ) 
                            {
                                logger.Fatal( "unable to decode message entry, payload=" + logmsg );
                            }
                            result[i] = entry;
                        }
                    }
                    else 
                    {
                        logger.Error( "unable to understand response" );
                        throw new AutosignerRemoteException( RES_NOT_UNDERSTAND );
                    }
                }
                else 
                {
                    logger.Error( "unable to understand response" );
                    throw new AutosignerRemoteException( RES_NOT_UNDERSTAND );
                }
                
                
                
            }
            catch( AutosignerRemoteException ) 
            {
                throw;
            }
            catch( PermissionDeniedException ) 
            {
                throw new AutosignerRemoteException( RES_PERMISSION_DENIED );
            }
            catch( Exception ) 
            {
                // Parse errors in the count or in an entry's numeric fields also end here as
                // RES_CONNECTION_FAILED.
                throw new AutosignerRemoteException( RES_CONNECTION_FAILED ); 
            }
            return result;
        }

        /// <summary>
        /// Sends LOGON with the user name and, only if that succeeds, PASSWD with the password;
        /// returns true only when both reply RES_SUCCESS. Send or read failures are logged and give
        /// false. conn is read before the try, so it must be set.
        /// </summary>
        public bool logon() 
        {
            bool result = false;
            logger.Debug( "entering logon" );
            string logonCommand = "LOGON " + conn.getUsername();
            string passwdCommand = "PASSWD " + conn.getPassword();
            
            try 
            {
                string retmsg = execute ( logonCommand );
                int errcode = getErrorCode (retmsg);
                if (errcode == RES_SUCCESS) 
                {
                    string resp = execute ( passwdCommand );
                    int errcode2 = getErrorCode (resp);

                    if( errcode2 == RES_SUCCESS ) 
                    {
                        result = true;
                    }
                    else 
                    {
                        logger.Error( "password wrong" );
                    }
                } 
                else 
                {
                    logger.Error ( "username wrong" );
                }
            }
            catch (Exception ex) 
            {
                logger.Error ( "RemoteConnectionException", ex );
                result = false;
            }
            return result;
        }


        /// <summary>
        /// True whenever LOGOFF was sent and a reply was read; the reply code is not checked.
        /// </summary>
        public bool logoff() 
        {
            bool result = false;
            logger.Debug( "entering logoff" );
            string logoffCommand = "LOGOFF";
            try 
            {
                execute ( logoffCommand );
                result = true;
            }
            catch (Exception ex) 
            {
                logger.Error ( "Exception", ex );
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Uses WHOAMI as a probe: true only for RES_SUCCESS, false for any other code or any
        /// failure.
        /// </summary>
        public bool isLoggedOn() 
        {
            logger.Debug( "entering isLoggedOn" );
            bool result = false;
            // check status
            string whoamiCommand = "WHOAMI";
            try 
            {
                string resp = execute ( whoamiCommand );
                int errcode = getErrorCode (resp);
                if (errcode == RES_SUCCESS) 
                {
                    result = true;
                }
            }
            catch (Exception ex) 
            {
                logger.Error ( "Exception", ex );
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Uses the same count-then-records layout as getEvents, with each record line decoded by
        /// decodeCert; a record with fewer than nine fields becomes a null slot. The only catch is
        /// the general one, so every failure, including RES_PERMISSION_DENIED and
        /// RES_NOT_UNDERSTAND, reaches the caller as RES_CONNECTION_FAILED.
        /// </summary>
        public Certinfo[] getCertificates() 
        {
            logger.Debug( "entering getCertificates" );
            
            Certinfo [] result = null;
            try 
            {
            
                string retmsg = execute ("GETCERTS");
                int errcode = getErrorCode( retmsg );
                if( errcode == RES_PERMISSION_DENIED ) 
                {
                    throw new PermissionDeniedException("Not logged on");
                }
                if( errcode != RES_SUCCESS ) 
                {
                    throw new AutosignerRemoteException( errcode );
                }
                string payload = extractPayload( retmsg );

                
                string [] rx = payload.Split( new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
                System.Collections.IEnumerator myEnumerator = rx.GetEnumerator();
                
                // firstline contains count of certs
                myEnumerator.Reset();
                if( myEnumerator.MoveNext()) 
                {
                    string count = (string)myEnumerator.Current;
                    int spaceindex = count.IndexOf(' ');
                    if( -1 != spaceindex ) 
                    {
                        int cnt = Int32.Parse( count.Substring( 0, spaceindex ) );
                        logger.Info( "response contains " + cnt + " certificates" );
                        result = new Certinfo[cnt];
                        for( int i = 0; i < cnt; i++) 
                        {
                            if( !myEnumerator.MoveNext()) 
                            {
                                throw new System.ArgumentOutOfRangeException("Invalid Certcount found!");
                            }
                            string certmsg = (string) myEnumerator.Current;

                            // create new instance of certinfo from message
                            Certinfo certinfo = decodeCert( certmsg );
                            result[i] = certinfo;
                        }
                    }
                    else 
                    {
                        logger.Error( "unable to understand response" );
                        throw new AutosignerRemoteException( RES_NOT_UNDERSTAND );
                    }
                }
                else 
                {
                    logger.Error( "unable to understand response" );
                    throw new AutosignerRemoteException( RES_NOT_UNDERSTAND );
                }
            }
            catch( Exception ) 
            {
                throw new AutosignerRemoteException( RES_CONNECTION_FAILED ); 
            }
            return result;
        }

        /// <summary>
        /// Unlike stop, pause and resume, a non-success reply returns false and does not throw. A
        /// permission refusal or a send failure throws
        /// AutosignerRemoteException(RES_CONNECTION_FAILED).
        /// </summary>
        public bool start() 
        {
            logger.Debug( "entering start" );
            bool result = false;
            
            try 
            {
                string retmsg = execute ("START");
                int errcode = getErrorCode( retmsg );
                
                if( errcode == RES_PERMISSION_DENIED ) 
                {
                    throw new PermissionDeniedException("Not logged on");
                }
                if( errcode != RES_SUCCESS ) 
                {
                    result = false;
                }
                else 
                {
                    result = true;
                }
                
            }
            catch( Exception ) 
            {
                throw new AutosignerRemoteException( RES_CONNECTION_FAILED );
            }
            return result;
        }

        /// <summary>
        /// Does not throw from its own code. Every exception, including the reply-code ones raised
        /// inside, is logged at debug level and gives false.
        /// </summary>
        public bool stop() 
        {
            logger.Debug( "entering stop" );
            bool result = false;
			
            try 
            {
                string retmsg = execute ("STOP");
                int errcode = getErrorCode( retmsg );
                if( errcode == RES_PERMISSION_DENIED ) 
                {
                    throw new PermissionDeniedException("Not logged on");
                }
                if( errcode != RES_SUCCESS ) 
                {
                    throw new AutosignerRemoteException( errcode );
                }
                result = true;
            }
            catch( RemoteConnectionException ) 
            {
                result = false;
                logger.Debug( "Could not connect to service" );
            }
            catch( Exception ex ) 
            {
                result = false;
                logger.Debug("An exception occured : " + ex.Message);
            }
            
            return result;
        }

        /// <summary>
        /// Returns true or throws. Any failure, whatever its reply code, becomes
        /// AutosignerRemoteException(RES_CONNECTION_FAILED).
        /// </summary>
        public bool pause() 
        {
            logger.Debug( "entering pause" );
            bool result = false;
			
            try 
            {
                string retmsg = execute ("PAUSE");
                int errcode = getErrorCode( retmsg );
                
                if( errcode == RES_PERMISSION_DENIED ) 
                {
                    throw new PermissionDeniedException("Not logged on");
                }
                if( errcode != RES_SUCCESS ) 
                {
                    throw new AutosignerRemoteException( errcode );
                }
                result = true;
            }
            catch( Exception ) 
            {
                throw new AutosignerRemoteException( RES_CONNECTION_FAILED );
            }
            return result;
        }

        /// <summary>
        /// Same contract as pause, applied to the RESUME command.
        /// </summary>
        public bool resume() 
        {
            logger.Debug( "entering resume" );
            bool result = false;
			
            try 
            {
                string retmsg = execute ("RESUME");
                int errcode = getErrorCode( retmsg );
                if( errcode == RES_PERMISSION_DENIED ) 
                {
                    throw new PermissionDeniedException("Not logged on");
                }
                if( errcode != RES_SUCCESS ) 
                {
                    throw new AutosignerRemoteException( errcode );
                }
                result = true;
            }
            catch( Exception ) 
            {
                throw new AutosignerRemoteException( RES_CONNECTION_FAILED );
            }
            return result;
        }

        /// <summary>
        /// Selects by the certificate's fingerprint. A null certificate, or any exception from the
        /// other overload, yields false.
        /// </summary>
        public bool selectCertificate( Certinfo cert ) 
        {
            logger.Debug( "entering selectCertificate (param cert)" );
            bool result = false;
			
            if (cert != null) 
            {
                try 
                {
                    result = selectCertificate( cert.getFingerprint() );
                }
                catch( Exception ex ) 
                {
                    logger.Warn ("Exception occurred when selecting certificate. (" +
                                 ex.GetType().ToString() + ":" + ex.Message + ")");
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Sends SELECTCERT with the fingerprint. Unlike most methods here,
        /// PermissionDeniedException and AutosignerRemoteException leave unchanged; only other
        /// failures become RES_CONNECTION_FAILED.
        /// </summary>
        public bool selectCertificate( String fingerprint ) 
        {
            logger.Debug( "entering selectCertificate (param fingerprint)" );
            bool result = false;
            try 
            {
                string retmsg = execute ( "SELECTCERT " + fingerprint );
                int errcode = getErrorCode ( retmsg );
                if( errcode == RES_PERMISSION_DENIED ) 
                {
                    throw new PermissionDeniedException("Not logged on");
                }
                if( errcode != RES_SUCCESS ) 
                {
                    throw new AutosignerRemoteException( errcode );
                }
                result = true;
            }
            catch( PermissionDeniedException permexc) 
            {
                throw permexc;
            }
            catch( AutosignerRemoteException autoexc) 
            {
                throw autoexc;
            }
            catch( Exception ) 
            {
                throw new AutosignerRemoteException( RES_CONNECTION_FAILED );
            }
            return result;
        }

        public bool sign( String document ) 
        {
            logger.Debug( "entering sign" );
            bool result = false;
            try 
            {
                string retmsg = execute( "SIGN " + document );
                int errcode = getErrorCode( retmsg );
                
                if( errcode == RES_PERMISSION_DENIED ) 
                {
                    throw new PermissionDeniedException("Operation not permitted");
                }
                if( errcode == RES_SUCCESS ) 
                {
                    result = true;
                }
                else 
                {
                    if( errcode == RES_ERROR ) 
                    {
                        string payload = extractPayload( retmsg );
                        // These stay -1 and empty when the payload has too few lines.
                        int err = -1;
                        string desc = "";
                        
                        int j = 1;
                        foreach(string error in payload.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries))
                        {
                            switch(j)
                            {
                                case 2: 
                                    // parse the errorcode
                                    err = decodeInt( getMsgValue( error ) );
                                    break;
                                case 3:
                                    desc = error;
                                    break;
                            }
                            j++;
                        }
                        throw new SignatureException( err, desc );
                    }
                    throw new AutosignerRemoteException( errcode );
                }
            }
            catch( RemoteConnectionException ) 
            {
                throw new AutosignerRemoteException( RES_CONNECTION_FAILED );
            }
            return result;
        }

        ////////////////////////////////////////////////////////////////////////
        /// private methods
        ////////////////////////////////////////////////////////////////////////

        private static long GetIPFromString(string ip)
        {
            long result = -1;
            char[] token = {'.'};
            string[] octets = ip.Split(token, StringSplitOptions.RemoveEmptyEntries);
			
            bool parsed = true;
            if (octets.Length == 4)
            {
				
                short[] iIP = new short[4];
				
                for (int i = 0; i < 4; i++)
                {
                    parsed &= Int16.TryParse(octets[i],out iIP[i]);
                }
				
                for (int i = 0; i < 4; i++)
                {
                    iIP[i] = IPAddress.HostToNetworkOrder( iIP[i] );
                }
            }
            return result;
        }

        private Double IPAddressToNumber(string IPaddress)
        {
            int i;
            string [] arrDec;
            Double num = 0;
            if (IPaddress == "")
            {
                return 0;
            }
            arrDec = IPaddress.Split('.');
            for (i = arrDec.Length - 1; i >= 0 ; i --)
            {
                num += (Int32.Parse(arrDec[i]) % 256) * Math.Pow(256,(3-i));
            }
            return num;
        }
        
        /// <summary>
        /// Resolves conn's address, connects a TCP socket to it and wraps the socket in reader and
        /// writer streams. result and connected become true only when all of this succeeds. Each
        /// failure is logged and gives false instead of an exception; a null conn gives false
        /// without logging an error.
        /// </summary>
        private bool establishconnection() 
        {            
            logger.Debug( "entering establishconnection" );
            bool result = false;
            try 
            {
                if( conn != null ) 
                {
                    IPAddress ipAddress;
                    
                    string addr = conn.getAddress();
                    
                    // An IP literal is used directly. Otherwise the name is resolved, blocking in
                    // Dns.GetHostEntry, and the first address returned is used.
                    if (!IPAddress.TryParse( addr , out ipAddress))
                    {
                        logger.Debug(addr + " was not detected as ip-address - trying to resolve it...");
                        IPHostEntry iphostentry;
                        bool useAsync = false;
                        if (useAsync )
                        {
                            IAsyncResult asyncResult = Dns.BeginGetHostEntry(addr, null, null);
                            
                            while (!asyncResult.IsCompleted  )
                            {
                                System.Threading.Thread.Sleep(50);
                            }
                            iphostentry = Dns.EndGetHostEntry(asyncResult);
                        }
                        else 
                        {
                            iphostentry = Dns.GetHostEntry( addr );
                        }
                        
                        if (iphostentry.AddressList.Length > 0) 
                        {
                            ipAddress = iphostentry.AddressList[0];
                        }
                        else 
                        {
                            // The outer catch handles this, so a name that resolves to nothing
                            // also ends in false.
                            throw new Exception ("Address string resolved to no address");
                        }
                    }
                    
                    string addressAsString = ipAddress.ToString ();
                    logger.Debug ( addr + " -> " + addressAsString);
                    
                    IPEndPoint ipH = new IPEndPoint(ipAddress,conn.getPort());
                    SocketAddress bytH = ipH.Serialize();
                    try 
                    {
                        // A socket that is still connected is closed and nulled first, so a new
                        // one is created below; a socket that exists but is not connected is
                        // reused.
                        if( assocket != null && assocket.Connected ) 
                        {
                            logger.Debug ( "socket still active - performing a disconnect");
                            closeconnection();
                        }
                        if (assocket == null)
                            assocket = new Socket (ipAddress.AddressFamily, SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                        
                        logger.Debug ( "establishing connection to "
                                       + conn.getAddress()
                                       + ":"
                                       + conn.getPort() );
                        
                        // Replaced below once the configured timeout is known.
                        assocket.SendTimeout = 10000;
                        assocket.Connect( ipAddress, conn.getPort() );


                        // The timeout comes in seconds. Values below 1 become 0, which
                        // Socket.SendTimeout treats as infinite; 20, for example, becomes 20000
                        // ms.
                        int tout = conn.getTimeout();
                        if (tout < 1) 
                        {
                            logger.Info( "setting transmit timeout value to infinite");
                            tout = 0;
                        }
                        else
                        {
                            logger.Info( "transmit timeout is set to " + tout + " sec.");
                        }
                        
                        assocket.SendTimeout = tout * 1000;
			   
                        if (assocket.Connected)
                        {
                            // New streams are created for each connection; execute refuses to run
                            // while they are null.
                            netStream = new NetworkStream (assocket);
				
                            inStream = new StreamReader( 
                                        netStream, System.Text.Encoding.Default
                                      );
                            // The writer buffers its output, which is why execute flushes after
                            // each command.
                            outStream = new StreamWriter( netStream );

                            result = true;
                            connected = true;
                            logger.Info ( "connection established" );
                        }
                        else 
                        {
                            logger.Error ( "connection timed out");
                            connected = false;
                        }
                    }
                    catch(Exception e) 
                    {
                        logger.Error( "unable to establish remote connection", e );
                    }
                }
            }
            catch (System.Net.Sockets.SocketException sockex)
            {
                result = false;
                logger.Debug("Socket Exception aufgetreten " + sockex.Message);
            }
            catch (Exception ex)
            {
                result = false;
                logger.Warn("Unbekannte Ausnahme aufgetreten " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Closes and nulls the socket but leaves connected and the stream fields untouched, so
        /// callers must clear the flag themselves. Returns false without closing anything when conn
        /// is null. Also returns false if closing throws, as when the socket is already null.
        /// </summary>
        private bool closeconnection() 
        {
            logger.Debug( "entering closeconnection" );
            bool result = false;
            if( conn != null ) 
            {
                try 
                {
                    assocket.Close();
                    assocket = null;
                    logger.Info( "connection closed" );
                    result = true;
                    
                }
                catch (Exception e) 
                {
                    logger.Error( "unable to close remote connection", e );
                }
            }
            return result;
        }

        /// <summary>
        /// Sends one command and returns the raw reply. It needs the connected flag, a socket and
        /// both streams, otherwise it throws RemoteConnectionException. The command ends with CRLF
        /// and is flushed, so the full line is sent before the blocking read in readResponse.
        /// </summary>
        private String execute( String command ) {
            logger.Debug( "entering execute" );
            string response = "";
  	
            if( ! isConnected() || null == assocket ) 
            {
                throw new RemoteConnectionException( "not connected" );
            }
  	
            if( null == inStream || null == outStream )
            {
                throw new RemoteConnectionException( "socket streams corrupted" );
            }

            try 
            {
                // PASSWD lines are logged with the password masked.
                logger.Debug( "snd " + (command.StartsWith( "PASSWD " ) ? "PASSWD ****" : command) );
                outStream.Write( command );
                outStream.Write( "\r\n" );
                outStream.Flush();
            }
            catch (Exception ex) 
            {
                logger.Error( "unable to send command" ,ex);
                throw new RemoteConnectionException( "Unable to send command" );
            }
            response = readResponse();
            return response;
        }

        /// <summary>
        /// Collects reply lines until a blank line or the end of the stream, ending each one with
        /// CRLF again so callers can split on it. For example, lines "100 OK", "a\t1" and "" give
        /// "100 OK\r\na\t1\r\n".
        /// </summary>
        private string readResponse() 
        {
            StringBuilder inputFromDev = new StringBuilder();
            
            string inMsg = null;
            bool ready = false;
            do 
            {
                try 
                {
                    inMsg = inStream.ReadLine ();
                    logger.Debug ("msgpart: " + inMsg);
                    if (inMsg != null && inMsg != String.Empty)
                    {
                        inputFromDev.Append(inMsg);
                        inputFromDev.Append("\r\n");
                    }
                    else
                    {
                        ready = true;
                    }
                }
                catch (System.Net.Sockets.SocketException e)
                {
                    // A SocketException marks the connection dead and closes the socket, then is
                    // rethrown as a plain Exception. Callers that catch only
                    // RemoteConnectionException do not translate it.
                    logger.Error( "connection timeout on socket occured", e );
                    connected = false;
                    try 
                    {
                        assocket.Close();
                    } 
                    catch (Exception various) 
                    {
                        logger.Error("unable to close the socket after timeout", various);
                    }
                    throw new System.Exception( "connection error (timeout)" );		
                }
                catch (IOException ioe)
                {
                    // An IOException leaves the connection flag and the socket as they are.
                    logger.Error( "fatal connection error occured", ioe );
                    throw new RemoteConnectionException( "connection error (stream corrupted)" );
                }
            } while (!ready);
            
            return inputFromDev.ToString();
        }

        /// <summary>
        /// Reads the decimal code before the first space of the reply; "100 OK\r\n", for example,
        /// gives 100. A null or empty reply, a reply without a space, or a non-numeric first word
        /// gives RES_ERROR.
        /// </summary>
        private int getErrorCode( string res ) 
        {
            logger.Debug ( "entering getErrorCode" );
            int errorcode = RES_ERROR;
            if( res != null && res != String.Empty ) 
            {
                int spaceindex = res.IndexOf(' ');
                if( -1 != spaceindex ) 
                {
                    string code = res.Substring( 0, spaceindex );
                    try 
                    {
                        bool parsesuccess;
                        parsesuccess = Int32.TryParse( code, out errorcode );
                        if( ! parsesuccess ) 
                        {
                            // TryParse leaves 0 on failure, so RES_ERROR has to be restored here.
                            errorcode = RES_ERROR;
                            logger.Error( "unable to determine the errorcode from (" + code + ")" );
                        }
                    }
                    catch(FormatException )
                    {
                        logger.Error( "unable to determine the errorcode from (" + code + ")" );
                    }
                    catch (Exception )
                    {
                        logger.Error( "unable to determine the errorcode from (" + code + ")" );
                    }	
                }
            }
            logger.Info ( "errcode = " + errorcode );
            return errorcode;
        }

        /// <summary>
        /// Returns everything after the first CRLF, that is, all lines after the result line with
        /// their line breaks. For example, "100 OK\r\na\t1\r\n" gives "a\t1\r\n"; a one-line reply
        /// gives an empty string.
        /// </summary>
        private string extractPayload( string response ) 
        {
            string result = "";
            if( response != null && response != String.Empty ) 
            {
                int newlineindex = response.IndexOf("\r\n");
                if( -1 != newlineindex ) 
                {
                    result = response.Substring( newlineindex + 2 );
                }
            }
            return result;
        }

        /// <summary>
        /// Splits one record on '|' into serial, fingerprint, subject, email, organization, issuer,
        /// key usage, not-before and not-after. Fewer than nine fields give null, and fields after
        /// the ninth are ignored. Unparseable numbers or dates take the decodeInt and decodeDate
        /// fallbacks.
        /// </summary>
        private Certinfo decodeCert( string certmsg ) 
        {
            logger.Debug ( "entering decodeCert" );
            Certinfo result = null;
            if( certmsg != null && String.Empty != certmsg ) 
            {
                string[] tokenstr = certmsg.Split( new string[] {"|"}, StringSplitOptions.None);
                if( tokenstr.Length < 9 ) 
                {
                    logger.Error ( "unable to decode certmsg, response=" + certmsg );
                }
                else 
                {
                    result = new Certinfo();
                    result.setSerial( tokenstr[0] );
                    result.setFingerprint( tokenstr[1] );
                    result.setSubject( tokenstr[2] );
                    result.setEmail( tokenstr[3] );
                    result.setOrganization( tokenstr[4] );
                    result.setIssuer( tokenstr[5] );
                    result.setKeyusage( decodeInt ( tokenstr [6] ));
                    result.setNotbefore( decodeDate (tokenstr [7] ));
                    result.setNotafter( decodeDate( tokenstr [8] ));
                }
            }
            return result;
        }

        /// <summary>
        /// Splits one record on '|' into id, severity, module, timestamp, file and message; fewer
        /// than six fields give null. The numeric fields use Int32.Parse, so a non-numeric one
        /// throws FormatException to the caller. Anything after a sixth '|' is dropped from the
        /// message.
        /// </summary>
        private LogEntry decodeLogEntry( string logmsg ) 
        {
            logger.Debug( "entering decodeLogEntry" );
            LogEntry result = null;
            if( logmsg != null && logmsg.Length > 0 ) 
            {
                string[] token = logmsg.Split(new string[] {"|"}, StringSplitOptions.None);

                if( token.Length < 6 ) 
                {
                    logger.Error( "unable to decode log message, response=" + logmsg );
                }
                else 
                {
                    result = new LogEntry();
                    result.setId( Int32.Parse(token [0]) );
                    result.setSeverity( Int32.Parse(token [1]) );
                    result.setModule( Int32.Parse(token [2]) );
                    result.setTstamp( decodeDate( token [3] ));
                    result.setFile( token [4] );
                    result.setMsg( token [5] );
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the trimmed text after the first tab, so "total\t 42 " gives "42"; a line
        /// without a tab gives an empty string.
        /// </summary>
        private string getMsgValue( string msg )
        {
            string result = "";
            int tabind = msg.IndexOf( '\t' );
            if( -1 != tabind ) 
            {
                result = msg.Substring( tabind + 1 );
                if(result != null)
                    result = result.Trim();
            }
            return result;
        }

        /// <summary>
        /// Parses with the invariant culture so the result does not depend on the machine's locale.
        /// Null, empty or unparseable text yields the default DateTime (DateTime.MinValue), which
        /// is logged but not thrown.
        /// </summary>
        private DateTime decodeDate( string msg ) 
        {
            DateTime result;
            result = new DateTime();
            if( msg != null && String.Empty != msg ) 
            {
                try 
                {
                    System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
                    result = DateTime.Parse( msg, ci );
                }
                catch (Exception e) 
                {
                    logger.Error( "unable to decode date", e );
                }
            }
            return result;
        }
	  	
        /// <summary>
        /// Does not throw. An unparseable or null string is logged and yields 0, because TryParse
        /// overwrites the initial -1.
        /// </summary>
        private int decodeInt( string msg ) 
        {
            int result = -1;
            try {
                bool parsesuccess;
                parsesuccess = Int32.TryParse( msg , out result );
                if( ! parsesuccess )
                {
                    logger.Error( "unable to decode number");
                }
            }
            catch (Exception e) 
            {
                logger.Error( "unable to decode number", e );
            }
            
            return result;
        }
        
        /// <summary>
        /// Shared by all instances and named after the AutosignerConnector type, so its output
        /// appears under that logger name.
        /// </summary>
        private static ILog logger = LogManager.GetLogger( typeof(AutosignerConnector) );
    }
}
