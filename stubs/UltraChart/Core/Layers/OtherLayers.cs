// Stand-in for the helper layers of the UltraChart engine (Infragistics.UltraChart.Core.Layers:
// TitlePanel, AdornmentLayer, TooltipLayer, DrillLayer, PolarLayer) that UltraChart and the title
// layer of Infragistics.UltraChart name.
using System;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Util;

namespace Infragistics.UltraChart.Core.Layers
{
	/// <summary>One title of the chart (top, left, right or bottom) as its appearance sets it.</summary>
	public class TitlePanel : Layer
	{
		private TitleLocation m_Location;

		public TitlePanel(IChartComponent component, ChartCore core, TitleLocation location) : base(component, core)
		{
			m_Location = location;
		}

		public override ChartAppearance GetAppearance()
		{
			switch (m_Location)
			{
				case TitleLocation.Left: return component.GetChartAppearance(ChartAppearanceTypes.TitleLeft);
				case TitleLocation.Right: return component.GetChartAppearance(ChartAppearanceTypes.TitleRight);
				case TitleLocation.Bottom: return component.GetChartAppearance(ChartAppearanceTypes.TitleBottom);
				default: return component.GetChartAppearance(ChartAppearanceTypes.TitleTop);
			}
		}

		public bool IsVisible()
		{
			TitleAppearance ta = GetAppearance() as TitleAppearance;
			return ta != null && ta.Visible && ta.Text != null && ta.Text.Length > 0;
		}

		/// <summary>Width (left, right) or height (top, bottom) the title takes.</summary>
		public int GetExtent()
		{
			TitleAppearance ta = (TitleAppearance)GetAppearance();
			return ta.Extent;
		}

		public override void FillSceneGraph(SceneGraph scene)
		{
			TitleAppearance ta = (TitleAppearance)GetAppearance();
			LabelStyle style = new LabelStyle();
			style.Font = ta.Font;
			style.FontColor = ta.FontColor;
			style.HorizontalAlign = ta.HorizontalAlign;
			style.VerticalAlign = StringAlignment.Center;
			if (m_Location == TitleLocation.Left || m_Location == TitleLocation.Right)
				style.Orientation = TextOrientation.VerticalLeftFacing;
			Point at = new Point(outerBounds.X + outerBounds.Width / 2, outerBounds.Y + outerBounds.Height / 2);
			if (ta.HorizontalAlign == StringAlignment.Near && style.Orientation == TextOrientation.Horizontal)
				at.X = outerBounds.X + 5;
			Text text = new Text(at, ta.Text, style);
			text.Path = Path;
			scene.Add(text);
		}
	}

	/// <summary>The highlight of the primitive under the mouse.</summary>
	public class AdornmentLayer : Layer
	{
		public Primitive highlightPrimitive = null;

		public AdornmentLayer(IChartComponent component, ChartCore core) : base(component, core)
		{
		}

		public void Clear()
		{
			highlightPrimitive = null;
		}

		/// <summary>A copy of the primitive's outline, drawn in the highlight colour.</summary>
		public void FillSceneGraph(ChartAppearance tooltipAppearance, SceneGraph scene, Primitive p)
		{
			highlightPrimitive = p;
			Box b = p as Box;
			if (b != null)
			{
				Box h = new Box(b.rect);
				h.PE.Fill = Color.Yellow;
				h.PE.FillOpacity = 96;
				h.PE.Stroke = Color.Black;
				scene.Add(h);
			}
		}
	}

	/// <summary>The tooltip text of a primitive, from the tooltip format of the chart.</summary>
	public class TooltipLayer : Layer
	{
		private string m_Text = string.Empty;

		public TooltipLayer(IChartComponent component, ChartCore core) : base(component, core)
		{
		}

		public string Text { get { return m_Text; } }

		public void FillSceneGraph(SceneGraph scene, Primitive p)
		{
			m_Text = string.Empty;
			if (p == null || chartCore == null)
				return;
			WinTooltipAppearance ta = component.GetChartAppearance(ChartAppearanceTypes.Tooltip) as WinTooltipAppearance;
			string format = ta != null && ta.FormatString != null ? ta.FormatString : "<DATA_VALUE>";
			chartCore.Environment[DefaultConstants.ENV_DATA_VALUE] = p.Value;
			m_Text = LabelFormatter.replaceKeywords(chartCore.Environment, format);
			SizeF size = Platform.GetStringSizePixels(m_Text, DefaultConstants.D_TextFont);
			outerBounds = new Rectangle(0, 0, (int)size.Width + 6, (int)size.Height + 6);
			Text text = new Text(new Point(outerBounds.Width / 2, outerBounds.Height / 2), m_Text);
			scene.Add(text);
		}
	}

	/// <summary>Drill-down into a data point; nothing to draw here.</summary>
	public class DrillLayer : Layer
	{
		public DrillLayer(IChartComponent component, ChartCore core) : base(component, core)
		{
		}
	}

	/// <summary>The polar chart layer that UltraChart asks for centre and radius; it draws nothing.</summary>
	public class PolarLayer : ChartLayer
	{
		public PolarLayer(IChartComponent component, ChartCore core) : base(component, core)
		{
		}

		public Point CenterResolved
		{
			get { return new Point(innerBounds.X + innerBounds.Width / 2, innerBounds.Y + innerBounds.Height / 2); }
		}

		public int RadiusResolved
		{
			get { return Math.Min(innerBounds.Width, innerBounds.Height) / 2; }
		}
	}
}
