/*
 * Shows a small modal prompt for one text value, with the title and starting value passed to the
 * constructor. Enter and Esc map to the OK and Cancel buttons, which set DialogResult. The caller
 * then reads InputValue.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// Summary description for SWNTInputDialog.
	/// </summary>
	public class SWNTInputDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.TextBox edtValue;
		private System.Windows.Forms.Label labValue;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SWNTInputDialog(string Title, string initialValue)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = Title;
			// A null initialValue throws here before the form is shown.
			this.edtValue.Text = initialValue.ToString();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.edtValue = new System.Windows.Forms.TextBox();
            this.labValue = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(288, 56);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.TabIndex = 0;
            this.cmdOK.Text = "OK";
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(288, 104);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "Abbrechen";
            // 
            // edtValue
            // 
            this.edtValue.Location = new System.Drawing.Point(88, 18);
            this.edtValue.Name = "edtValue";
            this.edtValue.Size = new System.Drawing.Size(152, 20);
            this.edtValue.TabIndex = 2;
            this.edtValue.Text = "";
            // 
            // labValue
            // 
            this.labValue.Location = new System.Drawing.Point(24, 16);
            this.labValue.Name = "labValue";
            this.labValue.Size = new System.Drawing.Size(48, 24);
            this.labValue.TabIndex = 3;
            this.labValue.Text = "Wert";
            this.labValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SWNTInputDialog
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(376, 143);
            this.Controls.Add(this.labValue);
            this.Controls.Add(this.edtValue);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SWNTInputDialog";
            this.Text = "SWNTInputDialog";
            this.TopMost = true;
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Reads and writes the text box directly, without trimming or validation, so empty input
		/// comes back as an empty string.
		/// </summary>
		public string InputValue
		{
			get
			{
				return this.edtValue.Text;
			}
			set
			{
				this.edtValue.Text=value;
			}
		}
	}
}
