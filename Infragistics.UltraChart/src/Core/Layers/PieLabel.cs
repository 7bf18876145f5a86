using System.Drawing;
using System.Drawing.Drawing2D;

using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Resources;


namespace Infragistics.UltraChart.Core.Layers
{
	/// <summary>
	/// Holds the information needed to position and draw a pie label.
	/// </summary>
	internal class PieLabel
	{
		// these are all the pieces of information we need to properly Position and draw a label.
		internal Point center;
		/// <summary>
		/// Radii are in pixels, measured from center.
		/// </summary>
		internal int completeRadius;
		internal int textRadius;
		internal int innerRadius;
		internal int outerRadius;
		/// <summary>
		/// theta is the label's angle on the pie.
		/// </summary>
		internal double theta;
		internal bool breakSlice;
		internal Rectangle bounds;

		internal SceneGraph scene = null;
		internal string labelStr = null;
		internal PieChartAppearance pieApp = null;
	}
}
