/*
 * Builds an About dialog: the designer code lays out a title image, product labels, a licence text
 * box and two buttons with fixed default texts. On Load, the labels, buttons and window title are
 * replaced with strings from the SWNTMonitorRessources singleton and the application's product
 * name and version. The licence is then read from an RTF file in the startup folder. The update
 * button and any link clicked in the licence text are handed to Process.Start. Each handler
 * catches every exception and shows its message in an error box whose title comes from the
 * resource key ErrorMessage.Title.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// Summary description for SWNTInfoDialog.
	/// </summary>
	public class SWNTInfoDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panelTitle;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox1;
		private Infragistics.Win.Misc.UltraButton ubUpdate;
		private Infragistics.Win.Misc.UltraButton ubOK;
		private System.Windows.Forms.RichTextBox rtbLicence;
		private System.Windows.Forms.Panel panelLine;
		private System.Windows.Forms.Panel panelProductVersion;
        private Infragistics.Win.Misc.UltraLabel ulCopyright;
        private Infragistics.Win.Misc.UltraLabel ulDate;
        private Infragistics.Win.Misc.UltraLabel ulVersion;
        private Infragistics.Win.Misc.UltraLabel ulProduct;
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SWNTInfoDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when called from Dispose(); the base form is
			// always disposed.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SWNTInfoDialog));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.ultraPictureBox1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.rtbLicence = new System.Windows.Forms.RichTextBox();
            this.ubUpdate = new Infragistics.Win.Misc.UltraButton();
            this.ubOK = new Infragistics.Win.Misc.UltraButton();
            this.panelLine = new System.Windows.Forms.Panel();
            this.panelProductVersion = new System.Windows.Forms.Panel();
            this.ulCopyright = new Infragistics.Win.Misc.UltraLabel();
            this.ulDate = new Infragistics.Win.Misc.UltraLabel();
            this.ulVersion = new Infragistics.Win.Misc.UltraLabel();
            this.ulProduct = new Infragistics.Win.Misc.UltraLabel();
            this.panelTitle.SuspendLayout();
            this.panelProductVersion.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitle
            // 
            this.panelTitle.BackColor = System.Drawing.Color.White;
            this.panelTitle.Controls.Add(this.ultraPictureBox1);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(474, 80);
            this.panelTitle.TabIndex = 0;
            // 
            // ultraPictureBox1
            // 
            this.ultraPictureBox1.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Disabled;
            this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.ultraPictureBox1.Image = ((object)(resources.GetObject("ultraPictureBox1.Image")));
            this.ultraPictureBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraPictureBox1.Name = "ultraPictureBox1";
            this.ultraPictureBox1.ScaleImage = Infragistics.Win.ScaleImage.Never;
            this.ultraPictureBox1.Size = new System.Drawing.Size(220, 80);
            this.ultraPictureBox1.TabIndex = 0;
            // 
            // rtbLicence
            // 
            this.rtbLicence.Location = new System.Drawing.Point(48, 268);
            this.rtbLicence.Name = "rtbLicence";
            this.rtbLicence.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtbLicence.Size = new System.Drawing.Size(376, 96);
            this.rtbLicence.TabIndex = 2;
            this.rtbLicence.Text = "";
            this.rtbLicence.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rtbLicence_LinkClicked);
            // 
            // ubUpdate
            // 
            this.ubUpdate.Location = new System.Drawing.Point(32, 408);
            this.ubUpdate.Name = "ubUpdate";
            this.ubUpdate.Size = new System.Drawing.Size(136, 32);
            this.ubUpdate.TabIndex = 1;
            this.ubUpdate.Text = "Nach &Update suchen ...";
            this.ubUpdate.Click += new System.EventHandler(this.ubUpdate_Click);
            // 
            // ubOK
            // 
            this.ubOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ubOK.Location = new System.Drawing.Point(296, 408);
            this.ubOK.Name = "ubOK";
            this.ubOK.Size = new System.Drawing.Size(136, 32);
            this.ubOK.TabIndex = 0;
            this.ubOK.Text = "&OK";
            // 
            // panelLine
            // 
            this.panelLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLine.Location = new System.Drawing.Point(0, 80);
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new System.Drawing.Size(474, 2);
            this.panelLine.TabIndex = 3;
            // 
            // panelProductVersion
            // 
            this.panelProductVersion.Controls.Add(this.ulCopyright);
            this.panelProductVersion.Controls.Add(this.ulDate);
            this.panelProductVersion.Controls.Add(this.ulVersion);
            this.panelProductVersion.Controls.Add(this.ulProduct);
            this.panelProductVersion.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelProductVersion.Location = new System.Drawing.Point(0, 82);
            this.panelProductVersion.Name = "panelProductVersion";
            this.panelProductVersion.Size = new System.Drawing.Size(474, 168);
            this.panelProductVersion.TabIndex = 4;
            // 
            // ulCopyright
            // 
            appearance1.TextHAlign = Infragistics.Win.HAlign.Center;
            appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ulCopyright.Appearance = appearance1;
            this.ulCopyright.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.ulCopyright.Location = new System.Drawing.Point(0, 128);
            this.ulCopyright.Name = "ulCopyright";
            this.ulCopyright.Size = new System.Drawing.Size(480, 29);
            this.ulCopyright.TabIndex = 3;
            this.ulCopyright.Text = "Copyright Torrenix AG 2005";
            // 
            // ulDate
            // 
            appearance2.TextHAlign = Infragistics.Win.HAlign.Center;
            appearance2.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ulDate.Appearance = appearance2;
            this.ulDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.ulDate.Location = new System.Drawing.Point(0, 88);
            this.ulDate.Name = "ulDate";
            this.ulDate.Size = new System.Drawing.Size(480, 29);
            this.ulDate.TabIndex = 2;
            this.ulDate.Text = "Oktober 2005";
            // 
            // ulVersion
            // 
            appearance3.TextHAlign = Infragistics.Win.HAlign.Center;
            appearance3.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ulVersion.Appearance = appearance3;
            this.ulVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.ulVersion.Location = new System.Drawing.Point(0, 48);
            this.ulVersion.Name = "ulVersion";
            this.ulVersion.Size = new System.Drawing.Size(480, 29);
            this.ulVersion.TabIndex = 1;
            this.ulVersion.Text = "Version: x.y.z";
            // 
            // ulProduct
            // 
            appearance4.TextHAlign = Infragistics.Win.HAlign.Center;
            appearance4.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ulProduct.Appearance = appearance4;
            this.ulProduct.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.ulProduct.Location = new System.Drawing.Point(0, 8);
            this.ulProduct.Name = "ulProduct";
            this.ulProduct.Size = new System.Drawing.Size(480, 29);
            this.ulProduct.TabIndex = 0;
            this.ulProduct.Text = "Torrenix NT Monitor 2.0";
            // 
            // SWNTInfoDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(474, 475);
            this.Controls.Add(this.panelProductVersion);
            this.Controls.Add(this.panelLine);
            this.Controls.Add(this.ubOK);
            this.Controls.Add(this.ubUpdate);
            this.Controls.Add(this.rtbLicence);
            this.Controls.Add(this.panelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SWNTInfoDialog";
            this.ShowInTaskbar = false;
            this.Text = "Info über Torrenix NT Monitor 2.0";
            this.Load += new System.EventHandler(this.SWNTInfoDialog_Load);
            this.panelTitle.ResumeLayout(false);
            this.panelProductVersion.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void ubUpdate_Click(object sender, System.EventArgs e)
		{
			SWNTMonitorRessources localizationRessources = SWNTMonitorRessources.GetInstance();
			try
			{
				// Process.Start with a web address opens it in the system's default handler;
				// failures such as a missing browser end up in the catch below.
				System.Diagnostics.Process.Start("http://www.torrenix.example");
			}
			catch (System.Exception exception)
			{
				System.Windows.Forms.MessageBox.Show(this, exception.Message, localizationRessources["ErrorMessage.Title"], 
														MessageBoxButtons.OK, 
														MessageBoxIcon.Error);
			}	
		}

		private void SWNTInfoDialog_Load(object sender, System.EventArgs e)
		{
			SWNTMonitorRessources localizationRessources = SWNTMonitorRessources.GetInstance();
			// All steps share one try block, so the first failure skips every later step; for
			// example, an unparsable version leaves the designer's default texts and an empty
			// licence box.
			try
			{
                Version version = new Version(Application.ProductVersion);
                string productVersionString = string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
                this.ulCopyright.Text = localizationRessources["InfoDialog.Copyright"];
                this.ulDate.Text = localizationRessources["InfoDialog.VersionDate"];
                this.ulProduct.Text = Application.ProductName;
                // The resource string is used as a format pattern, and the version is inserted at
                // its {0} placeholder.
                this.ulVersion.Text = string.Format(localizationRessources["InfoDialog.Version"], productVersionString);
                this.ubOK.Text = localizationRessources["InfoDialog.OKButton"];
                this.ubUpdate.Text = localizationRessources["InfoDialog.UpdateButton"];
                this.Text = localizationRessources["InfoDialog.Title"];
				
				// The licence is loaded after the labels, so a missing file still leaves the texts
				// localized.
				string filePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Lizenzvereinbarung.rtf");
				this.rtbLicence.LoadFile(filePath, RichTextBoxStreamType.RichText);
			}
			catch (System.Exception exception)
			{
				System.Windows.Forms.MessageBox.Show(this, exception.Message, localizationRessources["ErrorMessage.Title"],
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		private void rtbLicence_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
		{
			// The match ignores case and may occur anywhere in the link text; idx is -1 when there
			// is no match.
			int idx = e.LinkText.ToLower().IndexOf("NetSerialComm-EULA.rtf".ToLower());
			string link = e.LinkText;
			SWNTMonitorRessources localizationRessources = SWNTMonitorRessources.GetInstance();
			try
			{
				if (idx > -1)
				{
					// A matching link is replaced by a file URL to the copy next to the
					// executable, so the link's own path is not used.
					link = "file:///" + System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "NetSerialComm-EULA.rtf");
				}
				// Any other link text is started as it stands.
				System.Diagnostics.Process.Start(link);
			}
			catch (System.Exception exception)
			{
				System.Windows.Forms.MessageBox.Show(this, exception.Message, localizationRessources["ErrorMessage.Title"],
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}	
			
		}
	}
}
