// Stand-in for the scene graph primitives of the UltraChart engine (Infragistics.UltraChart.Core.Primitives):
// plain shapes the layers create and the renderer (Render/ChartRender.cs) draws; written from what 002 uses.
using System;
using System.Collections;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources.Appearance;

namespace Infragistics.UltraChart.Core.Primitives
{
	/// <summary>Base of every shape: the data cell it shows and how it is painted.</summary>
	public abstract class Primitive
	{
		public int Row = -1;
		public int Column = -1;
		public object Value = null;
		public bool Empty = false;
		public ChartType Chart;
		public object Layer = null;
		public PCaps Caps = PCaps.None;
		public LineStyle lineStyle = new LineStyle();
		public string Path = null;
		public Hashtable Tags = null;
		public double AccumulatedElementsValue = 0;
		private PaintElement m_PE = new PaintElement();

		public PaintElement PE
		{
			get { return m_PE; }
			set { m_PE = value; }
		}
	}

	/// <summary>A rectangle (a column, a bar, the border).</summary>
	public class Box : Primitive
	{
		public Rectangle rect;
		public int Roundness = 0;

		public Box(Rectangle rect)
		{
			this.rect = rect;
		}

		public Box(Point location, int width, int height)
		{
			this.rect = new Rectangle(location.X, location.Y, width, height);
		}
	}

	/// <summary>One point of a line or area, with the data cell it stands for.</summary>
	public class DataPoint : Primitive
	{
		public Point point;
		public bool HighLightLine = false;

		public DataPoint()
		{
		}

		public DataPoint(Point point)
		{
			this.point = point;
		}

		public DataPoint(int x, int y)
		{
			this.point = new Point(x, y);
		}
	}

	/// <summary>An open line through points.</summary>
	public class Polyline : Primitive
	{
		public DataPoint[] points;
		public float splineTension = 0f;
		public bool HighLightLine = false;

		public Polyline(DataPoint[] points)
		{
			this.points = points;
		}

		public Polyline(DataPoint[] points, LineStyle lineStyle)
		{
			this.points = points;
			this.lineStyle = lineStyle;
		}
	}

	/// <summary>A closed, filled shape through points.</summary>
	public class Polygon : Primitive
	{
		public DataPoint[] points;

		public Polygon(DataPoint[] points)
		{
			this.points = points;
		}
	}

	/// <summary>A straight line.</summary>
	public class Line : Primitive
	{
		public Point p1;
		public Point p2;

		public Line(Point p1, Point p2)
		{
			this.p1 = p1;
			this.p2 = p2;
		}
	}

	/// <summary>A circle around a centre.</summary>
	public class Ellipse : Primitive
	{
		public Point center;
		public int radius;

		public Ellipse(Point center, int radius)
		{
			this.center = center;
			this.radius = radius;
		}
	}

	/// <summary>A text at a point.</summary>
	public class Text : Primitive
	{
		public Point bounds;
		private string m_Text;
		public LabelStyle labelStyle;

		public Text(Point point, string text)
			: this(point, text, new LabelStyle())
		{
		}

		public Text(Point point, string text, LabelStyle labelStyle)
		{
			this.bounds = point;
			m_Text = text;
			this.labelStyle = labelStyle;
		}

		public string GetTextString()
		{
			return m_Text;
		}

		public void SetTextString(string text)
		{
			m_Text = text;
		}
	}

	/// <summary>Marks drawn at points: a symbol or a character.</summary>
	public class PointSet : Primitive
	{
		public DataPoint[] points;
		public SymbolIcon icon = SymbolIcon.None;
		public SymbolIconSize iconSize = SymbolIconSize.Medium;
		public Font characterFont = null;
		public char character;

		public PointSet(DataPoint[] points, SymbolIcon icon, SymbolIconSize iconSize)
		{
			this.points = points;
			this.icon = icon;
			this.iconSize = iconSize;
		}

		public PointSet(DataPoint[] points, Font font, char character)
		{
			this.points = points;
			this.icon = SymbolIcon.Character;
			this.characterFont = font;
			this.character = character;
		}
	}

	/// <summary>A list of primitives.</summary>
	public class PrimitiveCollection : ArrayList
	{
		public PrimitiveCollection()
		{
		}

		public new Primitive this[int index]
		{
			get { return (Primitive)base[index]; }
			set { base[index] = value; }
		}
	}
}
