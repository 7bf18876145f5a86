/*
 * Builds the scene primitives for column charts: one box per data cell, either side by side in
 * groups per row or stacked into one column per row, with optional text labels and markers for
 * empty cells. FillSceneGraph picks the stacked or the grouped path. Each path sets the X axis
 * range to the slots it needs when the range type is automatic or custom, maps cells to pixel
 * boxes, and styles them with GetBoxPE or the empty appearance. When null cells must be
 * interpolated, a row's boxes first pass through InterpolatePrimitives, which reads the
 * NullHandling value that both paths copy from the column appearance before their loops. The
 * static helpers compute row sums and their extremes for the stacked scaling.
 */
#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Text;

using Infragistics.UltraChart.Shared;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Shared.Events;

using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;

using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Layout;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Data;

using Keys = Infragistics.UltraChart.Resources.DefaultConstants;
using LayerIDs = Infragistics.UltraChart.Core.ChartLayerIDConstants;
	#endregion // Using directives

namespace Infragistics.UltraChart.Core.Layers
{
	public class ColumnLayer : ChartLayer
	{

		/// <summary>
		/// Read from the stack appearance on each stacked fill; Complete stretches every column
		/// toward the largest row total.
		/// </summary>
		private StackStyle stackStyle;
		private delegate string getLayerID();
		/// <summary>
		/// Chosen once in the constructor and called by the LayerID getter.
		/// </summary>
		private getLayerID goGetLayerID;
		// Added overridden interpolate primitives for Stacked column chart.
		protected override Primitives.PrimitiveCollection InterpolatePrimitives( Primitives.PrimitiveCollection primitives,
														Type type )
		{
			// Stacked boxes carry running totals as values, so this path turns them back into
			// per-cell amounts, interpolates those, and rebuilds the boxes one on top of another;
			// other layers use the base behavior.
			if ( this.Stacked )
			{
				// First calculate the interpolation values.
				ArrayList nullValueIndices = new ArrayList();
				Primitives.PrimitiveCollection prims = new Primitives.PrimitiveCollection( );
				InterpolateValuesEventArgs interpolateValuesArg = new InterpolateValuesEventArgs();
				interpolateValuesArg.Values = new object[ primitives.Count ];
				double dVal = 0, dSVal = 0;

				
				for ( int i = 0; i < primitives.Count; i++ )
				{
					if ( primitives[i] == null || primitives[i].Value == null )
						nullValueIndices.Add( i );
					else 
					{
						// A cell's own amount is its running total minus the previous non-null
						// total, e.g. totals 3, 5, 9 give 3, 2, 4. A value that does not parse
						// leaves 0 through TryParse.
						double.TryParse( primitives[i].Value.ToString(), NumberStyles.Any, null, out dVal );
						interpolateValuesArg.Values.SetValue( dVal - dSVal, i );

						double.TryParse( primitives[i].Value.ToString(), NumberStyles.Any, null, out dSVal );
					}
				}

				// Null positions are handed over as an int array so the interpolation knows which
				// slots to fill.
				interpolateValuesArg.NullValueIndices = new int[ nullValueIndices.Count ];
				nullValueIndices.CopyTo( interpolateValuesArg.NullValueIndices );
				interpolateValuesArg.Type = type;
				
				// InterpolateCustom raises the chart's interpolate event so handler code fills the
				// values; every other setting uses the built-in simple interpolation.
				switch ( this.NullHandling )
				{
					case NullHandling.InterpolateCustom:
						ChartComponent.OnInterpolateValues( interpolateValuesArg );
						break;
					case NullHandling.InterpolateSimple:
					default:
						interpolateValuesArg.Values = InterpolateSimple( interpolateValuesArg );
						break;
				}

				// Now create Stacked Column Chart primitives.
				//
				IAdvanceAxis yAxis = this.Grid["Y"] as IAdvanceAxis;
				// True when the data maximum is above zero; then boxes stack upward from the zero
				// line, each box's top becoming the next box's bottom. Otherwise boxes stack
				// downward, each bottom becoming the next top.
				bool dataIsNegative = this.data.GetDataMax() > 0;
				// Running pixel edge of the stack, starting at the zero line.
				double yPixelSt = yAxis.Map( yAxis.Zero );

				for ( int i = 0; i < primitives.Count; i++ )
				{
					Box pos_box = primitives[i] as Box;
					Box box;
					double height = 0, dH = 0;
					

					if ( dataIsNegative )
					{
						// Example: zero at pixel 300 and an amount mapping to 260 give height 40,
						// so the box spans 260 to 300 and the next box ends at 260.
						height = yAxis.Map( yAxis.Zero ) - yAxis.Map( interpolateValuesArg.Values.GetValue( i ) );
						dH = yPixelSt - height;
						yPixelSt = dH;
					}
					else
					{
						height = yAxis.Map( interpolateValuesArg.Values.GetValue( i ) ) - yAxis.Map( yAxis.Zero );
						dH = yPixelSt;
						yPixelSt = dH + height;
					}

					// The rebuilt box keeps the original's left edge, width and data identity;
					// only its vertical extent comes from the interpolated amount.
					box = new Box( new Rectangle( pos_box.rect.Left, (int)dH, pos_box.rect.Width, (int)height ) );
					box.Row = pos_box.Row;
					box.Column = pos_box.Column;
					box.AccumulatedElementsValue = pos_box.AccumulatedElementsValue;
					box.Value = pos_box.Value;
					box.lineStyle = pos_box.lineStyle;
					box.PE = pos_box.PE;
					box.Chart = pos_box.Chart;
					box.Layer = pos_box.Layer;

					box.Empty = pos_box.Empty;

					// Empty boxes are drawn with skin caps only.
					if ( pos_box.Empty )
						box.Caps = PCaps.Skin;
					else
						box.Caps = pos_box.Caps;

					prims.Add( box );
				}

				return prims;
			}
			else
				return base.InterpolatePrimitives( primitives, type );
		}

		/// <summary>
		/// A null core or any chart type other than ColumnLineChart keeps the standard ID lookup;
		/// ColumnLineChart uses the fixed hybrid ID.
		/// </summary>
		public ColumnLayer(IChartComponent component, ChartCore core) 
			: base(component, core)
		{
            // Capture the appropriate delegate based on the type of chart we are currently created for
            //
            this.goGetLayerID = new getLayerID(this.getLayerStandardID);

            if (core != null && core.ChartType == ChartType.ColumnLineChart)
                this.goGetLayerID = new getLayerID(this.getLayerHybridID);
		}


		/// <summary>
		/// After base validation passes, stacked data with both negative and positive values is
		/// rejected, since the stacked path grows every column in one direction from one baseline;
		/// any other data that passed the base check is valid.
		/// </summary>
		protected override void ValidateDataForChart()
		{
			base.ValidateDataForChart();
			if (this.dataIsValid)
			{
				ColumnChartAppearance cAppearance = (ColumnChartAppearance)component.GetChartAppearance(ChartAppearanceTypes.Column);
				double dataMin = this.data.GetDataMin();
				double dataMax = this.data.GetDataMax();
				if (this.Stacked && dataMin < 0 && dataMax > 0)
					this.dataIsValid = false;
				else
					this.dataIsValid = true;
			}
		}

		/// <summary>
		/// Column and stacked column charts read the column appearance directly; other chart types,
		/// such as the column-line hybrid, read the column part of the column-line appearance, and
		/// both results are cast to ColumnChartAppearance by the fill paths.
		/// </summary>
		public override ChartAppearance GetAppearance()
		{
            if (this.Core.ChartType == ChartType.ColumnChart ||
                this.Core.ChartType == ChartType.StackColumnChart)
				return component.GetChartAppearance(ChartAppearanceTypes.Column);
			else
				return ((ColumnLineChartAppearance)component.GetChartAppearance(ChartAppearanceTypes.ColumnLine)).Column;
		}

		/// <summary>
		/// The stacked choice mirrors ValidateDataForChart, whose only stacked-specific rejection
		/// is mixed-sign data.
		/// </summary>
		public override string GetDataInvalidMessage()
		{
			ColumnChartAppearance cAppearance = (ColumnChartAppearance)component.GetChartAppearance(ChartAppearanceTypes.Column);
			if (this.Stacked)
				return string.Format( SR.GetString( "SR_1030" ), "Column" );

			return SR.GetString("SR_1012");
        }


        #region LayerID

        /// <summary>
        /// The getter goes through the delegate picked in the constructor, so for ColumnLineChart
        /// it returns "00" whatever was set; the setter stores into the base ID in every case.
        /// </summary>
        public override string LayerID
        {
            get { return this.goGetLayerID(); }
            set { base.LayerID = value; }
        }

        #region getLayerStandardID

        private string getLayerStandardID()
        {
            return base.LayerID;
        }

        #endregion // getLayerStandardID

        #region getLayerHybridID

        private string getLayerHybridID()
        {
            return "00";
        }

        #endregion // getLayerHybridID

        #endregion // LayerID

        /// <summary>
        /// Both paths call the base fill first and then add their own boxes.
        /// </summary>
        public override void FillSceneGraph(SceneGraph scene)
		{
			if (this.Stacked)
			{
				this.FillSceneGraphStacked(scene);
			}
			else
			{
				this.FillSceneGraphRegularAdvance(scene);
			}
		}

	

		

		/// <summary>
		/// Draws one column per data row at X slot k plus the spacing gathered so far, stacking
		/// that row's cells from the baseline with heights taken from running totals, so each box's
		/// Value is the total up to and including its cell.
		/// </summary>
		private void FillSceneGraphStacked(SceneGraph scene)
		{
			base.FillSceneGraph(scene);
			DataAppearance dAppearance = (DataAppearance)component.GetChartAppearance(ChartAppearanceTypes.Data);

			double minData = dAppearance.MinValue;
			double maxData = dAppearance.MaxValue;
			bool useMinMax = dAppearance.UseMinMax;
			ColumnChartAppearance cAppearance = (ColumnChartAppearance)this.GetAppearance();
			this.NullHandling = cAppearance.NullHandling;		

			StackAppearance gAppearance = (StackAppearance)component.GetChartAppearance(ChartAppearanceTypes.Stack);
			stackStyle = gAppearance.StackStyle;

			float value ;

			double stackedMin = data.GetDataMin();
			// Largest row sum, never below zero; an all-negative data set gives 0 here.
			double stackedMax = getStackedMaxSeries(this.data);			

			IAdvanceAxis x = (IAdvanceAxis)this.Grid[ "X" ];
			IAdvanceAxis y = (IAdvanceAxis)this.Grid[ "Y" ];

			int seriesCount = this.data.GetRowCount();
			int groupCount = this.data.GetColumnCount();

			int columnSpacingAroundSeries = cAppearance.ColumnSpacing;

			// One slot per series plus the spacing slots between them, e.g. 3 series with spacing
			// 1 need 5 slots.
			int max = seriesCount + (seriesCount - 1) * columnSpacingAroundSeries;

			switch ( x.RangeType )
			{
				case AxisRangeType.Automatic:
					x.Maximum = max;
					x.Minimum = x.Zero;
					break;
				case AxisRangeType.Custom:
					int rangeMinimum = 0;
					int rangeStart = 0;
					// A custom range is counted in series: each full seriesCount over the limit
					// moves the start or end one series further. A RangeMin or RangeMax of any
					// type other than double or int counts as 0.
					if ( x.RangeMin is double )
						rangeMinimum = (int)((double)x.RangeMin);
					else if ( x.RangeMin is int )
						rangeMinimum = (int)x.RangeMin;

					while ( rangeMinimum > seriesCount )
					{
						rangeStart++;
						rangeMinimum -= seriesCount;
					}

					int rangeEnd = seriesCount - 1;

					int rangeMaximum = 0;

					if ( x.RangeMax is double )
						rangeMaximum = (int)((double)x.RangeMax);
					else if ( x.RangeMax is int )
						rangeMaximum = (int)x.RangeMax;

					while ( rangeMaximum > seriesCount )
					{
						rangeEnd++;
						rangeMaximum -= seriesCount;
					}

					// Example: 3 series, spacing 1, RangeMin 0 and RangeMax 7 give rangeStart 0
					// and rangeEnd 4 (7 loses 3 twice), so newMax is 1 times 4 plus 5, which is 9.
					int newMax = cAppearance.ColumnSpacing * ( rangeEnd - rangeStart );
					newMax += rangeEnd - rangeStart + 1;
					
					x.Maximum = newMax;	
					x.Minimum = x.Zero;
					
					break;
			}

			int pixeloffset = 0;

			// For complete stacks of data with no positive values, the scale runs from the data
			// maximum down to the most negative row sum.
			if(this.stackStyle == StackStyle.Complete)			
			{//complete
				if (this.data.GetDataMax() <= 0 && this.data.GetDataMin() <= 0)
				{
					stackedMax = this.data.GetDataMax();
					stackedMin = getStackedMinNegativeSeries(this.data);
				}
			}
			double zeroBaseValue = 0;

			if( stackedMax < 0 )
				zeroBaseValue = stackedMax;
			else if( stackedMin > 0 )
				zeroBaseValue = stackedMin;


			Point zeroPoint = new Point ((int)x.Map(1), (int)y.Map(zeroBaseValue));


			for (int k=0; k<seriesCount; k++)//columndata
			{
				PrimitiveCollection prims = new PrimitiveCollection();

				value = 0;
				double fractionHeight = 1;
				float rowSum = getStackedValueForColumnSeries(this.data, k);
				// stackedMax decides the direction for every series; the branch below pins the
				// other end of the range to 0, and that change persists into later iterations.
				bool isPositive = stackedMax > 0;
				if(isPositive)
				{
					stackedMin = 0;
					if(this.stackStyle == StackStyle.Complete)
					{
						((IScrollScaleWindow)y).Minimum = stackedMin;
						// Complete style stretches each row to the largest row sum, e.g. max 100
						// and a row sum of 50 gives fraction 2. A row summing to zero keeps
						// fraction 1.
						if (rowSum != 0)
							fractionHeight = stackedMax / rowSum;							
					}
				}
				else 
				{
					stackedMax = 0;
					if(this.stackStyle == StackStyle.Complete)
					{
						((IScrollScaleWindow)y).Maximum = stackedMax;
						// Example: a most negative row sum of -80 and this row's sum of -40 give
						// fraction 2.
						if (rowSum != 0)
							fractionHeight = getStackedMinNegativeSeries(this.data) / rowSum;
					}
				}

				// Series k occupies the slot from k plus the gathered spacing to one unit further;
				// radius is that slot's width in pixels.
				int spos = (int)x.Map(k + pixeloffset);
				int enpos = (int)x.Map(k + pixeloffset + 1);
				int radius = enpos - spos;

				int height1, height2;
				// Both edges start at the pixel of the Y minimum for upward stacks and of the Y
				// maximum for downward ones.
				if(stackedMax > 0)
					height1 = height2 = (int)y.MapMinimum;
				else
					height1 = height2 = (int)y.MapMaximum;

				bool interpolateValues = false;
				for(int i=0; i < groupCount; i++)//rowdata
				{

					// The raw cell value stays in val for the label tag, while value accumulates
					// the running total.
					double val = data.GetValue(k, i);
					object objValue = data.GetObjectValue(k, i);
                    
					if (objValue == null)
                    {
						switch (this.NullHandling)
						{
							case NullHandling.Zero:
								this.EmptyValues = true;								
								break;
							case NullHandling.InterpolateSimple:
							case NullHandling.InterpolateCustom:
								this.EmptyValues = interpolateValues = true;
								break;
						}
                    }
					value = (float)val + value;
			
					// While the running total is negative, the previous bottom edge becomes this
					// box's top and the new total sets its bottom; otherwise the previous top
					// becomes this box's bottom and the new total sets its top.
					if(value < 0)
					{
						height2 = height1;						
						height1= (int)y.Map(value * fractionHeight);						
					}
					else
					{
						height1 = height2;
						// Totals are scaled by fractionHeight, as negative totals are above.
						height2 = (int)y.Map(value * fractionHeight);
					}

					Box box = null;
					if(value > 0)
						box = new Box(new Point( spos, height2), radius, height1 - height2);
					else
						box = new Box(new Point( spos, height2), radius, height1 - height2);

					// Null cells become empty boxes with no value so the interpolation and
					// empty-appearance steps can find them.
					if (objValue == null)
					{
						box.Empty = true;
						box.Value = null;
						box.Caps = PCaps.Skin;
					}
					else
					{
						// The stored value is the running total, not the cell's own amount;
						// InterpolatePrimitives relies on this.
						box.Value = value;
						box.Caps = PCaps.All;
					}

					box.Row = k;
					box.Column = i;
					box.Chart = this.ChartCore.ChartType;
					box.Layer = this;

					if (box.Tags == null)
						box.Tags = new Hashtable();

					// The raw cell value is tagged so putText can expose it to label formatting as
					// DATA_VALUE_ITEM.
					box.Tags.Add( "DATA_VALUE_ITEM" , val );
					box.Path = this.Path;

					// Every box in the column carries the full row sum.
					box.AccumulatedElementsValue = ColumnLayer.getStackedValueForColumnSeries(this.data, k);
					prims.Add(box); 				
				}
			
				// Boxes are rebuilt from interpolated amounts only when a null cell was met under
				// an interpolating null handling.
				if( interpolateValues )
				{
					prims = InterpolatePrimitives(prims, typeof(double) );
				}
				IEnumerator primEnum = prims.GetEnumerator();

				// With a min/max filter the whole column is added only when its final total lies
				// in the range, and no chart text is placed; otherwise each box is added followed
				// by the labels whose row and column match.
				if(useMinMax)
				{
					bool rangeMatched = minData <= value && maxData >= value;

					if ( rangeMatched )
					{
						foreach( Box box in prims )
						{
							scene.Add(box);
						}
					}
				}
				else
					while(primEnum.MoveNext())
					{
						Box box = (Box)primEnum.Current;

						scene.Add(box);

						for(int j=0; j<cAppearance.ChartText.Count; ++j)
						{
							if(cAppearance.ChartText[j].Match(box.Row, box.Column) && cAppearance.ChartText[j].Visible)
								putText(box, scene, cAppearance.ChartText[j]);
						}
					}

                // Fill and caps are assigned here, after the boxes were added to the scene, and
                // replace the caps set while building.
                EmptyAppearance ea = ChartComponent.GetChartAppearance(ChartAppearanceTypes.Empty) as EmptyAppearance;

				foreach(Box box in prims)
				{
					// Empty boxes take the empty appearance's fill when enabled, otherwise the
					// color model fill, and an enabled point marker sits at the top centre of
					// upward columns or the bottom centre of downward ones. Under DontPlot, empty
					// boxes are styled like normal ones.
					if(ea != null && box.Empty && this.NullHandling != NullHandling.DontPlot)
					{
						if(ea.EnablePE)
							box.PE = ea.PE;
						else
							box.PE = GetBoxPE(box);

						if(ea.EnableLineStyle)
							box.lineStyle = ea.LineStyle;

						if ( ea.PointStyle != null && ea.EnablePoint )
						{	
							int pointPosition;

							if ( isPositive )
								pointPosition = box.rect.Top;
							else
								pointPosition = box.rect.Bottom;

							DataPoint point = new DataPoint( box.rect.X + box.rect.Width / 2, pointPosition );
							PointSet pointSet;

							if ( ea.PointStyle.Icon == PointIcon.Character )
							{
								pointSet = new PointSet( new DataPoint[]{point}, ea.PointStyle.CharacterFont, ea.PointStyle.Character );
							}
							else
							{
								pointSet = new PointSet( new DataPoint[]{point}, ea.PointStyle.Icon, ea.PointStyle.IconSize );
							}
							pointSet.PE = ea.PointPE;
							scene.Add(pointSet);
						}

						box.Caps = PCaps.Skin;
					}
					else
					{
						box.PE = GetBoxPE(box);
						box.Caps = PCaps.All;
					}
				}
				prims.Clear();
				// The next series starts ColumnSpacing slots further right, matching the slot
				// count computed for the axis.
				pixeloffset += columnSpacingAroundSeries;
			}
		}

	

		/// <summary>
		/// Builds a solid fill from the color model for the box's row, column and value; a null or
		/// unparsable value counts as 0. Each color's alpha is used as its opacity.
		/// </summary>
		private PaintElement GetBoxPE(Box box)
		{
			PaintElement pe = new PaintElement();
			pe.ElementType = PaintElementType.SolidFill;
                            
			double val = 0;
			if ( box.Value != null )
				double.TryParse( box.Value.ToString(), NumberStyles.Any, null, out val );

			Color lineColor = ChartColorModel.getOutlineColor(box.Row, box.Column, val);
			Color fillColor = ChartColorModel.getFillColor(box.Row, box.Column, val);
                        
			pe.Stroke = lineColor;
			pe.StrokeOpacity = lineColor.A;
			pe.Fill = fillColor;
			pe.FillOpacity = fillColor.A;
			return pe;
		}

		#region FillSceneGraphRegularAdvance

		/// <summary>
		/// Lays out every cell of every row side by side: cell j of row i sits at slot i times cols
		/// plus j, plus the spacing gathered so far, which grows by ColumnSpacing between cells and
		/// by SeriesSpacing between rows.
		/// </summary>
		private void FillSceneGraphRegularAdvance(SceneGraph scene)
		{
			base.FillSceneGraph(scene);
			DataAppearance dAppearance = (DataAppearance)component.GetChartAppearance(ChartAppearanceTypes.Data);
			ColumnChartAppearance cAppearance = (ColumnChartAppearance)this.GetAppearance();
			this.NullHandling = cAppearance.NullHandling;

			double dataMin = dAppearance.MinValue;
			double dataMax = dAppearance.MaxValue;
			bool useMinMax = dAppearance.UseMinMax;

			IAdvanceAxis x = (IAdvanceAxis)this.Grid["X"];
			IAdvanceAxis y = (IAdvanceAxis)this.Grid["Y"];

			int rows = data.GetRowCount();
			int cols = data.GetColumnCount();

			int seriesSpacing = cAppearance.SeriesSpacing;
			int colSpacing = cAppearance.ColumnSpacing;
			// Example: 2 rows, 3 columns and both spacings 1 give 6 + 1 + 4 = 11 slots; row 0 uses
			// slots 0, 2, 4 and row 1 uses 6, 8, 10.
			int max = rows * cols + (rows - 1) * seriesSpacing + (cols - 1) * colSpacing * rows;

			switch ( x.RangeType )
			{
				case AxisRangeType.Automatic:
					x.Maximum = max;
					x.Minimum = 0;
					break;
				case AxisRangeType.Custom:
					x.Maximum = x.RangeMax;
					x.Minimum = x.RangeMin;
					break;
			}

			double value = 0;
			object objValue = null;
			int pixelOffset = 0;
			// Rounded zero-line pixel; boxes grow up or down from it.
			int pixelHeight = (int)System.Math.Round(y.Map(y.Zero));
			

			for(int i = 0; i < rows; i++)
			{
				objValue = null;
				PrimitiveCollection prims = new PrimitiveCollection();
				PrimitiveCollection boundParent = new PrimitiveCollection();
				
				object[] vals = new object[cols];
				bool interpolateValues = false;

				for(int j = 0; j < cols; j++)
				{
					int pos = i * cols + j;

					// A cell is drawn when either edge of its slot is visible on the X axis;
					// hidden cells still advance the spacing below.
					if(x.ItemVisible(pos + 1 + pixelOffset) ||
						x.ItemVisible(pos + pixelOffset))
					{
						int spos = (int)System.Math.Round(x.Map((double)(pos + pixelOffset)));
						int enpos = (int)System.Math.Round(x.Map((double)(pos + pixelOffset + 1)));

						objValue = data.GetObjectValue(i, j);
						vals[j] = objValue;
						value = 0;

						if ( objValue == null )
						{
							switch (this.NullHandling)
							{
								case NullHandling.DontPlot:	
									// The spacing increment is applied before continue, so later
									// cells in the row stay aligned.
									if ( j != cols - 1 )
										pixelOffset += colSpacing;
									continue;
								// Under Zero and the interpolation modes the box is built at 0 and
								// marked empty; under interpolation it is replaced later by
								// InterpolatePrimitives.
								case NullHandling.Zero:
									this.EmptyValues = true;								
									value = 0d;
									break;
								case NullHandling.InterpolateSimple:
								case NullHandling.InterpolateCustom:
									this.EmptyValues = interpolateValues = true;
									break;
							}
						}
						else
						{
							value = data.GetValue(i, j);
						}
						int ht = (int)System.Math.Round(y.Map(value));

					
						Box box = null;
						// A larger pixel means the value is below zero, so the box hangs from the
						// zero line; otherwise it rises to it. The zero edge is clamped to the
						// inner bounds, e.g. zero at 350, innerBounds.Bottom 300 and ht 200 give a
						// box from 200 to 300.
						if(ht>pixelHeight)
							box = new Box(new Rectangle(spos,Math.Max(pixelHeight, this.innerBounds.Top),enpos-spos, ht-Math.Max(pixelHeight, this.innerBounds.Top)));
						else
							box = new Box(new Rectangle(spos, ht, enpos-spos, Math.Min(pixelHeight, this.innerBounds.Bottom)-ht));

						if ( objValue == null )
						{
							box.Empty = true;
							box.Value = null;
						}
						else
						{
							box.Value = value;
						}

						box.Row = i;
						box.Column = j;
						box.Chart = this.ChartCore.ChartType;
						box.Layer = this;

						// The min/max filter drops single out-of-range boxes, but their labels are
						// still placed.
						if (useMinMax)
						{
							if (dataMin <= value && dataMax >= value)
								boundParent.Add(box);
						}
						else
							boundParent.Add(box);

						// Labels go to a separate collection that is added to the scene after all
						// of the row's boxes.
						for(int j2=0; j2<cAppearance.ChartText.Count; ++j2)
						{
							if(cAppearance.ChartText[j2].Match(i, j) && cAppearance.ChartText[j2].Visible)
								putText(box, prims, cAppearance.ChartText[j2]);
						}
					}

					if ( j != cols - 1 )
						pixelOffset += colSpacing;

				}
				
				if ( interpolateValues )
				{
					// This layer is unstacked here, so InterpolatePrimitives falls through to the
					// base implementation.
					boundParent = this.InterpolatePrimitives( boundParent, typeof( double ) );
				}

				EmptyAppearance ea = ChartComponent.GetChartAppearance(ChartAppearanceTypes.Empty) as EmptyAppearance;
				foreach(Primitive p in boundParent)
				{
					Box box = p as Box;
					
					if(box != null)
					{
						if(ea != null && box.Empty)
						{
							if(ea.EnablePE)
								box.PE = ea.PE;
							else
								box.PE = GetBoxPE(box);

							if(ea.EnableLineStyle)
								box.lineStyle = ea.LineStyle;

							if ( ea.PointStyle != null && ea.EnablePoint )
							{	
								int pointPosition;

								// A box starting at or below the zero line is a negative column,
								// so its marker goes on the bottom edge; otherwise on the top.
								if ( box.rect.Y >= System.Math.Floor( y.Map( y.Zero ) ) )
									pointPosition = box.rect.Bottom;
								else
									pointPosition = box.rect.Top;

								DataPoint point = new DataPoint( box.rect.X + box.rect.Width / 2, pointPosition );
								PointSet pointSet;

								if ( ea.PointStyle.Icon == PointIcon.Character )
								{
									pointSet = new PointSet( new DataPoint[]{point}, ea.PointStyle.CharacterFont, ea.PointStyle.Character );
								}
								else
								{
									pointSet = new PointSet( new DataPoint[]{point}, ea.PointStyle.Icon, ea.PointStyle.IconSize );
								}
								pointSet.PE = ea.PointPE;
								scene.Add(pointSet);
							}

							box.Caps = PCaps.Skin;
						}
						else
						{
							box.PE = GetBoxPE(box);
							box.Caps = PCaps.All;
						}
					}
				}

				scene.AddRange((Infragistics.UltraChart.Core.Primitives.Primitive[])boundParent.ToArray(typeof(Primitive)));
				scene.AddRange((Infragistics.UltraChart.Core.Primitives.Primitive[])prims.ToArray(typeof(Primitive)));

				// Rows are separated by SeriesSpacing slots on top of the column spacing already
				// added.
				pixelOffset += seriesSpacing;
			}
		}

		#endregion // FillSceneGraphRegularAdvance

		#region putText

		/// <summary>
		/// Publishes the box's value, and its raw cell value when tagged, to the chart environment,
		/// formats ItemFormatString against it, and adds a text primitive anchored at the top
		/// centre of the box with the appearance's font, color and alignment. The target list is
		/// the scene in the stacked path and the label collection in the grouped path.
		/// </summary>
		private void putText(Box b1, System.Collections.IList scene, ChartTextAppearance chartTextAppearance)
		{
			int x = 0;
			int y = 0;

			string itemFormatString = chartTextAppearance.ItemFormatString;

			this.ChartCore.Environment[Keys.ENV_DATA_VALUE] = b1.Value;
			if ( b1.Tags != null && b1.Tags.ContainsKey( "DATA_VALUE_ITEM" ) )
                this.ChartCore.Environment[ "DATA_VALUE_ITEM" ] = b1.Tags[ "DATA_VALUE_ITEM" ];

			// We should use the Environment to create the formatted label
			//
			string fmtValue = LabelFormatter.replaceKeywords(this.Core.Environment, itemFormatString);
			

			SizeF size = Platform.GetStringSizePixels(fmtValue, chartTextAppearance.ChartTextFont);
			int w = 	(int)size.Width;
			int h= 		(int)size.Height;

			LabelStyle labelStyle = new LabelStyle();
			labelStyle.Font = chartTextAppearance.ChartTextFont;
			labelStyle.FontColor = chartTextAppearance.FontColor;
			labelStyle.VerticalAlign = chartTextAppearance.VerticalAlign;
			labelStyle.HorizontalAlign = chartTextAppearance.HorizontalAlign;

			x = b1.rect.X + b1.rect.Width / 2;
			y = b1.rect.Y;

			Point p = new Point(x, y);
			Text text = new Text(p, fmtValue, labelStyle);
			scene.Add(text);
		}
		#endregion // putText

		/// <summary>
		/// Sum of all cells in one row, accumulated in float.
		/// </summary>
		internal static float getStackedValueForColumnSeries(IChartData data, int rowno)
		{
			float val = 0;
			for(int j=0; j<data.GetColumnCount(); j++)
			{
				val = (float)data.GetValue(rowno,j) + val;
			}
			return val;
		}

		/// <summary>
		/// Largest row sum, starting from 0, so it is never negative.
		/// </summary>
		internal static float getStackedMaxSeries(IChartData data)
		{
			float stackedMax = 0;
			float val = 0;
			for(int i=0; i<data.GetRowCount(); i++)
			{
				val = 0;							
				for(int j=0; j<data.GetColumnCount(); j++)
				{
					val = (float)data.GetValue(i,j) + val;
				}
				if(val>stackedMax)stackedMax = val;
			}
			return stackedMax;
		}

		/// <summary>
		/// Smallest row sum; seeding with the largest row sum means the result does not depend on
		/// signs, and it is 0 when there are no rows.
		/// </summary>
		internal static float getStackedMinSeries(IChartData data)
		{
			float stackedMax = getStackedMaxSeries(data);
			float val = 0;
			for(int i=0; i<data.GetRowCount(); i++)
			{
				val = 0;							
				for(int j=0; j<data.GetColumnCount(); j++)
				{
					val = (float)data.GetValue(i,j) + val;
				}
				if(val < stackedMax)stackedMax = val;
			}
			return stackedMax;
		}

		/// <summary>
		/// Smallest of the smallest cell and all row sums, e.g. rows {-2, -3} and {-1} give -5.
		/// </summary>
		internal static float getStackedMinNegativeSeries(IChartData data)
		{
			float stackedMin = (float)data.GetDataMin();
			float val = 0;
			for(int i=0; i<data.GetRowCount(); i++)
			{
				val = 0;							
				for(int j=0; j<data.GetColumnCount(); j++)
				{
					val = (float)data.GetValue(i,j) + val;
				}
				if(val < stackedMin)stackedMin = val;
			}
			return stackedMin;
		}

		/// <summary>
		/// Largest row sum, seeded with row 0's sum rather than 0, so all-negative data gives its
		/// least negative row sum, e.g. sums -5 and -1 give -1.
		/// </summary>
		internal static float getStackedMaxNegativeSeries(IChartData data)
		{
			float stackedMax = 0;
			int j;
			for(j=0; j<data.GetColumnCount(); j++)
			{
				stackedMax = (float)data.GetValue(0, j) + stackedMax;
			}
			float val = 0;
			for(int i=0; i<data.GetRowCount(); i++)
			{
				val = 0;							
				for(j=0; j<data.GetColumnCount(); j++)
				{
					val = (float)data.GetValue(i,j) + val;
				}
				if(val>stackedMax)stackedMax = val;
			}
			return stackedMax;
		}

       
	}

}
