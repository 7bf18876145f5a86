// Stand-in for the scene graph primitives of the UltraChart engine (Infragistics.UltraChart.Core.Primitives):
// plain shapes the layers create and the renderer (Render/ChartRender.cs) draws; written from what Infragistics.UltraChart uses.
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

		/// <summary>The primitives this one is made of (itself).</summary>
		public virtual IList GetPrimitives()
		{
			return new Primitive[] { this };
		}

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
	public class DataPoint : Primitive, ICloneable
	{
		public Point point;
		/// <summary>The point before a spline moved it; empty when it was not moved.</summary>
		public Point TransposedPoint = Point.Empty;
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

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

	/// <summary>An open line through points.</summary>
	public class Polyline : Primitive, IPlottable
	{
		public DataPoint[] points;
		public bool NoLines = false;

		public DataPoint[] Points { get { return points; } }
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
	public class Polygon : Primitive, IPlottable
	{
		public DataPoint[] points;
		public bool NoLines = false;
		public bool flatBottom = false;
		public float splineTension = 0f;

		public DataPoint[] Points { get { return points; } }
		public DataPoint[] DataPoints { get { return points; } }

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
		/// <summary>Top left corner.</summary>
		public Point p1;
		/// <summary>Width and height.</summary>
		public Point p2;

		public Ellipse(Point center, int radius)
		{
			this.p1 = new Point(center.X - radius, center.Y - radius);
			this.p2 = new Point(2 * radius, 2 * radius);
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

	/// <summary>A shape made of points.</summary>
	public interface IPlottable
	{
		DataPoint[] Points { get; }
	}

	/// <summary>Sets or resets the clip of the primitives drawn after it.</summary>
	public class GraphicsContext : Primitive
	{
		public System.Drawing.Drawing2D.GraphicsPath ClipPath = null;

		public GraphicsContext()
		{
		}

		public void ResetClip()
		{
			ClipPath = null;
		}
	}

	/// <summary>Orders primitives by their value.</summary>
	public class PrimitiveComparer : IComparer
	{
		public int Compare(object a, object b)
		{
			double va = ValueOf(a as Primitive);
			double vb = ValueOf(b as Primitive);
			return va.CompareTo(vb);
		}

		private static double ValueOf(Primitive p)
		{
			if (p == null || p.Value == null)
				return 0;
			try { return Convert.ToDouble(p.Value); }
			catch (InvalidCastException) { return 0; }
		}
	}

	/// <summary>A list of primitives.</summary>
	public class PrimitiveCollection : ArrayList
	{
		public PrimitiveCollection()
		{
		}

		/// <summary>Sorts ascending, or descending when ascending is false.</summary>
		public void Sort(IComparer comparer, bool ascending)
		{
			base.Sort(comparer);
			if (!ascending)
				base.Reverse();
		}

		public new Primitive this[int index]
		{
			get { return (Primitive)base[index]; }
			set { base[index] = value; }
		}
	}
}

namespace Infragistics.UltraChart.Core.Primitives
{
	/// <summary>What UltraChart.Primitives gives: the primitives of the drawn chart.</summary>
	public interface IProvidePrimitives : IEnumerable
	{
		int Count { get; }
	}

	/// <summary>A 3D shape; 3D is not drawn, so none is ever made.</summary>
	public abstract class PrimitiveShape : Primitive
	{
	}

	/// <summary>A face of a 3D shape.</summary>
	public class Face
	{
		public Color color;
	}

	/// <summary>A 3D shape made of faces.</summary>
	public interface IFGOFF
	{
		Face[] face { get; }
	}

	/// <summary>The corner points and the primitive found for a data cell.</summary>
	public class ReverseHitTest
	{
		private Point[] m_Points;
		private Primitive m_Primitive;

		public ReverseHitTest(Point[] points, Primitive primitive)
		{
			m_Points = points;
			m_Primitive = primitive;
		}

		public Point[] Points { get { return m_Points; } }
		public Primitive Primitive { get { return m_Primitive; } }
	}
}

namespace Infragistics.UltraChart.Core.Primitives
{
	/// <summary>A piece of a circle (pie); UltraChart hit-tests it.</summary>
	public class Wedge : Primitive
	{
		public Point Center;
		public int Radius;
		public int RadiusInner = 0;
		public float startAngle;
		public float angleSweep;

		public Wedge(Point center, int radius, float startAngle, float angleSweep)
		{
			Center = center;
			Radius = radius;
			this.startAngle = startAngle;
			this.angleSweep = angleSweep;
		}

		public static double DegToRadians(int degrees)
		{
			return degrees * Math.PI / 180.0;
		}
	}
}
