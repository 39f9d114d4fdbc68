/*
 * The constructor copies the given array into the form's own ArrayList. After every add, change or
 * remove, the list box is rebuilt from that list, so a list box index always equals a list index.
 * Selecting a row copies that entry into the fields. Add and change each build a new connection
 * from the fields. The caller reads Connections after the dialog closes to get the edited list.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using De.Zalritec.Autosigner.ASP.Config;

namespace De.Zalritec.Autosigner.ASP.GUI
{
	/// <summary>
	/// Edits the list of saved instance connections. Entries are replaced, never changed in
	/// place, so Cancel leaves the caller's connections as they were.
	/// </summary>
	public class InstanceConfigurator : System.Windows.Forms.Form
	{
		private ArrayList connections;

		private System.Windows.Forms.ListBox lbConnections;
		private System.Windows.Forms.TextBox txtAlias;
		private System.Windows.Forms.TextBox txtAddress;
		private System.Windows.Forms.NumericUpDown numPort;
		private System.Windows.Forms.TextBox txtUsername;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnChange;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnAbort;
		private System.Windows.Forms.Button btnOk;

		public ConnectionWrapper[] Connections
		{
			// Each read builds a new array of the current entries, in list order.
			get { return (ConnectionWrapper[]) this.connections.ToArray(typeof(ConnectionWrapper)); }
		}

		public InstanceConfigurator(ConnectionWrapper[] conns)
		{
			InitializeComponent();

			this.connections = new ArrayList(conns);
			this.RefreshList();
		}

		private void RefreshList()
		{
			this.lbConnections.Items.Clear();
			foreach (ConnectionWrapper nc in this.connections)
			{
				// An entry whose alias is empty is shown as its address and port joined by a
				// colon.
				this.lbConnections.Items.Add(String.Empty == nc.Alias ? nc.Address + ":" + nc.Port : nc.Alias);
			}
		}

		private ConnectionWrapper ConnectionFromFields()
		{
			ConnectionWrapper nc = new ConnectionWrapper();
			nc.Alias = this.txtAlias.Text;
			nc.Address = this.txtAddress.Text;
			nc.Port = (int) this.numPort.Value;
			nc.Username = this.txtUsername.Text;
			nc.Password = this.txtPassword.Text;
			return nc;
		}

		private void lbConnections_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int idx = this.lbConnections.SelectedIndex;
			if (idx < 0)
				return;

			ConnectionWrapper nc = (ConnectionWrapper) this.connections[idx];
			this.txtAlias.Text = nc.Alias;
			this.txtAddress.Text = nc.Address;
			this.numPort.Value = nc.Port;
			this.txtUsername.Text = nc.Username;
			this.txtPassword.Text = nc.Password;
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			this.connections.Add(this.ConnectionFromFields());
			this.RefreshList();
			// The new entry is last, so Count - 1 selects it, and the selection change refills the
			// fields from it.
			this.lbConnections.SelectedIndex = this.connections.Count - 1;
		}

		private void btnChange_Click(object sender, System.EventArgs e)
		{
			int idx = this.lbConnections.SelectedIndex;
			if (idx < 0)
				return;

			// The old object is swapped for a fresh one rather than edited. The rebuild clears the
			// selection, so the same index is then selected again.
			this.connections[idx] = this.ConnectionFromFields();
			this.RefreshList();
			this.lbConnections.SelectedIndex = idx;
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			int idx = this.lbConnections.SelectedIndex;
			if (idx < 0)
				return;

			// After the rebuild no row is selected, and the selection handler returns early on -1.
			// The fields therefore keep the removed entry's values until another row is picked.
			this.connections.RemoveAt(idx);
			this.RefreshList();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.lbConnections = new System.Windows.Forms.ListBox();
			this.txtAlias = new System.Windows.Forms.TextBox();
			this.txtAddress = new System.Windows.Forms.TextBox();
			this.numPort = new System.Windows.Forms.NumericUpDown();
			this.txtUsername = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnChange = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnAbort = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
			this.SuspendLayout();
			// 
			// lbConnections
			// 
			this.lbConnections.Location = new System.Drawing.Point(12, 12);
			this.lbConnections.Name = "lbConnections";
			this.lbConnections.Size = new System.Drawing.Size(160, 160);
			this.lbConnections.TabIndex = 0;
			this.lbConnections.SelectedIndexChanged += new System.EventHandler(this.lbConnections_SelectedIndexChanged);
			// 
			// fields: a caption to the left of each
			// 
			string[] captions = { "Alias", "Adresse", "Port", "Benutzername", "Passwort" };
			System.Windows.Forms.Control[] fields = { this.txtAlias, this.txtAddress, this.numPort, this.txtUsername, this.txtPassword };
			for (int i = 0; i < fields.Length; i++)
			{
				System.Windows.Forms.Label label = new System.Windows.Forms.Label();
				label.Location = new System.Drawing.Point(184, 15 + i * 30);
				label.Size = new System.Drawing.Size(90, 20);
				label.Text = captions[i];
				fields[i].Location = new System.Drawing.Point(280, 12 + i * 30);
				fields[i].Size = new System.Drawing.Size(160, 20);
				fields[i].TabIndex = 1 + i;
				this.Controls.Add(label);
				this.Controls.Add(fields[i]);
			}
			this.txtAlias.Name = "txtAlias";
			this.txtAddress.Name = "txtAddress";
			this.numPort.Maximum = new decimal(65535);
			this.numPort.Name = "numPort";
			this.txtUsername.Name = "txtUsername";
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(184, 160);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 23);
			this.btnAdd.TabIndex = 6;
			this.btnAdd.Text = "Hinzufügen";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnChange
			// 
			this.btnChange.Location = new System.Drawing.Point(272, 160);
			this.btnChange.Name = "btnChange";
			this.btnChange.Size = new System.Drawing.Size(80, 23);
			this.btnChange.TabIndex = 7;
			this.btnChange.Text = "Ändern";
			this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(360, 160);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(80, 23);
			this.btnRemove.TabIndex = 8;
			this.btnRemove.Text = "Entfernen";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnAbort
			// 
			this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAbort.Location = new System.Drawing.Point(365, 200);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(75, 23);
			this.btnAbort.TabIndex = 10;
			this.btnAbort.Text = "Abbrechen";
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(12, 200);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 9;
			this.btnOk.Text = "Ok";
			// 
			// InstanceConfigurator
			// 
			this.CancelButton = this.btnAbort;
			this.ClientSize = new System.Drawing.Size(452, 235);
			this.Controls.Add(this.lbConnections);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnChange);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnAbort);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InstanceConfigurator";
			this.Text = "Instanzen einrichten";
			((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
