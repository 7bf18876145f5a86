// Stand-in for the appearance base classes of the UltraChart engine
// (Infragistics.UltraChart.Resources.Appearance): property holders that tell their chart of a change.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>Base of every appearance: knows its chart and tells it of changes.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ChartAppearance
	{
		protected IChartComponent component = null;
		private bool m_NoUpdate = false;

		public ChartAppearance()
		{
		}

		public ChartAppearance(IChartComponent component)
		{
			this.component = component;
		}

		[Browsable(false)]
		public IChartComponent ChartComponent
		{
			get { return component; }
			set { component = value; }
		}

		public virtual void SetComponent(IChartComponent component)
		{
			this.component = component;
		}

		public void SetNoUpdate(bool noUpdate)
		{
			m_NoUpdate = noUpdate;
		}

		/// <summary>Tells the chart that this appearance changed: repaint, or rebuild the layers.</summary>
		public virtual void UpdateAll(bool resize, bool invalidate)
		{
			if (m_NoUpdate || component == null)
				return;
			if (resize)
				component.ResizeAll();
			if (invalidate)
				component.Invalidate(CacheLevel.LayerLevelCache);
			component.OnAppearanceChanged();
		}

		protected void ValidatePropertyInt(string propertyName, int value, int min, int max)
		{
			if (value < min || value > max)
				throw new ArgumentOutOfRangeException(propertyName, value, "Allowed: " + min + " to " + max + ".");
		}

		protected void ValidatePropertyDouble(string propertyName, double value, double min, double max)
		{
			if (value < min || value > max)
				throw new ArgumentOutOfRangeException(propertyName, value, "Allowed: " + min + " to " + max + ".");
		}

		public virtual bool ShouldSerialize()
		{
			return false;
		}

		public virtual void Reset()
		{
		}
	}

	/// <summary>Base of the appearances of one chart type.</summary>
	public class ChartTypeAppearance : ChartAppearance
	{
		public ChartTypeAppearance()
		{
		}

		public ChartTypeAppearance(IChartComponent component) : base(component)
		{
		}
	}

	/// <summary>A sub-object of an appearance, held under a property name of its parent.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AppearanceHelper : ChartAppearance
	{
		protected ChartAppearance parent = null;
		protected string propertyName = null;

		public AppearanceHelper()
		{
		}

		public AppearanceHelper(ChartAppearance parent, string propertyName, IChartComponent component) : base(component)
		{
			this.parent = parent;
			this.propertyName = propertyName;
		}

		public void SetParentAppearance(ChartAppearance parent)
		{
			this.parent = parent;
		}

		public void SetParentProperty(string propertyName)
		{
			this.propertyName = propertyName;
		}

		protected void UpdateParentProperty()
		{
			if (parent != null)
				parent.UpdateAll(false, true);
		}
	}

	/// <summary>How a shape is filled and outlined.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PaintElement : ICloneable
	{
		public IChartComponent component = null;
		private bool m_NoUpdate = false;
		private object m_Parent;
		private string m_PropertyName;
		private PaintElementType m_ElementType = PaintElementType.SolidFill;
		private Color m_Fill = Color.Gray;
		private Color m_FillStopColor = Color.Transparent;
		private byte m_FillOpacity = 255;
		private byte m_FillStopOpacity = 255;
		private Color m_Stroke = Color.Black;
		private byte m_StrokeOpacity = 255;
		private int m_StrokeWidth = 1;
		private GradientStyle m_FillGradientStyle = GradientStyle.None;
		private Image m_FillImage = null;
		private ImageFitStyle m_ImageFitStyle = ImageFitStyle.StretchedFit;
		private WrapMode m_ImageWrapMode = WrapMode.Tile;

		public PaintElement()
		{
		}

		public PaintElement(Color fill)
		{
			m_Fill = fill;
		}

		public PaintElement(object parent, string propertyName)
		{
			m_Parent = parent;
			m_PropertyName = propertyName;
		}

		public PaintElementType ElementType { get { return m_ElementType; } set { m_ElementType = value; } }
		public Color Fill { get { return m_Fill; } set { m_Fill = value; } }
		public Color FillStopColor { get { return m_FillStopColor; } set { m_FillStopColor = value; } }
		public byte FillOpacity { get { return m_FillOpacity; } set { m_FillOpacity = value; } }
		public byte FillStopOpacity { get { return m_FillStopOpacity; } set { m_FillStopOpacity = value; } }
		public Color Stroke { get { return m_Stroke; } set { m_Stroke = value; } }
		public byte StrokeOpacity { get { return m_StrokeOpacity; } set { m_StrokeOpacity = value; } }
		public int StrokeWidth { get { return m_StrokeWidth; } set { m_StrokeWidth = value; } }
		public GradientStyle FillGradientStyle { get { return m_FillGradientStyle; } set { m_FillGradientStyle = value; } }
		public Image FillImage { get { return m_FillImage; } set { m_FillImage = value; } }
		public ImageFitStyle ImageFitStyle { get { return m_ImageFitStyle; } set { m_ImageFitStyle = value; } }
		public WrapMode ImageWrapMode { get { return m_ImageWrapMode; } set { m_ImageWrapMode = value; } }

		/// <summary>True when both draw the same.</summary>
		public bool Match(PaintElement pe)
		{
			return pe != null && pe.m_ElementType == m_ElementType && pe.m_Fill == m_Fill
				&& pe.m_FillOpacity == m_FillOpacity && pe.m_Stroke == m_Stroke
				&& pe.m_StrokeOpacity == m_StrokeOpacity && pe.m_StrokeWidth == m_StrokeWidth
				&& pe.m_FillGradientStyle == m_FillGradientStyle && pe.m_FillImage == m_FillImage;
		}

		public PaintElement Clone()
		{
			return (PaintElement)this.MemberwiseClone();
		}

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		public void SetParentAppearance(object parent)
		{
			m_Parent = parent;
		}

		public void SetParentProperty(string propertyName)
		{
			m_PropertyName = propertyName;
		}

		public void SetNoUpdate(bool noUpdate)
		{
			m_NoUpdate = noUpdate;
		}

		/// <summary>True when it differs from a new paint element.</summary>
		public bool ShouldSerialize()
		{
			return !Match(new PaintElement());
		}
	}

	public class PaintElementConverter : ExpandableObjectConverter
	{
	}
}
