using System.Drawing;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Core.Layers
{
	/// <summary>
	/// Draws the chart's framed background as a single box, filled with a colour, a raised gradient
	/// or an image.
	/// </summary>
	public class BorderLayer : Layer
	{
		/// <summary>
		/// Gets the background color.
		/// </summary>
		public Color GetBackgroundColor()
		{
			return this.backgroundColor;
		}
	
		/// <summary>
		/// Sets the background color.
		/// </summary>
		public void SetBackgroundColor(Color color)
		{
			this.backgroundColor = color;
		}

		/// <summary>
		/// Gets the foreground color of the border.
		/// </summary>
		public Color GetBorderColor()
		{
			return this.borderColor;
		}
	
		/// <summary>
		/// Sets the foreground color of the border.
		/// </summary>
		public void SetBorderColor(Color color)
		{
			this.borderColor = color;
		}
		
		/// <summary>
		/// Indicates the default color base to initialize the Background color
		/// of the border when the gradient style is applied.
		/// </summary>
		private Color backgroundColor = DefaultConstants.D_TitleLayerBackgroundColor;
		
		/// <summary>
		/// Indicates the border color.
		/// </summary>
		private Color borderColor = Color.Navy;
		/// <summary>
		/// Indicates the background image displayed in the border background.
		/// </summary>
		private Image backgroundImage = null;
		/// <summary>
		/// Gets the image displayed as background in the border.
		/// </summary>
		public Image GetBackgroundImage()
		{
			return this.backgroundImage;
		}
		/// <summary>
		/// Sets the image displayed as background in the border.
		/// </summary>
		public void SetBackgroundImage(Image backImage)
		{
			this.backgroundImage = backImage;
		}
		/// <summary>
		/// Indicates the fit style to apply to the image.
		/// </summary>
		private ImageFitStyle image_fit_style = DefaultConstants.D_BackImageFitStyle;
		/// <summary>
		/// Gets or sets the style to apply to the image to fit it to the layer.
		/// </summary>
		public ImageFitStyle BackgroundImageStyle
		{
			get
			{
				return this.image_fit_style;
			}
			set
			{
				this.image_fit_style = value;
			}
		}

		/// <summary>
		/// Constructs a BorderLayer
		/// </summary>
		/// <param name="component">The ChartComponent that created and owns the object.</param>
		/// <param name="core">The ChartCore that owns and manages the layers list.</param>
		public BorderLayer(IChartComponent component, ChartCore core) : base(component, core)
		{
		}

		/// <summary>
		/// Returns the appearance for this layer object.
		/// </summary>
		public override ChartAppearance GetAppearance()
		{
			return this.component.GetChartAppearance(ChartAppearanceTypes.Border);
		}

		/// <summary>
		/// Overridden method that provides Layer rendering into scene graph.
		/// </summary>
		/// <param name="scene"></param>
		public override void FillSceneGraph(SceneGraph scene)
		{		
			// Calls base class to output 
			base.FillSceneGraph(scene);
	
			Infragistics.UltraChart.Resources.Appearance.BorderAppearance ba = (BorderAppearance)this.GetAppearance();

			// Determine inner offset.
			int inset = ba.Thickness / 2;		

			Box bx = new Box(new Point(this.outerBounds.X + inset, this.outerBounds.Y + inset), this.outerBounds.Width - ba.Thickness, this.outerBounds.Height - ba.Thickness);
			bx.PE.Fill = this.backgroundColor;
			bx.PE.FillOpacity = this.backgroundColor.A;
			bx.PE.Stroke = ba.Color;
			bx.PE.StrokeOpacity = ba.Color.A;
			bx.PE.StrokeWidth = ba.Thickness;
			bx.lineStyle = new LineStyle();
			bx.lineStyle.DrawStyle = ba.DrawStyle;
			bx.Roundness = ba.CornerRadius;
			bx.Path = this.Path;
			if(ba.Raised)
			{
				bx.PE.FillGradientStyle = GradientStyle.Raise;
			}
			// A background image replaces the colour fill. Tiles are flipped in X and Y so that
			// neighbouring copies meet at mirrored edges.
			if(this.backgroundImage != null)
			{
				bx.PE.ElementType = PaintElementType.Image;
				bx.PE.FillImage = this.backgroundImage;
				bx.PE.ImageFitStyle = BackgroundImageStyle;
				bx.PE.ImageWrapMode = System.Drawing.Drawing2D.WrapMode.TileFlipXY;
			}
			else
			{
				// The colour counts as bright when any channel is above 0x80. Raised borders then
				// shift it by 40, darker for bright colours and lighter for dark ones, so the
				// gradient stays visible.
				bool brightmode = this.backgroundColor.R > 0x80 || this.backgroundColor.G > 0x80 || this.backgroundColor.B > 0x80;
				Color outbackgroundColor;
				if (ba.Raised) 
				{
					if (brightmode) 
					{
						outbackgroundColor = MiscFunctions.BrightenColor(this.backgroundColor, -40);	
					}
					else
					{
						outbackgroundColor = MiscFunctions.BrightenColor(this.backgroundColor, 40);	
					}
				}
				else
				{
					// When the border is not raised, the background colour is used unchanged.
					outbackgroundColor = this.backgroundColor;
				}
				bx.PE.FillStopColor = outbackgroundColor;
				bx.PE.FillStopOpacity = outbackgroundColor.A;
			}
			scene.Add(bx);
		}
	}
}
