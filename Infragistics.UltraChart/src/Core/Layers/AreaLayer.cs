using System;
using System.Drawing;
using System.Collections;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Data;

namespace Infragistics.UltraChart.Core.Layers
{
	/// <summary>
	/// Renders AreaCharts.
	/// </summary>
	public class AreaLayer : ChartLayer
	{

		protected float splineTension = 0;
		protected bool flatBottom = false;


		public AreaLayer(Infragistics.UltraChart.Resources.IChartComponent component, ChartCore core ) : base( component, core )
		{
		}

		/// <summary>
		/// Gets the ChartAppearance that this layer will use.
		/// </summary>
		public override ChartAppearance GetAppearance()
		{
			return this.component.GetChartAppearance( ChartAppearanceTypes.Area );
		}

		/// <summary>
		/// Need to validate some dependency properties for Stacked.
		/// </summary>
		public override string GetDataInvalidMessage()
		{
			if( this.Stacked )
			{
				double max = data.GetDataMin();
				double min = data.GetDataMax();
				// Stacking is accepted only when the data minimum and maximum share a sign (both
				// non-negative or both non-positive). Mixed signs get a different message.
				if( (min >= 0 && max >= 0) || ( min <= 0 && max <= 0) )
					return SR.GetString("SR_1007");
				else
					return SR.GetString("SR_1073");
			}

			return SR.GetString("SR_1007");
		}

		/// <summary>
		/// Fills the scene graph with primitives
		/// </summary>
		public override void FillSceneGraph( SceneGraph scene )
		{
			base.FillSceneGraph( scene );

			// get the appearance
			AreaChartAppearance appearance = (AreaChartAppearance)GetAppearance();

	

			// helpful object
			IAdvanceAxis xAxis = (IAdvanceAxis)this.Grid[ "X" ];
			IAdvanceAxis yAxis = (IAdvanceAxis)this.Grid[ "Y" ];

			LineStyle lineStyle = new LineStyle(appearance.LineStartCapStyle, appearance.LineEndCapStyle, appearance.LineDrawStyle);
			lineStyle.MidPointAnchors = appearance.MidPointAnchors;

			// get the nullhandlign for the chart
			this.NullHandling = appearance.NullHandling;

			// if it's a stacked area chart
			if( Stacked )
			{
				StackAppearance stackApp = this.ChartComponent.GetChartAppearance( ChartAppearanceTypes.Stack ) as StackAppearance;
				if( stackApp != null )
				{
					// The stacked renderer draws the whole chart, so the per-row path below must
					// not also run. Without a StackAppearance the chart falls through and draws
					// unstacked.
					FillSceneGraphStacked( this, stackApp.StackStyle, appearance.NullHandling, yAxis, xAxis, splineTension, scene, appearance.LineThickness, lineStyle );
					return;
				}
			}


			// helpful variables
			double minVal = data.GetDataMin();
			double maxVal = data.GetDataMax();

			// define the plane
			Point planeUL = outerBounds.Location;
			Point planeBR = new Point( outerBounds.Right, outerBounds.Bottom);

			// get the row and column count
			int rows = data.GetRowCount();
			int columns = data.GetColumnCount();
			// A single column still needs two x slots so the filled area has width. With columns
			// == 1 the baseline's far corner is placed at x = 1 instead of 0.
			int realColumns = ( columns == 1 ) ? 2 : columns;

			double val=0;

			// temp variables
			DataPoint point;

			object oVal=null;
			object oPrevVal=null, oNextVal=null;

			DataAppearance dataApp = (DataAppearance)ChartComponent.GetChartAppearance( ChartAppearanceTypes.Data );

			// for each row..
			for( int i = 0; i < rows; i++ )
			{
				oVal = null;

				// create a polyline to hold the points for the rows
				PrimitiveCollection pointsForLineUnderConstruction = new PrimitiveCollection();
				PrimitiveCollection plotedPoints = new PrimitiveCollection();
				bool fpoints = false;

				// for each column..
				for( int j = 0; j < columns; j++ )
				{
					

					oVal = data.GetObjectValue( i, j );
					val = 0d;

					if( oVal == null )
					{
						switch( this.NullHandling )
						{
							case NullHandling.DontPlot:
								// A DontPlot null creates no point and leaves oPrevVal unchanged.
								// The next point's "previous" value is then the last plotted
								// value, not the null.
								continue;
							case NullHandling.Zero:
								this.EmptyValues = true;
								val = 0d;
								break;
							case NullHandling.InterpolateSimple:
							case NullHandling.InterpolateCustom:
								this.EmptyValues = true;
								// Interpolation runs once for the whole row after the column loop,
								// not per point.
								fpoints = true;
								break;
						}
					}
					else
					{
						val = data.GetValue( i, j );
					}

					object prevObj = null;
					// The first column has no previous neighbour, so stale values from the prior
					// row are not carried over.
					if( j != 0 )
						prevObj = oPrevVal;

					oPrevVal = oVal;

					point = new DataPoint( Axis.dataToPointLinearPlane(0, columns-1, minVal, maxVal, planeUL, planeBR, j, val ) );

					// Out-of-range values are dropped from both collections when UseMinMax is on.
					// The same test must stay in step at both places, or the line and the area
					// will disagree.
					if( dataApp.UseMinMax == false || (val >= dataApp.MinValue && val <= dataApp.MaxValue ) )
					{
						plotedPoints.Add( point );
					}

					// handle the points
					if( oVal == null )
					{
						// An empty point sits at Point.Empty unless Zero handling gave it a real
						// value. It still keeps Skin so it can be styled as empty.
						point.Empty = true;
						if ( this.NullHandling == NullHandling.Zero )
						{
							point.point.X = (int) xAxis.Map( j );
							point.point.Y = (int) yAxis.Map( val );	// the pixel position of the current value on the y-axis
						}
						else
							point.point = Point.Empty;
						point.Caps = PCaps.Skin;
					}
					else
					{
						point.point.X = (int) xAxis.Map( j );
						point.point.Y = (int) yAxis.Map( val );	// the pixel position of the current value on the y-axis
						point.Caps = PCaps.HitTest | PCaps.Skin | PCaps.Tooltip;
					}

					point.Row = i;
					point.Column = j;
					point.Chart = this.ChartCore.ChartType;
					point.Layer = this;

					oNextVal = null;
					if( j < columns-1 )
						oNextVal = data.GetObjectValue( i, j + 1 );

					// The value is held as {previous, current, next} so labels and tooltips can
					// see the neighbours. putText reads element 1.
					point.Value = new Object[]{prevObj, oVal, oNextVal };

					if( dataApp.UseMinMax == false || (val >= dataApp.MinValue && val <= dataApp.MaxValue ) )
					{
						pointsForLineUnderConstruction.Add( point );
					}

					// handle the special case of 1 point.
					if( columns == 1 )
					{
						// For one column a twin point at x = 1 with the same value is added. A
						// lone value then renders as a flat band instead of a single point.
						DataPoint point2 = new DataPoint( Axis.dataToPointLinearPlane(0, columns, minVal, maxVal, planeUL, planeBR, 1, val ) );
						plotedPoints.Add( point2 );
						point2.point.X = (int) xAxis.Map( 1 );			// the pixel position of the current value in the x-axis
						point2.point.Y = (int) yAxis.Map( val );			// the pixel position of the current value on the y-axis
						point2.Row = i;
						point2.Column = j;
						point2.Caps = PCaps.HitTest | PCaps.Skin | PCaps.Tooltip;
						// In the single-column case the neighbours are cleared and the value is
						// stored as the double rather than the raw object.
						point.Value = new object[]{null,val, null};
						point2.Value = new object[]{null,val, null};
						point2.Chart = this.ChartCore.ChartType;
						point2.Layer = this;
						pointsForLineUnderConstruction.Add( point2 );
					}
				

					// handle the text on the chart
					for( int n = 0; n < appearance.ChartText.Count; n++ )
					{
						if( appearance.ChartText[n].Match( i, j ) && appearance.ChartText[n].Visible  )
						{
							this.putText( point, scene, appearance.ChartText[ n ] );
						}
					}

				}
				if( fpoints )
				{
					// Both lists are interpolated because the line and the polygon are built from
					// separate collections.
					pointsForLineUnderConstruction = InterpolatePrimitives( pointsForLineUnderConstruction, typeof(Double) );
					plotedPoints = InterpolatePrimitives( plotedPoints, typeof(Double) );

				}

				Polyline lineToRender = new Polyline(LineLayer.giveOnlyVisiblePoints( (DataPoint[])pointsForLineUnderConstruction.ToArray( typeof(DataPoint) ), xAxis ), lineStyle );
				lineToRender.PE.StrokeWidth = appearance.LineThickness;

	

				// The line must be rendered before the polygon. RenderPointsToScene clears the
				// collection it is given, so pointsForLineUnderConstruction is empty after this
				// call.
				this.RenderPointsToScene( appearance, scene, pointsForLineUnderConstruction, i, false );

				// getting the symbolic value to fill up the polgon.
				int zeroMapped = (int) yAxis.Map( yAxis.Zero);


				// create two points on the baseline
				DataPoint lastPoint = new DataPoint( Axis.dataToPointLinearPlane(0, realColumns - 1, minVal, maxVal, planeUL, planeBR, realColumns-1, 0 ) );
				lastPoint.point.X = (int) xAxis.Map( realColumns - 1 );
				lastPoint.point.Y = zeroMapped;
				DataPoint firstPoint = new DataPoint( Axis.dataToPointLinearPlane(0, columns - 1, minVal, maxVal, planeUL, planeBR, 0, 0) );
				firstPoint.point.X = (int) xAxis.Map( 0 );
				firstPoint.point.Y = zeroMapped;


				// The polygons are closed against zeroMapped, so each series is a region between
				// its values and the zero line.
				RenderPointsToScene( appearance, scene, plotedPoints, i, true, zeroMapped);
			}
		}

		internal override void putText( Infragistics.UltraChart.Core.Primitives.DataPoint dataPoint, SceneGraph scene, Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance chartTextAppearance )		
		{
			base.putText (dataPoint, scene, chartTextAppearance);

			string text = chartTextAppearance.ItemFormatString;

			if( dataPoint.Value is Object[] )
			{
				// The current value must be put in the environment before keyword replacement so
				// that the label format picks it up.
				this.ChartCore.Environment[ DefaultConstants.ENV_DATA_VALUE ] = ((Object[])dataPoint.Value)[1];
			}
			else
			{
				this.ChartCore.Environment[ DefaultConstants.ENV_DATA_VALUE ] = dataPoint.Value;
			}
			
			text = LabelFormatter.replaceKeywords( this.Core.Environment, text );

			SizeF sz = Platform.GetStringSizePixels(text, chartTextAppearance.ChartTextFont);

			LabelStyle labelStyle = new LabelStyle();
			labelStyle.Font = chartTextAppearance.ChartTextFont;
			labelStyle.FontColor = chartTextAppearance.FontColor;
			labelStyle.VerticalAlign = chartTextAppearance.VerticalAlign;
			labelStyle.HorizontalAlign = chartTextAppearance.HorizontalAlign;

			Text chartText = new Text( dataPoint.point, text, labelStyle );
			scene.Add( chartText );
		}

		
		PaintElement GetPolyPE( int row, AreaChartAppearance areaApp )
		{
			// calculate the diff in alpha
			int rows = data.GetRowCount();
			// Fill alpha is capped at 150 so stacked translucent areas stay see-through.
			int startAlpha = Math.Min( (int)ChartColorModel.getFillColor( 0, 0, 0 ).A, 150 );
			// Requires at least one row, since it divides by the row count. Example: source alpha
			// 255 gives start 150; with 4 rows, diff = 150 - (140 / 4) = 115, so the opacity used
			// is 150 - 115 = 35.
			int diff = startAlpha - (((startAlpha-10)/rows));
			int minAlpha = 10;
			if( diff <= minAlpha )
				diff = minAlpha;
	

			// each area on the chart will be transperant
			PaintElement pe = new PaintElement();
			pe.ElementType = PaintElementType.SolidFill;
			// The fill polygon has no outline; the separate line supplies the edge.
			pe.StrokeWidth = 0;
			pe.StrokeOpacity = 0;
			
			// decrement the alpha
			Color color = ChartColorModel.getFillColor( row, 0, 0 );
			color = Color.FromArgb( startAlpha, color.R, color.G, color.B );
			startAlpha -= diff;
			// Opacity never drops below 10, so an area never becomes fully invisible.
			if( startAlpha < minAlpha )
				startAlpha = minAlpha;

			pe.Fill = color;
			pe.FillOpacity = (byte)startAlpha;
			return pe;
		}

		PaintElement GetPE( int row, AreaChartAppearance areaApp )
		{
			PaintElement pe = new PaintElement();
			Color outlineColor = ChartColorModel.getOutlineColor( row, 0, ChartData.GetDataMaxRow(row) );
			Color fillColor = ChartColorModel.getFillColor( row, 0, ChartData.GetDataMaxRow(row) );
			pe.Stroke = outlineColor;
			pe.StrokeOpacity = outlineColor.A;
			pe.Fill = fillColor;
			pe.FillOpacity = fillColor.A;
			pe.StrokeWidth = areaApp.LineThickness;
			return pe;
		}

		LineStyle GetLineStyle( AreaChartAppearance areaApp )
		{
			LineStyle lineStyle = new LineStyle( areaApp.LineStartCapStyle, areaApp.LineEndCapStyle, areaApp.LineDrawStyle);
			lineStyle.MidPointAnchors = areaApp.MidPointAnchors;
			return lineStyle;
		}

		/// <summary>
		/// Styles a polygon, then adds it to the scene
		/// </summary>
		/// <param name="oly">The polygon to style.</param>
		/// <param name="row">The data row of the polygon.</param>
		/// <param name="empty">Whether the polygon covers null values.</param>
		/// <param name="scene">The scene to add the polygon to.</param>
		protected virtual void AddPolygonToScene( Polygon oly, int row, bool empty, SceneGraph scene )
		{
			AreaChartAppearance areaApp = GetAppearance() as AreaChartAppearance;

			if( empty )
			{
				EmptyAppearance emptyApp = this.ChartComponent.GetChartAppearance( ChartAppearanceTypes.Empty ) as EmptyAppearance;
				if( emptyApp != null && emptyApp.EnablePE )
				{
					oly.PE = emptyApp.PE.Clone();
				}
				else
				{
					oly.PE = GetPE( row, areaApp );
				}

				if( emptyApp.EnableLineStyle )
				{
					oly.lineStyle = emptyApp.LineStyle.Clone();
				}
				else
				{
					oly.lineStyle = GetLineStyle( areaApp );
				}
			}
			else
			{
				oly.PE = GetPolyPE( row, areaApp );
				oly.lineStyle = GetLineStyle( areaApp );
			}
			oly.flatBottom = flatBottom;
			oly.Caps = PCaps.Skin | PCaps.Tooltip;
			oly.Chart = this.ChartCore.ChartType;
			oly.Layer = this;
			// Row and Column both carry the series row, because an area primitive spans every
			// column.
			oly.Column = oly.Row = row;
			oly.Path = Path;

			if( areaApp is SplineAreaChartAppearance )
				oly.splineTension = ((SplineAreaChartAppearance)areaApp).SplineTension;

			scene.Add( oly );
		}

		/// <summary>
		/// Styles a line, then adds it to the scene
		/// </summary>
		/// <param name="line">The line to style.</param>
		/// <param name="row">The data row of the line.</param>
		/// <param name="empty">Whether the line covers null values.</param>
		/// <param name="scene">The scene to add the line to.</param>
		protected virtual void AddLineToScene( Polyline line, int row, bool empty, SceneGraph scene )
		{
			AreaChartAppearance areaApp = GetAppearance() as AreaChartAppearance;
			EmptyAppearance emptyApp = this.ChartComponent.GetChartAppearance( ChartAppearanceTypes.Empty ) as EmptyAppearance;
			if( empty )
			{
				if( emptyApp != null && emptyApp.EnablePE  )
				{
					line.PE = emptyApp.PE.Clone();
				}
				else
				{
					line.PE = GetPE( row, areaApp );
				}

				if( emptyApp.EnableLineStyle )
				{
					line.lineStyle = emptyApp.LineStyle.Clone();
				}
				else
				{
					line.lineStyle = GetLineStyle( areaApp );
				}

				// mark any NULL points as things to render differently.
				ArrayList points = new ArrayList();
				for( int index = 0; index < line.points.Length; index++ )
				{
					// Only positions that are both present and marked Empty are collected here.
					if( line.points[index] != null && line.points[index].Empty )
					{
						DataPoint dp = new DataPoint( line.points[index].point );
						points.Add( dp );
					}
				}

				line.Caps = PCaps.Skin;
			}
			else
			{
				line.Caps = PCaps.HitTest | PCaps.Skin | PCaps.Tooltip;
				line.PE = GetPE( row, areaApp );
				line.lineStyle = GetLineStyle( areaApp );
			}

			line.Chart = ChartType.AreaChart;
			line.splineTension = splineTension;
			line.Path = Path;
			line.Chart = this.ChartCore.ChartType;
			line.Layer = this;
			line.Row = line.Column = row;
			// add the line to canvas!
			scene.Add( line );

			// When enabled, markers are drawn only on the empty points of the line, on top of the
			// line itself.
			if( emptyApp != null && emptyApp.EnablePoint )
			{
				PrimitiveCollection collection = new PrimitiveCollection();
				foreach( DataPoint point in line.points )
				{
					if( point.Empty == false )
					{
						continue;
					}
					collection.Add( point );
				}
				PointSet set;
				if( emptyApp.PointStyle.Icon == PointIcon.Character )
				{
					 set = new PointSet( (DataPoint[])collection.ToArray( typeof(DataPoint) ),emptyApp.PointStyle.CharacterFont, emptyApp.PointStyle.Character);
				}
				else
				{
					set = new PointSet( (DataPoint[])collection.ToArray( typeof(DataPoint) ), emptyApp.PointStyle.Icon , emptyApp.PointStyle.IconSize );
				}
				set.PE = emptyApp.PointPE.Clone();
				scene.Add( set );
			}
		}

		/// <summary>
		/// Render the points specified in pointsForLineUnderConstruction to the scene
		/// </summary>
		/// <param name="areaApp">The area chart appearance.</param>
		/// <param name="scene">The scene to render to.</param>
		/// <param name="pointsForLineUnderConstruction">The points to render.</param>
		/// <param name="row">The data row of the points.</param>
		/// <param name="polygon">Whether to render polygons instead of lines.</param>
		private void RenderPointsToScene( AreaChartAppearance areaApp, SceneGraph scene, PrimitiveCollection pointsForLineUnderConstruction, int row,  bool polygon )
		{
			this.RenderPointsToScene( areaApp, scene, pointsForLineUnderConstruction, row,  polygon, 0 );		
		}

		/// <summary>
		/// Render the points specified in pointsForLineUnderConstruction to the scene
		/// </summary>
		/// <param name="areaApp">The area chart appearance.</param>
		/// <param name="scene">The scene to render to.</param>
		/// <param name="pointsForLineUnderConstruction">The points to render.</param>
		/// <param name="row">The data row of the points.</param>
		/// <param name="polygon">Whether to render polygons instead of lines.</param>
		/// <param name="baseLineMapped">The pixel position of the baseline.</param>
		protected virtual void RenderPointsToScene( AreaChartAppearance areaApp, SceneGraph scene, PrimitiveCollection pointsForLineUnderConstruction, int row,  bool polygon, int baseLineMapped )
		{
			if( pointsForLineUnderConstruction.Count > 0 )
			{

				DataPoint[] pointArray = (DataPoint[])pointsForLineUnderConstruction.ToArray( typeof(DataPoint) );
				LineStyle lineStyle = new LineStyle( areaApp.LineStartCapStyle, areaApp.LineEndCapStyle, areaApp.LineDrawStyle );
				lineStyle.MidPointAnchors = areaApp.MidPointAnchors;

				EmptyAppearance emptyApp = this.ChartComponent.GetChartAppearance( ChartAppearanceTypes.Empty ) as EmptyAppearance;
				if( emptyApp != null )
				{
					// Splitting into empty and non-empty runs only happens when the matching empty
					// styling is enabled: the line style for lines and the PE for polygons.
					// Otherwise the row is drawn as one piece.
					if( (emptyApp.EnableLineStyle && !polygon) || ( emptyApp.EnablePE && polygon ) )
					{
						int index = 0;
						int iteration = 0;
						ArrayList collections = new ArrayList();
						while( index < pointArray.Length )
						{
							PrimitiveCollection points = new PrimitiveCollection();
							collections.Add( points );
							// mark it as to whether it's a collection of null or non-null point
							bool isEmpty = pointArray[ index ].Empty;

							bool place = false;
							while( place == false )
							{
								// A run ends at the last point or where the Empty flag changes.
								// Each run is therefore all-empty or all-present.
								place = index == pointArray.Length - 1 || (pointArray[ index ].Empty != pointArray[ index + 1 ].Empty);
								points.Add( pointArray[ index++ ] );
							}

							if( isEmpty )
							{
								if( iteration > 0 )
								{
									// An empty run borrows the last point of the preceding run,
									// and the next point after it. The empty segment then joins
									// its neighbours without a gap. The first run has no
									// predecessor, hence the iteration test.
									int prev = pointsForLineUnderConstruction.IndexOf( points[ 0 ] ) - 1;
									points.Insert( 0, pointArray[ prev ] );
								}
								if( index < pointArray.Length )
								{
									points.Add( pointArray[ index ] );
								}
							}

							DataPoint[] pointsToRender = new DataPoint[points.Count];
							points.CopyTo( pointsToRender );
							// A single-point run cannot form a line or area and is skipped.
							if( points.Count != 1 )
							{
								if( polygon )
								{
									Polygon poly = new Polygon( GetPolygonPoints( pointsToRender, baseLineMapped ) );
									AddPolygonToScene( poly, row, isEmpty, scene );
								}
								else
								{
									Polyline line = new Polyline( pointsToRender );
									AddLineToScene( line, row, isEmpty, scene );
								}
							}
							iteration++;
						}
					}
					else
					{
						if( polygon )
						{
							Polygon poly = new Polygon( GetPolygonPoints( pointArray, baseLineMapped ) );
							AddPolygonToScene( poly, row, false, scene );
						}
						else
						{
							Polyline line = new Polyline( pointArray, lineStyle );
							AddLineToScene( line, row, false, scene );
						}
					}
				}
				else
				{
					if( polygon )
					{
						Polygon poly = new Polygon(GetPolygonPoints( pointArray, baseLineMapped ) );
						AddPolygonToScene( poly, row, false, scene );
					}
					else
					{
						Polyline line = new Polyline( pointArray, lineStyle );
						AddLineToScene( line, row, false, scene );
					}
				}
				// This empties the caller's collection, so callers must not reuse it afterwards.
				pointsForLineUnderConstruction.Clear();
			}
		}

		/// <summary>
		/// Gets the DataPoints and adds the baseline points to create the polygon primitives.
		/// </summary>
		/// <param name="points">The data points of the polygon.</param>
		/// <param name="baseLineMapped">The pixel position of the baseline.</param>
		/// <returns>The points of the closed polygon.</returns>
		protected virtual DataPoint[] GetPolygonPoints( DataPoint[] points, int baseLineMapped )
		{
			PrimitiveCollection pointsCollection = new PrimitiveCollection();
			pointsCollection.AddRange( points );
			DataPoint firstDP = pointsCollection[ 0 ] as DataPoint;
			DataPoint lastDP = pointsCollection[ pointsCollection.Count - 1 ]as DataPoint;
			if( firstDP != null && lastDP != null )
			{
				// The polygon is closed by dropping from the last point to the baseline and then
				// returning under the first point. Example: tops at x = 10 and 50 with baseline
				// 200 add (50,200) then (10,200).
				pointsCollection.Add( new DataPoint( lastDP.point.X, baseLineMapped ) );
				pointsCollection.Add( new DataPoint( firstDP.point.X, baseLineMapped ) );
			}
			return (DataPoint[])pointsCollection.ToArray( typeof(DataPoint));
		}

		/// <summary>
		/// Renders the stacked area chart.
		/// </summary>
		/// <param name="layer">The layer being rendered.</param>
		/// <param name="style">The stack style.</param>
		/// <param name="nullHandling">How null values are handled.</param>
		/// <param name="yAxis">The y axis.</param>
		/// <param name="xAxis">The x axis.</param>
		/// <param name="splineTension">The spline tension, or 0 for straight lines.</param>
		/// <param name="scene">The scene to render to.</param>
		/// <param name="lineThickness">The line thickness.</param>
		/// <param name="lineStyle">The line style.</param>
		internal static void FillSceneGraphStacked(ChartLayer layer, StackStyle style, NullHandling nullHandling, IAdvanceAxis yAxis, IAdvanceAxis xAxis, float splineTension, SceneGraph scene, int lineThickness, LineStyle lineStyle )
		{
			// get the cache of datapoints
			DataPoint[][] points = LineLayer.GetCachedStackedDataPoints( layer, yAxis, xAxis, null );

			// determine if we should use a polygon or just poly lines
			bool usePolygon = style == StackStyle.Normalized || style == StackStyle.Overlay;

			// iterate through the data
			foreach( DataPoint[] pointsList in points )
			{
				// convert all the primitives to spline points if necessary
				if( splineTension != 0f )
				{
					// Points are converted to spline points in place. TransposedPoint keeps the
					// original position for the restore below.
					LineLayer.GetSplinedPoints( pointsList, splineTension );
				}

				// break up the nulls if specified, or add to the next non-null primitive
				PrimitiveCollection pointCollection = AreaLayer.BreakUpNullsStacked( pointsList, usePolygon, splineTension != 0f );

				int zeroPixel = (int)yAxis.Map( yAxis.Zero );

				// iterate through each new set and create either polygons and polyines depending if Nulls are used
				foreach( Primitive primitive in pointCollection)
				{
					// convert the spline points back to the original points
					if( splineTension != 0f && primitive is IPlottable )
					{
						IPlottable ip = ((IPlottable)primitive);
						foreach( DataPoint point in ip.Points )
						{
							// Each spline point is put back to its transposed position before
							// drawing.
							if( point.TransposedPoint.IsEmpty == false )
							{
								point.point = point.TransposedPoint;
							}
						}

						if( primitive.Empty )
						{
							((Polyline)primitive).PE.StrokeWidth = lineThickness;
							((Polyline)primitive).lineStyle = lineStyle;
						}
						((IPlottable)primitive).Points[ 0 ].point.Y = zeroPixel;
						((IPlottable)primitive).Points[ ((IPlottable)primitive).Points.Length - 1 ].point.Y = zeroPixel;
					}
					else
					{
						// set other drawing properties
						if( primitive is Polygon )
						{
							// Each stacked primitive takes its paint from the first point of its
							// own series. Row is likewise set to that series index.
							primitive.PE = pointsList[ 0 ].PE.Clone();
							primitive.PE.StrokeWidth = 1;
							
							// handle the null points as needed
							// interpolated points are handled differently in the simple case.
							if( nullHandling == NullHandling.InterpolateSimple )
							{
								// Under simple interpolation, polygons with fewer than 10 points
								// (lines, fewer than 5) are drawn without lines, with a thick
								// white stroke and Skin caps only.
								if( ((Polygon)primitive).Points.Length < 10 )
								{
									((Polygon)primitive).NoLines = true;
									((Polygon)primitive).Caps = PCaps.Skin;
									primitive.PE.StrokeWidth = 5;
									primitive.PE.Stroke = Color.FromName( "White" );
								}
							}
							else
							{
								// For larger polygons the first point and the point 5 from the end
								// are pinned to the zero pixel.
								if( ((Polygon)primitive).Points.Length > 6 )
								{
									((Polygon)primitive).Points[ 0 ].point.Y = zeroPixel;
									((Polygon)primitive).Points[ ((Polygon)primitive).Points.Length - 5 ].point.Y = zeroPixel;
								}
							}
							((Polygon)primitive).lineStyle = lineStyle;
						}
						else if( primitive is Polyline )
						{
							primitive.PE = pointsList[ 0 ].PE.Clone();
							primitive.PE.StrokeWidth = lineThickness;

							// interpolated points are handled differently in the simple case.
							if( nullHandling == NullHandling.InterpolateSimple )
							{
								if( ((Polyline)primitive).Points.Length < 5 )
								{
									((Polyline)primitive).NoLines = true;
									((Polyline)primitive).Caps = PCaps.Skin;
									primitive.PE.StrokeWidth = 5;
									primitive.PE.Stroke = Color.FromName( "White" );
								}
							}
							((Polyline)primitive).lineStyle = lineStyle;
						}
						primitive.Chart = ChartType.AreaChart;
						primitive.Path = layer.Path;
						primitive.Row = Array.IndexOf( points, pointsList );
						primitive.Chart = layer.ChartCore.ChartType;
						primitive.Layer = layer;
					}

					// add it to the scene
					scene.Add(primitive);
				}
			}
		}

		/// <summary>
		/// Breaks up the nulls within the points array and returns the new primitives either wait polygons or polylines
		/// </summary>
		/// <param name="points">The stacked data points.</param>
		/// <param name="polygon">Whether to create polygons instead of polylines.</param>
		/// <param name="spline">Whether the points are spline points.</param>
		/// <returns>The created primitives.</returns>
		private static PrimitiveCollection BreakUpNullsStacked( DataPoint[] points, bool polygon, bool spline )
		{
			PrimitiveCollection collection = new PrimitiveCollection();

			// handle the spline case first, they go in pairs.
			if( spline )
			{
				PrimitiveCollection pointCollection1 = new PrimitiveCollection();
				PrimitiveCollection pointCollection2 = new PrimitiveCollection();
				for( int w = 0; w < points.Length; ++w )
				{
					pointCollection2.Add( points[ w ] );
					if( points[ w ].Empty == false )
						pointCollection1.Add( points[ w ] );
				}


				Primitive prim1;
				Primitive prim2;
				if( polygon )
				{
					prim1 = new Polygon( (DataPoint[])pointCollection1.ToArray( typeof(DataPoint) ) );
					prim2 = new Polygon( (DataPoint[])pointCollection2.ToArray( typeof(DataPoint) ) );
				}
				else
				{
					prim1 = new Polyline( (DataPoint[])pointCollection1.ToArray( typeof(DataPoint) ) );
					prim2 = new Polyline( (DataPoint[])pointCollection2.ToArray( typeof(DataPoint) ) );
				}
				prim2.Empty = true;
				prim1.Empty = false;
				collection.Add( prim2 );
				collection.Add( prim1 );
			}
			else
			{
				if( polygon )
				{
					// Only the first half of the array is scanned for runs. The second half holds
					// the matching lower edge in mirrored order.
					for( int index = 0; index < points.Length / 2; )
					{
						int startIndex = index;
						bool place = false;
						bool isEmpty = points[ index ].Empty;
						PrimitiveCollection pointCollection = new PrimitiveCollection();
						
						while( place == false )
						{
							pointCollection.Add( points[ index ] );
							// A run ends at the end of the first half or where the Empty flag
							// changes.
							place =  index == points.Length / 2 - 1 || points[ index ].Empty != points[ index + 1 ].Empty;
							index++;
						}

						int endIndex = index - 1;
						if( isEmpty )
						{
							// An empty run is widened by one point on each side, where neighbours
							// exist, so it overlaps the filled runs. The widening is tracked
							// through startIndex and endIndex.
							if( startIndex > 0 )
							{
								startIndex -= 1;
								pointCollection.Insert( 0, points[ startIndex ].Clone() );
							}

							// Comparing against half the length as a double keeps the bound right
							// when the array length is odd.
							if( index < points.Length/2.0d - 1 )
							{
								endIndex += 1;
								pointCollection.Add( points[ index ].Clone() );
							}
						}

						if( pointCollection.Count > 1 )
						{
							// The matching lower-edge points come from the mirror index Length - 2
							// - i. Example: length 10 with a run over 1..2 takes j = 6..7.
							for( int j = points.Length - 2 - endIndex; j <= points.Length - 2 - startIndex; j++ )
							{
								pointCollection.Add( points[ j ] );
							}
							
							// Re-adding the start point closes the polygon back at the top edge.
							if( startIndex >= 0 && startIndex < points.Length )
							{
								pointCollection.Add( points[ startIndex ] );
							}


							Polygon poly = new Polygon( (DataPoint[])pointCollection.ToArray( typeof(DataPoint) ) );
							poly.Empty = isEmpty;
							collection.Add( poly );
						}
					}
				}
				else
				{
					for( int f = 0; f < points.Length; )
					{
						PrimitiveCollection pointCollection = new PrimitiveCollection();
						bool isEmpty = points[ f ].Empty;
						bool place =false;
						while( place == false )
						{
							pointCollection.Add( points[ f ] );
							// The polyline case splits over the whole array, not half, since there
							// is no lower edge.
							place = f == points.Length -1 || points[ f ].Empty != points[ f + 1 ].Empty;
							f++;
						}

						if( isEmpty )
						{
							if( f - pointCollection.Count > 0 )
							{
								pointCollection.Insert( 0, points[ f - pointCollection.Count - 1 ].Clone() );
							}

							if( f < points.Length )
							{
								pointCollection.Add( points[ f ].Clone() );
							}
						}

						if( pointCollection.Count > 1 )
						{
							Polyline line = new Polyline( (DataPoint[])pointCollection.ToArray( typeof(DataPoint) ) );
							line.Empty = isEmpty;
							collection.Add( line );
						}
					}
				}
			}
			return collection;
		}

		/// <summary>
		/// Returns the largest column sum, but never less than 0. Example: column sums 3 and -2
		/// give 3; all-negative sums give 0.
		/// </summary>
		internal static double GetStackedMaxSeries( IChartData data )
		{
			double retVal =0;
			int columns = data.GetColumnCount();
			int rows = data.GetRowCount();
			for( int j = 0; j < columns; j++ )
			{
				// sum the columns
				double colSum = 0;
				for( int i = 0; i < rows; i++ )
				{
					colSum += data.GetValue(i, j);
				}

				retVal = Math.Max( retVal, colSum );
			}
			return retVal;
		}

		/// <summary>
		/// Returns the smallest column sum, but never more than 0, so an all-positive chart gives
		/// 0.
		/// </summary>
		internal static double GetStackedMinSeries( IChartData data )
		{
			double retVal =0;
			int columns = data.GetColumnCount();
			int rows = data.GetRowCount();
			for( int j = 0; j < columns; j++ )
			{
				// sum the columns
				double colSum = 0;
				for( int i = 0; i < rows; i++ )
				{
					colSum += data.GetValue(i, j);
				}

				retVal = Math.Min( retVal, colSum);
			}
			return retVal;
		}

		protected override void ValidateDataForChart()
		{
			base.ValidateDataForChart ();

			if( this.Stacked )
			{
				double max = data.GetDataMin();
				double min = data.GetDataMax();
				// For stacked charts, data whose minimum and maximum have different signs is
				// marked invalid.
				if( !((min >= 0 && max >= 0) || ( min <= 0 && max <= 0)) )
					this.dataIsValid = false;
			}
		}

	}
}
