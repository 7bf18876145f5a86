/*
 * Builds a step-line chart, or a stepped-area chart when fillIn is set, from a table whose column
 * 0 holds dates and column 1 holds numbers. FillSceneGraph first scans the dates to set the X axis
 * extents if none are set, and takes the Y extents from column 1. It then maps each row to a
 * DataPoint and, when a null was met under an interpolation mode, passes the points to
 * InterpolatePrimitives. InterpolateValues supplies that step with each point's raw row values and
 * the indices of its nulls. Corner points are then inserted to make the steps, and BreakUpNulls
 * splits the result into runs of empty and non-empty points. Each run becomes a Polyline, plus a
 * Polygon closed down to the Y window minimum in fill mode.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Data;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;

#endregion // Using directives

namespace Infragistics.UltraChart.Core.Layers 
{
	
	/// <summary>
	/// StepLineLayer.
	/// </summary>
	public class StepLineLayer : ChartLayer 
	{
		/// <summary>
		/// Null handling method
		/// </summary>
		protected NullHandling nullHandler = NullHandling.Zero;
		/// <summary>
		/// Selects stepped-area over step-line mode: it sets the chart type on the primitives,
		/// picks the invalid-data message and adds a filled polygon under each run.
		/// </summary>
		private bool fillIn = false;

		/// <summary>
		///  Constructor
		/// </summary>
		public StepLineLayer(IChartComponent component, ChartCore core) : base(component, core)
		{
		}

		/// <summary>
		///  Constructor
		/// </summary>
		public StepLineLayer(IChartComponent component, ChartCore core, bool f) : base(component, core)
		{
			fillIn = f;
		}

		/// <summary>
		///  Returns the appropriate Layer.Appearance for this Layer given its type
		/// </summary>
		public override ChartAppearance GetAppearance()
		{
			return component.GetChartAppearance(ChartAppearanceTypes.Line);
		}

		/// <summary>
		///  Line-specific logic
		/// </summary>
		protected override void ValidateDataForChart()
		{
			// The data must be non-null before any column test runs. Column 0 must be date-time
			// and column 1 numeric, with at least two columns and one row, and rows and columns
			// must not be swapped.
			dataIsValid =	data != null && 
				data.IsColumnDateTime(0) &&
				data.IsColumnNumeric(1) &&
				data.GetColumnCount() > 1 && 
				data.GetRowCount() > 0 &&
				!((DataAppearance)component.GetChartAppearance(ChartAppearanceTypes.Data)).SwapRowsAndColumns;
		}

		/// <summary>
		/// Used to retrieve the invalid data message
		/// </summary>
		public override string GetDataInvalidMessage()
		{
			return SR.GetString(fillIn ? "SR_1033" : "SR_1032");
		}

		/// <summary>
		/// Overridden to setup a scene graph with primitives for the given type.
		/// </summary>
		public override void FillSceneGraph(SceneGraph scene)
		{
			// i is the date column and j the value column, matching the column types that
			// ValidateDataForChart requires.
			int i = 0;
			int j = 1;

			LineChartAppearance app = (LineChartAppearance)GetAppearance();
			
			EmptyValues = false;
			// Stored on the layer so that InterpolateValues can later choose between custom and
			// simple interpolation.
			NullHandling = app.NullHandling;

			DataAppearance dat = (DataAppearance)component.GetChartAppearance(ChartAppearanceTypes.Data);
			// With UseMinMax set, only values strictly inside the range are plotted; for a range
			// of 0 to 10, both 0 and 10 are dropped.
			double rangeMin = dat.MinValue, rangeMax = dat.MaxValue;
			bool useRange = dat.UseMinMax;

			// get statistics for mapping
			IAdvanceAxis xAxis = (IAdvanceAxis)this.Grid[(object)"X"];
			IAdvanceAxis yAxis = (IAdvanceAxis)this.Grid[(object)"Y"];
			double minC2 = data.GetDataMinColumn(j);
			double maxC2 = data.GetDataMaxColumn(j);

			// calculate the extents of the range for the range axis
			switch (yAxis.RangeType)
			{
				// Automatic takes the min and max of column 1, and Custom copies the user range;
				// any other range type leaves the Y extents unchanged.
				case AxisRangeType.Automatic:
					yAxis.Minimum = minC2;
					yAxis.Maximum = maxC2;
					break;
				case AxisRangeType.Custom:
					yAxis.Maximum = yAxis.RangeMax;
					yAxis.Minimum = yAxis.RangeMin;
					break;
			}

			// get the range for the date items and update the min/max if
			// the window bounds are not set
			DateTime minDate = DateTime.MaxValue, maxDate = DateTime.MinValue;
			((IChartDataFilter)data).IncludeColumn(i,true);
			// First pass: finds the earliest and latest usable date. A row whose value is neither
			// a DateTime nor parsable is skipped through the continue in the catch.
			for (int row=0;row<data.GetRowCount();row++) 
			{
				object v1 = data.GetObjectValue(row, i);
				if (v1 != null)
				{
					DateTime value = DateTime.Today;
					if (v1 is DateTime)
						value = (DateTime)v1;
					else
					{
						try
						{
							value = DateTime.Parse(v1.ToString());
						}
						catch (FormatException)
						{
							continue;
						}
					}
					if (minDate.CompareTo(value) > 0)
						minDate = value;
					if (maxDate.CompareTo(value) < 0)
						maxDate = value;
				}
			}
			// Both sentinels stay untouched only when no row gave a date, so nothing is drawn.
			if (minDate == DateTime.MaxValue || maxDate == DateTime.MinValue)
				return; // no data to put on graph

			// Window and extent are set together only when both are unset, so any value the user
			// has set is kept.
			if (xAxis.WindowMinimum == null && xAxis.Minimum == null)
				xAxis.WindowMinimum = xAxis.Minimum = minDate;
			if (xAxis.WindowMaximum == null && xAxis.Maximum == null)
				xAxis.WindowMaximum = xAxis.Maximum = maxDate;

			PrimitiveCollection bulkPrimitives = new PrimitiveCollection();
			
			DateTime catSkew = (DateTime)xAxis.WindowMinimum;
			double lastLevel = (double)yAxis.Minimum;
			// Set when a null row is met under an interpolation mode; it triggers interpolation,
			// the empty-point markers and the empty appearance.
			bool hasNull = false;

			// iterate each non-null value casting and mapping
			// and inserting into linked list
			for (int row=0;row<data.GetRowCount();row++) 
			{
				// An unparsable date leaves x at DateTime.MinValue and sets v1 to null, so the row
				// is treated as null.
				DateTime x = DateTime.MinValue;
				double y = 0;
				object v1 = data.GetObjectValue(row, i);
				object v2 = data.GetObjectValue(row, j);
				if (v1 is DateTime)
					x = (DateTime)v1;
				else
				{
					if (v1 != null)
					{
						try
						{
							x = DateTime.Parse(v1.ToString());
						}
						catch (FormatException)
						{
							v1 = null;
						}
					}
				}

				bool _isNull = v1 == null || v2 == null;

				if (_isNull)
				{
					// DontPlot drops the row. Zero marks EmptyValues and keeps the row. The two
					// interpolation modes also set hasNull, so the points are interpolated after
					// the loop.
					switch (app.NullHandling)
					{
						case NullHandling.DontPlot:
							continue;
						case NullHandling.Zero:
							this.EmptyValues = true;
							if (v1 == null)
								v1 = DateTime.MinValue;
							if (v2 == null)
								y = 0;
							break;
						case NullHandling.InterpolateSimple:
						case NullHandling.InterpolateCustom:
							this.EmptyValues = hasNull = true;
							break;
					}
				}

				// y is taken from GetValue for every row, replacing any value assigned in the
				// switch above.
				y = data.GetValue(row, j);

				bool q = true;
				if (useRange) q = (y > rangeMin && y < rangeMax);
				if (q)
				{
					// add a step to the current level
					if (y != lastLevel && row > 0)
					{
						DataPoint action = new DataPoint(
							(int) xAxis.Map(x),
							(int) yAxis.Map(y)
							);
						action.Caps			= PCaps.HitTest | PCaps.Skin;
						action.Value		= y;
						action.Row			= row;
						action.Column		= j;
						action.Chart		= fillIn ? ChartType.SteppedArea : ChartType.StepLine;
						action.Layer		= this;
						action.Empty		= _isNull;

						// Null points keep only Skin caps, so they take no part in hit testing.
						if (_isNull)
							action.Caps = PCaps.Skin;

						bulkPrimitives.Add(action);
					}
					else
					{
						DataPoint action = new DataPoint(
							(int) xAxis.Map(x),
							(int) yAxis.Map(y)
							);
						action.Caps			= PCaps.HitTest | PCaps.Skin;
						action.Value		= y;
						action.Row			= row;
						action.Column		= j;
						action.Chart		= fillIn ? ChartType.SteppedArea : ChartType.StepLine;
						action.Layer		= this;
						action.Empty		= _isNull;

						if (_isNull)
							action.Caps = PCaps.Skin;

						bulkPrimitives.Add(action);
					}
					// Updated only for rows that pass the range filter.
					lastLevel = y;
				}
			}

			// if we found a null we must interpolate the values
			if (hasNull)
			{
				// Add primitives with interpolations to our collection
				bulkPrimitives = InterpolatePrimitives(bulkPrimitives, typeof(object[]), 2);
			}

			// No in-range rows means no primitives are added to the scene.
			if (bulkPrimitives.Count == 0)
				return;

			// next step insertions need to be added after interpolation or
			// they will cause problems
			int previousY = ((DataPoint)bulkPrimitives[0]).point.Y;
            
			// Before each point after the first, a corner is inserted at that point's X and the
			// previous point's Y, and z++ skips past the original. For example,
			// (10,50),(20,30),(30,40) becomes (10,50),(20,50),(20,30),(30,30),(30,40). The corner
			// copies Empty, so it lands in the same run.
			for(int z=1; z<bulkPrimitives.Count;z++)
			{
				DataPoint current = bulkPrimitives[z] as DataPoint;
				if (current != null)
				{
					DataPoint temp = new DataPoint(current.point.X, previousY);
					temp.Empty = current.Empty;
					bulkPrimitives.Insert(z, temp);
					previousY = current.point.Y;
					z++;
				}
			}
			
			// handle nulls this is necessary to break up and single lines into connected
			// lines of a distingishable fashion
			PrimitiveCollection[] lines = BreakUpNulls((DataPoint[])bulkPrimitives.ToArray(typeof(DataPoint)));
			// Fetched only when hasNull is set. Empty points produced under Zero handling
			// therefore fall through to the normal series styling below.
			EmptyAppearance emptyAppearance = null;
			if (hasNull)
				emptyAppearance = ChartComponent.GetChartAppearance( ChartAppearanceTypes.Empty ) as EmptyAppearance;
			foreach (PrimitiveCollection line in lines)
			{
				// Reuses bulkPrimitives as the current run; it is cleared at the end so that
				// nothing carries over to the next run.
				bulkPrimitives = line;
				if (bulkPrimitives.Count > 0)
				{
					DataPoint[] points = (DataPoint[])bulkPrimitives.ToArray(typeof(DataPoint));

					// create a new pointset for the set of points we will need a new
					// point set because of the possible break up of lines
					bool hasEmptyLine = false;

                    #region Empty Points

					if (hasNull)
					{
						PrimitiveCollection vp = new PrimitiveCollection();
						for (int hasNo=0; hasNo<points.Length; hasNo++)
						{
							// Empty points that hold a value are gathered as markers, drawn in
							// their own PointSet with the empty appearance's point style.
							if (points[hasNo] == null || points[hasNo].Empty)
							{
								hasEmptyLine = true;
								if (points[hasNo].Value != null)
								{
									DataPoint tempDP = new DataPoint(points[hasNo].point);
									vp.Add(tempDP);
								}
							}
						}

						if (vp.Count > 0 && emptyAppearance != null )
						{
							PointSet emptyMake;
							// A custom icon draws a font character; otherwise the icon style and
							// size are used.
							if ( emptyAppearance.PointStyle.Icon == IconStyle.Custom )
								emptyMake = new PointSet( 
									(DataPoint[])vp.ToArray( typeof( DataPoint ) ), 
									emptyAppearance.PointStyle.CharacterFont,
                                    emptyAppearance.PointStyle.Character );
							else
								emptyMake = new PointSet( 
									(DataPoint[])vp.ToArray( typeof( DataPoint ) ), 
									emptyAppearance.PointStyle.Icon,
									emptyAppearance.PointStyle.IconSize );
							emptyMake.PE = emptyAppearance.PointPE;
							scene.Add( emptyMake );
						}
					}
                    #endregion //Empty Points

                    #region LineStyle

					LineStyle lineStyle = new LineStyle(app.StartStyle, app.EndStyle, app.DrawStyle);
					lineStyle.MidPointAnchors = app.MidPointAnchors;
					Polyline p = new Polyline(
						points,
						lineStyle
						);
					p.Chart = fillIn ? ChartType.SteppedArea : ChartType.StepLine;

					Color lineColor = Color.Empty;
					Color fillColor = Color.Empty;
					// A run containing an empty point uses the empty appearance's PE and line
					// style when these are enabled, and otherwise falls back to the series colours
					// and the layer's line settings. Such runs get only Skin caps, so they have no
					// hit test or tooltip.
					if (hasEmptyLine && emptyAppearance != null)
					{
						if (emptyAppearance.EnablePE) 
						{
							p.PE = emptyAppearance.PE;
						}
						else
						{
							// Colours come from the colour model for the value column, and each
							// colour's alpha is copied into the matching opacity.
							lineColor = ChartColorModel.getOutlineColor(0, j, 0);
							fillColor = ChartColorModel.getFillColor(0, j, 0);
							p.PE.Stroke = lineColor;
							p.PE.StrokeOpacity = lineColor.A;
							p.PE.Fill = fillColor;
							p.PE.FillOpacity = fillColor.A;
						}
						if (emptyAppearance.EnableLineStyle)
						{
							p.lineStyle = emptyAppearance.LineStyle;
						}
						else
						{
							p.lineStyle = new LineStyle(app.StartStyle, app.EndStyle, app.DrawStyle);
							p.lineStyle.MidPointAnchors = app.MidPointAnchors;
						}
						p.Caps = PCaps.Skin;
					}
					else
					{
						lineColor = ChartColorModel.getOutlineColor(0, j, 0);
						fillColor = ChartColorModel.getFillColor(0, j, 0);
						p.PE.Stroke = lineColor;
                        p.PE.StrokeOpacity = lineColor.A;
						p.PE.Fill = fillColor;
                        p.PE.FillOpacity = fillColor.A;
						// Only non-empty runs get the configured line thickness.
						p.PE.StrokeWidth = app.Thickness;
						p.lineStyle = new LineStyle(app.StartStyle, app.EndStyle, app.DrawStyle);
						p.lineStyle.MidPointAnchors = app.MidPointAnchors;
						p.Caps = PCaps.HitTest | PCaps.Tooltip | PCaps.Skin;

					}
                    #endregion //LineStyle

					p.Path = this.Path;
					p.Chart = this.ChartCore.ChartType;
					p.Layer = this;
					p.HighLightLine = app.HighLightLines;
					p.Column = p.Row = 0;
					scene.Add(p);

					// Closes the run into a shape by appending two points at the mapped Y window
					// minimum, first below the last point and then below the first. A run spanning
					// x=10 to x=40 gains (40,base) and (10,base).
					if (fillIn)
					{
						// fill it in
						DataPoint fr = (DataPoint)bulkPrimitives[bulkPrimitives.Count-1];
						DataPoint to = (DataPoint)bulkPrimitives[0];
						DataPoint tr = new DataPoint(fr.point);
						tr.point.Y = (int) yAxis.Map(yAxis.WindowMinimum);
						tr.Layer = this;
						bulkPrimitives.Add(tr);
						DataPoint it = new DataPoint(to.point);
						it.point.Y = (int) yAxis.Map(yAxis.WindowMinimum);
						it.Layer = this;
						bulkPrimitives.Add(it);

						points = (DataPoint[])bulkPrimitives.ToArray(typeof(DataPoint));
						Polygon poly = new Polygon(points);
						poly.PE = p.PE;
						poly.lineStyle = p.lineStyle;
						if (poly.Empty)
							poly.Caps = PCaps.Skin;
						else
							poly.Caps = PCaps.HitTest | PCaps.Tooltip | PCaps.Skin;

						poly.Path = this.Path;
						poly.Chart = this.ChartCore.ChartType;
						poly.Layer = this;
						poly.Column = poly.Row = 0;
						scene.Add(poly);
					}

					// prepare for next line
					bulkPrimitives.Clear();
				}
			}
		}

		/// <summary>
		/// Setup the data filter if we are to use it
		/// </summary>
		public override void SetupDataFilter()
		{
			// The base setup runs first; then the date column is included so that column 0 reaches
			// this layer. Data that is not a filter is left as is.
			base.SetupDataFilter();
			IChartDataFilter filter = data as IChartDataFilter;
			if (filter == null)
				return;

			// include the date column
			filter.IncludeColumn(0, true);
		}

		/// <summary>
		/// InterpolateValues
		/// </summary>
		protected internal override InterpolateValuesEventArgs InterpolateValues( Infragistics.UltraChart.Core.Primitives.PrimitiveCollection primitives, Type type, int arrayWidth )
		{
			// Builds a two-column table of the raw date and value for each primitive's Row. It
			// records the slots where either value is null, then fills them through the user event
			// for InterpolateCustom or through InterpolateSimple in every other mode.
			InterpolateValuesEventArgs args = new InterpolateValuesEventArgs();
			args.Type = type;
			args.Values = new object[primitives.Count, 2];
			ArrayList nullValueIndices = new ArrayList();
			for ( int i=0; i<primitives.Count; i++ )
			{
				// A null primitive leaves its slot empty and is not listed among the null indices.
				if ( primitives[i] != null )
				{
					int row = primitives[i].Row;
					object value0 = data.GetObjectValue( row, 0 );
					object value1 = data.GetObjectValue( row, 1 );
					args.Values.SetValue( value0, i, 0 );
					args.Values.SetValue( value1, i, 1 );
					if ( value0 == null ||
						value1 == null )
						nullValueIndices.Add( i );
				}
			}
			args.NullValueIndices = (int[])nullValueIndices.ToArray( typeof( int ) );
			switch ( NullHandling )
			{
				case NullHandling.InterpolateCustom:
					ChartComponent.OnInterpolateValues( args );
					break;
				case NullHandling.InterpolateSimple:
				default :
					args.Values = InterpolateSimple( args );
					break;
			}
			return args;
		}

		/// <summary>
		/// Used to break up nulls. Values are known to be in sequential order.
		/// </summary>
		private PrimitiveCollection[] BreakUpNulls( DataPoint[] points )
		{
			// Walks the points collecting maximal runs that share the same Empty flag. An empty
			// run is widened by the point before it (when it is not the first run) and the point
			// after it (when one exists), so the empty segment joins its neighbours. For flags F F
			// T T F the runs are [0,1], [1,2,3,4] and [4].
			int i =0;
			int count = 0;
			PrimitiveCollection gc = new PrimitiveCollection();
			gc.AddRange( points );
			ArrayList ar = new ArrayList();
			while (i<points.Length)
			{
				PrimitiveCollection block = new PrimitiveCollection();
				ar.Add( block );
				bool isNull = points[i].Empty;
				bool next = false;
				while (!next)
				{
					next = (i == points.Length-1) || isNull != points[i+1].Empty;
					block.Add( points[i] );
					i++;
				}
				if (isNull)
				{
					if (count > 0)
					{
						// The index is looked up in gc, a copy of the full point list, to find the
						// point just before the empty run.
						int index = gc.IndexOf( block[0] );
						index--;
						block.Insert( 0, points[index] );
					}
					if (i < points.Length)
					{
						block.Add( points[i] );
					}
				}
				DataPoint[] pts = new DataPoint[ block.Count ];
				block.CopyTo(pts);
				count++;
			}
			return (PrimitiveCollection[])ar.ToArray( typeof( PrimitiveCollection ) );
		}
	}
}
