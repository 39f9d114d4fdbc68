/*
 * Fixed-size dialog with one label and one button, which closes it with OK and answers both Enter
 * and Escape.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace De.Zalritec.Autosigner.ASP.GUI
{
	/// <summary>
	/// Shows the program's name and version as its assembly states them.
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Button btnOk;

		public AboutBox()
		{
			InitializeComponent();

			AssemblyName name = typeof(AboutBox).Assembly.GetName();
			// The label gets two lines: the assembly's simple name, then "Version" followed by the
			// assembly version number.
			this.lblProduct.Text = name.Name + "\r\nVersion " + name.Version;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.lblProduct = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.Location = new System.Drawing.Point(12, 12);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(260, 40);
			this.lblProduct.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(197, 62);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			// 
			// AboutBox
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(284, 97);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.Text = "Info";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
