/*
 * Declares the operations a client uses to drive a remote signer: supplying connection details,
 * connecting and logging on, choosing a signing certificate, starting, pausing, resuming or
 * stopping the signer, querying its status, version and event log, and submitting documents to
 * sign.
 */
using System;
using de.zalritec.As.management.connector.entities;

namespace de.zalritec.As.management.connector
{
    public interface AutosignerConnector
    {
        // Server management
        void setConnection(ASConnection conn);
        bool connect();
        bool disconnect();
        bool isConnected();

        //Access management
        bool logon();
        bool logoff();
        bool isLoggedOn();

        // Certificate management
        Certinfo[] getCertificates();
        bool selectCertificate(Certinfo cert);
        bool selectCertificate(String fingerprint);
        Certinfo getSignerCert();

        // Signer Status
        AS_STAT getStatus();
        
        StatusInfo getStatusInfo();

        // Signer Control
        bool start();
        bool pause();
        bool resume();
        bool stop();

        // Autosigner Information
        String getVersion();
        String getAppmode();
        EventLogInfo getEventlogInfo();

        LogEntry[] getEvents(int firstevent);
        /// <summary>
        /// Overload that bounds the requested events by a last index as well as a first.
        /// </summary>
        LogEntry[] getEvents(int firstevent, int lastevent);

        bool sign(String document);
		
    }
}
