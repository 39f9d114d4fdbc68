/*
 * Holds certificate details as plain fields behind get and set pairs, and no setter checks or
 * converts its value.
 */
using System;

namespace de.zalritec.As.management.connector.entities
{
	public class Certinfo
	{
		/// <summary>
		/// String fields start as null, so each getter returns null until its setter has been
		/// called.
		/// </summary>
		private string serial = null;
		private string fingerprint = null;
		private string subject = null;
		private string email = null;
		private string organization = null;
		private string issuer = null;
		/// <summary>
		/// Value-type fields start at their defaults: keyusage is 0 and both dates are
		/// DateTime.MinValue until they are set.
		/// </summary>
		private int keyusage;
		private System.DateTime notbefore;
		private System.DateTime notafter;

		public string getSerial()
		{
			return serial;
		}

		public void setSerial(string serial)
		{
			this.serial = serial;
		}

		public string getFingerprint()
		{
			return fingerprint;
		}

		public void setFingerprint(string fingerprint)
		{
			this.fingerprint = fingerprint;
		}

		public string getSubject()
		{
			return subject;
		}

		public void setSubject(string subject)
		{
			this.subject = subject;
		}

		public string getIssuer()
		{
			return issuer;
		}

		public void setIssuer(string issuer)
		{
			this.issuer = issuer;
		}

		public System.DateTime getNotbefore()
		{
			return notbefore;
		}

		public void setNotbefore(System.DateTime notbefore)
		{
			this.notbefore = notbefore;
		}

		public System.DateTime getNotafter()
		{
			return notafter;
		}

		public void setNotafter(System.DateTime notafter)
		{
			this.notafter = notafter;
		}


		public string getOrganization() {
			return organization;
		}

		public void setOrganization(string organization) {
			this.organization = organization;
		}

		/// <summary>
		/// Key usage is held as a single int and is not decoded here, so whatever setKeyusage
		/// stored comes back unchanged.
		/// </summary>
		public int getKeyusage() {
			return keyusage;
		}

		public void setKeyusage(int keyusage) {
			this.keyusage = keyusage;
		}

		public string getEmail() {
			return email;
		}

		public void setEmail(string email) {
			this.email = email;
		}
	}
}
