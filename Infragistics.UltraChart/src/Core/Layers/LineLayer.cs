using System;
using System.Collections;
using System.Drawing;
using System.Text;

using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Shared.Provider;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;


namespace Infragistics.UltraChart.Core.Layers
{
	/// <summary>
	/// A chart layer used for line charts.
	/// </summary>
	public class LineLayer : ChartLayer
	{
		#region Functional Features

		private getLayerID goGetLayerID;


		protected float splineTension = 0f;


		#region Constructors

		/// <summary>
		/// constructor
		/// </summary>
		public LineLayer(IChartComponent component, ChartCore core) : base(component, core)
		{
			// The ID source is chosen once, here; for column-line and scatter-line charts the
			// getter returns the fixed hybrid ID and ignores any value set.
			goGetLayerID = new getLayerID(getLayerStandardID);
			if(core != null)
			{
				if(core.ChartType == ChartType.ColumnLineChart || core.ChartType == ChartType.ScatterLineChart)
					goGetLayerID = new getLayerID(getLayerHybridID);
			}
			
		}

		#endregion // Construtors


		/// <summary>
		/// Gets the error message to be displayed when no data
		/// binding is set.
		/// </summary>
		/// <returns>Returns a descriptive error message</returns>
		public override string GetDataInvalidMessage()
		{
			return SR.GetString("SR_1014");
		}

		#region layer id stuff


		private string getLayerStandardID()
		{
			return base.LayerID;
		}

		/// <summary>
		/// used for column lines...
		/// </summary>
		/// <returns></returns>
		private string getLayerHybridID()
		{
			// Formats as a two-digit string, "03".
			return 3.ToString("D2");
		}

		/// <summary>
		/// Gets or sets the ID assigned to this ChartLayer. The ID
		/// is used as part of the Dynamic ID of an Element . 
		/// </summary>
		public override string LayerID
		{
			get
			{
				return goGetLayerID();
			}

			set
			{
				base.LayerID = value;
			}
		}

		#endregion


		/// <summary>
		/// Gets the appropriate appearance based on the chart type.
		/// </summary>
		/// <returns>Returns the correct appearance for the chart</returns>
		public override ChartAppearance GetAppearance()
		{
			// Any chart type other than line, stack line or scatter line gets the column-line
			// appearance.
			if(this.Core.ChartType == ChartType.LineChart || 
				this.ChartCore.ChartType == ChartType.StackLineChart) 
                return component.GetChartAppearance(ChartAppearanceTypes.Line);
            if (this.Core.ChartType == ChartType.ScatterLineChart)
                return ((ScatterLineAppearance)component.GetChartAppearance(ChartAppearanceTypes.ScatterLine)).Line;

            return ((ColumnLineChartAppearance)component.GetChartAppearance(ChartAppearanceTypes.ColumnLine)).Line;
		}

		/// <summary>
		/// Fills the specified SceneGraph with primitives representing
		/// this ChartLayer
		/// </summary>
		/// <param name="scene">The SceneGraph to fill</param>
		public override void FillSceneGraph(SceneGraph scene)
		{
			base.FillSceneGraph(scene);

			LineChartAppearance la = (LineChartAppearance)GetAppearance();

			bool hybrid = this.ChartCore.ChartType == ChartType.ScatterLineChart ||
				this.ChartCore.ChartType == ChartType.ColumnLineChart;

			// Hybrid charts draw the line on the secondary X2/Y2 axes so it can lay over the
			// primary series.
			IAdvanceAxis X = (IAdvanceAxis) (hybrid ? this.Grid["X2"]  : this.Grid["X"]);
			IAdvanceAxis Y = (IAdvanceAxis) (hybrid ? this.Grid["Y2"]  : this.Grid["Y"]);

			this.NullHandling = la.NullHandling;

			// Stacked lines are handed to the area layer's stacked renderer and never reach the
			// per-row drawing below.
			if(la != null && this.Stacked) 
			{
				StackAppearance sa = this.ChartComponent.GetChartAppearance(ChartAppearanceTypes.Stack) as StackAppearance;
				if(sa != null) 
				{
					LineStyle ls = new LineStyle(la.StartStyle, la.EndStyle, la.DrawStyle);
					ls.MidPointAnchors = la.MidPointAnchors;
                    AreaLayer.FillSceneGraphStacked(this, sa.StackStyle, la.NullHandling, Y, X, splineTension, scene, la.Thickness, ls);
					return;
				} // otherwise fallback to standard rendering
			}

			int rows = data.GetRowCount();
			int cols = data.GetColumnCount();

			double d = 0;
			object o = null;

			double maxVal  = (double) Y.Maximum;
			double minVal  = (double) Y.Minimum;
			double baseLineDataMapped = 0;

			// The baseline is the axis end nearest zero: the minimum when all values are
			// non-negative, the maximum when all are non-positive, otherwise zero. For a range of
			// 10..50 it is 10.
			if(maxVal >=0 && minVal >=0) 
			{
				baseLineDataMapped = minVal;
			} 
			else if (maxVal <=0 && minVal <= 0) 
			{
				baseLineDataMapped = maxVal;
			} 
			else if(maxVal >= 0 && minVal <= 0) 
			{
				baseLineDataMapped = 0;
			}
			baseLineDataMapped = Y.Map(baseLineDataMapped);
			


			PrimitiveCollection pointsForLineUnderConstruction = new PrimitiveCollection();

			
			DataAppearance da = (DataAppearance)this.ChartComponent.GetChartAppearance(ChartAppearanceTypes.Data);
			
			for(int i = 0; i < rows; i++) 
			{
				o=null;

				pointsForLineUnderConstruction.Clear();
				bool doInterpolate = false;

				for(int j = 0; j < cols; j++) 
				{
					o = this.data.GetObjectValue(i,j);
					d = 0;
					
					if(null != o)
                    {
                        d = data.GetValue(i, j);
                    }
					else
					{
						switch(this.NullHandling)
						{
							case NullHandling.DontPlot:
								// With DontPlot a null ends the current line: the collected points
								// are drawn and cleared, and the next value starts a new line.
								RenderPointsToScene(la, scene, pointsForLineUnderConstruction, i, (int)baseLineDataMapped);
								continue;
							case NullHandling.Zero:
								this.EmptyValues = true;
								d=0;		//dont really need to define d, but just to be sure...
								break;
						
							case NullHandling.InterpolateSimple:
							case NullHandling.InterpolateCustom:
								this.EmptyValues = doInterpolate = true;
								break;
						}
					}
					DataPoint p = new DataPoint();
					
					// Under Zero a null is plotted at zero yet stays flagged Empty, so it gets the
					// empty styling; under interpolation it gets Point.Empty and a null Value
					// until interpolated.
					if(null == o)
					{
						p.Empty = true;
						if(this.NullHandling == NullHandling.Zero)
						{
							p.point.X  = (int)X.Map(j);
							p.point.Y = (int)Y.Map(d);
                            p.Value = data.GetValue(i, j);
                        }
                        else
                        {
                            p.point = Point.Empty;
							p.Value = null;
                        }

							p.Caps = PCaps.Skin;
					}
					else 
					{
						p.point.X = (int)X.Map(j);
						p.point.Y = (int)Y.Map(d);
						p.Value = data.GetValue(i,j);
						p.Caps = PCaps.Root | PCaps.Leaf | PCaps.Outline;
					}
						p.Row =  i;
						p.Column = j;
                        p.Chart = this.ChartCore.ChartType;
						p.Layer = this;

					// With UseMinMax on, a value outside MinValue..MaxValue is left out of the
					// line, but its chart text below is still placed.
					if( !da.UseMinMax || !(d < da.MinValue ||
						d > da.MaxValue)	)
					{
							pointsForLineUnderConstruction.Add(p);
					}

					for(int tm = 0; tm < la.ChartText.Count; tm++) 
					{
						if(la.ChartText[tm].Match(i,j) && la.ChartText[tm].Visible) 
							putText(p, scene, la.ChartText[tm]);
					}

				} // cols

				// Interpolation runs after the whole row is collected, because it needs the values
				// on both sides of each null.
				if(doInterpolate) 
				{
					pointsForLineUnderConstruction = 
						InterpolatePrimitives(pointsForLineUnderConstruction, typeof(double));
				}

				// Need to draw a straight line when there is only one point
				//
				if (pointsForLineUnderConstruction.Count == 1)
				{
					DataPoint p = ((DataPoint)pointsForLineUnderConstruction[0]);
					DataPoint newp = new DataPoint();

					// Set the new X and Y values
					//
					newp.point.X = (int)X.MapMaximum;
					newp.point.Y = p.point.Y;

					newp.Row	= p.Row;
					newp.Column = p.Column;
					newp.Caps	= p.Caps;
					newp.Chart	= p.Chart;
					newp.Layer	= p.Layer;
					newp.Value	= p.Value;					

					pointsForLineUnderConstruction.Add(newp);
				}

                // Blank labels are not being skipped ...

                for (int itemIdx = 0; itemIdx < pointsForLineUnderConstruction.Count; itemIdx++)
                {
                    
                    // Decrementing the index after RemoveAt keeps the next item from being
                    // skipped.
                    if (Y != null && pointsForLineUnderConstruction[itemIdx].Value != null && !Y.ItemVisible(pointsForLineUnderConstruction[itemIdx].Value))
                    {
                        pointsForLineUnderConstruction.RemoveAt(itemIdx);
                        itemIdx--;
                        continue;
                    }

                }
				//dont forget to render the last line
				RenderPointsToScene(la, scene, pointsForLineUnderConstruction, i, (int)baseLineDataMapped);
			} // rows
		}

		private PaintElement GetPE(int row, LineChartAppearance lineApp)
		{
			PaintElement pe = new PaintElement();
			
			// Colours depend on the row alone; column zero and the row's maximum value are passed
			// so one line gets one colour.
			Color outlineColor = this.ChartColorModel.getOutlineColor(row, 0, ChartData.GetDataMaxRow(row));
			Color fillColor    = this.ChartColorModel.getFillColor(row, 0, ChartData.GetDataMaxRow(row));

			pe.Stroke = outlineColor;
			pe.StrokeOpacity = outlineColor.A;
			pe.Fill = fillColor;
			pe.FillOpacity  = fillColor.A;
			pe.StrokeWidth = lineApp.Thickness;

			return pe;
		}

		private LineStyle GetLineStyle(LineChartAppearance lineApp)
		{
			LineStyle ls = new LineStyle(lineApp.StartStyle, lineApp.EndStyle, lineApp.DrawStyle);

			ls.MidPointAnchors = lineApp.MidPointAnchors;

			return ls;
		}

		protected virtual void AddLineToScene(Polyline line, int row, bool empty, SceneGraph scene)
		{
			LineChartAppearance lineApp = this.GetAppearance() as LineChartAppearance;

			// Empty segments take the empty appearance's paint and line style only where those are
			// enabled, and otherwise the row's normal style.
			if(empty) 
			{//take empty appearance settings.

				EmptyAppearance emptyApp = 
					this.ChartComponent.GetChartAppearance(ChartAppearanceTypes.Empty) as EmptyAppearance;

				if(emptyApp.EnablePE) 
				{
					line.PE = (PaintElement)emptyApp.PE.Clone();
				} 
				else 
				{
					line.PE = this.GetPE(row, lineApp);
				}

				if(emptyApp.EnableLineStyle) 
				{
					line.lineStyle = (LineStyle)emptyApp.LineStyle.Clone();
				} 
				else 
				{
					line.lineStyle = this.GetLineStyle(lineApp);
				}
				
				ArrayList empties = new ArrayList();
				// Only the points flagged Empty get markers; the borrowed neighbour points at each
				// end do not.
				for(int t = 0; t < line.points.Length; t++) 
				{
					if(null != line.points[t] && line.points[t].Empty) 
					{
						DataPoint dp = new DataPoint(line.points[t].point);
						empties.Add(dp);
					}
				}

				if(emptyApp.EnablePoint) 
				{
					DataPoint[] points = new DataPoint[(uint)empties.Count];
					empties.CopyTo(points);
					PointSet ps = emptyApp.GetPointSet(points);
					scene.Add(ps);
				}

				line.Caps = PCaps.Skin;
			} 
			else 
			{//use chart's appearance settings.
				line.PE = this.GetPE(row,lineApp);
				line.lineStyle = this.GetLineStyle(lineApp);
				line.Caps = PCaps.Root | PCaps.Leaf | PCaps.Outline;
			}
			// Overwritten below by the core's actual chart type.
			line.Chart = ChartType.LineChart;
			line.splineTension = splineTension;
			line.Path = this.Path;
            line.Chart = this.ChartCore.ChartType;
			line.Layer = this;
			line.HighLightLine = lineApp.HighLightLines;
			
            // Row and Column both carry the row index.
            line.Column = line.Row = row;
			scene.Add(line);
		}

		/// <summary>
		/// Renders points to scene creates a polyline out of the points specified.
		/// </summary>
		/// <param name="lineApp"></param>
		/// <param name="scene"></param>
		/// <param name="pointsForLineUnderConstruction"></param>
		/// <param name="row"></param>
		/// <param name="baseLineDataMapped"></param>
		protected virtual void RenderPointsToScene(LineChartAppearance lineApp,	SceneGraph scene, 
			PrimitiveCollection pointsForLineUnderConstruction, int row, int baseLineDataMapped)
		{
			if(pointsForLineUnderConstruction.Count > 0)
			{
				// Not sure why I need to do this clone, but I do, because the Polyline is
				// holding on to the points collection. 
				DataPoint[] dp = (DataPoint[])pointsForLineUnderConstruction.ToArray( typeof(DataPoint));

				int startIndex = 0;
				int lineCount = 0;

				while(startIndex < dp.Length)
				{
					// This means that there is one (or more than one) consecutive null datapoint.
					PrimitiveCollection lineBeingConstructed = new PrimitiveCollection();
					bool emptyLine = dp[startIndex].Empty;
					bool emptyCheck = false;

					// keep looping and adding primivite points 
					// unless you encounter a transition point, in which case
					// flip the emptyLine boolean.
					while(!emptyCheck)
					{
						// A run ends at the last point or where the next point's Empty flag
						// differs, so each run holds only empty or only non-empty points.
						emptyCheck = startIndex == dp.Length - 1
							? true
							: dp[startIndex].Empty == dp[startIndex + 1].Empty
							? false
							: true;

						// add the  (startIndex)th point to the collection
						lineBeingConstructed.Add(dp[startIndex]);
						startIndex++;
					}

					// if the line was constructed from a set of empty points.
					// then grab the previous point and the next point (since that 
					// is where the line connects to the chart data - and add those to
					// the line.
					if(emptyLine)
					{
						// An empty run borrows the point just before it so its line joins the
						// plotted data; the first run has no predecessor and so is left as is.
						if(lineCount > 0)
						{
							// IndexOf finds the run's first point in the source collection; since
							// the run is not the first, that point has a predecessor and the index
							// stays at zero or above.
							int recallIndex = pointsForLineUnderConstruction.IndexOf(lineBeingConstructed[0]) - 1;
							lineBeingConstructed.Insert(0, dp[recallIndex]);
						}

						// The first point after an empty run is added so the empty segment also
						// connects to the data that follows.
						if(startIndex < dp.Length)
						{
							lineBeingConstructed.Add(dp[startIndex]);
						}
					}

					DataPoint[] finalDP = new DataPoint[(uint)lineBeingConstructed.Count];
					lineBeingConstructed.CopyTo(finalDP);

					// A one-point run cannot form a polyline and is skipped, though it still
					// counts toward lineCount.
					if(lineBeingConstructed.Count != 1)
					{
						Polyline toRender = new Polyline(finalDP);
						this.AddLineToScene(toRender, row, emptyLine, scene);
					}

					lineCount++;
				}

				pointsForLineUnderConstruction.Clear();
			}
		}

		#endregion // FillSceneGraph

		#region Helper Functions

		internal static DataPoint[] giveOnlyVisiblePoints(DataPoint[] pt, IAdvanceAxis X) 
		{
			// --------REMOVE unnecessary points
			ArrayList GetOnlyVisiblePoints = new ArrayList();
			bool reachintoItemVisible = false;
			// Stops one short of the end because each step may also take the point at k+1.
			for(int k=0;k < pt.Length - 1;k++) 
			{
				//startIndex is the point where line's not visible, 
				// stopIndex is where the line visibility drops.
				if(!reachintoItemVisible && X.ItemVisible(k)) 
				{
					// The point just before the first visible item is kept so the line runs in
					// from the edge of the chart.
					if(k-1>-1)
						GetOnlyVisiblePoints.Add(pt[k-1]);

					reachintoItemVisible   = true;
				}

				if(reachintoItemVisible) 
				{
					// add the point which is physically  in the chart space.
					GetOnlyVisiblePoints.Add(pt[k]);

					// The first point after the visible range is kept too, and the scan ends
					// there, so only the first visible stretch is returned.
					if(k == (pt.Length - 2) || !X.ItemVisible(k+1)) 
					{
						// get the next item out of this loop
						GetOnlyVisiblePoints.Add(pt[k+1]);
						break;
					}
				} 
			}
			
			// If no item is visible, the input array comes back unchanged.
			if(GetOnlyVisiblePoints.Count == 0)
				return pt;
			
			return (DataPoint[])GetOnlyVisiblePoints.ToArray(typeof(DataPoint));
		}

		/// <summary>
		/// Adds the text specified to the chart scene graph, using the 
		/// items from a ChartTextAppearnce
		/// </summary>
		/// <param name="b1">The DataPoint defining the chart item to add text to</param>
		/// <param name="scene">The SceneGraph to add the text to.</param>
		/// <param name="chartTextAppearance"></param>
		internal override void putText(DataPoint b1, SceneGraph scene, ChartTextAppearance chartTextAppearance)
		{
			base.putText(b1, scene, chartTextAppearance);

			string format = chartTextAppearance.ItemFormatString;

			// The point's value is put into the environment so the format string's keywords
			// resolve to it.
			this.ChartCore.Environment[DefaultConstants.ENV_DATA_VALUE] = b1.Value;
			string txt = LabelFormatter.replaceKeywords(this.Core.Environment, format);

			
			LabelStyle ls = new LabelStyle();
			ls.Font          = chartTextAppearance.ChartTextFont;
			ls.FontColor     = chartTextAppearance.FontColor;
			ls.VerticalAlign = chartTextAppearance.VerticalAlign;
			ls.HorizontalAlign = chartTextAppearance.HorizontalAlign;
			Text t = new Text(b1.point, txt, ls);
			
			scene.Add(t);
		}

		#endregion


		#region Private Settings

		private delegate
			string getLayerID();

		#endregion
	}

}
