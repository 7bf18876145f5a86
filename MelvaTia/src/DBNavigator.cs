/*
 * A record navigation bar built on a panel, with first, previous, next and last buttons, an
 * editable position box, a record-count label and a "new" button. The Count and Pos properties
 * hold the state, and every accepted change to either calls updateState to refresh button
 * enablement and texts. A move goes through firePosChanging, where a PosChanging handler can veto
 * it, then stores the value and raises PosChanged. The new button raises Added, and unless the
 * handler cancels, Count grows and Pos jumps to the NewPos it returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MelvaTia
{
	public class DBNavigator : System.Windows.Forms.Panel
	{
		public DBNavigator()
		{
			InitializeComponent();
			// ein Panel kennt kein Load-Ereignis: lokalisierte Texte gleich hier laden
			DBNavigator_Load(this, EventArgs.Empty);
		}

		/// <summary>
		/// Only NEW is handled. Hiding it slides the count label into its slot at 248, and showing
		/// it puts the label back at 272 (248 + 24). The AllowNew change reaches ubNew.Enabled only
		/// on the next updateState call.
		/// </summary>
		public void HideButton(HIDABLE_BUTTON button, Boolean hide)
		{
			switch(button)
			{
				case HIDABLE_BUTTON.NEW:
					AllowNew = !hide;
				
					if (!hide)
						ulRecordCount.Left = ubNew.Left + ubNew.Width;
					else
						ulRecordCount.Left = ubNew.Left;
						
					ubNew.Visible = !hide;
					break;
				default:
					break;
			}
		}
		
		public enum HIDABLE_BUTTON  {NEW=1}
		
		/// <summary>
		/// With count 5, pos 5 disables Next and pos 1 disables Prev. With count 0, every
		/// navigation button is disabled and the box shows 0 whatever pos holds.
		/// </summary>
		private void updateState()
		{
			ubNew.Enabled   = allowNew;
			// recordCountText is only loaded outside design mode, so a null format is skipped
			// here; it expects one placeholder for the count.
			if (recordCountText != null)
				ulRecordCount.Text = string.Format(recordCountText, count);
			
			if (count == 0)
			{
				ubFirst.Enabled = false;
				ubLast.Enabled  = false;
				ubPrev.Enabled  = false;
				ubNext.Enabled  = false;
				utPos.Text = System.Convert.ToString(0);
			}
			else
			{
				ubFirst.Enabled = true;
				ubLast.Enabled  = true;
				ubNext.Enabled  = count > pos;
				ubPrev.Enabled  = pos > 1;
				utPos.Text = pos.ToString();
			}			
		}
		
		protected override void Dispose(bool disposing)
		{
			// Make sure to dispose unmanaged resources
			if (disposing && (components != null))
			{				
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			
			System.Resources.ResourceManager res_man;     // Zum Laden der lokalizierten Resourcen
            res_man = new System.Resources.ResourceManager(typeof(DBNavigator));
			
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.ubFirst = new Infragistics.Win.Misc.UltraButton();
			this.ubPrev = new Infragistics.Win.Misc.UltraButton();
			this.ubLast = new Infragistics.Win.Misc.UltraButton();
			this.ubNext = new Infragistics.Win.Misc.UltraButton();
			this.ubNew = new Infragistics.Win.Misc.UltraButton();
			this.utPos = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulText = new Infragistics.Win.Misc.UltraLabel();
			this.ulRecordCount = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.utPos)).BeginInit();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(res_man.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ubFirst
            // 
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            appearance7.Image = 0;
            appearance7.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance7.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ubFirst.Appearance = appearance7;
            this.ubFirst.ImageList = this.imageList1;
            this.ubFirst.Location = new System.Drawing.Point(72, 0);
            this.ubFirst.Name = "ubFirst";
            this.ubFirst.Size = new System.Drawing.Size(24, 24);
            this.ubFirst.TabIndex = 1;
            this.ubFirst.TabStop = false;
            this.ubFirst.Click += new System.EventHandler(this.ubFirst_Click);
            // 
            // ubPrev
            // 
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            appearance6.Image = 4;
            appearance6.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance6.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ubPrev.Appearance = appearance6;
            this.ubPrev.ImageList = this.imageList1;
            this.ubPrev.Location = new System.Drawing.Point(96, 0);
            this.ubPrev.Name = "ubPrev";
            this.ubPrev.Size = new System.Drawing.Size(24, 24);
            this.ubPrev.TabIndex = 2;
            this.ubPrev.TabStop = false;
            this.ubPrev.Click += new System.EventHandler(this.ubPrev_Click);
            // 
            // ubLast
            // 
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            appearance5.Image = 1;
            appearance5.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance5.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ubLast.Appearance = appearance5;
            this.ubLast.ImageList = this.imageList1;
            this.ubLast.Location = new System.Drawing.Point(224, 0);
            this.ubLast.Name = "ubLast";
            this.ubLast.Size = new System.Drawing.Size(24, 24);
            this.ubLast.TabIndex = 4;
            this.ubLast.TabStop = false;
            this.ubLast.Click += new System.EventHandler(this.ubLast_Click);
            // 
            // ubNext
            // 
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            appearance4.Image = 3;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ubNext.Appearance = appearance4;
            this.ubNext.ImageList = this.imageList1;
            this.ubNext.Location = new System.Drawing.Point(200, 0);
            this.ubNext.Name = "ubNext";
            this.ubNext.Size = new System.Drawing.Size(24, 24);
            this.ubNext.TabIndex = 5;
            this.ubNext.TabStop = false;
            this.ubNext.Click += new System.EventHandler(this.ubNext_Click);
            // 
            // ubNew
            // 
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            appearance3.Image = 2;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ubNew.Appearance = appearance3;
            this.ubNew.ImageList = this.imageList1;
            this.ubNew.Location = new System.Drawing.Point(248, 0);
            this.ubNew.Name = "ubNew";
            this.ubNew.Size = new System.Drawing.Size(24, 24);
            this.ubNew.TabIndex = 6;
            this.ubNew.TabStop = false;
            this.ubNew.Click += new System.EventHandler(this.ubNew_Click);
            // 
            // utPos
            // 
            this.utPos.AcceptsReturn = true;
            this.utPos.AcceptsTab = true;
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            appearance2.TextHAlign = Infragistics.Win.HAlign.Center;
            appearance2.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.utPos.Appearance = appearance2;
            this.utPos.AutoSize = false;
            this.utPos.Location = new System.Drawing.Point(120, 0);
            this.utPos.Name = "utPos";
            this.utPos.Size = new System.Drawing.Size(80, 24);
            this.utPos.TabIndex = 7;
            this.utPos.TabStop = false;
            this.utPos.Text = "0";
            this.utPos.Validating += new System.ComponentModel.CancelEventHandler(this.utPos_Validating);
            this.utPos.Validated += new System.EventHandler(this.utPos_Validated);
            this.utPos.KeyUp += new System.Windows.Forms.KeyEventHandler(this.utPos_KeyUp);
            // 
            // ulText
            // 
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            appearance1.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ulText.Appearance = appearance1;
            this.ulText.Location = new System.Drawing.Point(0, 0);
            this.ulText.Name = "ulText";
            this.ulText.Size = new System.Drawing.Size(72, 24);
            this.ulText.TabIndex = 9;
            this.ulText.Text = "Datensatz:";
            this.ulText.Resize += new System.EventHandler(this.ulText_Resize);
            // 
            // ulRecordCount
            // 
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            appearance.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ulRecordCount.Appearance = appearance;
            this.ulRecordCount.Location = new System.Drawing.Point(272, 0);
            this.ulRecordCount.Name = "ulRecordCount";
            this.ulRecordCount.Size = new System.Drawing.Size(128, 24);
            this.ulRecordCount.TabIndex = 10;
            this.ulRecordCount.Text = "von 0";
            // 
            // DBNavigator
            // 
            this.Controls.Add(this.ulRecordCount);
            this.Controls.Add(this.ulText);
            this.Controls.Add(this.utPos);
            this.Controls.Add(this.ubPrev);
            this.Controls.Add(this.ubNext);
            this.Controls.Add(this.ubNew);
            this.Controls.Add(this.ubLast);
            this.Controls.Add(this.ubFirst);
            this.Name = "DBNavigator";
            this.Size = new System.Drawing.Size(400, 24);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DBNavigator_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.utPos)).EndInit();
            this.ResumeLayout(false);
		}
		
        /// <summary>
        /// Outside design mode this loads the label text and the count format. Otherwise
        /// recordCountText stays null and the count label keeps its designer text.
        /// </summary>
        private void DBNavigator_Load(object sender, System.EventArgs e)
        {
			// Lade lokalisierte Resourcen
			if (!DesignMode)
			{
				de.torrenix.ntmonitor.SWNTMonitorRessources lResources = de.torrenix.ntmonitor.SWNTMonitorRessources.GetInstance();
				this.ulText.Text = lResources["Database.Navigator.Record"];
	            this.recordCountText = lResources["Database.Navigator.RecordCount"];
			}
			updateState();
        }
		
        private Infragistics.Win.Misc.UltraButton ubFirst;
        private Infragistics.Win.Misc.UltraButton ubPrev;
        private Infragistics.Win.Misc.UltraButton ubLast;
        private Infragistics.Win.Misc.UltraButton ubNext;
        private Infragistics.Win.Misc.UltraButton ubNew;
		private System.Windows.Forms.ImageList imageList1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor utPos;
		
        private System.ComponentModel.IContainer components;

        private Infragistics.Win.Misc.UltraLabel ulText;
        private Infragistics.Win.Misc.UltraLabel ulRecordCount;
        
		private int count   = 0;
		private int pos     = 0;
		private bool allowNew = false;
		private String recordCountText = null;
			
		/// <summary>
		/// A value above Count throws. A vetoed PosChanging leaves pos and the display unchanged
		/// and raises no PosChanged.
		/// </summary>
		public int Pos
		{
			get { return pos; }
			set
			{
				if (value <= count)
				{
					if (firePosChanging(value))
					{
						this.pos = value;
						updateState();
						firePosChanged();
					}
				}
				else
				{
					throw new ArgumentOutOfRangeException("Pos");
				}
			}
		}
		
		/// <summary>
		/// Count may not drop below the current Pos, so set Pos first when shrinking. No events are
		/// raised here.
		/// </summary>
		public int Count
		{
			get { return count; }
			set
			{
				if (value >= pos)
				{
					this.count = value;
					updateState();
				}
				else
					throw new ArgumentOutOfRangeException("Count");
			}
		}

		public event PosChangingEventHandler PosChanging;

		public event PosChangedEventHandler PosChanged;

		public event AddedEventHandler Added;

		/// <summary>
		/// Target size that ulText_Resize forces the panel back to.
		/// </summary>
		private Point fixedSize = new Point();
		
		/// <summary>
		/// A PosChanging handler sets Cancel to veto the move.
		/// </summary>
		public class PosChangingEventArgs : EventArgs
		{
			public bool Cancel = false;
			public int NewPos;
			public int OldPos;
			
			public PosChangingEventArgs(int pos, int oldPos)
			{
				this.NewPos = pos;
				this.OldPos = oldPos;
			}
		}
		
		public class PosChangedEventArgs : EventArgs
		{
			public int Pos;
			
			public PosChangedEventArgs(int pos)
			{
				this.Pos = pos;
			}
		}
		
		/// <summary>
		/// The Added handler may set Cancel or replace NewPos with the position to move to.
		/// </summary>
		public class AddedEventArgs : EventArgs
		{
			public bool Cancel = false;
			public int NewPos;
		
			public AddedEventArgs(int pos)
			{
				this.NewPos = pos;
			}
		}
		
		public delegate void PosChangingEventHandler(object sender, PosChangingEventArgs args);
		public delegate void PosChangedEventHandler(object sender, PosChangedEventArgs args);
		public delegate void AddedEventHandler(object sender, AddedEventArgs args);

		public bool AllowNew
		{
			get { return this.allowNew; }
			set { this.allowNew = value; }
		}

		/// <summary>
		/// Gates PosChanging and PosChanged only; fireAdded ignores it.
		/// </summary>
		private bool m_EnableEvents = true;

		public bool EventsEnabled
		{
			get { return m_EnableEvents; }
			set { m_EnableEvents = value; }
		}

		/// <summary>
		/// OldPos is the current Pos. The result is true when events are off or nobody listens.
		/// </summary>
		private bool firePosChanging(int newPos)
		{
			bool doIt = true;
			
			if (EventsEnabled && PosChanging != null)
			{
				PosChangingEventArgs args = new PosChangingEventArgs(newPos, Pos);
				
				PosChanging(this, args);
			
				doIt = !args.Cancel;
			}
			
			return doIt;
		}
		
		private void firePosChanged()
		{
			if (EventsEnabled && PosChanged != null)
			{
				PosChangedEventArgs args = new PosChangedEventArgs(this.Pos);
				
				PosChanged(this, args);
			}
		}
	
		/// <summary>
		/// Without an Added handler nothing happens. Count is raised before Pos is set so the Pos
		/// range check passes: Count 3 gives NewPos 4, Count becomes 4, then Pos = 4 is accepted.
		/// </summary>
		private void fireAdded(int pos)
		{
			if (Added != null)
			{
				AddedEventArgs args = new AddedEventArgs(pos);
				
				Added(this, args);
				
				if (!args.Cancel)
				{
					this.Count++;
					this.Pos = args.NewPos;
				}
			}
		}
		
        private void ubFirst_Click(object sender, System.EventArgs e)
        {
            this.Pos = 1;
        }

        private void ubPrev_Click(object sender, System.EventArgs e)
        {
            this.Pos--;
        }

        private void ubNext_Click(object sender, System.EventArgs e)
        {
            this.Pos++;
        }

        private void ubLast_Click(object sender, System.EventArgs e)
        {
            this.Pos = this.Count;
        }

        private void ubNew_Click(object sender, System.EventArgs e)
        {
            fireAdded(this.Count + 1);
        }
        
        /// <summary>
        /// Text is parsed with integer style in the current culture. Non-numeric text or a value
        /// outside 0..Count cancels validation and selects the text for retyping.
        /// </summary>
        private void utPos_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        	bool     ok    = false;
        	double   value = 0;
        	
        	ok = double.TryParse(this.utPos.Text, System.Globalization.NumberStyles.Integer, System.Threading.Thread.CurrentThread.CurrentCulture, out value);
			if (ok)
			{
				int pos = (int)value;
				
				if ( pos < 0 || pos > Count)
					e.Cancel = true;
			}
			else
			{
				e.Cancel = true;
			}
			
			if (e.Cancel)
				this.utPos.SelectAll();
        }

        /// <summary>
        /// Runs only after Validating accepted the text, so the parse and the Pos range check see a
        /// value from 0 to Count.
        /// </summary>
        private void utPos_Validated(object sender, System.EventArgs e)
        {
        	this.Pos = int.Parse(this.utPos.Text);
        }

        private void DBNavigator_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
			System.Diagnostics.Trace.WriteLine("KeyUp " + e.KeyData);
        }

        /// <summary>
        /// Enter moves focus off the box, which makes WinForms run the Validating/Validated pair
        /// and commit the typed position.
        /// </summary>
        private void utPos_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        	if (e.KeyCode == Keys.Enter)
        		ulText.Select();
        }

        /// <summary>
        /// Whenever the label resizes, the panel size is compared with fixedSize and reset to it if
        /// they differ.
        /// </summary>
        private void ulText_Resize(object sender, System.EventArgs e)
        {
        	Point size = new Point(this.Size);

			if (!size.Equals(this.fixedSize))
				this.Size = new Size(this.fixedSize);
        }
        
	}
}
