using System;
using System.Collections;
using System.Drawing;

using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Shared.Provider;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;


namespace Infragistics.UltraChart.Core.Layers
{
	/// <summary>
	/// A ChartLayer used to handle Pareto Charts.
	/// </summary>

	#region Pareto Layer

	public class ParetoLayer : ChartLayer
	{
		#region Functional Features

		private PrimitiveCollection _columns;

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ParetoLayer(IChartComponent component, ChartCore core) : base(component, core) { }

		#endregion // Constructors

		#region Appearance

		/// <summary>
		/// Gets the ParetoChartAppearance for this Pareto layer.
		/// </summary>
		/// <returns></returns>
		public override ChartAppearance GetAppearance()
		{
			return this.ChartComponent.GetChartAppearance(ChartAppearanceTypes.Pareto);
		}


		private void SortColumns(PrimitiveCollection columnsIn) 
		{
			columnsIn.Sort(new PrimitiveComparer(), false);
		}

		private PaintElement GetPE(int colIndex, double val, bool empty, EmptyAppearance emptyApp) 
		{			
			// The empty appearance's paint is returned as is, without a clone, so anything
			// changing it changes the shared appearance.
			if(empty && null != emptyApp && emptyApp.EnablePE)
				return emptyApp.PE;
			else
			{
				if(this.ChartColorModel != null)
				{
					Color fill = this.ChartColorModel.getFillColor(0, colIndex, val);
					Color stroke = this.ChartColorModel.getOutlineColor(0, colIndex, val);
					PaintElement pe = new PaintElement();
					pe.ElementType = PaintElementType.SolidFill;
					pe.Fill = fill;
					pe.FillOpacity = fill.A;
					pe.Stroke = stroke;
					pe.StrokeOpacity = stroke.A;
					return pe;
				}
				else
					return null;
			}
		}

		private LineStyle GetLineStyle(bool empty, EmptyAppearance emptyApp) 
		{
			// The empty line style, too, is returned without a clone.
			if(empty && null != emptyApp && emptyApp.EnableLineStyle)
				return emptyApp.LineStyle;

			else return new LineStyle();
		}

		protected virtual void RenderPointsToScene(ParetoChartAppearance paretoApp,	SceneGraph scene, 
			PrimitiveCollection pointsForLineUnderConstruction, EmptyAppearance emptyApp)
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
						if(lineCount > 0)
						{
							// IndexOf locates the run's first point in the source collection; one
							// less gives the non-empty point before it.
							int recallIndex = pointsForLineUnderConstruction.IndexOf(lineBeingConstructed[0]) - 1;
							lineBeingConstructed.Insert(0, dp[recallIndex]);
						}

						if(startIndex < dp.Length)
						{
							lineBeingConstructed.Add(dp[startIndex]);
						}
					}

					DataPoint[] finalDP = new DataPoint[(uint)lineBeingConstructed.Count];
					lineBeingConstructed.CopyTo(finalDP);

					// One-point runs are not drawn, as they cannot form a line.
					if(lineBeingConstructed.Count != 1)
					{
						Polyline toRender = new Polyline(finalDP);
						this.AddLineToScene(toRender, emptyLine, scene, paretoApp, emptyApp);
					}

					lineCount++;
				}
			}
		}

		protected virtual void AddLineToScene(Polyline line, 
			bool empty, SceneGraph scene, ParetoChartAppearance paretoApp, EmptyAppearance emptyApp)
		{
			if(empty)
			{//take empty appearance settings.
				// Clones keep later changes to this line from reaching the shared appearance
				// objects.
				if(emptyApp.EnablePE) {
					line.PE = (PaintElement)emptyApp.PE.Clone();
				} else {
					line.PE = (PaintElement)paretoApp.LinePE.Clone();
				}
				if(emptyApp.EnableLineStyle) {
					line.lineStyle = (LineStyle)emptyApp.LineStyle.Clone();
				} else {
					line.lineStyle = (LineStyle)paretoApp.LineStyle.Clone();
				}
				ArrayList empties = new ArrayList();
				for(int t = 0; t < line.points.Length; t++) 
				{
					if(null != line.points[t] && line.points[t].Empty) 
					{
						DataPoint dp = new DataPoint(line.points[t].point);
						empties.Add(dp);
					}
				}

				if(emptyApp.EnablePoint) {
					DataPoint[] points = new DataPoint[(uint)empties.Count];
					empties.CopyTo(points);
					PointSet ps;
					// Empty-point markers are drawn with the font character when the icon is
					// Character, otherwise with the icon at its size.
					if(emptyApp.PointStyle.Icon == SymbolIcon.Character) {
						ps = new PointSet(points, 
							emptyApp.PointStyle.CharacterFont, 
							emptyApp.PointStyle.Character);
					} else {
						ps = new PointSet(points, 
							emptyApp.PointStyle.Icon,
							emptyApp.PointStyle.IconSize);
					}
					ps.PE = (PaintElement)emptyApp.PointPE.Clone(); 
					scene.Add(ps);
				}
				line.Caps = PCaps.Skin;
			} else {//use chart's appearance settings.
				line.PE = (PaintElement)paretoApp.LinePE.Clone();
				line.lineStyle = (LineStyle)paretoApp.LineStyle.Clone();
				line.Caps = PCaps.Root | PCaps.Leaf | PCaps.Outline;
			}
			// Overwritten below by the core's actual chart type.
			line.Chart = ChartType.ParetoChart;
			line.Path = this.Path;
            line.Chart = this.ChartCore.ChartType;
			line.Layer = this;
            // A pareto line always uses row and column zero.
            line.Column = line.Row = 0;
			scene.Add(line);
		}
		#endregion

		#region Data

		/// <summary>
		/// Gets the error message to be displayed when the ChartCore does not have 
		/// data provided to it.
		/// </summary>
		public override string GetDataInvalidMessage()
		{
			return SR.GetString("SR_1053");
		}
		#endregion // Data

		#region Columns

		internal PrimitiveCollection Columns 
		{ 
			get
			{
				return _columns;
			}
			set
			{
				_columns = value;
			}
		}

		#endregion // Columns

		#region Charting

		internal void InitializeColumns() 
		{
			this.NullHandling = ((ParetoChartAppearance)this.GetAppearance()).NullHandling;
			bool doInterpolate = false;

			this.Columns = new PrimitiveCollection();
			int cols = this.data.GetColumnCount();
			EmptyValues = false;

			for(int j = 0; j < cols; j++) 
			{
				Box b = new Box(Rectangle.Empty);
				b.Value = this.data.GetObjectValue(0,j);
				
				if(null == b.Value) 
				{
					b.Empty = true;
					switch(this.NullHandling) 
					{
                        // With DontPlot a null column is left out entirely, so later columns keep
                        // their original Column index.
                        case NullHandling.DontPlot:
                            continue;
                        case NullHandling.Zero:
                            EmptyValues = true;
                            // Under Zero the box stays flagged Empty though its value is zero.
                            b.Value = 0.0;
                            break;
                        case NullHandling.InterpolateSimple:
                        case NullHandling.InterpolateCustom:
                            EmptyValues = doInterpolate = true;
                            break;
                    }
				}
				b.Row = 0;
				b.Column = j;
				b.Layer = this;
				b.Chart = ChartType.ParetoChart;
				this.Columns.Add(b);
			}

			if(doInterpolate) 
			{
				// Interpolation runs before sorting so nulls are filled from their neighbours in
				// the original column order.
				this.Columns = InterpolatePrimitives(this.Columns, typeof(double));
			}
			// Sorting runs last so the columns are ordered on their final values, after zero or
			// interpolated values are filled in.
			this.SortColumns(this.Columns);
		}
		#endregion
		#endregion
	}

	#endregion // Pareto Layer
}
