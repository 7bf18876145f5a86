// Stand-in for the scene graph of the UltraChart engine (Infragistics.UltraChart.Core.SceneGraph):
// the ordered list of primitives the layers fill and the renderer draws.
using System;
using Infragistics.UltraChart.Core.Primitives;

namespace Infragistics.UltraChart.Core
{
	/// <summary>The primitives of one chart, in drawing order.</summary>
	public class SceneGraph : PrimitiveCollection, IProvidePrimitives
	{
		public SceneGraph()
		{
		}

		public void AddRange(Primitive[] primitives)
		{
			base.AddRange(primitives);
		}
	}

	/// <summary>The layer ids UltraChart and the layers report.</summary>
	public class ChartLayerIDConstants
	{
		public const string CHART_LAYER = "00";
		public const string TITLE_LAYER = "01";
		public const string BORDER_LAYER = "02";
		public const string ADORNMENT_LAYER = "03";
		public const string CROSSHAIR_LAYER = "04";
	}
}
