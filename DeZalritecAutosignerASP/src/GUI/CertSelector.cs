/*
 * The constructor fetches the certificate array once through the given connector and adds one list
 * row per entry, in array order. The form keeps that array, so a row index is also an array index,
 * and OK turns the first selected row back into its certificate. Enter triggers OK. Escape or
 * Abbrechen closes with Cancel and leaves SelectedCert null.
 */
using System;
using System.Windows.Forms;

using log4net;

using de.zalritec.As.management.connector;
using de.zalritec.As.management.connector.entities;
using de.zalritec.As.management.connector.impl;

namespace De.Zalritec.Autosigner.ASP.GUI
{
	/// <summary>
	/// Lists the certificates of the connected instance; OK with one chosen makes it SelectedCert.
	/// </summary>
	public class CertSelector : System.Windows.Forms.Form
	{
		private Certinfo[] certificates = new Certinfo[0];
		private Certinfo selectedCert;

		private System.Windows.Forms.ListView lvCerts;
		private System.Windows.Forms.ColumnHeader chSubject;
		private System.Windows.Forms.ColumnHeader chIssuer;
		private System.Windows.Forms.ColumnHeader chSerial;
		private System.Windows.Forms.ColumnHeader chNotBefore;
		private System.Windows.Forms.ColumnHeader chNotAfter;
		private System.Windows.Forms.Button btnAbort;
		private System.Windows.Forms.Button btnOk;

		/// <summary>
		/// The chosen certificate; null until OK is clicked with one chosen.
		/// </summary>
		public Certinfo SelectedCert
		{
			get { return this.selectedCert; }
		}

		public CertSelector(AutosignerConnectorImpl service)
		{
			InitializeComponent();

			try
			{
				// A remote failure is only logged. The certificates field then stays the empty
				// array, so the list shows no rows and OK yields no certificate.
				this.certificates = service.getCertificates();
			}
			catch (AutosignerRemoteException ex)
			{
				logger.Error("unable to read the certificates of the instance (" + ex.Message + ")");
			}

			foreach (Certinfo cert in this.certificates)
			{
				ListViewItem lvit = new ListViewItem(cert.getSubject());
				lvit.SubItems.Add(cert.getIssuer());
				lvit.SubItems.Add(cert.getSerial());
				lvit.SubItems.Add(cert.getNotbefore().ToShortDateString());
				lvit.SubItems.Add(cert.getNotafter().ToShortDateString());
				this.lvCerts.Items.Add(lvit);
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (this.lvCerts.SelectedIndices.Count > 0)
			{
				// Rows were added in array order and the list is not re-sorted, so this index
				// matches the array. MultiSelect is off, so at most one row is selected.
				this.selectedCert = this.certificates[this.lvCerts.SelectedIndices[0]];
			}
			this.DialogResult = DialogResult.OK;
		}

		private static ILog logger = LogManager.GetLogger(typeof(CertSelector));

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.lvCerts = new System.Windows.Forms.ListView();
			this.chSubject = new System.Windows.Forms.ColumnHeader();
			this.chIssuer = new System.Windows.Forms.ColumnHeader();
			this.chSerial = new System.Windows.Forms.ColumnHeader();
			this.chNotBefore = new System.Windows.Forms.ColumnHeader();
			this.chNotAfter = new System.Windows.Forms.ColumnHeader();
			this.btnAbort = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvCerts
			// 
			this.lvCerts.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvCerts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chSubject,
			this.chIssuer,
			this.chSerial,
			this.chNotBefore,
			this.chNotAfter});
			this.lvCerts.FullRowSelect = true;
			this.lvCerts.HideSelection = false;
			this.lvCerts.Location = new System.Drawing.Point(12, 12);
			this.lvCerts.MultiSelect = false;
			this.lvCerts.Name = "lvCerts";
			this.lvCerts.Size = new System.Drawing.Size(560, 200);
			this.lvCerts.TabIndex = 0;
			this.lvCerts.View = System.Windows.Forms.View.Details;
			this.chSubject.Text = "Inhaber";
			this.chSubject.Width = 160;
			this.chIssuer.Text = "Aussteller";
			this.chIssuer.Width = 160;
			this.chSerial.Text = "Seriennummer";
			this.chSerial.Width = 80;
			this.chNotBefore.Text = "Gültig ab";
			this.chNotBefore.Width = 75;
			this.chNotAfter.Text = "Gültig bis";
			this.chNotAfter.Width = 75;
			// 
			// btnAbort
			// 
			this.btnAbort.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAbort.Location = new System.Drawing.Point(497, 227);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(75, 23);
			this.btnAbort.TabIndex = 2;
			this.btnAbort.Text = "Abbrechen";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnOk.Location = new System.Drawing.Point(12, 227);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// CertSelector
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnAbort;
			this.ClientSize = new System.Drawing.Size(584, 262);
			this.Controls.Add(this.lvCerts);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnAbort);
			this.MinimizeBox = false;
			this.Name = "CertSelector";
			this.Text = "Zertifikat auswählen";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
