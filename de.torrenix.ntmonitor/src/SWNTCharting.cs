/*
 * A Windows Forms user control that wraps an UltraChart (ucGraph) and shows a DataTable as a line,
 * column or pie chart. Setting ChartType or XColumn runs configure, which refills the label
 * renderer table, picks the row/column orientation, sets axis and tooltip formats and rebinds the
 * data. The constructor does the same after resetting the chart, blanking the titles and
 * installing a 64-entry palette. MyLabelRenderer instances in htLabel format axis labels as
 * numbers or dates and thin them by position, using the row count and the X axis zoom scale.
 * Scroll and scale events from the chart are passed on to this control's own events, while
 * XScroll, XScale and UnZoom set the zoom state directly.
 */
#region Using

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.Win.UltraWinChart;


#endregion

namespace de.torrenix.ntmonitor
{


  /// <summary>
  /// Summary description for SWNTCharting.
  /// </summary>
	public class SWNTCharting : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The constructor applies this type through the ChartType property, so it must be one that
		/// configure handles, or construction throws.
		/// </summary>
		private const Infragistics.UltraChart.Shared.Styles.ChartType m_ctDefault = Infragistics.UltraChart.Shared.Styles.ChartType.LineChart;
		/// <summary>
		/// Maps render keywords to MyLabelRenderer instances and is handed to the chart as its
		/// LabelHash; configure empties and refills it on every reconfiguration, and Dispose clears
		/// it.
		/// </summary>
		private System.Collections.Hashtable htLabel = new Hashtable();
		/// <summary>
		/// Filled by setTorrenixColorTable and installed as the chart's custom palette.
		/// </summary>
		private System.Drawing.Color[] m_TorrenixColors = new  Color [64];
		
		/// <summary>
		/// Raised with the chart's own sender and arguments by ucGraph_Scrolling; Scaling works the
		/// same way through ucGraph_Scaling.
		/// </summary>
		public event ScrollingHandler Scrolling = null;
		public event ScalingHandler Scaling = null;

		#region Init/Construct, etc.
		
		/// <summary>
		/// Adds Layer under LayerName and appends the name to the chart's UserLayerIndex. A null
		/// index starts from {"Default"}, so adding "Grid" to a fresh chart gives
		/// {"Default","Grid"}. If the name is already in the layer collection, nothing changes.
		/// </summary>
		public void AddUserLayer(string LayerName, Infragistics.UltraChart.Core.Layers.ILayer Layer)
		{
			string[] m_uli;
			if (ucGraph.UserLayerIndex == null)
			{
				m_uli = new string[1] {"Default"};
			}
			else
			{
				m_uli = ucGraph.UserLayerIndex;
			}

			if (!ucGraph.Layer.Contains(LayerName))
			{
				// Arrays have a fixed size, so the index is copied into a new array one slot
				// longer.
				string[] m_uli_new = new string[m_uli.Length + 1];
				for(int i=0;i<m_uli.Length;i++)
				{
					m_uli_new[i] = m_uli[i];
				}
				
				m_uli_new[m_uli.Length] = LayerName;
				// The layer is added and the index replaced before InvalidateLayers, so the redraw
				// sees both.
				ucGraph.Layer.Add(LayerName, Layer);
				ucGraph.UserLayerIndex = m_uli_new;
				ucGraph.InvalidateLayers();
			}
		}

    /// <summary>
    /// The chart Type
    /// </summary>
    public Infragistics.UltraChart.Shared.Styles.ChartType ChartType
    {
      get
      {
        return ucGraph.ChartType;
      }
      set
      {
        // The chart takes the new type first; configure then rebuilds the labels, axes and data
        // binding to match it.
        ucGraph.ChartType = value;
				configure();
      }
    } // ChartType

    /// <summary>
    /// First line of text
    /// </summary>
    public string TitleTopText
    {
      get
      {
        return ucGraph.TitleTop.Text;
      }
      set
      {
        ucGraph.TitleTop.Text = value;
      }
    } // TitleTopText


    /// <summary>
    /// Legend for this chart
    /// </summary>
    public bool LegendVisible
    {
      get
      {
        return ucGraph.Legend.Visible;
      }
      set
      {
        ucGraph.Legend.Visible = value;
      }
    } // LegendVisible

    public SWNTCharting()
		{
			InitializeComponent();
			
			SWNTMonitorRessources r = SWNTMonitorRessources.GetInstance();

			//
			// Configure chart
			//
			ucGraph.Legend.Visible = false;

			// make braw chart
			ucGraph.ResetChartType();
			// Going through the property rather than ucGraph.ChartType runs configure here; it
			// runs once more at the end of the constructor, after the palette is set.
			ChartType = m_ctDefault;

			// set default texts
			ucGraph.TitleBottom.Text = "";
			ucGraph.TitleLeft.Text = "";
			ucGraph.TitleRight.Text = "";
			ucGraph.TitleTop.Text = "";
			// The resource text is also shown by ucGraph_InvalidDataReceived when the chart gets
			// unusable data.
			ucGraph.EmptyChartText = r["Chart.EmptyDataMessage"];

			setTorrenixColorTable();

			configure();
		} //SWNTCharting

		/// <summary>
		/// Configuration based on chart type
		/// </summary>
		private void configure()
		{
			// The chart is detached from the table and the table emptied first. Hashtable.Add
			// would throw on the keys left from an earlier call, and keywords from another chart
			// type would otherwise stay registered.
			ucGraph.LabelHash = null;
			htLabel.Clear();
			switch(ucGraph.ChartType)
			{
				case Infragistics.UltraChart.Shared.Styles.ChartType.LineChart:
				case Infragistics.UltraChart.Shared.Styles.ChartType.NoAxisVertLineChart:
					// Line charts use the item-label keywords; both renderers read the X axis
					// scale and are built with stepping 8, which the renderer stores as 7.
					htLabel.Add("DT_LABEL", new MyLabelRenderer(this,ucGraph.Axis.X,8));
					htLabel.Add("DECIMAL_LABEL", new MyLabelRenderer(this,ucGraph.Axis.X,8));
					ucGraph.LabelHash = htLabel;

					ucGraph.Legend.Location = LegendLocation.Top;
					// Line charts swap rows and columns, while column and pie charts do not. A
					// RowLabelsColumn of -1 falls back to column 0 as the label source.
					ucGraph.Data.SwapRowsAndColumns = true;
					if (ucGraph.Data.RowLabelsColumn == -1)
					{
						ucGraph.Data.RowLabelsColumn = 0;
					}

					ucGraph.Data.UseRowLabelsColumn = true;

					((AxisLabelAppearanceBase)ucGraph.Axis.X.Labels.SeriesLabels).Visible = false;
					((AxisLabelAppearanceBase)ucGraph.Axis.X.Labels).Orientation = TextOrientation.HorizontalLeftFacing;
					ucGraph.Axis.X.Visible = true;
					ucGraph.Axis.X.Extent = 70;
					ucGraph.Axis.X.RangeType = AxisRangeType.Automatic;
					ucGraph.Axis.X.TickmarkStyle = AxisTickStyle.Smart;
					
					ucGraph.Axis.Y.TickmarkStyle = AxisTickStyle.Percentage;
					
					// Null values in a line series are bridged by interpolation instead of
					// breaking the line.
					ucGraph.LineChart.NullHandling = NullHandling.Interpolate;
					break;
				case Infragistics.UltraChart.Shared.Styles.ChartType.ColumnChart:
				case Infragistics.UltraChart.Shared.Styles.ChartType.PieChart:
				case Infragistics.UltraChart.Shared.Styles.ChartType.Pie3DChart:
					// Column and pie charts register the series-label keywords instead of the
					// item-label ones.
					htLabel.Add("DT_SERIES_LABEL", new MyLabelRenderer(this,ucGraph.Axis.X,8));
					htLabel.Add("DECIMAL_SERIES_LABEL", new MyLabelRenderer(this,ucGraph.Axis.X,8));
					ucGraph.LabelHash = htLabel;

					ucGraph.Legend.Location = LegendLocation.Left;
					ucGraph.Data.SwapRowsAndColumns = false;
					ucGraph.Data.UseRowLabelsColumn = true;
					if (ucGraph.Data.RowLabelsColumn == -1)
					{
						ucGraph.Data.RowLabelsColumn = 0;
					}

					ucGraph.Axis.X2.Visible = false;
					((AxisLabelAppearanceBase)ucGraph.Axis.X2.Labels).Visible = true;
					((AxisLabelAppearanceBase)ucGraph.Axis.X2.Labels.SeriesLabels).Visible = false;
					((AxisLabelAppearanceBase)ucGraph.Axis.X2.Labels).Orientation = TextOrientation.HorizontalLeftFacing;
					ucGraph.Axis.X2.Labels.ItemFormat = AxisItemLabelFormat.DataValue;

					((AxisLabelAppearanceBase)ucGraph.Axis.X.Labels).Visible = true;
					((AxisLabelAppearanceBase)ucGraph.Axis.X.Labels).Orientation = TextOrientation.VerticalLeftFacing;
					// A custom item format of a single space makes X item labels render blank,
					// leaving the series labels made visible below to carry the text.
					ucGraph.Axis.X.Labels.ItemFormat = AxisItemLabelFormat.Custom;
					ucGraph.Axis.X.Labels.ItemFormatString = " ";
					((AxisLabelAppearanceBase)ucGraph.Axis.X.Labels.SeriesLabels).Visible = true;
					((AxisLabelAppearanceBase)ucGraph.Axis.X.Labels.SeriesLabels).Orientation = TextOrientation.HorizontalLeftFacing;
					ucGraph.Axis.X.Extent = 70;

					ucGraph.Axis.Y.TickmarkStyle = AxisTickStyle.Percentage;

					break;
				default:
					// Only line, column and pie chart types are supported. Setting the ChartType property
					// to anything else throws here, after the chart's own type has already been
					// changed.
					throw new Exception("not implemented");
			} // chart type

			// The settings from here on apply to every supported chart type.
			ucGraph.Data.ZeroAligned = true;

			ucGraph.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.Custom;
			// Y values show up to two decimals, so 3.14159 reads "3.14" and 5 reads "5".
			ucGraph.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:#0.##>";

			// Rebinding applies the new orientation and label column to the current data.
			DataBind();

			// Tooltips are switched off while their format changes and switched back on to
			// mouse-move display at the end.
			ucGraph.Tooltips.Display = TooltipDisplay.None;
			ucGraph.Tooltips.Format = TooltipStyle.CustomDisplay;
			ucGraph.Tooltips.FormatString = "<ITEM_LABEL> = <DATA_VALUE:#0.##>\n<SERIES_LABEL>";
			ucGraph.Tooltips.Overflow = TooltipOverflow.FlipOnBounds;
			ucGraph.Tooltips.Display = TooltipDisplay.MouseMove;
		} //configure

		/// <summary>
		/// The getter returns null when the chart is bound to anything other than a DataTable, such
		/// as the designer's data set.
		/// </summary>
		public System.Data.DataTable DataSource
		{
			get
			{
				return ucGraph.DataSource as System.Data.DataTable;
			}
			set 
			{
				// DataMember is cleared before binding the table; the setter only invalidates
				// layers and does not call DataBind.
				ucGraph.DataMember  ="";
				ucGraph.DataSource = value;
				ucGraph.InvalidateLayers();
			}

		}

		public void DataBind()
		{
			ucGraph.DataBind();
			ucGraph.InvalidateLayers();
		}

		/// <summary>
		/// Column that holds X-Labels
		/// </summary>
		public int XColumn
		{
			get
			{
				return ucGraph.Data.RowLabelsColumn;
			}
			set
			{
				// configure keeps this value unless it is -1, so the chosen label column survives
				// reconfiguration.
				ucGraph.Data.RowLabelsColumn = value;
				configure();
			}
		}

		/// <summary>
		/// XAxis: number format of label
		/// </summary>
		public string XAxisSeriesLabel
		{
			get
			{
				return ucGraph.Axis.X.Labels.SeriesLabels.FormatString ;
			}
			set
			{
				// Setting a format string also switches series labels to DataValue format, so the
				// string is used.
				ucGraph.Axis.X.Labels.SeriesLabels.FormatString = value;
				ucGraph.Axis.X.Labels.SeriesLabels.Format = AxisSeriesLabelFormat.DataValue;
			}
		}

		/// <summary>
		/// XAxis: number format of label
		/// </summary>
		public string XAxisItemLabel
		{
			get
			{
				return ucGraph.Axis.X.Labels.ItemFormatString ;
			}
			set
			{
				// Setting the format string also switches item labels to custom format.
				ucGraph.Axis.X.Labels.ItemFormatString = value;
				ucGraph.Axis.X.Labels.ItemFormat = AxisItemLabelFormat.Custom;
			}
		}

		/// <summary>
		/// Forwards to the chart's data settings, selecting a column by index or by name in the
		/// overload below.
		/// </summary>
		public void IncludeColumn(int Column,bool Include)
		{
			ucGraph.Data.IncludeColumn(Column,Include);
		}

		public void IncludeColumn(string Column,bool Include)
		{
			ucGraph.Data.IncludeColumn(Column,Include);
		}

		#endregion Init/Construct, etc.
		#region Component Designer generated code
		
		private System.ComponentModel.Container components = null;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand1;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand1;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter1;
		private DataSet1 dataSet11;
		private Infragistics.Win.UltraWinChart.UltraChart ucGraph;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Clearing htLabel drops the renderers, each of which holds a reference back to
				// this control.
				if (htLabel != null)
				{
					htLabel.Clear();
				}
				if (components != null) 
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
			Infragistics.UltraChart.Resources.Appearance.PaintElement paintElement1 = new Infragistics.UltraChart.Resources.Appearance.PaintElement();
			this.ucGraph = new Infragistics.Win.UltraWinChart.UltraChart();
			this.dataSet11 = new DataSet1 ();
			this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbInsertCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbDeleteCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbDataAdapter1 = new System.Data.OleDb.OleDbDataAdapter();
			((System.ComponentModel.ISupportInitialize)(this.ucGraph)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet11)).BeginInit();
			this.SuspendLayout();
			// 
			// ucGraph
			// 
			this.ucGraph.Axis.X.Labels.Flip = false;
			this.ucGraph.Axis.X.Labels.ItemFormatString = "";
			this.ucGraph.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
			this.ucGraph.Axis.X.Labels.OrientationAngle = 30;
			this.ucGraph.Axis.X.Labels.SeriesLabels.Flip = false;
			this.ucGraph.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.LeftFacing60;
			this.ucGraph.Axis.X.Labels.SeriesLabels.OrientationAngle = -60;
			this.ucGraph.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this.ucGraph.Axis.X.ScrollScale.Height = 10;
			this.ucGraph.Axis.X.ScrollScale.Visible = true;
			this.ucGraph.Axis.X.ScrollScale.Width = 15;
			this.ucGraph.Axis.X.TickmarkInterval = 0;
			this.ucGraph.Axis.X2.Labels.Flip = false;
			this.ucGraph.Axis.X2.Labels.OrientationAngle = 0;
			this.ucGraph.Axis.X2.Labels.SeriesLabels.Flip = false;
			this.ucGraph.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this.ucGraph.Axis.X2.Labels.SeriesLabels.OrientationAngle = 0;
			this.ucGraph.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this.ucGraph.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this.ucGraph.Axis.X2.ScrollScale.Height = 10;
			this.ucGraph.Axis.X2.ScrollScale.Visible = false;
			this.ucGraph.Axis.X2.ScrollScale.Width = 15;
			this.ucGraph.Axis.X2.TickmarkInterval = 0;
			this.ucGraph.Axis.Y.Labels.Flip = false;
			this.ucGraph.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Far;
			this.ucGraph.Axis.Y.Labels.OrientationAngle = 0;
			this.ucGraph.Axis.Y.Labels.SeriesLabels.Flip = false;
			this.ucGraph.Axis.Y.Labels.SeriesLabels.FormatString = "";
			this.ucGraph.Axis.Y.Labels.SeriesLabels.OrientationAngle = 0;
			this.ucGraph.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this.ucGraph.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this.ucGraph.Axis.Y.LineEndCapStyle = Infragistics.UltraChart.Shared.Styles.LineCapStyle.Butted;
			this.ucGraph.Axis.Y.ScrollScale.Height = 10;
			this.ucGraph.Axis.Y.ScrollScale.Visible = true;
			this.ucGraph.Axis.Y.ScrollScale.Width = 15;
			this.ucGraph.Axis.Y.TickmarkInterval = 0;
			this.ucGraph.Axis.Y2.Labels.Flip = false;
			this.ucGraph.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this.ucGraph.Axis.Y2.Labels.OrientationAngle = 0;
			this.ucGraph.Axis.Y2.Labels.SeriesLabels.Flip = false;
			this.ucGraph.Axis.Y2.Labels.SeriesLabels.FormatString = "";
			this.ucGraph.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this.ucGraph.Axis.Y2.Labels.SeriesLabels.OrientationAngle = 0;
			this.ucGraph.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this.ucGraph.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this.ucGraph.Axis.Y2.ScrollScale.Height = 10;
			this.ucGraph.Axis.Y2.ScrollScale.Visible = false;
			this.ucGraph.Axis.Y2.ScrollScale.Width = 15;
			this.ucGraph.Axis.Y2.TickmarkInterval = 0;
			this.ucGraph.Axis.Z.Labels.Flip = false;
			this.ucGraph.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this.ucGraph.Axis.Z.Labels.OrientationAngle = 0;
			this.ucGraph.Axis.Z.Labels.SeriesLabels.Flip = false;
			this.ucGraph.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this.ucGraph.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
			this.ucGraph.Axis.Z.Labels.SeriesLabels.OrientationAngle = 0;
			this.ucGraph.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this.ucGraph.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this.ucGraph.Axis.Z.ScrollScale.Height = 10;
			this.ucGraph.Axis.Z.ScrollScale.Visible = false;
			this.ucGraph.Axis.Z.ScrollScale.Width = 15;
			this.ucGraph.Axis.Z.TickmarkInterval = 0;
			this.ucGraph.Axis.Z2.Labels.Flip = false;
			this.ucGraph.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this.ucGraph.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
			this.ucGraph.Axis.Z2.Labels.OrientationAngle = 0;
			this.ucGraph.Axis.Z2.Labels.SeriesLabels.Flip = false;
			this.ucGraph.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this.ucGraph.Axis.Z2.Labels.SeriesLabels.OrientationAngle = 0;
			this.ucGraph.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this.ucGraph.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this.ucGraph.Axis.Z2.ScrollScale.Height = 10;
			this.ucGraph.Axis.Z2.ScrollScale.Visible = false;
			this.ucGraph.Axis.Z2.ScrollScale.Width = 15;
			this.ucGraph.Axis.Z2.TickmarkInterval = 0;
			this.ucGraph.ColorModel.AlphaLevel = ((byte)(220));
			this.ucGraph.ColorModel.ColorBegin = System.Drawing.Color.FromArgb(((System.Byte)(249)), ((System.Byte)(99)), ((System.Byte)(2)));
			this.ucGraph.ColorModel.ColorEnd = System.Drawing.Color.DarkBlue;
			this.ucGraph.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomLinear;
			this.ucGraph.Data.DataMember = "Daten";
			this.ucGraph.Data.EmptyStyle.LegendDisplayType = Infragistics.UltraChart.Shared.Styles.LegendEmptyDisplayType.Visible;
			this.ucGraph.Data.EmptyStyle.LineStyle.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
			this.ucGraph.Data.EmptyStyle.LineStyle.EndStyle = Infragistics.UltraChart.Shared.Styles.LineCapStyle.NoAnchor;
			this.ucGraph.Data.EmptyStyle.LineStyle.MidPointAnchors = false;
			this.ucGraph.Data.EmptyStyle.LineStyle.StartStyle = Infragistics.UltraChart.Shared.Styles.LineCapStyle.NoAnchor;
			this.ucGraph.Data.RowLabelsColumn = 4;
			this.ucGraph.Data.UseRowLabelsColumn = true;
			this.ucGraph.Data.ZeroAligned = true;
			this.ucGraph.DataMember = "Daten";
			this.ucGraph.DataSource = this.dataSet11;
			this.ucGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucGraph.DockPadding.All = 10;
			this.ucGraph.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ucGraph.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Top;
			this.ucGraph.Legend.Visible = true;
			this.ucGraph.Location = new System.Drawing.Point(0, 0);
			this.ucGraph.Name = "ucGraph";
			this.ucGraph.Size = new System.Drawing.Size(608, 424);
			this.ucGraph.TabIndex = 0;
			this.ucGraph.Tooltips.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
			this.ucGraph.Tooltips.HighlightFillColor = System.Drawing.Color.Red;
			this.ucGraph.Tooltips.Overflow = Infragistics.UltraChart.Shared.Styles.TooltipOverflow.FlipOnBounds;
			paintElement1.Fill = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ucGraph.Tooltips.PE = paintElement1;
			this.ucGraph.Tooltips.UseControl = false;
			this.ucGraph.DoubleClick += new System.EventHandler(this.ucGraph_DoubleClick);
			this.ucGraph.InvalidDataReceived += new Infragistics.UltraChart.Shared.Events.ChartDataInvalidEventHandler(this.ucGraph_InvalidDataReceived);
			this.ucGraph.Scrolling += new Infragistics.UltraChart.Shared.Events.ChartScrollScaleEventHandler(this.ucGraph_Scrolling);
			this.ucGraph.Scaling += new Infragistics.UltraChart.Shared.Events.ChartScrollScaleEventHandler(this.ucGraph_Scaling);
			// 
			// dataSet11
			// 
			this.dataSet11.DataSetName = "DataSet1";
			this.dataSet11.Locale = new System.Globalization.CultureInfo("de-DE");
			// 
			// oleDbSelectCommand1
			// 
			this.oleDbSelectCommand1.CommandText = "SELECT id, IDC, Name, UDC, Zeit FROM Daten";
			this.oleDbSelectCommand1.Connection = this.oleDbConnection1;
			// 
			// oleDbConnection1
			// 
			this.oleDbConnection1.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database " +
				"Locking Mode=1;Jet OLEDB:Database Password=;Data Source=\"G:\\Work\\Scratch\\Test\\Ch" +
				"arting.mdb\";Password=;Jet OLEDB:Engine Type=5;Jet OLEDB:Global Bulk Transactions" +
				"=1;Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:System database=;Jet OLEDB:SFP=F" +
				"alse;Extended Properties=;Mode=Share Deny None;Jet OLEDB:New Database Password=;Je" +
				"t OLEDB:Create System Database=False;Jet OLEDB:Don\'t Copy Locale on Compact=False;" +
				"Jet OLEDB:Compact Without Replica Repair=False;User ID=Admin;Jet OLEDB:Encrypt Da" +
				"tabase=False";
			// 
			// oleDbInsertCommand1
			// 
			this.oleDbInsertCommand1.CommandText = "INSERT INTO Daten(IDC, Name, UDC, Zeit) VALUES (?, ?, ?, ?)";
			this.oleDbInsertCommand1.Connection = this.oleDbConnection1;
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("IDC", System.Data.OleDb.OleDbType.Double, 0, "IDC"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 255, "Name"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UDC", System.Data.OleDb.OleDbType.Double, 0, "UDC"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Zeit", System.Data.OleDb.OleDbType.DBDate, 0, "Zeit"));
			// 
			// oleDbUpdateCommand1
			// 
			this.oleDbUpdateCommand1.CommandText = @"UPDATE Daten SET IDC = ?, Name = ?, UDC = ?, Zeit = ? WHERE (id = ?) AND (IDC = ? OR ? IS NULL AND IDC IS NULL) AND (Name = ? OR ? IS NULL AND Name IS NULL) AND (UDC = ? OR ? IS NULL AND UDC IS NULL) AND (Zeit = ? OR ? IS NULL AND Zeit IS NULL)";
			this.oleDbUpdateCommand1.Connection = this.oleDbConnection1;
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("IDC", System.Data.OleDb.OleDbType.Double, 0, "IDC"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 255, "Name"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UDC", System.Data.OleDb.OleDbType.Double, 0, "UDC"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Zeit", System.Data.OleDb.OleDbType.DBDate, 0, "Zeit"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_id", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "id", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_IDC", System.Data.OleDb.OleDbType.Double, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "IDC", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_IDC1", System.Data.OleDb.OleDbType.Double, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "IDC", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Name", System.Data.OleDb.OleDbType.VarWChar, 255, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Name", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Name1", System.Data.OleDb.OleDbType.VarWChar, 255, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Name", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UDC", System.Data.OleDb.OleDbType.Double, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "UDC", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UDC1", System.Data.OleDb.OleDbType.Double, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "UDC", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Zeit", System.Data.OleDb.OleDbType.DBDate, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Zeit", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Zeit1", System.Data.OleDb.OleDbType.DBDate, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Zeit", System.Data.DataRowVersion.Original, null));
			// 
			// oleDbDeleteCommand1
			// 
			this.oleDbDeleteCommand1.CommandText = @"DELETE FROM Daten WHERE (id = ?) AND (IDC = ? OR ? IS NULL AND IDC IS NULL) AND (Name = ? OR ? IS NULL AND Name IS NULL) AND (UDC = ? OR ? IS NULL AND UDC IS NULL) AND (Zeit = ? OR ? IS NULL AND Zeit IS NULL)";
			this.oleDbDeleteCommand1.Connection = this.oleDbConnection1;
			this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_id", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "id", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_IDC", System.Data.OleDb.OleDbType.Double, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "IDC", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_IDC1", System.Data.OleDb.OleDbType.Double, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "IDC", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Name", System.Data.OleDb.OleDbType.VarWChar, 255, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Name", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Name1", System.Data.OleDb.OleDbType.VarWChar, 255, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Name", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UDC", System.Data.OleDb.OleDbType.Double, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "UDC", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UDC1", System.Data.OleDb.OleDbType.Double, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "UDC", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Zeit", System.Data.OleDb.OleDbType.DBDate, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Zeit", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Zeit1", System.Data.OleDb.OleDbType.DBDate, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Zeit", System.Data.DataRowVersion.Original, null));
			// 
			// oleDbDataAdapter1
			// 
			this.oleDbDataAdapter1.DeleteCommand = this.oleDbDeleteCommand1;
			this.oleDbDataAdapter1.InsertCommand = this.oleDbInsertCommand1;
			this.oleDbDataAdapter1.SelectCommand = this.oleDbSelectCommand1;
			this.oleDbDataAdapter1.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
	            new System.Data.Common.DataTableMapping("Table", "Daten", new System.Data.Common.DataColumnMapping[] {
	            new System.Data.Common.DataColumnMapping("id", "id"),
	            new System.Data.Common.DataColumnMapping("IDC", "IDC"),
	            new System.Data.Common.DataColumnMapping("Name", "Name"),
	            new System.Data.Common.DataColumnMapping("UDC", "UDC"),
	            new System.Data.Common.DataColumnMapping("Zeit", "Zeit")})});
			this.oleDbDataAdapter1.UpdateCommand = this.oleDbUpdateCommand1;
			// 
			// SWNTCharting
			// 
			this.Controls.Add(this.ucGraph);
			this.Name = "SWNTCharting";
			this.Size = new System.Drawing.Size(608, 424);
			((System.ComponentModel.ISupportInitialize)(this.ucGraph)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet11)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		/// <summary>
		/// Both events share the chart's scroll/scale argument type, so the chart's arguments are
		/// passed through unchanged.
		/// </summary>
		public delegate void ScrollingHandler(object sender, ChartScrollScaleEventArgs args);
		public delegate void ScalingHandler(object sender, ChartScrollScaleEventArgs args);

		/// <summary>
		/// Decide wether a certain scale can be used depending on datasource ChartType
		/// </summary>
		/// <param name="Scale">scale value, 1=unzoomed</param>
		/// <returns>true ... can be used</returns>
		private bool allowScale(double Scale)
		{
			// Returns false when there is no DataTable or the chart type is neither line nor pie.
			// For line charts, the tick interval is set as a side effect.
			bool rc = false;
			System.Data.DataTable m_tbl = DataSource;
			if (m_tbl != null)
			{
				switch(ucGraph.ChartType)
				{
					case ChartType.LineChart:
					case ChartType.NoAxisVertLineChart:
						// Integer truncation means 250 rows give 25, and 9 rows give 0. With Scale
						// 0.5, 25 becomes (int)(12.5+0.5) = 13, so the tick interval is 13 and the
						// result is true.
						int m_stepping = (int)(m_tbl.Rows.Count / 10.0);
						m_stepping = (int)(m_stepping * Scale + 0.5);
						if (m_stepping <= 0)
						{
							break;
						}
						ucGraph.Axis.X.TickmarkInterval = m_stepping;
						rc = true;
						break;
					case ChartType.PieChart:
					case ChartType.Pie3DChart:
						// Pie charts accept any zoom above 0.1 and change nothing.
						if (Scale > 0.1)
						{
							rc = true;
						}
						break;
				}
			}
			return rc;
		}

		/// <summary>
		/// Fowarding scaling event, as chart
		/// covers zooming too
		/// </summary>
		private void ucGraph_Scaling(object sender, ChartScrollScaleEventArgs e)
		{
			if (Scaling != null)
			{
				Scaling(sender,e);
			}
		}

		/// <summary>
		/// Fowarding scrolling event
		/// </summary>
		private void ucGraph_Scrolling(object sender, ChartScrollScaleEventArgs e)
		{
			if (Scrolling != null)
			{
				Scrolling(sender,e);
			}
		}

		#region MyLabelRenderer class
		/// <summary>
		/// Label renderer for the chart. The chart passes a context table with RENDER_KEYWORD,
		/// RENDER_FORMAT, the label value (ITEM_LABEL or SERIES_LABEL) and the label's position
		/// (DATA_ROW or DATA_COLUMN).
		/// </summary>
		private class MyLabelRenderer : Infragistics.UltraChart.Resources.IRenderLabel
		{
			private const string DT_SERIES_LABEL = "DT_SERIES_LABEL";
			private const string DECIMAL_SERIES_LABEL = "DECIMAL_SERIES_LABEL";
			private const string DT_LABEL = "DT_LABEL";
			private const string DECIMAL_LABEL = "DECIMAL_LABEL";

			private SWNTCharting owner = null;
			private Infragistics.UltraChart.Resources.Appearance.AxisAppearance axis = null;
			private int stepping = 5;
			
			public MyLabelRenderer(SWNTCharting Owner,Infragistics.UltraChart.Resources.Appearance.AxisAppearance Axis,int Stepping)
			{
				owner = Owner;
				axis = Axis;
				// The passed stepping is stored reduced by one, with a minimum of 1, so the 8 used
				// by configure becomes 7.
				this.stepping = Stepping-1;
				if (this.stepping <= 0)
				{
					this.stepping = 1;
				}
			}

			public string ToString(System.Collections.Hashtable context) 
			{
				string rc = "";

				double m_Scale = axis.ScrollScale.Scale;

				// use proportional stepping
				int m_Count = owner.DataSource.Rows.Count;
				// Label interval = round(rows / stepping × scale). With 70 rows, stepping 7 and
				// scale 1, the interval is 10, so every tenth label shows; at scale 0.5 it is 5.
				// With 3 rows the interval rounds to 0, and every label is shown.
				int m_stepping = (int)(m_Count / (double)this.stepping * m_Scale+0.5);
										

				// Any exception in this block, such as a missing context key or a non-integer
				// position, leaves rc empty, so that label is drawn blank.
				try
				{
					string loc;
					// determine data depending on chart type:
					switch (owner.ChartType)
					{
						// Line charts read the position from DATA_COLUMN because configure swaps
						// rows and columns for them; other types use DATA_ROW.
						case ChartType.NoAxisVertLineChart:
						case ChartType.LineChart:
							loc = "DATA_COLUMN";
							break;
						default:
							loc = "DATA_ROW";
							break;
					} // switch charttype

					// provide Y-formatting
					if (context["RENDER_KEYWORD"].ToString() == DECIMAL_SERIES_LABEL)
					{
						string m_format = context["RENDER_FORMAT"].ToString();
						double m_d = System.Convert.ToDouble(context["SERIES_LABEL"]);
						if (m_stepping > 0)
						{
							// Only positions that are a multiple of the interval get text; all
							// others return the empty string.
							if ((int)context[loc] % m_stepping == 0)
							{
								if (m_format.Length > 0)
								{
									// A non-empty RENDER_FORMAT is a .NET numeric format; an empty
									// one falls back to the default conversion.
									rc = m_d.ToString(m_format);
								}
								else
								{
									rc = m_d.ToString();
								}
							}
						}
						else
						{
							if (m_format.Length > 0)
							{
								rc = m_d.ToString(m_format);
							}
							else
							{
								rc = m_d.ToString();
							}
						}
					}
					else if (context["RENDER_KEYWORD"].ToString() == DT_SERIES_LABEL)
					{
						// Date keywords yield text only when the value is a DateTime; anything
						// else stays blank.
						if (context["SERIES_LABEL"] is DateTime)
						{
							System.DateTime m_dt = System.Convert.ToDateTime(context["SERIES_LABEL"]);
							string m_format = context["RENDER_FORMAT"].ToString();
							if (m_stepping > 0)
							{
								if ((int)context[loc] % m_stepping == 0)
								{
									if (m_format.Length > 0)
									{
										rc = m_dt.ToString(m_format);
									}
									else
									{
										rc = m_dt.ToString();
									}
								}
							}
							else
							{
								if (m_format.Length > 0)
								{
									rc = m_dt.ToString(m_format);
								}
								else
								{
									rc = m_dt.ToString();
								}
							}
						}
					}

						// decimal; Bar-Chart and Histogram
					else if (context["RENDER_KEYWORD"].ToString() == DECIMAL_LABEL)
					{
						string m_format = context["RENDER_FORMAT"].ToString();
						double m_d = System.Convert.ToDouble(context["ITEM_LABEL"]);
						if (m_stepping > 0)
						{
							if ((int)context[loc] % m_stepping == 0)
							{
								if (m_format.Length > 0)
								{
									rc = m_d.ToString(m_format);
								}
								else
								{
									rc = m_d.ToString();
								}
							}
						}
						else
						{
							if (m_format.Length > 0)
							{
								rc = m_d.ToString(m_format);
							}
							else
							{
								rc = m_d.ToString();
							}
						}
					}
					else if (context["RENDER_KEYWORD"].ToString() == DT_LABEL)
					{
						if (context["ITEM_LABEL"] is DateTime)
						{
							// Date item labels follow the same thinning and format rules as the
							// series-label branch above.
							System.DateTime m_dt = System.Convert.ToDateTime(context["ITEM_LABEL"]);
							string m_format = context["RENDER_FORMAT"].ToString();
							if (m_stepping > 0)
							{
								if ((int)context[loc] % m_stepping == 0)
								{
									if (m_format.Length > 0)
									{
										rc = m_dt.ToString(m_format);
									}
									else
									{
										rc = m_dt.ToString();
									}
								}
							}
							else
							{
								if (m_format.Length > 0)
								{
									rc = m_dt.ToString(m_format);
								}
								else
								{
									rc = m_dt.ToString();
								}
							}
						}
					}
				}
				catch (Exception) {}
				return rc;
			}

		} //MyLabelRenderer
		#endregion MyLabelRenderer class

		public void PrintChart(System.Drawing.Printing.PrinterSettings Printer,
			System.Drawing.Printing.PageSettings Settings)
		{
			// Prints through the wrapped chart with the caller's printer and page settings.
			ucGraph.PrintChart(Printer,Settings);
		}

		private void ucGraph_DoubleClick(object sender, System.EventArgs e)
		{
		}

		public void UnZoom()
		{
			// Scroll offsets go back to 0 and scales to 1 on both axes, which shows the whole data
			// range.
			ucGraph.Axis.X.ScrollScale.Scroll = 0.0;
			ucGraph.Axis.Y.ScrollScale.Scroll = 0.0;
			ucGraph.Axis.X.ScrollScale.Scale = 1.0;
			ucGraph.Axis.Y.ScrollScale.Scale = 1.0;
		}

		#region Empty DataSource handling		
		private void ucGraph_InvalidDataReceived(object sender, Infragistics.UltraChart.Shared.Events.ChartDataInvalidEventArgs e)
		{
			// Replaces the chart's invalid-data message with the empty-chart text in orange.
			e.Text = ucGraph.EmptyChartText;
			e.LabelStyle.FontColor = System.Drawing.Color.Orange;
		}
		#endregion

		#region ScrollScale

		/// <summary>
		/// Scroll position
		/// </summary>
		public double XScroll
		{
			get
			{
				return ucGraph.Axis.X.ScrollScale.Scroll;
			}
			set
			{
				// Writes straight to the X axis scroll position; the chart's Scrolling event, not
				// this setter, notifies subscribers.
				ucGraph.Axis.X.ScrollScale.Scroll = value;
			}
		}

		/// <summary>
		/// Scale attribute
		/// </summary>
		public double XScale
		{
			get
			{
				return ucGraph.Axis.X.ScrollScale.Scale;
			}
			set
			{
				// Also read by MyLabelRenderer, so changing it changes how many X labels are
				// shown.
				ucGraph.Axis.X.ScrollScale.Scale = value;
			}
		}
		#endregion

		#region colors

		private void setTorrenixColorTable()
		{
			int[] m_c = new int [] {16711680, 16409600, 16750848, 16760576, 16776960, 12582656, 9240320, 65280, 65471, 49151, 33023,
			255, 8388863, 12517631, 16711935, 16711808, 16744576, 16760704, 16768896, 12582784, 8454047, 8445951, 8429567,
			10453247, 14647551, 16744607, 11730944, 11031552, 11042304, 11053056, 8300544, 43176, 136, 5505192, 9633939,
			9633865, 8912896, 6106880, 6118656, 3104000, 3080285, 6297088, 22880, 1710618, 4210752, 6710886, 9211020, 11711154,
			11699837, 11704445, 11186813, 8237702, 8235698, 8228786, 8814002, 11697578, 14277081, 15577778, 15585458, 14937522,
			12381618, 11726288, 11713773, 13677293};

			// The loop runs over the 64-slot field, so m_c must hold at least 64 entries; it holds
			// exactly 64.
			for(int i=0;i<m_TorrenixColors.Length;i++) 
			{
				m_TorrenixColors[i] = System.Drawing.Color.FromArgb(m_c[i]);
			}
			ucGraph.ColorModel.CustomPalette = m_TorrenixColors;
			// Replaces the designer's CustomLinear colour model so the chart draws from the custom
			// palette.
			ucGraph.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomSkinLinear;
		} //setTorrenixColorTable

		#endregion
	} // SWNTCharting
}
