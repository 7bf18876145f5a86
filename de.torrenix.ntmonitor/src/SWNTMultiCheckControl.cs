/*
 * A user control showing a titled grid of captions, each with a checkbox, bound to an in-memory
 * data source with a bool "Checked" column and a "Caption" column. Callers replace the caption
 * list through Entries, read or set the ticked subset through CheckedEntries, or read it as a
 * comma-joined string. Grid clicks and the space key toggle the active row without raising
 * anything at once. Instead, lastValue holds the ticked captions last reported, and the two
 * setters and leaving the control compare against it, raising ValueChanged with old and new arrays
 * when they differ.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;

namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// Summary description for LORROTIAMultiCheckControl.
	/// </summary>
	public class SWNTMultiCheckControl : System.Windows.Forms.UserControl
	{		
		#region designer generated
		
		private Infragistics.Win.UltraWinDataSource.UltraDataSource udsMultiCheck;
		private Infragistics.Win.UltraWinGrid.UltraGrid ugMultiCheck;
		private Infragistics.Win.Misc.UltraLabel ulbTop;
		private System.Windows.Forms.Panel panelTop;
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Seeds seven rows, all ticked; the checkbox column is locked at 22 pixels and caption
		/// cells are disabled, with clicks set to select the row.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinDataSource.UltraDataColumn udColChecked = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Checked");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn udColTitle = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Caption");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugColChecked = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Checked");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugColTitle = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Caption");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.udsMultiCheck = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
			this.ugMultiCheck = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.ulbTop = new Infragistics.Win.Misc.UltraLabel();
			this.panelTop = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.udsMultiCheck)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ugMultiCheck)).BeginInit();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// udsMultiCheck
			// 
			udColChecked.DataType = typeof(bool);
			this.udsMultiCheck.Band.Columns.AddRange(new Infragistics.Win.UltraWinDataSource.UltraDataColumn[] {
																												  udColChecked,
																												  udColTitle});
			this.udsMultiCheck.Rows.AddRange(new Infragistics.Win.UltraWinDataSource.UltraDataRow[] {
																										new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																																											  "Checked",
																																											  true,
																																											  "Caption",
																																											  "UDC"}),
																										new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																																											  "Checked",
																																											  true,
																																											  "Caption",
																																											  "IDC"}),
																										new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																																											  "Checked",
																																											  true,
																																											  "Caption",
																																											  "UAC"}),
																										new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																																											  "Checked",
																																											  true,
																																											  "Caption",
																																											  "IAC"}),
																										new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																																											  "Checked",
																																											  true,
																																											  "Caption",
																																											  "PAC"}),
																										new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																																											  "Checked",
																																											  true,
																																											  "Caption",
																																											  "Einstrahlung"}),
																										new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
																																											  "Checked",
																																											  true,
																																											  "Caption",
																																											  "Temperatur"})});
			// 
			// ugMultiCheck
			// 
			this.ugMultiCheck.DataMember = "Band 0";
			this.ugMultiCheck.DataSource = this.udsMultiCheck;
			appearance3.BackColor = System.Drawing.SystemColors.Window;
			appearance3.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.ugMultiCheck.DisplayLayout.Appearance = appearance3;
			this.ugMultiCheck.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridBand1.ColHeadersVisible = false;
			ugColChecked.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.None;
			ugColChecked.Header.VisiblePosition = 0;
			ugColChecked.LockedWidth = true;
			ugColChecked.Width = 22;
			ugColTitle.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
			appearance2.TextHAlign = Infragistics.Win.HAlign.Left;
			appearance2.TextVAlign = Infragistics.Win.VAlign.Middle;
			ugColTitle.CellAppearance = appearance2;
			ugColTitle.Header.VisiblePosition = 1;
			ugColTitle.Width = 62;
			ultraGridBand1.Columns.AddRange(new object[] {
															 ugColChecked,
															 ugColTitle});
			this.ugMultiCheck.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.ugMultiCheck.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ugMultiCheck.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance13.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance13.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance13.BorderColor = System.Drawing.SystemColors.Window;
			this.ugMultiCheck.DisplayLayout.GroupByBox.Appearance = appearance13;
			appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ugMultiCheck.DisplayLayout.GroupByBox.BandLabelAppearance = appearance8;
			this.ugMultiCheck.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ugMultiCheck.DisplayLayout.GroupByBox.Hidden = true;
			appearance7.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance7.BackColor2 = System.Drawing.SystemColors.Control;
			appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ugMultiCheck.DisplayLayout.GroupByBox.PromptAppearance = appearance7;
			this.ugMultiCheck.DisplayLayout.MaxColScrollRegions = 1;
			this.ugMultiCheck.DisplayLayout.MaxRowScrollRegions = 1;
			appearance10.BackColor = System.Drawing.SystemColors.Window;
			appearance10.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ugMultiCheck.DisplayLayout.Override.ActiveCellAppearance = appearance10;
			appearance11.BackColor = System.Drawing.SystemColors.Highlight;
			appearance11.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.ugMultiCheck.DisplayLayout.Override.ActiveRowAppearance = appearance11;
			this.ugMultiCheck.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.ugMultiCheck.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			appearance9.BackColor = System.Drawing.SystemColors.Window;
			this.ugMultiCheck.DisplayLayout.Override.CardAreaAppearance = appearance9;
			appearance6.BorderColor = System.Drawing.Color.Silver;
			appearance6.TextTrimming = Infragistics.Win.TextTrimming.Word;
			this.ugMultiCheck.DisplayLayout.Override.CellAppearance = appearance6;
			this.ugMultiCheck.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.ugMultiCheck.DisplayLayout.Override.CellPadding = 0;
			appearance12.BackColor = System.Drawing.SystemColors.Control;
			appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance12.BorderColor = System.Drawing.SystemColors.Window;
			this.ugMultiCheck.DisplayLayout.Override.GroupByRowAppearance = appearance12;
			appearance4.TextHAlign = Infragistics.Win.HAlign.Left;
			this.ugMultiCheck.DisplayLayout.Override.HeaderAppearance = appearance4;
			this.ugMultiCheck.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.ugMultiCheck.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance5.BackColor = System.Drawing.SystemColors.Window;
			appearance5.BorderColor = System.Drawing.Color.Silver;
			this.ugMultiCheck.DisplayLayout.Override.RowAppearance = appearance5;
			this.ugMultiCheck.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.ugMultiCheck.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.ugMultiCheck.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.ugMultiCheck.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ugMultiCheck.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
			this.ugMultiCheck.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.ugMultiCheck.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.ugMultiCheck.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.ugMultiCheck.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ugMultiCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ugMultiCheck.Location = new System.Drawing.Point(0, 24);
			this.ugMultiCheck.Name = "ugMultiCheck";
			this.ugMultiCheck.Size = new System.Drawing.Size(144, 160);
			this.ugMultiCheck.TabIndex = 0;
			this.ugMultiCheck.Text = "ultraGrid1";
			this.ugMultiCheck.Resize += new System.EventHandler(this.ugMultiCheck_Resize);
			// 
			// ulbTop
			// 
			appearance15.BackColor = System.Drawing.SystemColors.ActiveCaption;
			appearance15.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			appearance15.TextHAlign = Infragistics.Win.HAlign.Center;
			appearance15.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ulbTop.Appearance = appearance15;
			this.ulbTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.ulbTop.Location = new System.Drawing.Point(0, 0);
			this.ulbTop.Name = "ulbTop";
			this.ulbTop.Size = new System.Drawing.Size(144, 16);
			this.ulbTop.TabIndex = 1;
			this.ulbTop.Text = "MultiCheck";
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.ulbTop);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(144, 24);
			this.panelTop.TabIndex = 2;
			// 
			// LORROTIAMultiCheckControl
			// 
			this.Controls.Add(this.ugMultiCheck);
			this.Controls.Add(this.panelTop);
			this.Name = "LORROTIAMultiCheckControl";
			this.Size = new System.Drawing.Size(144, 184);
			this.Load += new System.EventHandler(this.LORROTIAMultiCheckControl_Load);
			this.Leave += new System.EventHandler(this.LORROTIAMultiCheckControl_Leave);
			((System.ComponentModel.ISupportInitialize)(this.udsMultiCheck)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ugMultiCheck)).EndInit();
			this.panelTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Ticked captions as last reported; checkChanged compares against it and fireValueChanged
		/// replaces it.
		/// </summary>
		private System.Collections.ArrayList lastValue = new ArrayList();

		public SWNTMultiCheckControl()
		{
			InitializeComponent();

			// Taken after InitializeComponent so the first comparison is against the seven preset
			// ticked rows rather than an empty list.
			this.lastValue = new ArrayList(CheckedEntries);

			this.ugMultiCheck.Click+=new EventHandler(this.ugMultiCheck_Click);
			this.ugMultiCheck.KeyUp+=new KeyEventHandler(this.ugMultiCheck_KeyUp);
		}

		#region Properties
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
		/// Joins with commas and no spaces, e.g. ticked "UDC" and "PAC" give "UDC,PAC"; none ticked
		/// gives an empty string.
		/// </summary>
		public string GetCSVCheckedEntries()
		{
			string[] checkedEntries = this.CheckedEntries;

			string result ="";

			// collect
			if(checkedEntries!=null)
			{
				for(int i=0; i<checkedEntries.Length; i++)
				{
					if(i==0)
					{
						result += checkedEntries[i];
					}
					else
					{
						result += ","+checkedEntries[i];
					}
				}
			}

			return result;
		}
		/// <summary>
		/// Returns ticked captions in row order; the cast requires every Checked cell to hold a
		/// bool.
		/// </summary>
		public virtual string[] CheckedEntries
		{
			get
			{
				System.Collections.ArrayList tmpAL = new ArrayList();

				// collect
				for(int i=0; i<udsMultiCheck.Rows.Count; i++)
				{
					if((bool)udsMultiCheck.Rows[i]["Checked"])
					{
						tmpAL.Add(udsMultiCheck.Rows[i]["Caption"].ToString());
					}
				}

				// convert and return
				string[] result = new string[tmpAL.Count];
				tmpAL.CopyTo(result);
				return result;
			}
			set
			{
				// A null value changes nothing and raises nothing.
				if(value!=null)
				{
					// Rows whose caption appears in value are ticked and all others cleared;
					// values matching no caption are dropped.
					System.Collections.ArrayList checkedEntries = new ArrayList(value);

					for(int i=0; i<udsMultiCheck.Rows.Count; i++)
					{
						string caption = udsMultiCheck.Rows[i]["Caption"].ToString();
						if (checkedEntries.Contains(caption))
						{
							udsMultiCheck.Rows[i]["Checked"] = true;
						}
						else
						{
							udsMultiCheck.Rows[i]["Checked"] = false;
						}				
					}

					// check for changes
					if(this.checkChanged(new System.Collections.ArrayList(CheckedEntries)))
					{
						string[] oldSel = new string[this.lastValue.Count];
						this.lastValue.CopyTo(oldSel);

						this.fireValueChanged(oldSel, this.CheckedEntries);
					}
				}
			}
		}

		public virtual string[] Entries
		{
			get
			{
				string[] entries = new string[udsMultiCheck.Rows.Count];
				for(int i=0; i<udsMultiCheck.Rows.Count; i++)
				{
					entries[i] = udsMultiCheck.Rows[i]["Caption"].ToString();
				}
				return entries;
			}
			set
			{
				// Row ticks survive by caption, so the ticked set can change here only when ticked
				// captions are removed.
				this.updateEntryList(value);

				// check for changes
				if(this.checkChanged(new System.Collections.ArrayList(CheckedEntries)))
				{
					string[] oldSel = new string[this.lastValue.Count];
					this.lastValue.CopyTo(oldSel);

					this.fireValueChanged(oldSel, this.CheckedEntries);
				}
			}
		}

		#endregion

		#region Framework

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion // end Framework

		#region EntriesStuff

		/// <summary>
		/// Rebuilds all rows from entries, keeping ticks by caption: a caption ticked before stays
		/// ticked, a new one starts unticked. Null leaves the rows as they are.
		/// </summary>
		private void updateEntryList(string[] entries)
		{
			if(entries!=null)
			{
				// Read before Clear, which removes the rows this list is built from.
				System.Collections.ArrayList oldCheckedEntries = new ArrayList(this.CheckedEntries);

				this.udsMultiCheck.Rows.Clear();
				
				this.udsMultiCheck.Rows.SetCount(entries.Length);
				
				for(int i=0; i<entries.Length; i++)
				{
					this.udsMultiCheck.Rows[i]["Caption"] = entries[i];

					if (oldCheckedEntries.Contains(entries[i]))
					{
						this.udsMultiCheck.Rows[i]["Checked"] = true;
					}
					else
					{
						this.udsMultiCheck.Rows[i]["Checked"] = false;
					}
				}
			}
		}

		#endregion // EntriesStuff

		#region CB for CheckBox

		/// <summary>
		/// Space inverts the active row's box; the change is reported only on Leave or by a setter.
		/// </summary>
		private void ugMultiCheck_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			UltraGrid ug = sender as UltraGrid;

			if(ug!=null && ug.ActiveRow!=null)
			{
				if(e.KeyData==System.Windows.Forms.Keys.Space )
				{
					ug.ActiveRow.Cells["Checked"].Value = (!((bool) ug.ActiveRow.Cells["Checked"].Value));	
				}
			}
		}

		private void ugMultiCheck_DoubleClick(object sender, System.EventArgs e)
		{
			UltraGrid ug = sender as UltraGrid;
			
			if(ug!=null && ug.ActiveRow!=null)
			{
				ug.ActiveRow.Cells["Checked"].Value = (!((bool) ug.ActiveRow.Cells["Checked"].Value));	
			}
		}

		#endregion // end CheckedState Stuff
	
		#region Event Handling

		/// <summary>
		/// Raised when the checked entries change.
		/// </summary>
		public event ValueChangedEventHandler ValueChanged;

		/// <summary>
		/// delegate for ValueChanged
		/// </summary>
		public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs args);

		/// <summary>
		/// Summary description for ValueChangedEventArgs.
		/// </summary>
		public class ValueChangedEventArgs : System.EventArgs
		{
			public string[] OldValue;
			public string[] NewValue;
			
			/// <summary>
			/// constructor
			/// </summary>
			public ValueChangedEventArgs(string[] ov, string[] nv) : base()
			{
				this.OldValue = ov;
				this.NewValue = nv;
			}

		}

		/// <summary>
		/// Fires a ValueChanged event for connected event handlers.
		/// </summary>
		protected virtual void fireValueChanged(string[] ov, string[] nv)
		{
			// The snapshot below is replaced even when no handler is attached, so later checks
			// compare against the new state.
			if (ValueChanged != null) 
			{
				ValueChangedEventArgs a= new ValueChangedEventArgs(ov, nv);
				ValueChanged(this, a);
			}
			this.lastValue =  new System.Collections.ArrayList(nv);
		}

		/// <summary>
		/// Unequal counts mean a change; otherwise every new caption must be found in lastValue.
		/// For last {"UDC","IAC"} and new {"UDC","PAC"}, counts match but "PAC" is missing, so
		/// true. With duplicates, new {"A","A"} against last {"A","B"} gives false.
		/// </summary>
		protected virtual bool checkChanged(System.Collections.ArrayList alNew)
		{
			bool result = false;
			
			// check for new newly added entries in the list
			if(alNew.Count!=this.lastValue.Count)
			{
				result = true;
			}
			else
			{
				foreach(string str in alNew)
				{
					if(!lastValue.Contains(str))
					{
						result = true;
						break;
					}
				}
			}

			return result;
		}

		#endregion // Event Handling

		#region Event Handler LORROTIAMultiCheckControl

		/// <summary>
		/// Where clicks and key presses in the grid get reported, as handlers change cells without
		/// raising ValueChanged.
		/// </summary>
		private void LORROTIAMultiCheckControl_Leave(object sender, System.EventArgs e)
		{
			// check for changes
			System.Collections.ArrayList allNew = new ArrayList(this.CheckedEntries);
			if(this.checkChanged(allNew))
			{
				string[] oldSel = new string[this.lastValue.Count];
				this.lastValue.CopyTo(oldSel);

				this.fireValueChanged(oldSel, this.CheckedEntries);
			}
		}

		#endregion // Event Handler LORROTIAMultiCheckControl

		private void ugMultiCheck_Resize(object sender, System.EventArgs e)
		{

		}

		private void LORROTIAMultiCheckControl_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// MousePosition is in screen coordinates, so the client rectangle is converted with
		/// RectangleToScreen before the test; inside it, the active row's box is inverted.
		/// </summary>
		private void ugMultiCheck_Click(object sender, EventArgs e)
		{
			Point pos = System.Windows.Forms.Control.MousePosition;
			UltraGrid ug=sender as UltraGrid;
        
			if(ug!=null)
			{
				RowScrollRegion rsr = null;
				if(ug.DisplayLayout.RowScrollRegions.Count>0)
				{
					rsr = ug.DisplayLayout.RowScrollRegions[0];
				}
				Rectangle rect = ug.ClientRectangle;
				if(rsr!=null)
				{
					// When a row scroll region exists, the rightmost 16 pixels of the grid are
					// excluded, so clicks there don't toggle.
					rect.Width-=16;
				}
				if(ug.RectangleToScreen(rect).Contains(pos) && ug.ActiveRow!=null)
				{
					ug.ActiveRow.Cells["Checked"].Value = (!((bool) ug.ActiveRow.Cells["Checked"].Value));
				}
			}
		}
	}
}
