/*
 * Offers a drop-down list of intervals and keeps it in step with the Interval setting of the
 * global monitor settings. The list rows are built from resource strings and images when the
 * control is constructed. When the user picks a row, ucbInterval_ValueChanged writes the row's
 * value into the settings, and intervalChanged then raises ValueChanged with the old and new
 * interval. refreshControl loads the setting back into the combo on Load, on Enter and in
 * ToString. lastValue and doingValueChanged are the state these paths share to detect real changes
 * and to avoid writing back a value that was only reloaded.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace de.torrenix.ntmonitor
{
	public class SWNTIntervalControl : System.Windows.Forms.UserControl
	{
      /// <summary>
      /// Carries the interval before and after a change; built only in intervalChanged, where the
      /// old value is lastValue and the new one is read from the monitor settings.
      /// </summary>
      public class ValueChangedEventArgs:EventArgs
      {
         public SWNTINTERVAL OldValue;
         public SWNTINTERVAL NewValue;

         public ValueChangedEventArgs(SWNTINTERVAL ov,SWNTINTERVAL nv)
         {
            this.OldValue=ov;
            this.NewValue=nv;
         }
      }

      public delegate void ValueChangedEventHandler(object sender,ValueChangedEventArgs args);

		private Infragistics.Win.UltraWinGrid.UltraCombo ucbInterval;
      private Infragistics.Win.UltraWinDataSource.UltraDataSource udsInterval;
      private Infragistics.Win.Misc.UltraLabel ulbTop;
      /// <summary>
      /// While set, ucbInterval_ValueChanged ignores combo changes, so a reload or its own write
      /// does not go back to the settings a second time.
      /// </summary>
      private bool doingValueChanged=false;      
      /// <summary>
      /// Backing delegate of the ValueChanged event; null while nobody subscribes.
      /// </summary>
      ValueChangedEventHandler theValueChanged=null;

      /// <summary>
      /// Interval last seen; intervalChanged compares the stored setting against it to decide
      /// whether anything changed.
      /// </summary>
      SWNTINTERVAL lastValue;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList;

		public SWNTIntervalControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
         initControl();
		}

      /// <summary>
      /// First keeps the combo's current value in lastValue, then shows the stored setting; if the
      /// current value can't be cast, for example when nothing is selected yet, the empty catch
      /// leaves lastValue as it was.
      /// </summary>
      private void refreshControl()
      {
         try
         {    
            lastValue=(SWNTINTERVAL)this.ucbInterval.Value;
         }
         catch
         {
         }
         ucbInterval.Value= (int)SWNTMonitor.GetInstance().MonitorSettings.Interval;         
      }

      private void initControl()
      {
         // Skipped in the designer; any exception in the block is swallowed, leaving whatever rows
         // and text were set up to that point.
         if (!DesignMode)
         {
            try
            {
               SWNTMonitorRessources resources=SWNTMonitorRessources.GetInstance();

               // Rows are filled and bound before the setting is assigned, so the value can be
               // matched to a row of the Value column.
               this.initudsInterval();
               this.ucbInterval.DataBind();
               ucbInterval.Value= (int)SWNTMonitor.GetInstance().MonitorSettings.Interval;
               // lastValue starts equal to the stored setting, so the first user change is
               // reported with it as the old value.
               lastValue=SWNTMonitor.GetInstance().MonitorSettings.Interval;
               this.Title=resources["INTERVALCONTROL.TITLE"];            
            }
            catch(Exception)
            {         
            }
         }
      }

      /// <summary>
      /// Property um den Text im Label anzuzeigen.
      /// </summary>
      public string Title
      {
         // The label is created hidden, so the title shows up only in the text built by ToString.
         set    
         {
            this.ulbTop.Text=value;
         }
         get
         {
            return this.ulbTop.Text;
         }
      }

      /// <summary>
      /// Reloads from the settings with doingValueChanged set, so the reload is neither written
      /// back nor reported, then joins title and shown caption, e.g. "Interval" and "Day" give
      /// "Interval: Day".
      /// </summary>
      public override string ToString()
      {
         doingValueChanged=true;
         refreshControl();
         doingValueChanged=false;
         string tmp=String.Format("{0}: {1}",Title,this.ucbInterval.Text);
         return tmp;
      }
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            if(components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
         this.components = new System.ComponentModel.Container();
         Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
         Infragistics.Win.UltraWinGrid.UltraGridColumn col_interval = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Interval");
         Infragistics.Win.UltraWinGrid.UltraGridColumn col_value = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
         Infragistics.Win.UltraWinGrid.UltraGridColumn col_symbol = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Symbol");
         Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinDataSource.UltraDataColumn ds_interval = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Interval");
         Infragistics.Win.UltraWinDataSource.UltraDataColumn ds_value = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Value");
         Infragistics.Win.UltraWinDataSource.UltraDataColumn ds_symbol = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Symbol");
         Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
         System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SWNTIntervalControl));
         this.ucbInterval = new Infragistics.Win.UltraWinGrid.UltraCombo();
         this.udsInterval = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
         this.ulbTop = new Infragistics.Win.Misc.UltraLabel();
         this.imageList = new System.Windows.Forms.ImageList(this.components);
         ((System.ComponentModel.ISupportInitialize)(this.ucbInterval)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.udsInterval)).BeginInit();
         this.SuspendLayout();
         // 
         // ucbInterval
         // 
         this.ucbInterval.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
         this.ucbInterval.DataMember = "Band 0";
         this.ucbInterval.DataSource = this.udsInterval;
         appearance37.BackColor = System.Drawing.SystemColors.Window;
         appearance37.BorderColor = System.Drawing.SystemColors.InactiveCaption;
         this.ucbInterval.DisplayLayout.Appearance = appearance37;
         this.ucbInterval.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
         col_interval.Header.VisiblePosition = 1;
         col_interval.Width = 129;
         col_value.Header.VisiblePosition = 2;
         col_value.Hidden = true;
         col_value.Width = 39;
         col_symbol.Header.VisiblePosition = 0;
         col_symbol.LockedWidth = true;
         col_symbol.Width = 21;
         ultraGridBand1.ColHeadersVisible = false;
         ultraGridBand1.Columns.AddRange(new object[] {
                                                         col_interval,
                                                         col_value,
                                                         col_symbol});
         ultraGridBand1.GroupHeadersVisible = false;
         ultraGridBand1.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
         ultraGridBand1.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
         appearance36.Image = 0;
         ultraGridBand1.Override.RowAppearance = appearance36;
         this.ucbInterval.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
         this.ucbInterval.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
         this.ucbInterval.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
         appearance31.BackColor = System.Drawing.SystemColors.ActiveBorder;
         appearance31.BackColor2 = System.Drawing.SystemColors.ControlDark;
         appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
         appearance31.BorderColor = System.Drawing.SystemColors.Window;
         this.ucbInterval.DisplayLayout.GroupByBox.Appearance = appearance31;
         appearance32.ForeColor = System.Drawing.SystemColors.GrayText;
         this.ucbInterval.DisplayLayout.GroupByBox.BandLabelAppearance = appearance32;
         this.ucbInterval.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
         appearance33.BackColor = System.Drawing.SystemColors.ControlLightLight;
         appearance33.BackColor2 = System.Drawing.SystemColors.Control;
         appearance33.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
         appearance33.ForeColor = System.Drawing.SystemColors.GrayText;
         this.ucbInterval.DisplayLayout.GroupByBox.PromptAppearance = appearance33;
         this.ucbInterval.DisplayLayout.MaxColScrollRegions = 1;
         this.ucbInterval.DisplayLayout.MaxRowScrollRegions = 1;
         appearance34.BackColor = System.Drawing.SystemColors.Window;
         appearance34.ForeColor = System.Drawing.SystemColors.ControlText;
         this.ucbInterval.DisplayLayout.Override.ActiveCellAppearance = appearance34;
         appearance35.BackColor = System.Drawing.SystemColors.Highlight;
         appearance35.ForeColor = System.Drawing.SystemColors.HighlightText;
         this.ucbInterval.DisplayLayout.Override.ActiveRowAppearance = appearance35;
         this.ucbInterval.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
         this.ucbInterval.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
         appearance9.BackColor = System.Drawing.SystemColors.Window;
         this.ucbInterval.DisplayLayout.Override.CardAreaAppearance = appearance9;
         appearance8.BorderColor = System.Drawing.Color.Silver;
         appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
         this.ucbInterval.DisplayLayout.Override.CellAppearance = appearance8;
         this.ucbInterval.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
         this.ucbInterval.DisplayLayout.Override.CellPadding = 0;
         appearance26.BackColor = System.Drawing.SystemColors.Control;
         appearance26.BackColor2 = System.Drawing.SystemColors.ControlDark;
         appearance26.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
         appearance26.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
         appearance26.BorderColor = System.Drawing.SystemColors.Window;
         this.ucbInterval.DisplayLayout.Override.GroupByRowAppearance = appearance26;
         appearance27.TextHAlign = Infragistics.Win.HAlign.Left;
         this.ucbInterval.DisplayLayout.Override.HeaderAppearance = appearance27;
         this.ucbInterval.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
         this.ucbInterval.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
         appearance28.BackColor = System.Drawing.SystemColors.Window;
         appearance28.BorderColor = System.Drawing.Color.Silver;
         this.ucbInterval.DisplayLayout.Override.RowAppearance = appearance28;
         this.ucbInterval.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
         appearance29.BackColor = System.Drawing.SystemColors.ControlLight;
         this.ucbInterval.DisplayLayout.Override.TemplateAddRowAppearance = appearance29;
         this.ucbInterval.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
         this.ucbInterval.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
         this.ucbInterval.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
         this.ucbInterval.DisplayMember = "Interval";
         this.ucbInterval.Dock = System.Windows.Forms.DockStyle.Fill;
         this.ucbInterval.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
         this.ucbInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.ucbInterval.LimitToList = true;
         this.ucbInterval.Location = new System.Drawing.Point(0, 0);
         this.ucbInterval.Name = "ucbInterval";
         this.ucbInterval.Size = new System.Drawing.Size(192, 21);
         this.ucbInterval.TabIndex = 2;
         this.ucbInterval.ValueMember = "Value";
         this.ucbInterval.ValueChanged += new System.EventHandler(this.ucbInterval_ValueChanged);
         // 
         // udsInterval
         // 
         ds_value.DataType = typeof(int);
         ds_symbol.DataType = typeof(System.Drawing.Bitmap);
         this.udsInterval.Band.Columns.AddRange(new object[] {
                                                                ds_interval,
                                                                ds_value,
                                                                ds_symbol});
         this.udsInterval.Rows.AddRange(new object[] {
                                                        new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
                                                                                                                              "Interval",
                                                                                                                              "15 Minuten",
                                                                                                                              "Value",
                                                                                                                              1}),
                                                        new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
                                                                                                                              "Interval",
                                                                                                                              "Tag",
                                                                                                                              "Value",
                                                                                                                              2}),
                                                        new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
                                                                                                                              "Interval",
                                                                                                                              "Monat",
                                                                                                                              "Value",
                                                                                                                              3}),
                                                        new Infragistics.Win.UltraWinDataSource.UltraDataRow(new object[] {
                                                                                                                              "Interval",
                                                                                                                              "Jahr",
                                                                                                                              "Value",
                                                                                                                              4})});
         // 
         // ulbTop
         // 
         appearance30.BackColor = System.Drawing.SystemColors.ActiveCaption;
         appearance30.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
         appearance30.TextHAlign = Infragistics.Win.HAlign.Center;
         appearance30.TextVAlign = Infragistics.Win.VAlign.Middle;
         this.ulbTop.Appearance = appearance30;
         this.ulbTop.Location = new System.Drawing.Point(48, 0);
         this.ulbTop.Name = "ulbTop";
         this.ulbTop.Size = new System.Drawing.Size(112, 16);
         this.ulbTop.TabIndex = 3;
         this.ulbTop.Text = "Intervall";
         this.ulbTop.Visible = false;
         // 
         // imageList
         // 
         this.imageList.ImageSize = new System.Drawing.Size(16, 16);
         this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
         this.imageList.TransparentColor = System.Drawing.Color.Transparent;
         // 
         // SWNTIntervalControl
         // 
         this.Controls.Add(this.ucbInterval);
         this.Controls.Add(this.ulbTop);
         this.Name = "SWNTIntervalControl";
         this.Size = new System.Drawing.Size(192, 21);
         this.Load += new System.EventHandler(this.SWNTIntervalControl_Load);
         this.Enter += new System.EventHandler(this.SWNTIntervalControl_Enter);
         this.Leave += new System.EventHandler(this.SWNTIntervalControl_Leave);
         ((System.ComponentModel.ISupportInitialize)(this.ucbInterval)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.udsInterval)).EndInit();
         this.ResumeLayout(false);

      }
		#endregion

      /// <summary>
      /// Replaces the designer rows with six entries, each taking its caption and integer value
      /// from resources and its symbol from the image list at the same index; imageList therefore
      /// needs at least six images and each value resource must parse as an integer, or the
      /// exception ends in initControl's catch.
      /// </summary>
      private void initudsInterval()
      {
         SWNTMonitorRessources resources=SWNTMonitorRessources.GetInstance();
         
         this.udsInterval.Rows.Clear();
         // SetCount creates the six empty rows that the indexed assignments below fill.
         this.udsInterval.Rows.SetCount(6);
         
         Infragistics.Win.UltraWinDataSource.UltraDataRow r=null;
         r=this.udsInterval.Rows[0];
         r["Interval"]=resources["INTERVAL.CAPTION.FIFTEEN_MINS"];
         r["Value"]=Convert.ToInt32(resources["INTERVAL.FIFTEEN_MINS"]);
         r["Symbol"]=imageList.Images[0];

         r=this.udsInterval.Rows[1];
         r["Interval"]=resources["INTERVAL.CAPTION.DAY"];
         r["Value"]=Convert.ToInt32(resources["INTERVAL.DAY"]);
         r["Symbol"]=imageList.Images[1];
         
         r=this.udsInterval.Rows[2];
         r["Interval"]=resources["INTERVAL.CAPTION.MONTH"];
         r["Value"]=Convert.ToInt32(resources["INTERVAL.MONTH"]);
         r["Symbol"]=imageList.Images[2];
         
         r=this.udsInterval.Rows[3];
         r["Interval"]=resources["INTERVAL.CAPTION.YEAR"];
         r["Value"]=Convert.ToInt32(resources["INTERVAL.YEAR"]);
         r["Symbol"]=imageList.Images[3];
         
         r=this.udsInterval.Rows[4];
         r["Interval"]=resources["INTERVAL.CAPTION.OLV"];
         r["Value"]=Convert.ToInt32(resources["INTERVAL.OLV"]);
         r["Symbol"]=imageList.Images[4];

         r=this.udsInterval.Rows[5];
         r["Interval"]=resources["INTERVAL.CAPTION.STATUS_DATA"];
         r["Value"]=Convert.ToInt32(resources["INTERVAL.STATUS_DATA"]);
         r["Symbol"]=imageList.Images[5];

      }

      /// <summary>
      /// The combo is reloaded on Load and again on Enter, so it shows a setting that was changed
      /// elsewhere.
      /// </summary>
      private void SWNTIntervalControl_Load(object sender, System.EventArgs e)
      {
         if (!DesignMode)
         {
            this.refreshControl();
         }      
      }

      /// <summary>
      /// Raises ValueChanged only when there are subscribers and the stored interval differs from
      /// lastValue; e.g. lastValue Day and stored Month give args (Day, Month). Handler exceptions
      /// are swallowed, and lastValue is updated even when nothing is raised.
      /// </summary>
      private void intervalChanged()
      {
      	SWNTINTERVAL newValue=SWNTMonitor.GetInstance().MonitorSettings.Interval;
         bool isEqual = ((Enum)newValue).Equals(lastValue);
                  
         if (theValueChanged!=null && !isEqual)
         {
            ValueChangedEventArgs args=new ValueChangedEventArgs(lastValue,newValue);
            try	
            {
               theValueChanged(this,args);
            }
            catch(Exception)
            {
            }
         }
         lastValue=newValue;
      }

      private void SWNTIntervalControl_Leave(object sender, System.EventArgs e)
      {
      }
      /// <summary>
      /// Handlers are added and removed under a lock on this control.
      /// </summary>
      public event ValueChangedEventHandler ValueChanged
      {
         add
         {
            lock(this)
            {
               theValueChanged+=value;
            }
         }
         remove
         {
            lock(this)
            {
               theValueChanged-=value;
            }
         }
      }

      /// <summary>
      /// Writes the chosen row's Value, cast to SWNTINTERVAL, into the global settings with the
      /// flag set against re-entry, then lets intervalChanged compare it with lastValue and report
      /// it.
      /// </summary>
      private void ucbInterval_ValueChanged(object sender, System.EventArgs e)
      {
         if (!doingValueChanged)
         {
            doingValueChanged=true;
            SWNTMonitor.GetInstance().MonitorSettings.Interval=(SWNTINTERVAL)this.ucbInterval.Value;            
            doingValueChanged=false;         
            intervalChanged();
         }	
      }

      private void SWNTIntervalControl_Enter(object sender, System.EventArgs e)
      {
	      if(!DesignMode)
         {
            refreshControl();
        }      
      }
   }
}
