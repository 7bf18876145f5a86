/*
 * A fixed-size WinForms control for picking a reporting period. It offers a combo of named periods
 * plus start and end date editors, all mirroring the Epoch, EpochStart and EpochEnd fields of the
 * shared SWNTMonitor settings. Edits in either editor or the combo are written straight into those
 * settings, and refreshControl copies the settings back into the controls. The doingValueChanged
 * flag keeps those writes and refreshes from feeding into each other. The public ValueChanged
 * event is raised only from the Leave handler, by comparing the settings with the snapshot taken
 * at init or at the previous leave.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlTypes;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;

namespace de.torrenix.ntmonitor
{
	public class SWNTEpochControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Raised from the Leave handler with the previous and current settings snapshots, not on
		/// each individual edit.
		/// </summary>
		public event ValueChangedEventHandler ValueChanged;
		private Infragistics.Win.UltraWinDataSource.UltraDataSource udsEpoch;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor udtEditorStart;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor udtEditorEnd;
		private Infragistics.Win.Misc.UltraLabel ulbStart;
		private Infragistics.Win.Misc.UltraLabel ulbEnd;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// True while the control itself is writing to the editors or settings. The three
		/// ValueChanged handlers do nothing while it is set, so refreshControl's assignments are
		/// not written back.
		/// </summary>
		private bool doingValueChanged;
		/// <summary>
		/// Width and height in pixels (144 by 120) that Load and Resize force the control back to.
		/// </summary>
		private readonly Point fixedSize = new Point(144, 120);
		private Infragistics.Win.UltraWinGrid.UltraCombo ucbEpoch;
		private Infragistics.Win.Misc.UltraLabel ulbTop;
		private System.Windows.Forms.Panel panelFill;

		public SWNTEpochControl()
		{
			InitializeComponent();
			initControl();
			// hooked after initControl, so filling the editors from the settings writes nothing back
			this.udtEditorStart.ValueChanged += new System.EventHandler(this.udtEditorStart_ValueChanged);
			this.udtEditorEnd.ValueChanged += new System.EventHandler(this.udtEditorEnd_ValueChanged);
			this.ucbEpoch.ValueChanged += new System.EventHandler(this.ucbEpoch_ValueChanged);
		}

		public string Title
		{
			get
			{
				return this.ulbTop.Text;
			}
			set
			{
				this.ulbTop.Text = value;
			}
		}

		/// <summary>
		/// Has a side effect: it first resyncs the controls from the settings under the guard. It
		/// then formats "Title: start - end" with short dates when the combo value is 0, and
		/// "Title: entry text" otherwise.
		/// </summary>
		public override string ToString()
		{
			doingValueChanged = true;
			this.refreshControl();
			doingValueChanged = false;

			string retval;
			if(Convert.ToInt32(this.ucbEpoch.Value) == 0)
			{
				retval = string.Format("{0}: {1:d} - {2:d}", this.Title, this.udtEditorStart.Value, this.udtEditorEnd.Value);
			}
			else
			{
				retval =string.Format("{0}: {1}", this.Title, this.ucbEpoch.Text);
			}

			return retval;
		}

		#region setup control

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinDataSource.UltraDataColumn udpep1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Epoch");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn udcVal = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Value");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ugbEpoch = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugcEpoch = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Epoch");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugcValue = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			this.udsEpoch = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
			this.udtEditorStart = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.udtEditorEnd = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.ulbStart = new Infragistics.Win.Misc.UltraLabel();
			this.ulbEnd = new Infragistics.Win.Misc.UltraLabel();
			this.ucbEpoch = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.panelFill = new System.Windows.Forms.Panel();
			this.ulbTop = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.udsEpoch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udtEditorStart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udtEditorEnd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ucbEpoch)).BeginInit();
			this.panelFill.SuspendLayout();
			this.SuspendLayout();
			// 
			// udsEpoch
			// 
			udcVal.DataType = typeof(int);
			this.udsEpoch.Band.Columns.AddRange(new object[] {
																 udpep1,
																 udcVal});
			this.udsEpoch.Rows.AddRange(new object[] {
														 new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																															"Epoch",
																															"heute",
																															"Value",
																															((int)(1))}),
														 new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																															"Epoch",
																															"gestern",
																															"Value",
																															((int)(2))}),
														 new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																															"Epoch",
																															"vorgestern",
																															"Value",
																															((int)(3))}),
														 new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																															"Epoch",
																															"letzte Woche",
																															"Value",
																															((int)(5))}),
														 new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																															"Epoch",
																															"letzte 7 Tage",
																															"Value",
																															((int)(6))}),
														 new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																															"Epoch",
																															"dieser Monat",
																															"Value",
																															((int)(7))}),
														 new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																															"Epoch",
																															"diese Woche",
																															"Value",
																															((int)(4))}),
														 new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																															"Epoch",
																															"letzter Monat",
																															"Value",
																															((int)(8))}),
														 new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																															"Epoch",
																															"dieses Jahr",
																															"Value",
																															((int)(9))}),
														 new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																															"Epoch",
																															"letztes Jahr",
																															"Value",
																															((int)(10))}),
														 new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																															"Epoch",
																															"letzte 365 Tage",
																															"Value",
																															((int)(11))}),
														 new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																															"Epoch",
																															"Eigene Auswahl",
																															"Value",
																															((int)(0))})});
			// 
			// udtEditorStart
			// 
			this.udtEditorStart.Location = new System.Drawing.Point(48, 56);
			this.udtEditorStart.MaskInput = "{date}";
			this.udtEditorStart.Name = "udtEditorStart";
			this.udtEditorStart.Size = new System.Drawing.Size(88, 21);
			this.udtEditorStart.TabIndex = 2;
			// 
			// udtEditorEnd
			// 
			this.udtEditorEnd.Location = new System.Drawing.Point(48, 88);
			this.udtEditorEnd.MaskInput = "{date}";
			this.udtEditorEnd.Name = "udtEditorEnd";
			this.udtEditorEnd.Size = new System.Drawing.Size(88, 21);
			this.udtEditorEnd.TabIndex = 3;
			// 
			// ulbStart
			// 
			this.ulbStart.AutoSize = true;
			this.ulbStart.BackColor = System.Drawing.SystemColors.Window;
			this.ulbStart.Location = new System.Drawing.Point(8, 56);
			this.ulbStart.Name = "ulbStart";
			this.ulbStart.Size = new System.Drawing.Size(22, 14);
			this.ulbStart.TabIndex = 5;
			this.ulbStart.Text = "von";
			this.ulbStart.WrapText = false;
			// 
			// ulbEnd
			// 
			this.ulbEnd.AutoSize = true;
			this.ulbEnd.Location = new System.Drawing.Point(8, 88);
			this.ulbEnd.Name = "ulbEnd";
			this.ulbEnd.Size = new System.Drawing.Size(19, 14);
			this.ulbEnd.TabIndex = 4;
			this.ulbEnd.Text = "bis";
			this.ulbEnd.WrapText = false;
			// 
			// ucbEpoch
			// 
			this.ucbEpoch.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.ucbEpoch.DataMember = "Band 0";
			this.ucbEpoch.DataSource = this.udsEpoch;
			appearance4.BackColor = System.Drawing.SystemColors.Window;
			appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.ucbEpoch.DisplayLayout.Appearance = appearance4;
			this.ucbEpoch.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ugcEpoch.Header.VisiblePosition = 0;
			ugcEpoch.Width = 110;
			ugcValue.Header.VisiblePosition = 1;
			ugcValue.Hidden = true;
			ugcValue.Width = 163;
			ugbEpoch.Columns.AddRange(new object[] {
													   ugcEpoch,
													   ugcValue});
			ugbEpoch.ColHeadersVisible = false;
			ugbEpoch.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			ugbEpoch.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			this.ucbEpoch.DisplayLayout.BandsSerializer.Add(ugbEpoch);
			this.ucbEpoch.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ucbEpoch.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance11.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance11.BorderColor = System.Drawing.SystemColors.Window;
			this.ucbEpoch.DisplayLayout.GroupByBox.Appearance = appearance11;
			appearance12.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ucbEpoch.DisplayLayout.GroupByBox.BandLabelAppearance = appearance12;
			this.ucbEpoch.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance13.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance13.BackColor2 = System.Drawing.SystemColors.Control;
			appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance13.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ucbEpoch.DisplayLayout.GroupByBox.PromptAppearance = appearance13;
			this.ucbEpoch.DisplayLayout.MaxColScrollRegions = 1;
			this.ucbEpoch.DisplayLayout.MaxRowScrollRegions = 1;
			appearance14.BackColor = System.Drawing.SystemColors.Window;
			appearance14.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ucbEpoch.DisplayLayout.Override.ActiveCellAppearance = appearance14;
			appearance15.BackColor = System.Drawing.SystemColors.Highlight;
			appearance15.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.ucbEpoch.DisplayLayout.Override.ActiveRowAppearance = appearance15;
			this.ucbEpoch.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.ucbEpoch.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance16.BackColor = System.Drawing.SystemColors.Window;
			this.ucbEpoch.DisplayLayout.Override.CardAreaAppearance = appearance16;
			appearance17.BorderColor = System.Drawing.Color.Silver;
			appearance17.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.ucbEpoch.DisplayLayout.Override.CellAppearance = appearance17;
			this.ucbEpoch.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.ucbEpoch.DisplayLayout.Override.CellPadding = 0;
			appearance18.BackColor = System.Drawing.SystemColors.Control;
			appearance18.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance18.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance18.BorderColor = System.Drawing.SystemColors.Window;
			this.ucbEpoch.DisplayLayout.Override.GroupByRowAppearance = appearance18;
			appearance19.TextHAlign = Infragistics.Win.HAlign.Left;
			this.ucbEpoch.DisplayLayout.Override.HeaderAppearance = appearance19;
			this.ucbEpoch.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.ucbEpoch.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance20.BackColor = System.Drawing.SystemColors.Window;
			appearance20.BorderColor = System.Drawing.Color.Silver;
			this.ucbEpoch.DisplayLayout.Override.RowAppearance = appearance20;
			this.ucbEpoch.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance21.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ucbEpoch.DisplayLayout.Override.TemplateAddRowAppearance = appearance21;
			this.ucbEpoch.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.ucbEpoch.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.ucbEpoch.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.ucbEpoch.DisplayMember = "Epoch";
			this.ucbEpoch.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this.ucbEpoch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ucbEpoch.LimitToList = true;
			this.ucbEpoch.Location = new System.Drawing.Point(8, 24);
			this.ucbEpoch.Name = "ucbEpoch";
			this.ucbEpoch.Size = new System.Drawing.Size(128, 21);
			this.ucbEpoch.TabIndex = 1;
			this.ucbEpoch.ValueMember = "Value";
			// 
			// panelFill
			// 
			this.panelFill.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.ulbTop,
																					this.ucbEpoch,
																					this.udtEditorStart,
																					this.udtEditorEnd,
																					this.ulbEnd,
																					this.ulbStart});
			this.panelFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelFill.Location = new System.Drawing.Point(0, 0);
			this.panelFill.Name = "panelFill";
			this.panelFill.Size = new System.Drawing.Size(144, 120);
			this.panelFill.TabIndex = 6;
			// 
			// ulbTop
			// 
			appearance22.BackColor = System.Drawing.SystemColors.ActiveCaption;
			appearance22.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			appearance22.TextHAlign = Infragistics.Win.HAlign.Center;
			appearance22.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ulbTop.Appearance = appearance22;
			this.ulbTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.ulbTop.Location = new System.Drawing.Point(0, 0);
			this.ulbTop.Name = "ulbTop";
			this.ulbTop.Size = new System.Drawing.Size(144, 16);
			this.ulbTop.TabIndex = 0;
			this.ulbTop.Text = "Zeitraum";
			// 
			// SWNTEpochControl
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.panelFill);
			this.Name = "SWNTEpochControl";
			this.Size = new System.Drawing.Size(144, 120);
			this.Resize += new System.EventHandler(this.SWNTEpochControl_Resize);
			this.Load += new System.EventHandler(this.SWNTEpochControl_Load);
			this.Enter += new System.EventHandler(this.SWNTEpochControl_Enter);
			this.Leave += new System.EventHandler(this.SWNTEpochControl_Leave);
			((System.ComponentModel.ISupportInitialize)(this.udsEpoch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udtEditorStart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udtEditorEnd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ucbEpoch)).EndInit();
			this.panelFill.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Snapshot of the three period settings, compared on Leave to decide whether ValueChanged
		/// must be raised.
		/// </summary>
		public class Value
		{
			public SWNTEPOCH Epoch;
			public DateTime EpochStart;
			public DateTime EpochEnd;

			public Value(SWNTEPOCH epoch, DateTime start, DateTime end)
			{
				this.Epoch = epoch;
				this.EpochStart = start;
				this.EpochEnd = end;
			}

			/// <summary>
			/// Equal only when obj is a Value and the epoch, start and end all match. A null or
			/// another type gives false.
			/// </summary>
			public override bool Equals(object obj)
			{
				bool retval = true;
				Value val;
				val = obj as Value;
				if(val != null)
				{
					if(val.Epoch != this.Epoch)
					{
						retval = false;
					}
					if(!(val.EpochStart.Equals(this.EpochStart)))
					{
						retval = false;
					}
					if(!(val.EpochEnd.Equals(this.EpochEnd)))
					{
						retval = false;
					}
				}
				else
				{
					retval = false;
				}

				return retval;
			}
		}
		public class ValueChangedEventArgs : EventArgs
		{
			public Value OldValue = null;
			public Value NewValue = null;

			public ValueChangedEventArgs(Value ov, Value nv)
			{
				this.OldValue = ov;
				this.NewValue = nv;
			}
		}
		public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs args);


		/// <summary>
		/// Copies the shared settings into the editors and combo, assigning only values that
		/// differ, so unchanged controls raise no ValueChanged events. The combo value and the
		/// SWNTEPOCH setting are compared as integers.
		/// </summary>
		private void refreshControl()
		{
			SWNTEPOCH epoch = SWNTMonitor.GetInstance().MonitorSettings.Epoch;
			DateTime start = SWNTMonitor.GetInstance().MonitorSettings.EpochStart;
			DateTime end = SWNTMonitor.GetInstance().MonitorSettings.EpochEnd;

			if(Convert.ToDateTime(this.udtEditorStart.Value) != start)
				this.udtEditorStart.Value = start;
			if(Convert.ToDateTime(this.udtEditorEnd.Value) != end)
				this.udtEditorEnd.Value = end;
			if(Convert.ToInt32(this.ucbEpoch.Value) != (int)epoch)
				this.ucbEpoch.Value = (int)epoch;
		}
		/// <summary>
		/// Replaces the designer's rows with 13 rows whose captions and integer values come from
		/// the resource table; row 0 is the custom entry. A non-numeric resource value makes
		/// Convert.ToInt32 throw, which initControl's catch absorbs.
		/// </summary>
		private void initudsEpoch()
		{
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();

			this.udsEpoch.Rows.Clear();
			this.udsEpoch.Rows.SetCount(13);

			Infragistics.Win.UltraWinDataSource.UltraDataRow dr = null;

			dr = this.udsEpoch.Rows[0];
			dr["Epoch"] = res["EPOCH.CAPTION.CUSTOM"];
			dr["Value"] = Convert.ToInt32(res["EPOCH.CUSTOM"]);

			dr = this.udsEpoch.Rows[1];
			dr["Epoch"] = res["EPOCH.CAPTION.TODAY"];
			dr["Value"] = Convert.ToInt32(res["EPOCH.TODAY"]);

			dr = this.udsEpoch.Rows[2];
			dr["Epoch"] = res["EPOCH.CAPTION.YESTERDAY"];
			dr["Value"] = Convert.ToInt32(res["EPOCH.YESTERDAY"]);

			dr = this.udsEpoch.Rows[3];
			dr["Epoch"] = res["EPOCH.CAPTION.YESTERYESTERDAY"];
			dr["Value"] = Convert.ToInt32(res["EPOCH.YESTERYESTERDAY"]);

			dr = this.udsEpoch.Rows[4];
			dr["Epoch"] = res["EPOCH.CAPTION.THIS_WEEK"];
			dr["Value"] = Convert.ToInt32(res["EPOCH.THIS_WEEK"]);

			dr = this.udsEpoch.Rows[5];
			dr["Epoch"] = res["EPOCH.CAPTION.LAST_WEEK"];
			dr["Value"] = Convert.ToInt32(res["EPOCH.LAST_WEEK"]);

			dr = this.udsEpoch.Rows[6];
			dr["Epoch"] = res["EPOCH.CAPTION.LAST_7_DAYS"];
			dr["Value"] = Convert.ToInt32(res["EPOCH.LAST_7_DAYS"]);

			dr = this.udsEpoch.Rows[7];
			dr["Epoch"] = res["EPOCH.CAPTION.THIS_MONTH"];
			dr["Value"] = Convert.ToInt32(res["EPOCH.THIS_MONTH"]);

			dr = this.udsEpoch.Rows[8];
			dr["Epoch"] = res["EPOCH.CAPTION.LAST_MONTH"];
			dr["Value"] = Convert.ToInt32(res["EPOCH.LAST_MONTH"]);

			dr = this.udsEpoch.Rows[9];
			dr["Epoch"] = res["EPOCH.CAPTION.THIS_YEAR"];
			dr["Value"] = Convert.ToInt32(res["EPOCH.THIS_YEAR"]);

			dr = this.udsEpoch.Rows[10];
			dr["Epoch"] = res["EPOCH.CAPTION.LAST_YEAR"];
			dr["Value"] = Convert.ToInt32(res["EPOCH.LAST_YEAR"]);


			dr = this.udsEpoch.Rows[11];
			dr["Epoch"] = res["EPOCH.CAPTION.LAST_365_DAYS"];
			dr["Value"] = Convert.ToInt32(res["EPOCH.LAST_365_DAYS"]);

			dr = this.udsEpoch.Rows[12];
			dr["Epoch"] = res["EPOCH.CAPTION.ALL"];
			dr["Value"] = Convert.ToInt32(res["EPOCH.ALL"]);
		}
		/// <summary>
		/// Runs only outside the designer. Binds the combo, selects the custom entry, then loads
		/// the real settings and records them as lastValue. Any exception is swallowed and leaves
		/// lastValue null. The first Leave then compares against null and raises ValueChanged with
		/// a null OldValue.
		/// </summary>
		private void initControl()
		{
			if(!this.DesignMode)
			{
				try
				{
					SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
					this.Title = res["EPOCHCONTROL.TITLE"];

					this.initudsEpoch();
					this.ucbEpoch.DataBind();
					// Gives both editors a concrete date before refreshControl compares them with
					// the settings.
					this.udtEditorStart.Value = SqlDateTime.MinValue.Value;
					this.udtEditorEnd.Value = SqlDateTime.MinValue.Value;

					this.ucbEpoch.Value = Convert.ToInt32(res["EPOCH.CUSTOM"]);
					this.refreshControl();
					lastValue = new Value(SWNTMonitor.GetInstance().MonitorSettings.Epoch,
						SWNTMonitor.GetInstance().MonitorSettings.EpochStart,
						SWNTMonitor.GetInstance().MonitorSettings.EpochEnd);
				}
				catch(Exception)
				{}
			}
		}

		private void SWNTEpochControl_Load(object sender, System.EventArgs e)
		{
			if(!this.DesignMode)
			{
				this.refreshControl();
			}
			else 
			{
				// In the designer only the fixed size is enforced; no settings are read.
				System.Drawing.Point tmp = new Point(this.Size);
				if(!tmp.Equals(fixedSize))
					this.Size = new Size(fixedSize);
			}
		}
		private void udtEditorStart_ValueChanged(object sender, System.EventArgs e)
		{
			if(doingValueChanged == false)
			{
				doingValueChanged = true;
				// Writes the edited start date straight into the shared settings; the period combo
				// is left as it is.
				SWNTMonitor.GetInstance().MonitorSettings.EpochStart =
					(DateTime)this.udtEditorStart.Value;
				doingValueChanged = false;
			}
		}
		private void udtEditorEnd_ValueChanged(object sender, System.EventArgs e)
		{
			if(doingValueChanged == false)
			{
				doingValueChanged = true;
				SWNTMonitor.GetInstance().MonitorSettings.EpochEnd = (DateTime)this.udtEditorEnd.Value;
				doingValueChanged = false;
			}
		}
		private void ucbEpoch_ValueChanged(object sender, System.EventArgs e)
		{
			if(doingValueChanged == false)
			{
				doingValueChanged = true;
				// Stores the chosen period, then refreshes so the date editors show the start and
				// end now held in the settings. The guard keeps those editor updates from being
				// written back.
				SWNTMonitor.GetInstance().MonitorSettings.Epoch = (SWNTEPOCH)this.ucbEpoch.Value;
				this.refreshControl();
				doingValueChanged = false;
			}
		}
		private void SWNTEpochControl_Resize(object sender, System.EventArgs e)
		{
			Point tmp = new Point(this.Size);
			// Any resize is undone by restoring 144 by 120. Setting Size raises Resize again, but
			// the sizes then match and the handler stops.
			if(!tmp.Equals(fixedSize))
				this.Size = new Size(fixedSize);
		}
		private Value lastValue;
		/// <summary>
		/// Builds a snapshot from the settings and raises ValueChanged only if it differs from
		/// lastValue and a handler is attached. Either way, the snapshot becomes the new lastValue.
		/// </summary>
		private void SWNTEpochControl_Leave(object sender, System.EventArgs e)
		{
			Value epv = new Value(
				SWNTMonitor.GetInstance().MonitorSettings.Epoch,
				SWNTMonitor.GetInstance().MonitorSettings.EpochStart,
				SWNTMonitor.GetInstance().MonitorSettings.EpochEnd);

			bool blnEqual = epv.Equals(lastValue);
			if(blnEqual == false && (this.ValueChanged != null))
			{
				ValueChangedEventArgs ecea = new ValueChangedEventArgs(lastValue, epv);
				this.ValueChanged(this, ecea);
			}

			lastValue = epv;
		}
		private void SWNTEpochControl_Enter(object sender, System.EventArgs e)
		{
			// On focus entry the controls are resynced so they show the current settings, under
			// the guard so nothing is written back.
			if(!this.DesignMode)
			{
				doingValueChanged = true;
				this.refreshControl();
				doingValueChanged = false;
			}
		}
	}
}
