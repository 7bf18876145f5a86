// Stand-in for the resource part of the UltraChart engine (Infragistics.UltraChart.Resources):
// the component interface the layers talk to, default values, string table and the
// localised property attributes; written from what the chart and the program use.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Resources.Appearance;

namespace Infragistics.UltraChart.Resources
{
	/// <summary>What a chart layer or appearance asks of the chart that holds it.</summary>
	public interface IChartComponent
	{
		ChartType ChartType { get; }
		ChartAppearance GetChartAppearance(ChartAppearanceTypes appearanceType);
		void Invalidate(CacheLevel cacheLevel);
		void InvalidateLayers();
		void ResizeAll();
		void ResetDemoData();
		object GetProperty(string propName);
		object SetProperty(string propName, object newValue);
		ChartDataEventArgs GetChartInfoFromPoint(Point point);
		void OnAppearanceChanged();
		bool IsDesignMode();
		object GetComponentInfo();
		void Subscribe(string evtName, EventHandler handler);
		bool DataBindMe { get; set; }
		void DataValidity(bool validity, string invalidMessage);
		void OnInterpolateValues(InterpolateValuesEventArgs e);
		Hashtable LabelHash { get; set; }
		void OnUpdated();
		void DataValidity(bool validity, ChartDataInvalidEventArgs invalidArgs);
	}

	/// <summary>Reads the chart type (of the chart, before its core exists; of the core after).</summary>
	public delegate ChartType ChartTypeAccessor();

	/// <summary>Makes the text of an axis label from the label environment (UltraChart.LabelHash).</summary>
	public interface IRenderLabel
	{
		string ToString(Hashtable context);
	}

	/// <summary>Which appearance object IChartComponent.GetChartAppearance returns.</summary>
	public enum ChartAppearanceTypes
	{
		Area, AxisX, AxisX2, AxisY, AxisY2, AxisZ, AxisZ2, Bar, Bar3D, Border, Bubble, Color, Column, Column3D,
		Data, HeatMap, Legend, Line, Pie, Radar, Scatter, TitleBottom, TitleLeft, TitleRight, TitleTop, Tooltip,
		View3D, Candle, Axis, Stack, Doughnut, Spline, SplineArea, ColumnLine, ScatterLine, Skin, Drill,
		Annotations, Effects, Override, Gantt, Polar, Empty, Pareto
	}

	/// <summary>Default values of the appearances and keys of the label environment.</summary>
	public class DefaultConstants
	{
		public const string ENV_DATA_VALUE = "DATA_VALUE";
		public const string ENV_ITEM_LABEL = "ITEM_LABEL";
		public const string ENV_SERIES_LABEL = "SERIES_LABEL";

		public static readonly Size D_ChartSize = new Size(400, 300);
		public const ChartType D_ChartType = ChartType.ColumnChart;
		public const int D_ColumnIndexMax = 1000;
		public const NullHandling D_NullHandler = NullHandling.Zero;
		public static readonly Font D_TextFont = new Font("Microsoft Sans Serif", 7.8f);
		public static readonly Font D_ScatterChartSymbolFont = new Font("Microsoft Sans Serif", 7.8f);
		public static readonly Color D_TitleLayerBackgroundColor = Color.White;
		public const ImageFitStyle D_BackImageFitStyle = ImageFitStyle.StretchedFit;
		public static readonly LabelStyle D_GanttChartOwnersLabelStyle = new LabelStyle();
		public const bool D_RadarColorFill = false;
		public const LineCapStyle D_RadarDataLineEndStyle = LineCapStyle.NoAnchor;
		public const LineDrawStyle D_RadarDataLineStyle = LineDrawStyle.Solid;
		public const int D_RadarDataLineThickness = 1;
		public const bool D_RadarMidPoints = true;
		public const int D_ScatterChartColumnX = 0;
		public const int D_ScatterChartColumnY = 1;
		public const bool D_ScatterChartConnectWithLines = false;
		public const int D_ScatterChartGroupByColumn = 2;
		public const char D_ScatterChartSymbol = 'A';
		public const SymbolIcon D_ScatterChartSymbolIcon = SymbolIcon.Circle;
		public const SymbolIconSize D_ScatterChartSymbolIconSize = SymbolIconSize.Medium;
		public const bool D_ScatterChartUseGroupByColumn = false;
		public const float D_SplineChartSplineTension = 0.5f;
		public const float D_View3DScaleDelta = 5f;
		public const int D_LegendMargins = 0;
		public const AngleUnit DefAngleUnit = AngleUnit.Degrees;
		public const bool DefEnableLabelFlipping = false;
		public const bool DefFillArea = false;
		public const bool DefFreeStandingAxis = false;
		public const int DefLabelFlippingEndAngle = 270;
		public const int DefLabelFlippingStartAngle = 90;
	}

	/// <summary>Messages of the chart by key; the key itself where none is known.</summary>
	public class SR
	{
		private static Hashtable s_Strings = null;

		public static string GetString(string name)
		{
			if (s_Strings == null)
			{
				Hashtable h = new Hashtable();
				h["SR_1012"] = "Column chart: the data must have at least one numeric column.";
				h["SR_1014"] = "Line chart: the data must have at least one numeric column.";
				h["SR_1030"] = "Stacked {0} chart: the values of a row must all be positive or all be negative.";
				s_Strings = h;
			}
			string s = s_Strings[name] as string;
			return s != null ? s : name;
		}
	}

	/// <summary>Description of a property, by key of the string table.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		public LocalizedDescriptionAttribute(string key) : base(key)
		{
		}
	}

	/// <summary>Category of a property, by key of the string table.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string key) : base(key)
		{
		}
	}
}
