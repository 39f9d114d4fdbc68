/*
 * Builds its five rows at run time, each a caption label and a read-only text box holding the
 * matching constructor argument. Only the close button comes from InitializeComponent, and it
 * answers both Enter and Escape.
 */
using System;
using System.Windows.Forms;

namespace De.Zalritec.Autosigner.ASP.GUI
{
	/// <summary>
	/// Shows the details of one event of the event list, read-only.
	/// </summary>
	public class EventDetailDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnClose;

		public EventDetailDlg(string status, string source, string timestamp, string file, string msg)
		{
			InitializeComponent();

			string[] captions = { "Status", "Vorgang", "Zeitpunkt", "Datei", "Nachricht / Hinweis" };
			string[] values = { status, source, timestamp, file, msg };
			// Captions and values pair by index, and each row sits 30 pixels below the one before.
			// The fifth row (i = 4) puts its box at y = 12 + 4 * 30 = 132, above the close button
			// at 167.
			for (int i = 0; i < values.Length; i++)
			{
				Label label = new Label();
				label.Location = new System.Drawing.Point(12, 15 + i * 30);
				label.Size = new System.Drawing.Size(110, 20);
				label.Text = captions[i];

				TextBox text = new TextBox();
				text.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				text.Location = new System.Drawing.Point(128, 12 + i * 30);
				text.Name = "txt" + captions[i];
				text.ReadOnly = true;
				text.Size = new System.Drawing.Size(330, 20);
				text.Text = values[i];

				this.Controls.Add(label);
				this.Controls.Add(text);
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(383, 167);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "Schließen";
			// 
			// EventDetailDlg
			// 
			this.AcceptButton = this.btnClose;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(470, 202);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EventDetailDlg";
			this.Text = "Ereignisdetails";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
