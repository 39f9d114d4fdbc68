/*
 * Lets the user pick five highlight colours that are kept as HTML colour strings in a
 * Configuration. The constructor builds the controls, stores the configuration and paints each
 * button with its stored colour. Clicking a colour button opens a colour picker that starts from
 * that button's colour. When the pick is confirmed, all five button colours are converted back to
 * strings and written into the configuration. Ok and Abbrechen close the dialog with OK or Cancel
 * as the result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using De.Zalritec.Autosigner.ASP.Config;

namespace De.Zalritec.Autosigner.ASP.GUI
{
	public class ConfigurationDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the colour settings as strings, and the five buttons' back colours mirror them
		/// while the dialog is open.
		/// </summary>
		private Configuration configuration;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBoxColors;
		private System.Windows.Forms.Button btnAbort;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btn_local;
		private System.Windows.Forms.Button btn_Fail;
		private System.Windows.Forms.Button btn_Error;
		private System.Windows.Forms.Button btn_Warn;
		private System.Windows.Forms.Button btn_Success;
		
		public Configuration Configuration
		{
			get { return this.configuration; }
			set { this.configuration = value; }
		}
		
		public ConfigurationDialog(Configuration config)
		{
			InitializeComponent();
			
			this.Configuration = config;
			
			// Must come after both steps above, because it reads the created buttons and the
			// assigned configuration.
			this.GetConfigColors();
		}

		private void GetConfigColors() 
		{
			// FromHtml parses a string such as "#00FF00" into a Color, in this case pure green.
			this.btn_Success.BackColor = ColorTranslator.FromHtml(this.configuration.ColorSuccess);
			this.btn_Warn.BackColor = ColorTranslator.FromHtml(this.configuration.ColorWarning);
			this.btn_Error.BackColor = ColorTranslator.FromHtml(this.configuration.ColorError);
			this.btn_Fail.BackColor = ColorTranslator.FromHtml(this.configuration.ColorFatal);
			this.btn_local.BackColor = ColorTranslator.FromHtml(this.configuration.ColorLocal);
		}

		private void SetConfigColors() 
		{
			// ToHtml turns each back colour into a string in a form that FromHtml accepts.
			this.configuration.ColorSuccess = ColorTranslator.ToHtml(this.btn_Success.BackColor);
			this.configuration.ColorWarning = ColorTranslator.ToHtml(this.btn_Warn.BackColor);
			this.configuration.ColorError = ColorTranslator.ToHtml(this.btn_Error.BackColor);
			this.configuration.ColorFatal = ColorTranslator.ToHtml(this.btn_Fail.BackColor);
			this.configuration.ColorLocal = ColorTranslator.ToHtml(this.btn_local.BackColor);
		}
		
		/// <summary>
		/// Shared Click handler for all five colour buttons. Each button's back colour holds its
		/// chosen highlight colour, and the colour dialog starts from it, so cancelling keeps the
		/// old value.
		/// </summary>
		private void btnColor_Click(object sender, System.EventArgs e)
		{
			// Compares exact types, so a control derived from Button is ignored.
			if(sender.GetType()==typeof(Button))
			{
				ColorDialog dialog=new ColorDialog();
				dialog.Color=((Button)sender).BackColor;
				if(DialogResult.OK == dialog.ShowDialog())
				{
					((Button)sender).BackColor=dialog.Color;
					// Writes all five colours into the configuration at once, before Ok or
					// Abbrechen is pressed.
					this.SetConfigColors();
				}
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Assigning DialogResult closes the modal dialog and is the value ShowDialog returns
			// to the caller.
			this.DialogResult = DialogResult.OK;
		}
		
		

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true when this is called through Dispose() and not from the finalizer,
			// so components is released only in that case.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		/// 
		private void InitializeComponent() {
			this.groupBoxColors = new System.Windows.Forms.GroupBox();
			this.btn_local = new System.Windows.Forms.Button();
			this.btn_Fail = new System.Windows.Forms.Button();
			this.btn_Error = new System.Windows.Forms.Button();
			this.btn_Warn = new System.Windows.Forms.Button();
			this.btn_Success = new System.Windows.Forms.Button();
			this.btnAbort = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.groupBoxColors.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxColors
			// 
			this.groupBoxColors.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxColors.Controls.Add(this.btn_local);
			this.groupBoxColors.Controls.Add(this.btn_Fail);
			this.groupBoxColors.Controls.Add(this.btn_Error);
			this.groupBoxColors.Controls.Add(this.btn_Warn);
			this.groupBoxColors.Controls.Add(this.btn_Success);
			this.groupBoxColors.Location = new System.Drawing.Point(12, 12);
			this.groupBoxColors.Name = "groupBoxColors";
			this.groupBoxColors.Size = new System.Drawing.Size(188, 209);
			this.groupBoxColors.TabIndex = 0;
			this.groupBoxColors.TabStop = false;
			this.groupBoxColors.Text = "Farbeinstellungen";
			// 
			// btn_local
			// 
			this.btn_local.Location = new System.Drawing.Point(36, 166);
			this.btn_local.Name = "btn_local";
			this.btn_local.Size = new System.Drawing.Size(116, 23);
			this.btn_local.TabIndex = 0;
			this.btn_local.Text = "Lokale Informationen";
			this.btn_local.UseVisualStyleBackColor = true;
			this.btn_local.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// btn_Fail
			// 
			this.btn_Fail.Location = new System.Drawing.Point(36, 122);
			this.btn_Fail.Name = "btn_Fail";
			this.btn_Fail.Size = new System.Drawing.Size(116, 23);
			this.btn_Fail.TabIndex = 0;
			this.btn_Fail.Text = "Schwerer Fehler";
			this.btn_Fail.UseVisualStyleBackColor = true;
			this.btn_Fail.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// btn_Error
			// 
			this.btn_Error.Location = new System.Drawing.Point(36, 93);
			this.btn_Error.Name = "btn_Error";
			this.btn_Error.Size = new System.Drawing.Size(116, 23);
			this.btn_Error.TabIndex = 0;
			this.btn_Error.Text = "Fehler";
			this.btn_Error.UseVisualStyleBackColor = true;
			this.btn_Error.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// btn_Warn
			// 
			this.btn_Warn.Location = new System.Drawing.Point(36, 64);
			this.btn_Warn.Name = "btn_Warn";
			this.btn_Warn.Size = new System.Drawing.Size(116, 23);
			this.btn_Warn.TabIndex = 0;
			this.btn_Warn.Text = "Warnung";
			this.btn_Warn.UseVisualStyleBackColor = true;
			this.btn_Warn.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// btn_Success
			// 
			this.btn_Success.Location = new System.Drawing.Point(36, 35);
			this.btn_Success.Name = "btn_Success";
			this.btn_Success.Size = new System.Drawing.Size(116, 23);
			this.btn_Success.TabIndex = 0;
			this.btn_Success.Text = "Erfolg";
			this.btn_Success.UseVisualStyleBackColor = true;
			this.btn_Success.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// btnAbort
			// 
			this.btnAbort.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAbort.Location = new System.Drawing.Point(125, 227);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(75, 23);
			this.btnAbort.TabIndex = 1;
			this.btnAbort.Text = "Abbrechen";
			this.btnAbort.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnOk.Location = new System.Drawing.Point(12, 227);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// ConfigurationDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btnAbort;
			this.ClientSize = new System.Drawing.Size(212, 262);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnAbort);
			this.Controls.Add(this.groupBoxColors);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigurationDialog";
			this.Text = "Einstellungen";
			this.groupBoxColors.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
