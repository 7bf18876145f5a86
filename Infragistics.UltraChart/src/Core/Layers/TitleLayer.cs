#region Using Directives

using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Resources;

#endregion

namespace Infragistics.UltraChart.Core.Layers 
{
	/// <summary>
	/// Title Layer
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// A Title layer is used by a UltraChart to handle titles outside the surrounding border.
	/// </p>
	/// </remarks>
	public class TitleLayer : Layer 
	{
		/// <summary>
		/// border size
		/// </summary>
		private int borderSize = 5;
		/// <summary>
		/// title panels
		/// </summary>
		public TitlePanel[] titlePanels = new TitlePanel[4];

		/// <summary>
		/// Constructor requiring chart component
		/// </summary>
		/// <param name="component">IChartComponent object</param>
		/// <param name="core">ChartCore</param>
		public TitleLayer(IChartComponent component, ChartCore core) : base(component, core) 
		{
			CreateTitlePanels();
		}

		/// <summary>
		/// Creates title panels
		/// </summary>
		private void CreateTitlePanels() 
		{
			// Panel indices are fixed as top, left, right, bottom; Path, SetBounds and
			// FillSceneGraph rely on this order.
			titlePanels[0] = new TitlePanel(component, this.Core, Shared.Styles.TitleLocation.Top);
			titlePanels[1] = new TitlePanel(component, this.Core, Shared.Styles.TitleLocation.Left);
			titlePanels[2] = new TitlePanel(component, this.Core, Shared.Styles.TitleLocation.Right);
			titlePanels[3] = new TitlePanel(component, this.Core, Shared.Styles.TitleLocation.Bottom);
		}
		
		/// <summary>
		/// Gets or sets path to appearance in hierarchy
		/// </summary>
		public override string Path
		{
			get 
			{
				return base.Path;
			}
			set 
			{
				base.Path = value;
				// Each panel's appearance path is the layer path plus its side name, so setting
				// Path must happen after the panels exist.
				titlePanels[0].Path = value + ".Top";
				titlePanels[1].Path = value + ".Left";
				titlePanels[2].Path = value + ".Right";
				titlePanels[3].Path = value + ".Bottom";
			}
		}
		
		/// <summary>
		/// Sets the bounds of this layer
		/// </summary>
		/// <param name="bounds"> Rectangle containing bounds</param>
		public override void SetBounds(System.Drawing.Rectangle bounds) 
		{
			
			base.SetBounds(bounds);
			
			// A hidden panel still reserves the 5 pixel border so the opposite sides stay inset.
			int topExtant = titlePanels[0].IsVisible() ? titlePanels[0].GetExtent() : borderSize;
			int leftExtant = titlePanels[1].IsVisible() ? titlePanels[1].GetExtent() : borderSize;
			int rightExtant = titlePanels[2].IsVisible() ? titlePanels[2].GetExtent() : borderSize;
			int bottomExtant = titlePanels[3].IsVisible() ? titlePanels[3].GetExtent() : borderSize;
			
			if (titlePanels[0].IsVisible())
				titlePanels[0].SetBounds(outerBounds.X, outerBounds.Y, outerBounds.Width, topExtant);
			if (titlePanels[1].IsVisible())
				titlePanels[1].SetBounds(outerBounds.X, topExtant, leftExtant, outerBounds.Height-(topExtant+bottomExtant));
			if (titlePanels[2].IsVisible())
				titlePanels[2].SetBounds(outerBounds.Width-rightExtant, topExtant, rightExtant, outerBounds.Height-(topExtant+bottomExtant));
			if (titlePanels[3].IsVisible())
				titlePanels[3].SetBounds(outerBounds.X, outerBounds.Height-bottomExtant, outerBounds.Width, bottomExtant);
		}
		
		/// <summary>
		/// Fills the scene graph with primitives created by this object
		/// </summary>
		/// <param name="scene"> SceneGraph object</param>
		public override void FillSceneGraph(SceneGraph scene) 
		{
			base.FillSceneGraph(scene);
			
			// Only visible panels add primitives, in top, left, right, bottom order.
			if (titlePanels[0].IsVisible())
				titlePanels[0].FillSceneGraph(scene);
			if (titlePanels[1].IsVisible())
				titlePanels[1].FillSceneGraph(scene);
			if (titlePanels[2].IsVisible())
				titlePanels[2].FillSceneGraph(scene);
			if (titlePanels[3].IsVisible())
				titlePanels[3].FillSceneGraph(scene);
		}
	}
}
