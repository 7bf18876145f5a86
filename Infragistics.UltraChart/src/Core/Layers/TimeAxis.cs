#region Using directives

using System;
using System.Drawing;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Core.Position;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Data;

using LabelStyle = Infragistics.UltraChart.Shared.Styles.LabelStyle;
using LineStyle = Infragistics.UltraChart.Shared.Styles.LineStyle;

#endregion // Using directives

namespace Infragistics.UltraChart.Core.Layers 
{
	/// <summary>
	/// ChartAxis displays an axis along a slider for time data
	/// </summary>
	public class TimeAxis : Axis 
	{
		/// <summary>
		/// Only stored and returned through DateColumn; nothing else here reads it.
		/// </summary>
		int _dateColumn;
		/// <summary>
		/// All range, window and mapping members delegate to this ruler, so it holds the axis
		/// state.
		/// </summary>
		TimeRuler ruler = new TimeRuler();

		/// <summary>
		/// Associate a component with an AxisAppearance and create the appropriate
		/// type of ruler
		/// </summary>
		public TimeAxis(IChartComponent component, ChartCore chartcore, AxisNumber axisNumber) 
			: base(component, chartcore, axisNumber) { }

		#region IAdvanceAxis interface implementations

		/// <summary>
		/// Minor Interval percentage window is not used in time axes
		/// </summary>
		public override double IntervalPercentageWindow
		{
			// Percentage and count based minor intervals do not apply to dates; reads give 0 and
			// writes are ignored.
			get { return 0; }
			set { }
		}

		/// <summary>
		/// Minor Interval percentage total is not used in time axes
		/// </summary>
		public override double IntervalPercentageTotal
		{
			get { return 0; }
			set { }
		}

		/// <summary>
		/// Minor Interval count window percentage is not used in time axes
		/// </summary>
		public override void IntervalCountWindow(int n)
		{
			
		}

		/// <summary>
		/// Minor Interval count total percentage is not used in time axes
		/// </summary>
		public override void IntervalCountTotal(int n)
		{
		}

		/// <summary>
		/// Minor Interval percentage fit total is not used in time axes
		/// </summary>
		public override void IntervalFit(double totalWidth, double itemWidth)
		{
			
		}

		/// <summary>
		/// Windowed interval is not used in time axes
		/// </summary>
		public override object WindowInterval
		{
			// Always reads 0 and ignores writes, so window intervals cannot be set on a time axis.
			get { return 0; }
			set { }
		}

		/// <summary>
		/// Minimum
		/// </summary>
		public override object Minimum
		{
			get 
			{
				return ruler.Minimum;
			}
			set 
			{
				ruler.Minimum = value; 
			}
		}

		/// <summary>
		/// Maximum
		/// </summary>
		public override object Maximum
		{
			get 
			{ 
				return ruler.Maximum; 
			}
			set 
			{ 
				ruler.Maximum = value; 
			}
		}

		/// <summary>
		/// Resolution: Map Minimum cast to a resolution type
		/// </summary>
		public override double MapMinimum
		{
			get 
			{
				return ruler.MapMinimum;
			}
			set 
			{
				ruler.MapMinimum = value;
			}
		}

		/// <summary>
		/// Resolution: Map Range cast to a resolution type
		/// </summary>
		public override double MapRange
		{
			get 
			{
				return ruler.MapRange;
			}
		}

		/// <summary>
		/// Resolution: Map Maximum cast to a resolution type
		/// </summary>
		public override double MapMaximum
		{
			get 
			{
				return ruler.MapMaximum;
			}
			set 
			{
				ruler.MapMaximum = value;
			}
		}

		/// <summary>
		/// Window Minimum
		/// </summary>
		public override object  WindowMinimum
		{
			get 
			{
				return ruler.WindowMinimum;
			}
			set 
			{
				ruler.WindowMinimum = value;
			}
		}

		/// <summary>
		/// Window Maximum
		/// </summary>
		public override object WindowMaximum
		{
			get 
			{
				return ruler.WindowMaximum;
			}
			set 
			{
				ruler.WindowMaximum = value;
			}
		}

		/// <summary>
		/// Window Range
		/// </summary>
		public override object WindowRange
		{
			get 
			{
				return ruler.WindowRange;
			}
		}

		/// <summary>
		/// Total Range
		/// </summary>
		public override object TotalRange
		{
			get 
			{
				return ruler.TotalRange;
			}
		}
		#endregion // IAdvanceAxis interface implementations

		#region IWindowMap interface implementations

		/// <summary>
		/// Map a primitive datespan
		/// </summary>
		public override double Map(object d_i)
		{
			return ruler.Map(d_i);
		}

		/// <summary>
		/// MapInverse
		/// </summary>
		public override object MapInverse(double m_i)
		{
			return ruler.MapInverse(m_i);
		}

		/// <summary>
		/// Whether an item is visible in the window
		/// </summary>
		public override bool ItemVisible(object d_i)
		{
			return ruler.ItemVisible(d_i);
		}
		#endregion // IWindowMap interface implementations

		#region IAdvanceRuler interface implementations

		/// <summary>
		/// gets or sets the ruler type
		/// </summary>
		public override NumericAxisType RulerType
		{
			get 
			{
				return ruler.RulerType;
			}
			set 
			{
				ruler.RulerType = value;
			}
		}
		#endregion // IAdvanceRuler interface implementations

		
		/// <summary>
		/// Get axis appearance from chart
		/// </summary>
		public override ChartAppearance GetAppearance()
		{
			int axis = (int) axisNumber;
			// The axis number indexes the shared mapping table to pick the appearance of this
			// particular axis.
			return component.GetChartAppearance( Infragistics.UltraChart.Core.Layers.Axis.mapping[ axis ] );
		}

		/// <summary>
		/// Chalk minor results 
		/// </summary>
		private void ChalkMinor(SceneGraph scene, DateTime minorItem, AxisAppearance app)
		{
			if (!ItemVisible(minorItem))
				return;
			int mapped = (int) Map(minorItem);

			// Only horizontal orientation draws anything; a vertical time axis produces no minor
			// items here.
			if ((drawingStyle & AxisStyle.OrientationHorizontal) > 0) 
			{
				// Marks sit 2 pixels above the axis start point; ticks extend 3 above and 8 below
				// that point.
				System.Drawing.Point vBegin = new System.Drawing.Point(0, 0);
				vBegin.X = mapped;
				vBegin.Y = startPoint.Y - 2;

				if ((drawingStyle & AxisStyle.MinorGridLineVisible) > 0)
				{
					System.Drawing.Point p1 = new System.Drawing.Point(vBegin.X, span_1);
					System.Drawing.Point p2 = new System.Drawing.Point(vBegin.X, span_2);
					Line line = new Line(p1, p2);
					line.lineStyle = minorGridLineStyle;
					line.PE.Stroke = minorGridLineColor;
					line.PE.StrokeOpacity = minorGridLineColor.A;
					line.PE.StrokeWidth = minorGridLineThickness;
					line.Path = this.Path;
					
					scene.Add(line);
				}

				if ((drawingStyle & AxisStyle.MinorTickVisible) > 0)
				{
					// MinorTick
					System.Drawing.Point p1 = new System.Drawing.Point(vBegin.X, vBegin.Y-3);
					System.Drawing.Point p2 = new System.Drawing.Point(vBegin.X, vBegin.Y+8);
					Line line3 = new Line(p1, p2);
					line3.lineStyle = minorGridLineStyle;
					line3.PE.Stroke = app.LineColor;
                    line3.PE.StrokeOpacity = app.LineColor.A;
					line3.PE.StrokeWidth = minorGridLineThickness;
					line3.Path = this.Path;
					
					scene.Add(line3);
				}
			}
		}

		/// <summary>
		/// Add to the scene graph
		/// </summary>
		public void ChalkIt(SceneGraph scene, DateTime item, string majorFmt, AxisAppearance app)
		{
			ChalkIt(scene, item, majorFmt, app, TimeSpan.Zero );
		}

		/// <summary>
		/// Add to the scene graph
		/// </summary>
		public void ChalkIt(SceneGraph scene, DateTime item, string majorFmt, AxisAppearance app, TimeSpan delta)
		{
			ChalkIt( scene, item, majorFmt, app, delta, null );
		}

		/// <summary>
		/// ChalkIt
		/// </summary>
		private void ChalkIt(SceneGraph scene, DateTime item, string majorFmt, AxisAppearance app, TimeSpan delta, PrimitiveCollection labelsCol)
		{
			// The item is stored before the visibility check so label keyword substitution sees
			// the current date even when the label is not drawn.
			this.ChartCore.Environment[ "ITEM_LABEL" ] = item; // provide the item being drawn for label "substitution"
			if (!ItemVisible(item))
				return;
			int mapped = (int) Map(item);
			if ((drawingStyle & AxisStyle.OrientationHorizontal) > 0) 
			{
				// draw the pieces associated with a horizontal line
				System.Drawing.Point vBegin = new System.Drawing.Point(0, 0);
				vBegin.X = mapped;
				vBegin.Y = startPoint.Y - 2;

				if ((drawingStyle & AxisStyle.MajorGridLineVisible) > 0)
				{
					System.Drawing.Point p1 = new System.Drawing.Point(vBegin.X, span_1);
					System.Drawing.Point p2 = new System.Drawing.Point(vBegin.X, span_2);
					Line line = new Line(p1, p2);
					line.lineStyle = majorGridLineStyle;
					line.PE.Stroke = majorGridLineColor;
					line.PE.StrokeOpacity = majorGridLineColor.A;
					line.PE.StrokeWidth = majorGridLineThickness;
					line.Path = this.Path;
					
					scene.Add(line);
				}

				if ((drawingStyle & AxisStyle.MajorTickVisible) > 0)
				{
					// MajorTick
					System.Drawing.Point p1 = new System.Drawing.Point(vBegin.X, vBegin.Y-3);
					System.Drawing.Point p2 = new System.Drawing.Point(vBegin.X, vBegin.Y+8);
					Line line3 = new Line(p1, p2);
					line3.lineStyle = majorGridLineStyle;
					line3.PE.Stroke = app.LineColor;
					line3.PE.StrokeOpacity = app.LineColor.A;
					line3.PE.StrokeWidth = majorGridLineThickness;
					line3.Path = this.Path;
					
					scene.Add(line3);
				}

				if ((drawingStyle & AxisStyle.MajorLabelVisible) > 0)
				{
					// MajorLabel
					Text text;
					// The label is placed 10 pixels below the tick base plus the configured label
					// offsets.
					text = new Text(
						new System.Drawing.Point(vBegin.X + LabelDx, vBegin.Y + LabelDy + 10),
						LabelFormatter.replaceKeywords(this.Core.Environment, majorFmt),
						MajorLabelStyle
						);
					text.Path = Path;
					// Labels are also gathered into the optional collection when the caller
					// supplies one.
					if (labelsCol != null)
						labelsCol.Add( text );
					scene.Add(text);
				}

				// A minor grid line is placed halfway between this major item and the next one,
				// delta later; with a zero delta none is drawn. For a one-day delta it falls at
				// noon.
				if ((drawingStyle & AxisStyle.MinorGridLineVisible) > 0 && delta != TimeSpan.Zero)
				{
					int mapped2 = (int) Map(item.Add( new TimeSpan( delta.Ticks / 2) ));
					System.Drawing.Point p1 = new System.Drawing.Point(mapped2, span_1);
					System.Drawing.Point p2 = new System.Drawing.Point(mapped2, span_2);
					Line line = new Line(p1, p2);
					line.lineStyle = minorGridLineStyle;
					line.PE.Stroke = minorGridLineColor;
					line.PE.StrokeOpacity = minorGridLineColor.A;
					line.PE.StrokeWidth = minorGridLineThickness;
					line.Path = this.Path;
					
					scene.Add(line);
				}
			}
		}

		/// <summary>
		/// Index of the date column
		/// </summary>
		internal int DateColumn
		{
			get 
			{ 
				return _dateColumn; 
			}
			set 
			{
				_dateColumn = value; 
			}
		}

	}
}
