// Stand-in for the renderer of the UltraChart engine (Infragistics.UltraChart.Render.ChartRender):
// draws the primitives of a scene graph with GDI+ into a bitmap or onto a Graphics.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Util;

namespace Infragistics.UltraChart.Render
{
	/// <summary>The 3D device; 3D charts are not drawn, so it finds nothing.</summary>
	public class Device3D
	{
		public Matrix3D WorldTransform = new Matrix3D();

		public Primitive HitTest(Point point)
		{
			return null;
		}

		public Point[] ReverseHitTest(int row, int column)
		{
			return null;
		}
	}

	public class ChartRender : IDisposable
	{
		private IChartComponent m_Component;
		public Bitmap chartImage = null;
		public Device3D device3d = new Device3D();
		private SceneGraph m_ShadowScene = new SceneGraph();
		private Color m_BackColor = Color.White;

		public event ChartDrawItemEventHandler ChartDrawItem;

		public ChartRender(IChartComponent component)
		{
			m_Component = component;
		}

		public Color BackColor { get { return m_BackColor; } set { m_BackColor = value; } }
		public SceneGraph ShadowScene { get { return m_ShadowScene; } }

		/// <summary>Draws the scene into a new bitmap of the given size (chartImage).</summary>
		public void RenderChart(SceneGraph scene, int width, int height)
		{
			if (chartImage != null)
				chartImage.Dispose();
			chartImage = new Bitmap(Math.Max(1, width), Math.Max(1, height));
			using (Graphics g = Graphics.FromImage(chartImage))
			{
				g.Clear(m_BackColor);
				RenderSceneGraph(scene, g);
			}
		}

		/// <summary>Draws the scene onto the given graphics (printing).</summary>
		public void RenderChart(SceneGraph scene, int width, int height, Graphics g)
		{
			RenderSceneGraph(scene, g);
		}

		public Bitmap GetImage()
		{
			return chartImage;
		}

		/// <summary>Draws every primitive in order.</summary>
		public void RenderSceneGraph(SceneGraph scene, Graphics g)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			foreach (Primitive p in scene)
			{
				DrawPrimitive(g, p);
				if (ChartDrawItem != null)
					ChartDrawItem(this, new ChartDrawItemEventArgs(g, p));
			}
		}

		private static Color FillColor(PaintElement pe)
		{
			return Color.FromArgb(pe.FillOpacity, pe.Fill);
		}

		private static Pen StrokePen(Primitive p)
		{
			PaintElement pe = p.PE;
			Pen pen = new Pen(Color.FromArgb(pe.StrokeOpacity, pe.Stroke), Math.Max(1, pe.StrokeWidth));
			if (p.lineStyle != null)
			{
				switch (p.lineStyle.DrawStyle)
				{
					case LineDrawStyle.Dash: pen.DashStyle = DashStyle.Dash; break;
					case LineDrawStyle.Dot: pen.DashStyle = DashStyle.Dot; break;
					case LineDrawStyle.DashDot: pen.DashStyle = DashStyle.DashDot; break;
					case LineDrawStyle.DashDotDot: pen.DashStyle = DashStyle.DashDotDot; break;
				}
				if (p.lineStyle.EndStyle == LineCapStyle.ArrowAnchor)
					pen.EndCap = LineCap.ArrowAnchor;
				if (p.lineStyle.StartStyle == LineCapStyle.ArrowAnchor)
					pen.StartCap = LineCap.ArrowAnchor;
			}
			return pen;
		}

		private void Fill(Graphics g, PaintElement pe, Rectangle rect, GraphicsPath path)
		{
			if (pe.ElementType == PaintElementType.None || pe.FillOpacity == 0)
				return;
			Brush brush;
			if (pe.ElementType == PaintElementType.Image && pe.FillImage != null)
			{
				g.DrawImage(pe.FillImage, rect);
				return;
			}
			if (pe.FillGradientStyle != GradientStyle.None && rect.Width > 0 && rect.Height > 0)
				brush = new LinearGradientBrush(rect, FillColor(pe), pe.FillStopColor != Color.Transparent
					? Color.FromArgb(pe.FillStopOpacity, pe.FillStopColor) : MiscFunctions.BrightenColor(FillColor(pe), 60),
					pe.FillGradientStyle == GradientStyle.Horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical);
			else
				brush = new SolidBrush(FillColor(pe));
			using (brush)
			{
				if (path != null)
					g.FillPath(brush, path);
				else
					g.FillRectangle(brush, rect);
			}
		}

		private static Point[] Points(DataPoint[] points)
		{
			int n = 0;
			foreach (DataPoint dp in points)
				if (dp != null) n++;
			Point[] pts = new Point[n];
			n = 0;
			foreach (DataPoint dp in points)
				if (dp != null) pts[n++] = dp.point;
			return pts;
		}

		private void DrawPrimitive(Graphics g, Primitive p)
		{
			if (p is Polyline && ((Polyline)p).NoLines)
				return;
			if (p is Box)
			{
				Box b = (Box)p;
				Rectangle r = b.rect;
				if (r.Height < 0) { r.Y += r.Height; r.Height = -r.Height; }
				if (r.Width < 0) { r.X += r.Width; r.Width = -r.Width; }
				Fill(g, b.PE, r, null);
				if (b.PE.StrokeWidth > 0 && b.PE.StrokeOpacity > 0)
					using (Pen pen = StrokePen(b))
						g.DrawRectangle(pen, r);
			}
			else if (p is Polygon)
			{
				Point[] pts = Points(((Polygon)p).points);
				if (pts.Length < 3)
					return;
				using (GraphicsPath path = new GraphicsPath())
				{
					path.AddPolygon(pts);
					Fill(g, p.PE, Rectangle.Round(path.GetBounds()), path);
					using (Pen pen = StrokePen(p))
						g.DrawPath(pen, path);
				}
			}
			else if (p is Polyline)
			{
				Point[] pts = Points(((Polyline)p).points);
				if (pts.Length < 2)
					return;
				using (Pen pen = StrokePen(p))
					g.DrawLines(pen, pts);
			}
			else if (p is Line)
			{
				Line l = (Line)p;
				using (Pen pen = StrokePen(l))
					g.DrawLine(pen, l.p1, l.p2);
			}
			else if (p is Ellipse)
			{
				Ellipse e = (Ellipse)p;
				Rectangle r = new Rectangle(e.p1.X, e.p1.Y, e.p2.X, e.p2.Y);
				using (GraphicsPath path = new GraphicsPath())
				{
					path.AddEllipse(r);
					Fill(g, e.PE, r, path);
				}
				using (Pen pen = StrokePen(e))
					g.DrawEllipse(pen, r);
			}
			else if (p is GraphicsContext)
			{
				GraphicsPath clip = ((GraphicsContext)p).ClipPath;
				if (clip != null)
					g.SetClip(clip);
				else
					g.ResetClip();
			}
			else if (p is Text)
			{
				DrawText(g, (Text)p);
			}
			else if (p is PointSet)
			{
				PointSet ps = (PointSet)p;
				int size = ps.iconSize == SymbolIconSize.Small ? 3 : ps.iconSize == SymbolIconSize.Large ? 7 : 5;
				using (Brush brush = new SolidBrush(FillColor(ps.PE)))
				{
					foreach (DataPoint dp in ps.points)
					{
						if (dp == null || ps.icon == SymbolIcon.None)
							continue;
						if (ps.icon == SymbolIcon.Character && ps.characterFont != null)
							g.DrawString(ps.character.ToString(), ps.characterFont, brush, dp.point.X - size, dp.point.Y - size);
						else
							g.FillEllipse(brush, dp.point.X - size, dp.point.Y - size, 2 * size, 2 * size);
					}
				}
			}
		}

		private static void DrawText(Graphics g, Text t)
		{
			string s = t.GetTextString();
			if (s == null || s.Length == 0)
				return;
			LabelStyle ls = t.labelStyle != null ? t.labelStyle : new LabelStyle();
			using (StringFormat sf = new StringFormat())
			using (Brush brush = new SolidBrush(ls.FontColor))
			{
				sf.Alignment = ls.HorizontalAlign;
				sf.LineAlignment = ls.VerticalAlign;
				GraphicsState state = g.Save();
				g.TranslateTransform(t.bounds.X, t.bounds.Y);
				if (ls.Orientation == TextOrientation.VerticalLeftFacing)
					g.RotateTransform(-90);
				else if (ls.Orientation == TextOrientation.VerticalRightFacing)
					g.RotateTransform(90);
				else if (ls.Orientation == TextOrientation.Custom)
					g.RotateTransform(-ls.RotationAngle);
				g.DrawString(s, ls.Font, brush, 0, 0, sf);
				g.Restore(state);
			}
		}

		public void Dispose()
		{
			if (chartImage != null)
				chartImage.Dispose();
			chartImage = null;
		}
	}
}
