/*
 * Draws a cursor crosshair at the point held in hairx and hairy. Ordinary charts get two lines
 * across the inner bounds; polar charts get a ray from Center to the edge of a circle of Radius
 * plus an unfilled ring through the cursor. Nothing is drawn for a polar cursor outside that
 * circle.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

using Infragistics.UltraChart.Shared;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Shared.Styles;

using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;

using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Layout;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Data;

using LayerIDs = Infragistics.UltraChart.Core.ChartLayerIDConstants;
#endregion

namespace Infragistics.UltraChart.Core.Layers
{
#region CrossHairLayer
	public class CrossHairLayer : ChartLayer
	{

		/// <summary>
		/// Cursor position in pixels; both start at -1.
		/// </summary>
		public int hairx = -1;
		public int hairy = -1;

		private ChartType _ChartType;
		private Point _Center;

		private int _Radius = 200;

		public CrossHairLayer( IChartComponent component, ChartCore core) 
			: base( component, core)
		{
		}

		public ChartType ChartType
		{
			get { return this._ChartType; }
			set { this._ChartType = value; }
		}

		public Point Center
		{
			get { return this._Center; }
			set { this._Center = value; }
		}

		public int Radius
		{
			get { return this._Radius; }
			set { this._Radius = value; }
		}

		public override void FillSceneGraph( SceneGraph scene )
		{
			base.FillSceneGraph(scene);

			if ( this._ChartType == ChartType.PolarChart )
			{
				// The point holds the offset from the center with its components swapped, so Atan2
				// receives dy then dx and yields the usual screen angle. Example: center (100,100)
				// and cursor (130,140) give radius 50 and, with Radius 200, a ray ending at
				// (220,260).
				Point point = new Point( this.hairy - this._Center.Y, this.hairx - this._Center.X );
				double angle = Math.Atan2( point.X, point.Y );
				double radius = Math.Sqrt( (point.X * point.X) + (point.Y * point.Y) );

				if ( radius < this._Radius )
				{
					Point end = new Point( (int)(this._Radius * Math.Cos(angle)), (int)(this._Radius * Math.Sin(angle)) );

					end.Offset( this._Center.X, this._Center.Y );

					Line line = new Line( this._Center, end );

					scene.Add(line);

					// The ring through the cursor is skipped within 5 pixels of the center.
					if ( radius > 5 )
					{
						Ellipse ellipse = new Ellipse( this._Center, (int)radius );
						ellipse.PE.FillOpacity = 0;
						scene.Add( ellipse );
					}
				}
			}
			else
			{
				// Both lines span the full inner bounds and share the layer's path.
				Line l1 = new Line(new Point(this.innerBounds.X, this.hairy), new Point(this.innerBounds.Right, this.hairy));
				Line l2 = new Line(new Point(this.hairx, this.innerBounds.Y), new Point(this.hairx, this.innerBounds.Bottom));

				l1.Path = l2.Path = this.Path;
				scene.Add(l1);
				scene.Add(l2);
			}
		}
	}
#endregion CrossHairLayer
}
