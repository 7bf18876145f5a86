/*
 * Turns a chart's rows and columns of data into horizontal bar primitives, with values on the X
 * axis and item slots on the Y axis. FillSceneGraph picks one of two layouts. In the side-by-side
 * layout each cell gets its own slot and rows are split by series spacing. In the stacked layout
 * each row gets one slot and its cells are laid end to end as running totals. Both layouts handle
 * null cells by the appearance's NullHandling, run InterpolatePrimitives on a row that needs it,
 * colour boxes through GetBoxPE or the empty appearance, and place matching chart texts through
 * putText.
 */
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Shared.Events;
using System.Drawing;
using System.Collections;
using System;
using Infragistics.UltraChart.Core.Util;
using System.Globalization;

namespace Infragistics.UltraChart.Core.Layers
{
	public class BarLayer : ChartLayer
	{
		/// <summary>
		/// Copied from the stack appearance at the start of each stacked fill; Complete makes every
		/// row's total reach the end of the X axis.
		/// </summary>
		private StackStyle stackStyle;

		/// <summary>
		/// For stacked bars, rebuilds a row's boxes after missing values are filled in; other
		/// layouts use the base behaviour. Stacked boxes arrive holding running totals, so the
		/// method first differences them back into single values, lets the interpolation fill the
		/// gaps, then lays the boxes end to end again from the zero pixel.
		/// </summary>
		protected override PrimitiveCollection InterpolatePrimitives(PrimitiveCollection primitives, Type type)
		{
			if (this.Stacked)
			{
				ArrayList nullValueIndices = new ArrayList();
				PrimitiveCollection interpolatedPrimitives = new PrimitiveCollection();
				InterpolateValuesEventArgs ie = new InterpolateValuesEventArgs();
				ie.Values = new object[primitives.Count];
				double value1 = 0.0;
				double value2 = 0.0;
				// Each non-null entry gets its value minus the previous non-null running total,
				// and each null entry keeps an empty slot whose index is recorded. Example: values
				// 3, null, 9 give 3, null, 6. A value that fails to parse counts as 0, because
				// TryParse sets 0 on failure.
				for (int i = 0; i < primitives.Count; i++)
				{
					if (primitives[i] == null || primitives[i].Value == null)
					{
						nullValueIndices.Add(i);
					}
					else
					{
						double.TryParse(primitives[i].Value.ToString(), NumberStyles.Any, null, out value1);
						ie.Values.SetValue(value1 - value2, i);
						double.TryParse(primitives[i].Value.ToString(), NumberStyles.Any, null, out value2);
					}
				}
				ie.NullValueIndices = new int[nullValueIndices.Count];
				nullValueIndices.CopyTo(ie.NullValueIndices);
				ie.Type = type;
		
				// InterpolateCustom hands the values to the component's interpolation event; every
				// other mode uses the simple interpolation.
				switch (this.NullHandling)
				{
					case NullHandling.InterpolateCustom:
						this.ChartComponent.OnInterpolateValues(ie);
						break;
					default:
						ie.Values = InterpolateSimple(ie);
						break;
				}
				IAdvanceAxis xAxis = this.Grid["X"] as IAdvanceAxis;
				// The sign of the data maximum picks one stacking direction for all boxes;
				// ValidateDataForChart marks stacked data holding both signs as invalid.
				bool maxDataPositive = this.data.GetDataMax() > 0;
				double originStart = ((IMapWindow)xAxis).Map(xAxis.Zero);
				// Positive stacks grow rightward: each box starts where the last one ended, and
				// originStart moves to its right edge. Negative stacks grow leftward: distance is
				// the positive pixel width of a negative value, the box spans from originStart
				// minus distance to originStart, and originStart moves to its left edge. Example:
				// with zero at pixel 100 and widths of 30 and 20, the boxes span 100–130 and
				// 130–150.
				for (int i = 0; i < primitives.Count; i++)
				{
					Box box = primitives[i] as Box;
					double distance;
					double origin;
		
					if (maxDataPositive)
					{
						distance = ((IMapWindow)xAxis).Map(ie.Values.GetValue(i)) - ((IMapWindow)xAxis).Map(xAxis.Zero);
						origin = originStart + distance;
						originStart = origin;
					}
					else
					{
						distance = ((IMapWindow)xAxis).Map(xAxis.Zero) - ((IMapWindow)xAxis).Map(ie.Values.GetValue(i));
						origin = originStart;
						originStart = origin - distance;
					}

					int x = (int)(origin - distance);
		
					// Only the rectangle is recomputed; row, column, value, paint, tags and path
					// are carried over, and empty boxes get skin caps.
					Box b = new Box(new Rectangle(x, box.rect.Top, (int)distance, box.rect.Height));
					b.Row = box.Row;
					b.Column = box.Column;
					b.AccumulatedElementsValue = box.AccumulatedElementsValue;
					b.Value = box.Value;
					b.lineStyle = box.lineStyle;
					b.PE = box.PE;
					b.Chart = box.Chart;
					b.Layer = box.Layer;
					b.Empty = box.Empty;
					b.Tags = box.Tags;
					b.Path = box.Path;
					if (b.Empty)
					{
						b.Caps = PCaps.Skin;
					}
					else
					{
						b.Caps = box.Caps;
					}
					interpolatedPrimitives.Add(b);
				}
				return interpolatedPrimitives;
			}
			else
			{
				return base.InterpolatePrimitives(primitives, type);
			}
		
		}
		public BarLayer(IChartComponent component, ChartCore core) : base(component, core)
		{
		
		}
		public override ChartAppearance GetAppearance()
		{
			return this.component.GetChartAppearance(ChartAppearanceTypes.Bar);
		}

		/// <summary>
		/// Stacked data with both negative and positive values is marked invalid, because the
		/// stacked layout grows in one direction only.
		/// </summary>
		protected override void ValidateDataForChart() 
		{
			base.ValidateDataForChart();

			BarChartAppearance ca = (BarChartAppearance)this.component.GetChartAppearance(ChartAppearanceTypes.Bar);
			
			double minDataValue = data.GetDataMin();
			double maxDataValue = data.GetDataMax();
			
			if(this.Stacked && minDataValue < 0 && maxDataValue > 0 )
			{				
				dataIsValid = false;
			}
		}

		/// <summary>
		/// Stacked charts report SR_1030 formatted with "Bar"; other charts report SR_1008 as is.
		/// </summary>
		public override string GetDataInvalidMessage()
		{
			BarChartAppearance ca = (BarChartAppearance)this.component.GetChartAppearance(ChartAppearanceTypes.Bar);
			if(this.Stacked)
				return string.Format(SR.GetString("SR_1030"), "Bar");
			return SR.GetString("SR_1008");
		}

		public override void FillSceneGraph(SceneGraph scene)
		{
			if(Stacked)
			{
				FillSceneGraphStacked(scene);
			}
			else
				FillSceneGraphRegularAdvance(scene);
		}


		/// <summary>
		/// Gives every cell its own Y slot: the index is r*cCount + c plus nullFiller. nullFiller
		/// grows by barSpacing after each column except the last, and by seriesSpacing after each
		/// row.
		/// </summary>
		private void FillSceneGraphRegularAdvance(SceneGraph scene)
		{

			base.FillSceneGraph(scene);

			DataAppearance da = (DataAppearance)this.component.GetChartAppearance(ChartAppearanceTypes.Data);
			double minValue = da.MinValue;
			double maxValue = da.MaxValue;
			bool useMinMax = da.UseMinMax;

			BarChartAppearance ca = (BarChartAppearance)this.GetAppearance();
			// Stored on the layer so that the null handling below and InterpolatePrimitives read
			// the same mode.
			this.NullHandling = ca.NullHandling;
		
			IAdvanceAxis xAxis = (IAdvanceAxis)this.Grid["X"]; 
			IAdvanceAxis yAxis = (IAdvanceAxis)this.Grid["Y"];

			int rCount = this.data.GetRowCount();
			int cCount = this.data.GetColumnCount();
			int seriesSpacing = ca.SeriesSpacing;
			int barSpacing = ca.BarSpacing;

			// Total slots needed: one per bar, seriesSpacing between rows, and barSpacing between
			// neighbouring bars in a row. Example: 2 rows, 3 columns and both spacings 1 give 6 +
			// 1 + 4 = 11, and the last bar fills slot 10–11.
			int maxValueRangeToFillNull = rCount * cCount + (rCount-1) * seriesSpacing + (cCount-1) * barSpacing * rCount;
		   
			switch(yAxis.RangeType)
			{
				case Shared.Styles.AxisRangeType.Automatic:

					yAxis.Maximum = maxValueRangeToFillNull;
					yAxis.Minimum = 0;

					break;

				case Shared.Styles.AxisRangeType.Custom:

					// RangeMin and RangeMax are read as double or int (anything else counts as 0).
					// Each is reduced to a series offset plus a position within a series by
					// subtracting cCount while the position exceeds it.
					int numSeriesOffset= 0;
			
					int minSeriesIdPosition = 0;

					if(yAxis.RangeMin is double)
					{
						minSeriesIdPosition = (int)(double)yAxis.RangeMin;
					}
					else if(yAxis.RangeMin is int)
					{
						minSeriesIdPosition = (int)yAxis.RangeMin;
					}   
					while(minSeriesIdPosition > cCount)
					{
						numSeriesOffset++;
						minSeriesIdPosition -= cCount;
					}

					int max = rCount - 1;
			
					int maxSeriesIdPosition = 0;

					if(yAxis.RangeMax is double)
					{
						maxSeriesIdPosition = (int)(double)yAxis.RangeMax;
					}
					else if(yAxis.RangeMax is int)
					{
						maxSeriesIdPosition = (int)yAxis.RangeMax;
					}   
					while(maxSeriesIdPosition > cCount)
					{
						max++;
						maxSeriesIdPosition -= cCount;
					}

					// Sums the slots of the partial first series, then those of each full series,
					// adding seriesSpacing after each, and finally adds the tail of the last
					// series. Example: 2 rows, 3 columns, both spacings 1, RangeMin 1 and RangeMax
					// 2: the loop runs once and adds (3-1-1)*2 + 1 = 3, the tail adds 0, so
					// Maximum is 3.
					int newRange = 0;
					int currentEmptyvalue = minSeriesIdPosition;
					for (int v = numSeriesOffset; v < max; v++)
					{
						if(currentEmptyvalue >= 0)
						{
							newRange += (cCount - currentEmptyvalue - 1) * (barSpacing + 1);
							currentEmptyvalue = -1;

						}
						else
						{
							newRange += cCount * (barSpacing + 1);
						}
						
						newRange +=  seriesSpacing;
					}
					newRange += (cCount - maxSeriesIdPosition - 1) * (barSpacing + 1);
					yAxis.Maximum = newRange ;
					yAxis.Minimum = 0 ;
					
			
					break;

				// Dynamic leaves the Y axis range unchanged here.
				case Shared.Styles.AxisRangeType.Dynamic:
					break;

			}

			object current = null;

			// Shift added to each slot index for the spacing gaps; it carries across rows for the
			// whole chart.
			int nullFiller = 0;

			

			for(int r = 0;r < rCount;r++)
			{
				current = null;
				// Labels are kept apart from the boxes so that they are added to the scene after
				// the row's bars.
				PrimitiveCollection premierLabels = new PrimitiveCollection();
				PrimitiveCollection primitives = new PrimitiveCollection();

				bool hasInterpolations = false;
				for(int c = 0; c < cCount;c++)
				{
					int index = r * cCount + c;
					
					// A bar is skipped when neither edge of its slot is visible on the Y axis, but
					// the spacing still advances so later bars keep their slots.
					if(!yAxis.ItemVisible(index + 1 + nullFiller) && !yAxis.ItemVisible(index + nullFiller)) 
					{
						if(c != cCount - 1)
						{
							nullFiller += barSpacing;
						}
						continue;
					}

					// Slot index n maps to stop and n+1 to start; the rectangle takes start as its
					// top and stop minus start as its height.
					int stop = (int)System.Math.Round(yAxis.Map((double)(index + nullFiller)));
					int start = (int)System.Math.Round(yAxis.Map((double)(index + nullFiller + 1)));

					double value = 0;

					current = data.GetObjectValue(r, c);
					value = 0;
					// For the interpolation modes, value stays 0 and the row is flagged for
					// interpolation after the loop; a mode with no case here also leaves value at
					// 0.
					if(current == null)
					{
						// if a value is null  (value == null) & NullHandling == DontPlot then dont output a primitive. skip this bar
						
						switch(this.NullHandling)
						{
							case NullHandling.DontPlot :
								if(c != cCount - 1)
								{
									nullFiller += barSpacing;
								}
								continue;
							case NullHandling.Zero:
								this.EmptyValues = true;
								value = 0;
								break;
							case NullHandling.InterpolateSimple:
							case NullHandling.InterpolateCustom:
								this.EmptyValues = hasInterpolations = true;
								break;
						}						
					}
					else
					{
						// value not already null
						value = data.GetValue(r, c);
					}

					// The bar runs from the zero pixel, kept no further left than the layer's
					// outer bounds, to the value's pixel. For a negative value the value pixel is
					// on the left, so the width stays positive.
					int origin = (int)System.Math.Round(xAxis.Map(xAxis.Zero));
					origin = System.Math.Max(origin, this.outerBounds.Left);
					int offset = (int)System.Math.Round(xAxis.Map(value));

					Box box = null;

					// negative bar only
					if(value < 0)
					{
						box = new Box(new Rectangle(offset, start, origin - offset, stop - start));
					}
					else
					{
						box = new Box(new Rectangle(origin, start, offset - origin , stop - start));
					}
			
					if(current == null)
					{
						box.Empty = true;
						box.Value = null;
						box.Caps = PCaps.Skin;
					}
					else
					{
						box.Caps = PCaps.All;
						box.Value = value;
					}
					box.Row = r;
					box.Column = c;
					box.Chart = this.ChartCore.ChartType;
					box.Layer = this;
					// With UseMinMax a bar is added only for values inside MinValue..MaxValue
					// inclusive; a null cell counts as 0 here. Chart texts below are still placed
					// for filtered bars.
					if(useMinMax)
					{
						if(minValue <= value && maxValue >= value)
						{
							primitives.Add(box);
						}
					} 
					else 
					{
						primitives.Add(box);
					}

					// render chartTexts
					for(int i = 0; i < ca.ChartText.Count; i++)
					{
						if(ca.ChartText[i].Match(r,c) && ca.ChartText[i].Visible)
						{
							putText(box, premierLabels, ca.ChartText[i]);
						}
					}

					if(c != cCount - 1)
					{
						nullFiller += barSpacing;
					}
				}

				// The layer is not stacked here, so this call reaches the base interpolation.
				if(hasInterpolations)
				{
					primitives = this.InterpolatePrimitives(primitives, typeof(double));
				}

				// Empty bars take the empty appearance's paint when enabled, otherwise the colour
				// model's, plus its line style. They can also take a point marker at the bar's
				// outer end: the left edge when the bar starts left of the zero pixel, otherwise
				// the right edge. Filled bars use the colour model with all caps.
				EmptyAppearance ea = this.ChartComponent.GetChartAppearance(ChartAppearanceTypes.Empty) as EmptyAppearance;
				foreach(Box b in primitives)
				{
					if(b != null)
					{
						if(ea != null && b.Empty)
						{
							if(ea.EnablePE)
							{
								b.PE = ea.PE;
							} 
							else
							{
								b.PE = this.GetBoxPE(b);
							}
							if(ea.EnableLineStyle)
							{
								b.lineStyle = ea.LineStyle;
							}
							if(ea.PointStyle != null && ea.EnablePoint)
							{
								int pointX = 0;
								if(b.rect.Left < System.Math.Floor(xAxis.Map(xAxis.Zero)))
								{
									pointX = b.rect.Left;
								} 
								else
								{
									pointX = b.rect.Right;
								}
								DataPoint point = new DataPoint(pointX, b.rect.Top + b.rect.Height/2);
								PointSet set = null;
								if(ea.PointStyle.Icon == Infragistics.UltraChart.Shared.Styles.SymbolIcon.Custom)
								{
									set = new PointSet(new DataPoint[] { point }, ea.PointStyle.CharacterFont, ea.PointStyle.Character);
								} else
								{
									set = new PointSet(new DataPoint[] { point }, ea.PointStyle.Icon, ea.PointStyle.IconSize);
								}
								set.PE = ea.PointPE;
								scene.Add(set);
							}
							b.Caps = PCaps.Skin;
						}
						else
						{
							b.PE = this.GetBoxPE(b);
							b.Caps = PCaps.All;
						}
					}
				}
				scene.AddRange((Primitive[])primitives.ToArray(typeof(Primitive)));
				scene.AddRange((Primitive[])premierLabels.ToArray(typeof(Primitive)));
			
				// The next row starts seriesSpacing slots after this row's last bar.
				nullFiller += seriesSpacing;
			}
		}

		/// <summary>
		/// Gives each row one slot and lays its cells end to end along X as running totals; with
		/// the Complete style each row is scaled so that its total reaches the end of the axis.
		/// </summary>
		private void FillSceneGraphStacked(SceneGraph scene)
		{
			base.FillSceneGraph(scene);

			DataAppearance da = (DataAppearance)this.component.GetChartAppearance(ChartAppearanceTypes.Data);
			double minValue = da.MinValue;
			double maxValue = da.MaxValue;
			bool useMinMax = da.UseMinMax;

			BarChartAppearance ca = (BarChartAppearance)this.GetAppearance();
			StackAppearance sa = (StackAppearance)this.component.GetChartAppearance(ChartAppearanceTypes.Stack);

			this.stackStyle = sa.StackStyle;
			this.NullHandling = ca.NullHandling;
			float cumulatedValue;
			double minDataValue = this.data.GetDataMin();
			double maxDataValue = ColumnLayer.getStackedMaxSeries(data);
			// With the Complete style and data that is nowhere positive, the minimum becomes the
			// most negative stack and the data maximum becomes the top.
			if(this.stackStyle == StackStyle.Complete && (this.data.GetDataMax() <= 0) && (this.data.GetDataMin() <= 0))
			{
				maxDataValue = this.data.GetDataMax();
				minDataValue = ColumnLayer.getStackedMinNegativeSeries(this.data);
			}

			double canvasZero = 0;
			if(maxDataValue < 0)
				canvasZero = maxDataValue;
			else if(minDataValue > 0)
				canvasZero = minDataValue;
			
			IAdvanceAxis xAxis = (IAdvanceAxis)this.Grid["X"]; 
			IAdvanceAxis yAxis = (IAdvanceAxis)this.Grid["Y"];

			int rCount = this.data.GetRowCount();
			int cCount = this.data.GetColumnCount();
			int barSpacing = ca.BarSpacing;
			// One slot per row plus barSpacing between rows. Example: 3 rows and spacing 2 give 7,
			// and the rows fill slots 6–7, 3–4 and 0–1, from the high end of the range down.
			int maxValueRangeToFillNull = rCount  + 
				(rCount-1) * barSpacing;
		   
			
			switch(yAxis.RangeType)
			{
				case AxisRangeType.Automatic:

					yAxis.Maximum = maxValueRangeToFillNull;
					yAxis.Minimum = yAxis.Zero;
					break;

				case AxisRangeType.Custom:

					// Reduces RangeMin and RangeMax to row positions by subtracting rCount while
					// they exceed it, then sizes the axis for the rows between them plus spacing.
					// Example: 3 rows, RangeMin 1, RangeMax 2 and spacing 2 need no reduction, so
					// newMax is 2*2 + 3 = 7.
					int startSeriesId = 0;
					int	minSeriesIdPosition = 0;

					if(yAxis.RangeMin is double)
					{
						minSeriesIdPosition = (int)(double)yAxis.RangeMin;
					}
					else if(yAxis.RangeMin is int)
					{
						minSeriesIdPosition = (int)yAxis.RangeMin;
					}   
					while(minSeriesIdPosition > rCount)
					{
						startSeriesId++;
						minSeriesIdPosition -= rCount;
					}

					int endseriesId = rCount - 1;
			
					int maxSeriesIdPosition = 0;

					if(yAxis.RangeMax is double)
					{
						maxSeriesIdPosition = (int)(double)yAxis.RangeMax;
					}
					else if(yAxis.RangeMax is int)
					{
						maxSeriesIdPosition = (int)yAxis.RangeMax;
					}   
					while(maxSeriesIdPosition > rCount)
					{
						endseriesId++;
						maxSeriesIdPosition -= rCount;
					}

					int newMax = ca.BarSpacing  * (endseriesId - startSeriesId);
					newMax += endseriesId - startSeriesId +1;
					yAxis.Maximum = newMax ;
					yAxis.Minimum = yAxis.Zero;
			
					break;

				case AxisRangeType.Dynamic:
					break;

			}
			// The Complete style fixes the X axis between the Y axis's Zero and the extreme
			// stacked value on the data's side.
			if(this.stackStyle == StackStyle.Complete)
			{
				if(maxDataValue > 0)
				{
					xAxis.Maximum = ColumnLayer.getStackedMaxSeries(data);
					xAxis.Minimum = yAxis.Zero ;

				}
				else
				{
					xAxis.Maximum = yAxis.Zero;
					xAxis.Minimum = ColumnLayer.getStackedMinNegativeSeries(this.data);
				}
			}
			int nullFiller = 0;

			
			Point minXY = new Point((int)xAxis.Map(canvasZero), (int)yAxis.Map(1));
			PrimitiveCollection primitives = new PrimitiveCollection();

			for(int r = 0;r < rCount;r++)
			{
				cumulatedValue = 0;
				double factor = 1;
				float rowSum = ColumnLayer.getStackedValueForColumnSeries(this.data, r);

				// maxDataValue fixes the direction. Once a row takes the negative branch,
				// maxDataValue becomes 0 and every later row follows that branch too. The Complete
				// factor scales the row total to the axis end: a row summing 40 against a
				// maxDataValue of 100 gets factor 2.5. A row summing 0 keeps factor 1.
				bool added = maxDataValue > 0;

				if(added)
				{
					minDataValue =  0;
					if(this.stackStyle == StackStyle.Complete)
					{
						xAxis.Minimum = minDataValue;
						if (rowSum != 0)
							factor= maxDataValue /  rowSum;
					}
				}else
				{
					maxDataValue = 0;
					if(this.stackStyle == StackStyle.Complete)
					{
						xAxis.Maximum = maxDataValue;
						if (rowSum != 0)
							factor = ColumnLayer.getStackedMinNegativeSeries(this.data) /  rowSum;
					}
				}
				// Row r takes the slot counted down from maxValueRangeToFillNull; height is start
				// minus stop.
				int stop = (int)yAxis.Map(maxValueRangeToFillNull - r - nullFiller);
				int start = (int)yAxis.Map(maxValueRangeToFillNull - r - nullFiller - 1);
				int height = start - stop ;
				int previous;
				int current;
				// The running edges begin at the axis's minimum pixel for positive stacks and at
				// its maximum pixel for negative ones.
				if(maxDataValue > 0)
				{
					current = (int)xAxis.MapMinimum;

					previous = current;
				}
				else
				{
					current = previous = (int)xAxis.MapMaximum;
				}

				bool hasInterpolations = false;
				for(int c = 0; c < cCount; c++)
				{
					// GetValue is read for null cells too, and every cell gets a box. DontPlot
					// only keeps null boxes out of the empty styling below.
					double value = this.data.GetValue(r, c);

					object valueObject = this.data.GetObjectValue(r, c);
					if(valueObject == null)
					{
						switch(NullHandling)
						{
							case NullHandling.DontPlot:
								break;
							case NullHandling.Zero:
								this.EmptyValues = true;
								break;
							case NullHandling.InterpolateSimple:
							case NullHandling.InterpolateCustom:
								hasInterpolations = this.EmptyValues = true;
								break;
						}
					}

						// Positive totals push the right edge out, and the box starts at the old
						// right edge. Negative totals move the left edge, and current takes the
						// old left edge so that current minus previous stays positive. Example
						// with factor 1 and values 2 then 3: the first box ends at map(2), and the
						// second runs from map(2) to map(5).
						cumulatedValue += (float)value;

						if(cumulatedValue < 0)
						{
							current = previous;

							previous = (int)xAxis.Map(cumulatedValue * factor);
						}
						else
						{
							previous = current;
							current = (int)xAxis.Map(cumulatedValue * factor);
						}
						
						
						Box box;
						// negative bar only
						if(cumulatedValue > 0)
						{
							box = new Box(new Point(previous, stop), current-previous, height);
						}
						else
						{
							box = new Box(new Point(previous, stop), current-previous, height);
						}
			
						if(valueObject == null)
						{
							box.Empty = true;
							box.Value = null;
							box.Caps = PCaps.Skin;
						}
						else
						{
							// Value holds the running total, which InterpolatePrimitives
							// differences back. The cell's own value goes into the DATA_VALUE_ITEM
							// tag for labels, and AccumulatedElementsValue takes the row's stacked
							// value.
							box.Value = cumulatedValue;
							box.Caps = PCaps.All;
						}
						box.Row = r; box.Column = c;  box.Chart = this.ChartCore.ChartType; box.Layer = this; 
						if(box.Tags == null) box.Tags = new Hashtable();
						box.Tags.Add("DATA_VALUE_ITEM", value);
						box.Path = this.Path;
						box.AccumulatedElementsValue = ColumnLayer.getStackedValueForColumnSeries(data,r);
						box.Layer = this;
						primitives.Add(box);
				}

				// The layer is stacked here, so this call reaches the override above, which
				// returns new boxes in a new collection.
				if(hasInterpolations)
				{
					primitives = this.InterpolatePrimitives(primitives, typeof(double));
				}

				// With UseMinMax the whole row is added only if its final running total lies
				// inside MinValue..MaxValue, and no chart texts are placed in that branch.
				if(useMinMax)
				{
					if(minValue <= cumulatedValue && maxValue >= cumulatedValue)
					{
						foreach(Box box in primitives)
						{
							scene.Add(box);
						}
					}
				} 
				else 
				{

					foreach(Box box in primitives)
					{
						scene.Add(box);
							
						// render chartTexts
						for(int i = 0; i < ca.ChartText.Count; i++)
						{
							if(ca.ChartText[i].Match(box.Row, box.Column) && ca.ChartText[i].Visible)
							{
								putText(box, scene, ca.ChartText[i]);
							}
						}
					}
				}

				// Styling happens after the row's boxes were added to the scene. Point markers go
				// at the right end of positive stacks and at the left end of negative ones.
				EmptyAppearance ea = this.ChartComponent.GetChartAppearance(ChartAppearanceTypes.Empty) as EmptyAppearance;
				foreach(Box b in primitives)
				{
					if(ea != null && b.Empty && this.NullHandling != NullHandling.DontPlot)
					{
						if(ea.EnablePE)
						{
							b.PE = ea.PE;
						} 
						else
						{
							b.PE = this.GetBoxPE(b);
						}
						if(ea.EnableLineStyle)
						{
							b.lineStyle = ea.LineStyle;
						}
						if(ea.PointStyle != null && ea.EnablePoint)
						{
							int pointX = 0;
							if(added)
							{
								pointX = b.rect.Right;
							} 
							else
							{
								pointX = b.rect.Left;
							}
							DataPoint point = new DataPoint(pointX, b.rect.Top + b.rect.Height/2);
							PointSet set = null;
							if(ea.PointStyle.Icon == Infragistics.UltraChart.Shared.Styles.SymbolIcon.Custom)
							{
								set = new PointSet(new DataPoint[] { point }, ea.PointStyle.CharacterFont, ea.PointStyle.Character);
							} else
							{
								set = new PointSet(new DataPoint[] { point }, ea.PointStyle.Icon, ea.PointStyle.IconSize);
							}
							set.PE = ea.PointPE;
							scene.Add(set);
						}
						b.Caps = PCaps.Skin;
					}
					else
					{
						b.PE = this.GetBoxPE(b);
						b.Caps = PCaps.All;
					}
				}
				// The same collection is reused for the next row, so it is emptied here.
				primitives.Clear();

				nullFiller += barSpacing;
			}
			
		}

		/// <summary>
		/// Builds a solid fill whose stroke and fill colours, with their alpha values as opacity,
		/// come from the colour model for the box's row, column and value; a null value counts as
		/// 0.
		/// </summary>
		private PaintElement GetBoxPE(Box box)
		{
			PaintElement pe = new PaintElement();
			
			pe.ElementType = PaintElementType.SolidFill;
			double value = 0.0;
			if(box.Value != null)
			{
				value = double.Parse(box.Value.ToString());
			}
			Color c = ChartColorModel.getOutlineColor(box.Row, box.Column, value);
			Color f = ChartColorModel.getFillColor(box.Row, box.Column, value);
			
			pe.Stroke = c;
			pe.StrokeOpacity = c.A;
			pe.Fill = f;
			pe.FillOpacity = f.A;
			
			return pe;
		}

		/// <summary>
		/// Adds one text primitive to the given list. The box's value, and its DATA_VALUE_ITEM tag
		/// when present, go into the core environment so that keywords in the format string can be
		/// filled, and the text is anchored near the box's right edge.
		/// </summary>
		private void putText(Box b1, System.Collections.IList scene, ChartTextAppearance chartTextAppearance)
		{
			int x = 0;
			int y = 0;
			string formattedString = chartTextAppearance.ItemFormatString;
			this.ChartCore.Environment[Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE] = b1.Value;
			if(b1.Tags != null && b1.Tags.ContainsKey("DATA_VALUE_ITEM"))
			{
				this.ChartCore.Environment["DATA_VALUE_ITEM"] = b1.Tags["DATA_VALUE_ITEM"];
			}
			string temp = LabelFormatter.replaceKeywords(this.Core.Environment, formattedString);

			SizeF labelSize = Platform.GetStringSizePixels(temp, chartTextAppearance.ChartTextFont);
			int width = (int)labelSize.Width;
			LabelStyle style = new LabelStyle();
			style.Font = chartTextAppearance.ChartTextFont;
			style.FontColor = chartTextAppearance.FontColor;
			style.VerticalAlign = chartTextAppearance.VerticalAlign;
			style.HorizontalAlign = chartTextAppearance.HorizontalAlign;
			// Near ends the label one pixel inside the right edge, Center sits on that edge, and
			// Far starts one label width plus one pixel beyond it. Example: for a box at X 10 with
			// width 50 and a label 20 wide, Near gives 39, Center 60 and Far 81.
			switch(chartTextAppearance.HorizontalAlign)
			{
				case StringAlignment.Near :
					x = System.Math.Max(b1.rect.X + b1.rect.Width - width - 1, 0);
					break;
				case StringAlignment.Center :
					x = System.Math.Max(b1.rect.X + b1.rect.Width, 0);
					break;
				case StringAlignment.Far:
					x = System.Math.Max(b1.rect.X + b1.rect.Width, 0) + width + 1;
					break;
			}
			// The vertical anchor is the box's top, middle or bottom.
			switch(chartTextAppearance.VerticalAlign)
			{
				case StringAlignment.Near :
					y = b1.rect.Y;
					break;
				case StringAlignment.Center :
					y = b1.rect.Y + b1.rect.Height / 2;
					break;
				case StringAlignment.Far :
					y = b1.rect.Y + b1.rect.Height ;
					break;
			}
			
			Point point = new Point(x, y);

			Text chartText = new Text(point, temp, style); 
			scene.Add(chartText);

			
		}
		
	}
}
