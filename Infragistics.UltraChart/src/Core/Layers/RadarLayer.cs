using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Data;

using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Core.Util;

using Infragistics.UltraChart.Data;

using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Resources;

namespace Infragistics.UltraChart.Core.Layers
{
	/// <summary>
	/// Radar Layer to render chart on a Radar
	/// </summary>
	public class RadarLayer : ChartLayer
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="component"></param>
		/// <param name="chartcore"></param>
		public RadarLayer(IChartComponent component, ChartCore chartcore) : base(component, chartcore)
		{
		}

		/// <summary>
		/// Returns the appearance object for this layer
		/// </summary>
		/// <returns></returns>
		public override ChartAppearance GetAppearance()
		{
			return component.GetChartAppearance(ChartAppearanceTypes.Radar);
		}

		/// <summary>
		/// Fills the scne with all the elements it needs to be
		/// rendered with
		/// </summary>
		/// <param name="scene">the SceneGraph</param>
		/// <remarks>Primitive objects should be placed on the scene and model
		/// the thing that is being charted</remarks>
		public override void FillSceneGraph(SceneGraph	scene)
		{
			base.FillSceneGraph(scene);
			RadarChartAppearance radarApp = (RadarChartAppearance) this.GetAppearance();
			this.NullHandling = radarApp.NullHandling;

			//defining the Center of the Radar chart
			Point radarChartCenter = new Point(outerBounds.X + outerBounds.Width / 2, outerBounds.Y + outerBounds.Height / 2);

			//Axis Appearance
			AxisAppearance axisApp = (AxisAppearance)component.GetChartAppearance(ChartAppearanceTypes.AxisY);
			AxisAppearance axisAppX = (AxisAppearance)component.GetChartAppearance(ChartAppearanceTypes.AxisX);

			NumericAxis yAxis = new NumericAxis(component, this.Core, AxisNumber.Y_Axis, LinearAxisType.NumericData);
			yAxis.SetData(data);
			yAxis.Path = "Border.Title.Grid.Y";
			
			//define the radii
			int labelSize = 15;
			int actualOffset = labelSize;

			int radius = (outerBounds.Width < outerBounds.Height ? outerBounds.Width : outerBounds.Height) / 2 - actualOffset;

			double max;
			double min;
			if (axisApp.RangeType == AxisRangeType.Custom)
			{
				min = axisApp.RangeMin;
				max = axisApp.RangeMax;
			}
			else
			{
				min = data.GetDataMin();
				max = data.GetDataMax();
			}

			// The scale span is the largest extent the data covers. For min -20 and max 80 it is
			// 100. For min -30 and max -5 it is 30. For min 10 and max 50 it is 50.
			double modulusSum = max;
			if(max <= 0.0)
				modulusSum = System.Math.Abs(min);
			else if (min * max < 0.0)
				modulusSum = max + System.Math.Abs(min);

			// The clip polygon's corners sit at 1.5 times the radius on each spoke, so points a
			// little beyond the outer ring are still drawn.
			double resultInflation = 1.5;
			// Each returned point lies on one spoke, in column order, and the points form the
			// outline of the clip region.
			Point[] ptMainAxisEnd = this.DrawRadialAxis(radius, radarChartCenter, radarApp, scene, yAxis, axisAppX, resultInflation);

			//Create a clip path of the radar data
			if (ptMainAxisEnd.Length == 1 || ptMainAxisEnd.Length == 2)
			{
				Point[] tmpptMainAxisEnd = new Point[3];
				tmpptMainAxisEnd[0] = ptMainAxisEnd[0];
				tmpptMainAxisEnd[1] = ptMainAxisEnd[0];
				tmpptMainAxisEnd[2] = ptMainAxisEnd[0];
				ptMainAxisEnd = tmpptMainAxisEnd;
			}
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(ptMainAxisEnd);
			path.CloseFigure();

			//data clipping
			GraphicsContext context = new GraphicsContext();
			// This clip applies to the grid rings and data added after it, until it is reset
			// below.
			context.ClipPath = path;
			scene.Add(context);

			if (axisApp.MajorGridLines.Visible)
				this.DrawGridLine(radius, radarChartCenter, radarApp, scene, modulusSum, axisApp);

			//Draw Actual Data
			this.DrawDataOfChart(radius, radarChartCenter, radarApp, scene, modulusSum, max, min);

			//Removing the clipping from the path
			GraphicsContext polyContext = new GraphicsContext();
			// The clip is reset on the context already in the scene, and a fresh context then
			// follows the data primitives.
			context.ResetClip();
			scene.Add(polyContext);
		}

		/// <summary>
		/// Function to draw the radial axis
		/// </summary>
		/// <param name="radius"></param>
		/// <param name="center"></param>
		/// <param name="radarApp"></param>
		/// <param name="scene"></param>
		/// <param name="axMain"></param>
		/// <param name="axisAppX"></param>
		public Point[] DrawRadialAxis(int radius, Point center, RadarChartAppearance radarApp, SceneGraph scene, NumericAxis axMain, AxisAppearance axisAppX)
		{
			return this.DrawRadialAxis(radius, center, radarApp, scene, axMain, axisAppX, 1.0);	
		}

		private Point[] DrawRadialAxis(int radius, Point center, RadarChartAppearance radarApp, SceneGraph scene, NumericAxis axMain, AxisAppearance axisAppX, double resultInflation)
		{
			int columnCount = data.GetColumnCount();

			Point[] ptMaxofEach = new Point[columnCount];

			// The spokes are evenly spaced and start at -90 degrees. Five columns give spokes at
			// -90, -18, 54, 126 and 198 degrees.
			double increment = 360.0 / columnCount;
			double continuousVal = -90;

			double maxNumericVal = data.GetDataMax();
			double minNumericVal = data.GetDataMin();
			AxisAppearance yAxisApp = (AxisAppearance)component.GetChartAppearance(ChartAppearanceTypes.AxisY);
			if (yAxisApp.RangeType == AxisRangeType.Custom)
			{
				maxNumericVal = yAxisApp.RangeMax;
				minNumericVal = yAxisApp.RangeMin;
			}

			//for drawing the Axis labels...
			for (int i = 0; i < columnCount; i++)
			{
				// The spoke end at the full radius places the category label and serves as the end
				// of the numeric axis drawn along this spoke.
				Point ptPlotVal = Axis.angularToCartesian(center, radius, this.DegreeToRadian(continuousVal));

				axMain.axisLineStart = center;
				axMain.axisLineEnd = ptPlotVal;
				axMain.startPoint = center;
				axMain.endPoint = ptPlotVal;
				axMain.MapMinimum = center.Y;
				axMain.MapMaximum = ptPlotVal.Y;
				
				//this is a hack to get the polygon to go outside the grid using the resultInflation
				Point ptPlotVal2 = Axis.angularToCartesian(center, radius * resultInflation, this.DegreeToRadian(continuousVal));
				ptMaxofEach[i] = ptPlotVal2;

				// Every spoke uses the same min and max, so the tick labels match from spoke
				// to spoke.
				axMain.Maximum = maxNumericVal; 
				axMain.Minimum = minNumericVal;
				axMain.addStyle(AxisStyle.OrientationVertical);

				//draw the Numberical Axes
				// we just have to draw the tick labels after first run....

				if (i != 0)
				{
					//Problem: Making an axis that contains the exact same range of values, but is placed at
					//a different angle causes major tickmarks to be dropped or added in some cases. 
					//Solution: hard code it back the way it was. 
					//Issue: As a result of backing it out, we've run into other instances of the same.
					//The major tickmark selection is different based on what type of axis is being used. For now, continuing the band-aid.
					axMain.setStyle(AxisStyle.MajorLabelVisible);
				}
				else  
				{ 
					AxisAppearance axMainAppearance = (AxisAppearance)axMain.GetAppearance();
					axMain.RulerType = axMainAppearance.NumericAxisType;
					axMainAppearance.SmartAxisTickmarks(axMain);
				}
				// Only the first spoke may show a scrollbar. Otherwise each spoke would add its
				// own.
				axMain.ShowScrollbar = (i == 0);
				axMain.FillSceneGraph(scene);

				if (axisAppX.Labels.Visible)
				{
					Text xAxisLabels = new Text(ptPlotVal, data.GetColumnLabel(i).ToString());
					xAxisLabels.labelStyle.FontColor = axisAppX.Labels.FontColor;
					xAxisLabels.labelStyle.Font = axisAppX.Labels.Font;

					//label data to format
					this.ChartCore.Environment["LABEL_RENDER_LOCATION"] = LabelRenderLocation.Axis;
					// The keyword replacement reads the item label and the render location from
					// the environment, so both must be set before the format string is expanded.
					this.ChartCore.Environment[DefaultConstants.ENV_ITEM_LABEL] = data.GetColumnLabel(i);
					string formattedText = LabelFormatter.replaceKeywords(this.Core.Environment, axisAppX.Labels.ItemFormatString);
					xAxisLabels.SetTextString(formattedText);
					// The angle runs from -90 to below 270. Labels right of centre (-90 to 90) are
					// left-aligned, labels on the vertical line are centred, and labels on the
					// left are right-aligned. The vertical alignment splits the circle in the same
					// way, using the 0 and 180 degree lines.
					if (continuousVal > -90  &&  continuousVal < 90)
						xAxisLabels.labelStyle.HorizontalAlign = StringAlignment.Near;
					else if(continuousVal == 90 || continuousVal == -90)
						xAxisLabels.labelStyle.HorizontalAlign = StringAlignment.Center;
					else
						xAxisLabels.labelStyle.HorizontalAlign = StringAlignment.Far;

					if (continuousVal > 0 && continuousVal < 180)
						xAxisLabels.labelStyle.VerticalAlign = StringAlignment.Near;
					else if (continuousVal == 0 || continuousVal == 180)
						xAxisLabels.labelStyle.VerticalAlign = StringAlignment.Center;
					else 
						xAxisLabels.labelStyle.VerticalAlign = StringAlignment.Far;

					xAxisLabels.Path = this.Path;
					scene.Add(xAxisLabels);
				}
				// The angle advances even when labels are hidden, so the spokes stay evenly
				// spaced.
				continuousVal += increment;
			}

			return ptMaxofEach;
		}

		/// <summary>
		/// Function to draw grid lines
		/// </summary>
		/// <param name="radius"></param>
		/// <param name="center"></param>
		/// <param name="radarApp"></param>
		/// <param name="scene"></param>
		/// <param name="modulusSum"></param>
		/// <param name="axisApp"></param>
		public void DrawGridLine(int radius, Point center, RadarChartAppearance radarApp, SceneGraph scene, double modulusSum, AxisAppearance axisApp)
		{
			int columnCount = data.GetColumnCount();
			int rowCount = data.GetRowCount();
			double increment = 360.0 / columnCount;
			double startVal = -90;

			int tickmarkInterval = 5;
			if(axisApp.TickmarkStyle == AxisTickStyle.Smart)
			{
				// With smart tickmarks, the ring count is the span divided by the tickmark
				// interval, rounded up and at least 1. A span of 100 with an interval of 30 gives
				// 4 rings. An interval below 1 is treated as 1, which avoids dividing by zero.
				tickmarkInterval = (int) Math.Ceiling(modulusSum / Math.Max(axisApp.TickmarkInterval, 1));
				tickmarkInterval = Math.Max(tickmarkInterval, 1);
			}
			// This is integer division, so the rings step in whole pixels. Radius 100 with 3 rings
			// gives rings at 33, 66 and 99.
			int loopDist = radius / tickmarkInterval;
			for (int y_iter = 1; y_iter <= tickmarkInterval; y_iter++)
			{
				startVal = -90;

				Point ptMainGridWedge = Axis.angularToCartesian(center, loopDist * y_iter, this.DegreeToRadian(startVal));
				// Each ring is a closed polygon built from one line per column. Each line starts
				// where the previous one ended, and the last line returns to -90 + 360 degrees,
				// which is the start point.
				for (int x_iter = 0; x_iter < columnCount; x_iter++)
				{
					startVal += increment;
					Line lineMainGridWedge = new Line(ptMainGridWedge, Axis.angularToCartesian(center, loopDist * y_iter, this.DegreeToRadian(startVal)));
					lineMainGridWedge.PE.StrokeOpacity = axisApp.MajorGridLines.AlphaLevel;
					lineMainGridWedge.PE.Stroke = axisApp.MajorGridLines.Color;
					lineMainGridWedge.PE.StrokeWidth = axisApp.MajorGridLines.Thickness;
					lineMainGridWedge.lineStyle.DrawStyle = axisApp.MajorGridLines.DrawStyle;
					lineMainGridWedge.Path = this.Path;
					scene.Add(lineMainGridWedge);

					ptMainGridWedge = lineMainGridWedge.p2;
				}
			}
		}

		/// <summary>
		/// Function to draw actual graph data
		/// </summary>
		/// <param name="radius"></param>
		/// <param name="center"></param>
		/// <param name="radarApp"></param>
		/// <param name="scene"></param>
		/// <param name="modulusSum"></param>
		/// <param name="max"></param>
		/// <param name="min"></param>
		public void DrawDataOfChart(int radius, Point center, RadarChartAppearance radarApp, SceneGraph scene, double modulusSum, double max, double min)
		{
			int columnCount = data.GetColumnCount();
			int rowCount = data.GetRowCount();
			double increment = 360.0 / columnCount;
			double startVal = -90;

			// The scale is pixels per data unit. Together with setInflation it maps the range onto
			// the radius. For radius 100, min -20 and max 80, the scale is 1 and the offset is 20,
			// so -20 lands at the centre and 80 at the rim.
			double mainAxisDraw = radius / modulusSum;
			double dataPoint = data.GetValue(0, 0);
			// The fill alpha starts at the first series' fill alpha and fades for each later row.
			double colorVal = (int) ChartColorModel.getFillColor(0, 0, 0.0).A;

			double setInflation = min < 0.0 ? Math.Abs(min) * mainAxisDraw : 0.0;
			if (!((IChartDataFilter)data).GetZeroAlignment() && max < 0.0)
			{
				mainAxisDraw = radius / Math.Abs(max - min);
				setInflation = Math.Abs(min) * mainAxisDraw;
			}
			// Without zero alignment, an all-positive range puts min at the centre. For radius
			// 100, min 10 and max 50, the scale is 2.5 and the offset is -25, so 10 maps to 0 and
			// 50 maps to 100.
			if (!((IChartDataFilter)data).GetZeroAlignment() && min > 0.0)
			{
				mainAxisDraw = radius / Math.Abs(max - min);
				setInflation = Math.Abs(min) * mainAxisDraw * -1;
			}

			//Retrieving the default data appearance to perform the "UseMinMax" calculations
			DataAppearance dataAppearance = (DataAppearance)this.ChartComponent.GetChartAppearance(ChartAppearanceTypes.Data);

			for (int y_iter = 0; y_iter < rowCount; y_iter++)
			{
				startVal = -90;

				// There is one extra slot so the outline closes by repeating column 0 at the end.
				DataPoint[] Ppts = new DataPoint[columnCount+1];
				// This is the closing point, at column 0 and angle -90.
				Point ptData = Axis.angularToCartesian(center, setInflation + mainAxisDraw * (double)data.GetValue(y_iter,0), this.DegreeToRadian(startVal));
				int drawn = 0; 			// how many points did we draw

				bool hackEmpty = false; // for interpolation
				bool lastPointEmpty = false;
				bool lineEmpty = false;
				

				// initialize not found
				drawn = 0;
				int x_iter;
				for (x_iter = 0; x_iter < columnCount; x_iter++)
				{
					dataPoint = data.GetValue(y_iter, x_iter);
					Ppts[x_iter] = new DataPoint(Axis.angularToCartesian(center, setInflation + mainAxisDraw * dataPoint, this.DegreeToRadian(startVal)));

					Ppts[x_iter].Chart = this.ChartCore.ChartType;
					Ppts[x_iter].Layer = this;
					Ppts[x_iter].Column = x_iter;
					Ppts[x_iter].Caps = PCaps.All ^ PCaps.Line;

					// do the empty checking
					object value = data.GetObjectValue(y_iter, x_iter);
					// Emptiness is judged from the raw object value being null, not from the
					// double returned by GetValue.
					lastPointEmpty = value == null;

					Ppts[x_iter].Value = value;
					Ppts[x_iter].Empty = lastPointEmpty;
					if (lastPointEmpty == true)
					{
						// handle the empty case.
						switch (this.NullHandling)
						{
							case NullHandling.DontPlot:
								// we want to disconnect the line, so set to null
								Ppts[x_iter] = null;
								startVal += increment;
								// The angle still advances before skipping, so later columns stay
								// on their own spokes.
								continue;
							case NullHandling.InterpolateSimple:
							case NullHandling.InterpolateCustom:
								// set the Interpolate situation
								this.EmptyValues = hackEmpty = lineEmpty = true;
								break;
							case NullHandling.Zero:         // handled in the matching code for Interpolate types.
							default:
								// set the Zero's situation
								this.EmptyValues = true;
								break;
						}
						// keep processing.
						Ppts[x_iter].Caps = PCaps.Skin;

					}
					Ppts[x_iter].Row = y_iter;

					// A value outside MinValue..MaxValue also becomes a null slot and is not
					// drawn.
					if (dataAppearance.UseMinMax)
					{
						if (dataPoint < dataAppearance.MinValue || dataPoint > dataAppearance.MaxValue)
						{
							Ppts[x_iter] = null;
						}
					}

					startVal += increment;
				}
				// After the loop x_iter equals columnCount, so this fills the extra closing slot.
				Ppts[x_iter] = new DataPoint(ptData);
				Ppts[x_iter].Caps = PCaps.All ^ PCaps.Line;
				Ppts[x_iter].Chart = this.ChartCore.ChartType;
				Ppts[x_iter].Layer = this;
				Ppts[x_iter].Column = 0;

				// setting the last point, which is used to draw the line back.
				// we need to set do this before going through the matching code
				dataPoint = data.GetValue(y_iter, 0);
				object value2 = data.GetObjectValue(y_iter, 0);
				lastPointEmpty = value2 == null;
				Ppts[x_iter].Value	= value2;
				Ppts[x_iter].Empty	= lastPointEmpty;
				if (lastPointEmpty == true)
				{
					// handle the empty case.
					switch (this.NullHandling)
					{
						case NullHandling.DontPlot:
							//don't do anything. we fill the points in the loop.
							break;
						case NullHandling.InterpolateSimple:
						case NullHandling.InterpolateCustom:
							// set the Interpolate situation
							this.EmptyValues = hackEmpty = lineEmpty = true;
							break;
						case NullHandling.Zero:         // handled in the matching code for Interpolate types.
							// set the Zero's situation
						default:
							this.EmptyValues = true;
							break;
					}
				}
				Ppts[x_iter].Row = y_iter;

				// interpolate empty values before processing them down to enable matching the behavior of the cartesian charts
				PrimitiveCollection nullprims = new PrimitiveCollection();
				// Interpolation runs on the non-null points only. The points are then placed again
				// from their possibly updated values.
				if (hackEmpty)
				{
					for (int iterNulls = 0; iterNulls < Ppts.Length; iterNulls++)
						if (Ppts[iterNulls] != null)
							nullprims.Add(Ppts[iterNulls]);

					nullprims = this.InterpolatePrimitives(nullprims, typeof(double), 1);
					Ppts = (DataPoint[])nullprims.ToArray(typeof(DataPoint));

					startVal = -90;
					// Angles are stepped per index of the compacted array, so the points are
					// re-placed along consecutive spokes starting at -90.
					for (int iterNulls = 0; iterNulls < Ppts.Length; iterNulls++)
					{
						if (Ppts[iterNulls] != null && Ppts[iterNulls].Value != null)
						{
							dataPoint = 0.0;
							// If parsing fails, dataPoint stays 0 and the point is placed at the
							// zero position.
							double.TryParse(Ppts[iterNulls].Value.ToString(), System.Globalization.NumberStyles.Any, null, out dataPoint);
							Ppts[iterNulls].point = Axis.angularToCartesian(center, setInflation + mainAxisDraw * dataPoint, this.DegreeToRadian(startVal));
						}
						startVal += increment;
					}
				}

				// get our point collections so we can draw the missing points
				// using different appearance
				PointSet[] psets = BreakUpNulls(Ppts);

				// iterate our points
				for(int iter = 0; iter < psets.Length; iter++)
				{
					PointSet pset = psets[iter];
					if (pset != null && pset.points != null && pset.points.Length > 0)
					{
						Ppts = pset.points;

						// the above allows for the DontDraw case also - basically skipping the loop
						if (Ppts.Length > 1)
						{
							Polyline dataSeries = new Polyline(Ppts, new LineStyle());
							// Get our color/appearance information
							System.Drawing.Color colorLine = ChartColorModel.getOutlineColor(y_iter, 0, 0.0);
							System.Drawing.Color colorFill = ChartColorModel.getFillColor(y_iter, 0, 0.0);
							EmptyAppearance empty = this.ChartComponent.GetChartAppearance(ChartAppearanceTypes.Empty) as EmptyAppearance;
							// Slot 1 is the full outline including empty points. It is the only
							// one drawn with the empty appearance.
							if (pset.Empty && iter == 1 && empty != null)
							{
								if (empty.EnablePE)
									dataSeries.PE = empty.PE.Clone();
								else
								{
									dataSeries.PE.StrokeWidth = radarApp.LineThickness;
									dataSeries.PE.Stroke = colorLine;
									dataSeries.PE.StrokeOpacity = colorLine.A;
									dataSeries.PE.Fill = colorFill;
									dataSeries.PE.FillOpacity = colorFill.A;
								}
								if (empty.EnableLineStyle)
									dataSeries.lineStyle = empty.LineStyle;
								else
									dataSeries.lineStyle.DrawStyle = radarApp.LineDrawStyle;

								// change the last points caps - so we don't overlay the good points
								if (x_iter < Ppts.Length && Ppts[x_iter] != null)
									Ppts[x_iter].Caps = PCaps.Skin;
							}
							else
							{
								dataSeries.lineStyle.DrawStyle = radarApp.LineDrawStyle;
								dataSeries.PE.StrokeWidth = radarApp.LineThickness;
								dataSeries.PE.Stroke = colorLine;
								dataSeries.PE.StrokeOpacity = colorLine.A;
								dataSeries.PE.Fill = colorFill;
								dataSeries.PE.FillOpacity = colorFill.A;
							}
							dataSeries.Caps = PCaps.All ^ PCaps.Line;
							dataSeries.Chart = this.ChartCore.ChartType;
							dataSeries.Layer = this;
							dataSeries.Column = dataSeries.Row = y_iter;

							dataSeries.splineTension = radarApp.SplineTension;

							//Code to generate the fill color
							Polygon areaPoly = new Polygon(Ppts);

							Color tempColor = ChartColorModel.getFillColor(y_iter, 0, 0.0);
							// The series colour is used with the fading alpha, so polygons drawn
							// later become more transparent.
							tempColor = Color.FromArgb((int)colorVal, (int)tempColor.R, (int)tempColor.G, (int)tempColor.B);
							// This is integer division. Four rows take away 25 each time. With
							// more than 100 rows the step is 0, and alpha never goes below 0.
							colorVal -= 100 / rowCount;
							colorVal = Math.Max(colorVal, 0);

							if (pset.Empty && empty.EnablePE)
							{
								areaPoly.PE = empty.PE.Clone();
								areaPoly.Caps = PCaps.Skin;
							}
							else
							{
								areaPoly.Caps = PCaps.All ^ PCaps.Line;
								areaPoly.PE.StrokeWidth = 1;
								areaPoly.PE.Fill = tempColor;
								areaPoly.PE.FillOpacity = tempColor.A;
							}

							// The polygon gets its appearance whether or not it is filled, but it
							// is added to the scene only when ColorFill is on.
							if (radarApp.ColorFill)
							{				
								areaPoly.Path = this.Path;
								areaPoly.Chart = this.ChartCore.ChartType;
								areaPoly.Layer = this;
								areaPoly.Column = areaPoly.Row = y_iter;
								areaPoly.splineTension = radarApp.SplineTension;
								scene.Add(areaPoly);
							}

							dataSeries.lineStyle.EndStyle = radarApp.LineEndCapStyle;
							dataSeries.lineStyle.MidPointAnchors = radarApp.MidPointAnchors;
							dataSeries.Path = this.Path;
							scene.Add(dataSeries);
						}
						// The empty-marker set is added here only when interpolation was used.
						if (hackEmpty && pset.Empty && iter == 2)
						{
							// we need to add it now - because it was overwritten
							scene.Add(pset);
						}
					}
				} // for each pointset - iterate the pset for which points are valid for 
			} // for each z axis - draw a polygon
		} // function DrawDataOfChart(...)

		private PointSet[] BreakUpNulls(DataPoint[] points)
		{
			// this is a helper function for gathering our 
			// datapoints into the correct appearance buckets
			PrimitiveCollection ppts = new PrimitiveCollection();
			PrimitiveCollection nnpts = new PrimitiveCollection();
			PrimitiveCollection empts = new PrimitiveCollection();

			// seperate out all the non-null - and collecte them as the line...
			
			for (int iter = 0; iter < points.Length; iter++)			
				if (points[iter] != null)
					ppts.Add(points[iter]);


			for (int iter = 0; iter < points.Length; iter++)			
			{
				if (points[iter] != null)
				{
					if (points[iter].Empty)
					{
						// add this to the empty dp collection
						empts.Add(points[iter]);
					}
					else
					{
						// add this to the non-empty point collection
						nnpts.Add(points[iter]);
					}
				}
			}

			// if we need to draw any empty shtuff...
			PointSet ptset = new PointSet((DataPoint[])nnpts.ToArray(typeof(DataPoint)), SymbolIcon.None, SymbolIconSize.Small);
			PointSet epset = null;
			PointSet femps = null;
			// The two counts differ only when at least one kept point is marked empty.
			if (ppts.Count != nnpts.Count)
			{
				// there are empty values in this data set
				femps = new PointSet(points, SymbolIcon.None, SymbolIconSize.Small);
				femps.Empty = true;
			}

			// if we need to show the empty point collections
			if (empts.Count > 0)
			{
				epset = GetEmptyPointSet((DataPoint[])empts.ToArray(typeof(DataPoint)));
			}

			PointSet[] sets = new PointSet[] {ptset, femps, epset};
			return sets;
		}

		/// <summary>
		/// Creates a Pointset using the Empty appearance and the specified data points
		/// </summary>
		/// <param name="points">Usually the empty points to render out</param>
		/// <returns>Empty PointSet to be rendered.</returns>
		protected virtual PointSet GetEmptyPointSet(DataPoint[] points)
		{
			PointSet pset = null;
			EmptyAppearance ea = this.ChartComponent.GetChartAppearance(ChartAppearanceTypes.Empty) as EmptyAppearance;
			// A marker set exists only when the empty appearance enables points and has a point
			// style. Otherwise the result is null.
			if (ea != null && ea.PointStyle != null && ea.EnablePoint)
			{
				if (ea.PointStyle.Icon == SymbolIcon.Character)
					pset = new PointSet(points, ea.PointStyle.CharacterFont, ea.PointStyle.Character);
				else
					pset = new PointSet(points, ea.PointStyle.Icon, ea.PointStyle.IconSize);
				if (ea.EnablePE)
					pset.PE = ea.PointPE;
				pset.Empty = true;
			}
			return pset;
		}

		/// <summary>
		/// Convert radian to degree
		/// </summary>
		/// <param name="theta"></param>
		/// <returns></returns>
		public double RadianToDegree(double theta)
		{
			// The result is normalised into 0..360. For example, -90 becomes 270.
			double thetaDegree = theta * 180 / Math.PI;

			while (thetaDegree > 360)
			{
				thetaDegree -= 360;
			}
			while (thetaDegree < 0)
			{
				thetaDegree += 360;
			}
			return thetaDegree;
		}

		/// <summary>
		/// Convert degree to radian
		/// </summary>
		/// <param name="degree"></param>
		/// <returns></returns>
		public double DegreeToRadian(double degree)
		{
			return degree / 180.0 * Math.PI; 
		}

		/// <summary>
		/// gets the genral SR_ for not enough data message for this layer
		/// </summary>
		/// <returns></returns>
		public override string GetDataInvalidMessage()
		{
			return SR.GetString("SR_1052");
		}

	}
}
