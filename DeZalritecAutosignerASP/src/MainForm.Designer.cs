namespace De.Zalritec.Autosigner.ASP
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.miStartSignSession = new System.Windows.Forms.ToolStripMenuItem();
			this.miPauseSignSession = new System.Windows.Forms.ToolStripMenuItem();
			this.miStopSignSession = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.miExit = new System.Windows.Forms.ToolStripMenuItem();
			this.bearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.miSettingsGeneral = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_instances = new System.Windows.Forms.ToolStripMenuItem();
			this.miStatistics = new System.Windows.Forms.ToolStripMenuItem();
			this.miClearEvts = new System.Windows.Forms.ToolStripMenuItem();
			this.hilfeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.miAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tbBtnStart = new System.Windows.Forms.ToolStripButton();
			this.tbBtnPause = new System.Windows.Forms.ToolStripButton();
			this.tbBtnStop = new System.Windows.Forms.ToolStripButton();
			this.tbBtnClearEvtlog = new System.Windows.Forms.ToolStripButton();
			this.tbBtnAbout = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonConnect = new System.Windows.Forms.ToolStripButton();
			this.lvEvents = new System.Windows.Forms.ListView();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chSource = new System.Windows.Forms.ColumnHeader();
			this.chTimestamp = new System.Windows.Forms.ColumnHeader();
			this.chFile = new System.Windows.Forms.ColumnHeader();
			this.chMsg = new System.Windows.Forms.ColumnHeader();
			this.chOrigin = new System.Windows.Forms.ColumnHeader();
			this.evtViewImages = new System.Windows.Forms.ImageList(this.components);
			this.statusbar = new System.Windows.Forms.StatusStrip();
			this.tsStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsInstanceStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.cbInstance = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.connProgressbar = new System.Windows.Forms.ProgressBar();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.toolTip_instance2 = new System.Windows.Forms.ToolTip(this.components);
			this.menuStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.statusbar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.dateiToolStripMenuItem,
			this.bearbeitenToolStripMenuItem,
			this.miStatistics,
			this.hilfeToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(800, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// dateiToolStripMenuItem
			// 
			this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miStartSignSession,
			this.miPauseSignSession,
			this.miStopSignSession,
			this.toolStripSeparator2,
			this.miExit});
			this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
			this.dateiToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
			this.dateiToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.dateiToolStripMenuItem.Text = "Datei";
			// 
			// miStartSignSession
			// 
			this.miStartSignSession.Name = "miStartSignSession";
			this.miStartSignSession.Size = new System.Drawing.Size(233, 22);
			this.miStartSignSession.Text = "Signaturvorgang &starten";
			this.miStartSignSession.Click += new System.EventHandler(this.miStartSignSession_Click);
			// 
			// miPauseSignSession
			// 
			this.miPauseSignSession.Name = "miPauseSignSession";
			this.miPauseSignSession.Size = new System.Drawing.Size(233, 22);
			this.miPauseSignSession.Text = "Signaturvorgang &unterbrechen";
			this.miPauseSignSession.Click += new System.EventHandler(this.miPauseSignSession_Click);
			// 
			// miStopSignSession
			// 
			this.miStopSignSession.Name = "miStopSignSession";
			this.miStopSignSession.Size = new System.Drawing.Size(233, 22);
			this.miStopSignSession.Text = "Signaturvorgang &beenden";
			this.miStopSignSession.Click += new System.EventHandler(this.miStopSignSession_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(230, 6);
			// 
			// miExit
			// 
			this.miExit.Name = "miExit";
			this.miExit.Size = new System.Drawing.Size(233, 22);
			this.miExit.Text = "Beenden";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// bearbeitenToolStripMenuItem
			// 
			this.bearbeitenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miSettingsGeneral,
			this.toolStripSeparator1,
			this.ToolStripMenuItem_instances});
			this.bearbeitenToolStripMenuItem.Name = "bearbeitenToolStripMenuItem";
			this.bearbeitenToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
			this.bearbeitenToolStripMenuItem.Text = "Bearbeiten";
			// 
			// miSettingsGeneral
			// 
			this.miSettingsGeneral.Name = "miSettingsGeneral";
			this.miSettingsGeneral.Size = new System.Drawing.Size(183, 22);
			this.miSettingsGeneral.Text = "Allgemein";
			this.miSettingsGeneral.Visible = false;
			this.miSettingsGeneral.Click += new System.EventHandler(this.miSettingsGeneral_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(180, 6);
			this.toolStripSeparator1.Visible = false;
			// 
			// ToolStripMenuItem_instances
			// 
			this.ToolStripMenuItem_instances.Name = "ToolStripMenuItem_instances";
			this.ToolStripMenuItem_instances.Size = new System.Drawing.Size(183, 22);
			this.ToolStripMenuItem_instances.Text = "Instanzen einrichten";
			this.ToolStripMenuItem_instances.Click += new System.EventHandler(this.ToolStripMenuItem_instances_Click);
			// 
			// miStatistics
			// 
			this.miStatistics.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miClearEvts});
			this.miStatistics.Name = "miStatistics";
			this.miStatistics.Size = new System.Drawing.Size(54, 20);
			this.miStatistics.Text = "Ansicht";
			// 
			// miClearEvts
			// 
			this.miClearEvts.Name = "miClearEvts";
			this.miClearEvts.Size = new System.Drawing.Size(198, 22);
			this.miClearEvts.Text = "Ereignisanzeige löschen";
			this.miClearEvts.Click += new System.EventHandler(this.miClearEvts_Click);
			// 
			// hilfeToolStripMenuItem
			// 
			this.hilfeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miAbout});
			this.hilfeToolStripMenuItem.Name = "hilfeToolStripMenuItem";
			this.hilfeToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
			this.hilfeToolStripMenuItem.Text = "Hilfe";
			// 
			// miAbout
			// 
			this.miAbout.Name = "miAbout";
			this.miAbout.Size = new System.Drawing.Size(186, 22);
			this.miAbout.Text = "Über Autosigner DCE";
			this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tbBtnStart,
			this.tbBtnPause,
			this.tbBtnStop,
			this.tbBtnClearEvtlog,
			this.tbBtnAbout,
			this.toolStripSeparator3,
			this.toolStripButtonConnect});
			this.toolStrip1.Location = new System.Drawing.Point(0, 24);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(800, 31);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tbBtnStart
			// 
			this.tbBtnStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbBtnStart.Image = ((System.Drawing.Image)(resources.GetObject("tbBtnStart.Image")));
			this.tbBtnStart.ImageTransparentColor = System.Drawing.Color.Silver;
			this.tbBtnStart.Name = "tbBtnStart";
			this.tbBtnStart.Size = new System.Drawing.Size(28, 28);
			this.tbBtnStart.Text = "Signaturvorgang starten";
			this.tbBtnStart.Click += new System.EventHandler(this.tbBtnStart_Click);
			// 
			// tbBtnPause
			// 
			this.tbBtnPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbBtnPause.Image = ((System.Drawing.Image)(resources.GetObject("tbBtnPause.Image")));
			this.tbBtnPause.ImageTransparentColor = System.Drawing.Color.Silver;
			this.tbBtnPause.Name = "tbBtnPause";
			this.tbBtnPause.Size = new System.Drawing.Size(28, 28);
			this.tbBtnPause.Text = "Signaturvorgang unterbrechen";
			this.tbBtnPause.Click += new System.EventHandler(this.tbBtnPause_Click);
			// 
			// tbBtnStop
			// 
			this.tbBtnStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbBtnStop.Image = ((System.Drawing.Image)(resources.GetObject("tbBtnStop.Image")));
			this.tbBtnStop.ImageTransparentColor = System.Drawing.Color.Silver;
			this.tbBtnStop.Name = "tbBtnStop";
			this.tbBtnStop.Size = new System.Drawing.Size(28, 28);
			this.tbBtnStop.Text = "Signaturvorgang beenden";
			this.tbBtnStop.Click += new System.EventHandler(this.tbBtnStop_Click);
			// 
			// tbBtnClearEvtlog
			// 
			this.tbBtnClearEvtlog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbBtnClearEvtlog.Image = ((System.Drawing.Image)(resources.GetObject("tbBtnClearEvtlog.Image")));
			this.tbBtnClearEvtlog.ImageTransparentColor = System.Drawing.Color.Silver;
			this.tbBtnClearEvtlog.Name = "tbBtnClearEvtlog";
			this.tbBtnClearEvtlog.Size = new System.Drawing.Size(28, 28);
			this.tbBtnClearEvtlog.Text = "Inhalt der Ereignisanzeige löschen";
			this.tbBtnClearEvtlog.Click += new System.EventHandler(this.tbBtnClearEvtlog_Click);
			// 
			// tbBtnAbout
			// 
			this.tbBtnAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbBtnAbout.Image = ((System.Drawing.Image)(resources.GetObject("tbBtnAbout.Image")));
			this.tbBtnAbout.ImageTransparentColor = System.Drawing.Color.Silver;
			this.tbBtnAbout.Name = "tbBtnAbout";
			this.tbBtnAbout.Size = new System.Drawing.Size(28, 28);
			this.tbBtnAbout.Text = "Über Zalritec Autosigner ASP";
			this.tbBtnAbout.Click += new System.EventHandler(this.tbBtnAbout_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 31);
			// 
			// toolStripButtonConnect
			// 
			this.toolStripButtonConnect.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripButtonConnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonConnect.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonConnect.Image")));
			this.toolStripButtonConnect.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonConnect.Name = "toolStripButtonConnect";
			this.toolStripButtonConnect.Size = new System.Drawing.Size(28, 28);
			this.toolStripButtonConnect.Text = "Verbinden";
			this.toolStripButtonConnect.Click += new System.EventHandler(this.toolStripButtonConnect_Click);
			// 
			// lvEvents
			// 
			this.lvEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvEvents.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chStatus,
			this.chSource,
			this.chTimestamp,
			this.chFile,
			this.chMsg,
			this.chOrigin});
			this.lvEvents.FullRowSelect = true;
			this.lvEvents.GridLines = true;
			this.lvEvents.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvEvents.HideSelection = false;
			this.lvEvents.Location = new System.Drawing.Point(0, 127);
			this.lvEvents.MultiSelect = false;
			this.lvEvents.Name = "lvEvents";
			this.lvEvents.Size = new System.Drawing.Size(801, 455);
			this.lvEvents.SmallImageList = this.evtViewImages;
			this.lvEvents.TabIndex = 3;
			this.lvEvents.UseCompatibleStateImageBehavior = false;
			this.lvEvents.View = System.Windows.Forms.View.Details;
			this.lvEvents.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.lvEvents_ColumnWidthChanged);
			this.lvEvents.DoubleClick += new System.EventHandler(this.lvEvents_DoubleClick);
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.Width = 103;
			// 
			// chSource
			// 
			this.chSource.Text = "Vorgang";
			this.chSource.Width = 119;
			// 
			// chTimestamp
			// 
			this.chTimestamp.Text = "Zeitpunkt";
			this.chTimestamp.Width = 114;
			// 
			// chFile
			// 
			this.chFile.Text = "Datei";
			this.chFile.Width = 128;
			// 
			// chMsg
			// 
			this.chMsg.Text = "Nachricht / Hinweis";
			this.chMsg.Width = 245;
			// 
			// chOrigin
			// 
			this.chOrigin.Text = "Quelle";
			this.chOrigin.Width = 88;
			// 
			// evtViewImages
			// 
			this.evtViewImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("evtViewImages.ImageStream")));
			this.evtViewImages.TransparentColor = System.Drawing.Color.Transparent;
			this.evtViewImages.Images.SetKeyName(0, "success.ico");
			this.evtViewImages.Images.SetKeyName(1, "info.ico");
			this.evtViewImages.Images.SetKeyName(2, "error.ico");
			this.evtViewImages.Images.SetKeyName(3, "fatal.ico");
			// 
			// statusbar
			// 
			this.statusbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsStatus,
			this.tsInstanceStatusLabel});
			this.statusbar.Location = new System.Drawing.Point(0, 585);
			this.statusbar.Name = "statusbar";
			this.statusbar.Size = new System.Drawing.Size(800, 22);
			this.statusbar.SizingGrip = false;
			this.statusbar.TabIndex = 4;
			this.statusbar.Text = "statusStrip1";
			// 
			// tsStatus
			// 
			this.tsStatus.Name = "tsStatus";
			this.tsStatus.Size = new System.Drawing.Size(85, 17);
			this.tsStatus.Text = "nicht verbunden";
			// 
			// tsInstanceStatusLabel
			// 
			this.tsInstanceStatusLabel.Name = "tsInstanceStatusLabel";
			this.tsInstanceStatusLabel.Size = new System.Drawing.Size(109, 17);
			this.tsInstanceStatusLabel.Text = "toolStripStatusLabel1";
			// 
			// cbInstance
			// 
			this.cbInstance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbInstance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbInstance.FormattingEnabled = true;
			this.cbInstance.Location = new System.Drawing.Point(615, 28);
			this.cbInstance.Name = "cbInstance";
			this.cbInstance.Size = new System.Drawing.Size(154, 21);
			this.cbInstance.TabIndex = 5;
			this.cbInstance.MouseHover += new System.EventHandler(this.cbInstance_MouseHover);
			this.cbInstance.SelectedIndexChanged += new System.EventHandler(this.cbInstance_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(535, 31);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(74, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Instanzwahl";
			this.label1.Visible = false;
			// 
			// connProgressbar
			// 
			this.connProgressbar.Location = new System.Drawing.Point(707, 588);
			this.connProgressbar.Name = "connProgressbar";
			this.connProgressbar.Size = new System.Drawing.Size(83, 19);
			this.connProgressbar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.connProgressbar.TabIndex = 7;
			this.connProgressbar.Visible = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.White;
			this.pictureBox2.ErrorImage = null;
			this.pictureBox2.Image = global::De.Zalritec.Autosigner.ASP.Properties.Resources.AsHead_text_gif;
			this.pictureBox2.Location = new System.Drawing.Point(2, 57);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(194, 26);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 8;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBox1.Image = global::De.Zalritec.Autosigner.ASP.Properties.Resources.AsHead;
			this.pictureBox1.Location = new System.Drawing.Point(0, 55);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(800, 81);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// toolTip_instance2
			// 
			this.toolTip_instance2.AutomaticDelay = 5000;
			this.toolTip_instance2.AutoPopDelay = 50000;
			this.toolTip_instance2.InitialDelay = 500;
			this.toolTip_instance2.IsBalloon = true;
			this.toolTip_instance2.ReshowDelay = 100;
			// 
			// MainForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(800, 607);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.connProgressbar);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cbInstance);
			this.Controls.Add(this.statusbar);
			this.Controls.Add(this.lvEvents);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.menuStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Text = "Zalritec Autosigner DCE";
			this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.statusbar.ResumeLayout(false);
			this.statusbar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem dateiToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bearbeitenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem miStatistics;
		private System.Windows.Forms.ToolStripMenuItem hilfeToolStripMenuItem;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tbBtnStart;
		private System.Windows.Forms.ToolStripButton tbBtnPause;
		private System.Windows.Forms.ToolStripButton tbBtnStop;
		private System.Windows.Forms.ToolStripButton tbBtnClearEvtlog;
		private System.Windows.Forms.ToolStripButton tbBtnAbout;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ListView lvEvents;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chSource;
		private System.Windows.Forms.ColumnHeader chTimestamp;
		private System.Windows.Forms.ColumnHeader chFile;
		private System.Windows.Forms.ColumnHeader chMsg;
		private System.Windows.Forms.StatusStrip statusbar;
		private System.Windows.Forms.ToolStripMenuItem miSettingsGeneral;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ImageList evtViewImages;
		private System.Windows.Forms.ToolStripMenuItem miStartSignSession;
		private System.Windows.Forms.ToolStripMenuItem miPauseSignSession;
		private System.Windows.Forms.ToolStripMenuItem miStopSignSession;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem miExit;
		private System.Windows.Forms.ToolStripMenuItem miClearEvts;
		private System.Windows.Forms.ToolStripMenuItem miAbout;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_instances;
		private System.Windows.Forms.ComboBox cbInstance;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton toolStripButtonConnect;
		private System.Windows.Forms.ToolStripStatusLabel tsStatus;
		private System.Windows.Forms.ProgressBar connProgressbar;
		private System.Windows.Forms.ToolStripStatusLabel tsInstanceStatusLabel;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.ColumnHeader chOrigin;
	}
}
