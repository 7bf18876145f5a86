// Stand-in for the Windows Forms helpers of UltraChart (Infragistics.Win.UltraWinChart.WinChartHelper and
// its Shared and QF namespaces, the design-time editors of Infragistics.UltraChart.Resources.Editor, and
// Infragistics.UltraChart.Shared.Exceptions/Provider): only the names UltraChart.cs uses.
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Core.Primitives;

namespace Infragistics.Win.UltraWinChart.WinChartHelper
{
	public class UltraWinChartDesigner : ControlDesigner
	{
	}

	public class UltraChartCodeDomSerializer : CodeDomSerializer
	{
	}
}

namespace Infragistics.Win.UltraWinChart.WinChartHelper.Shared
{
	/// <summary>Names the serializer of a component for the designer.</summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
	public class DesignerSerializerAttribute : Attribute
	{
		private string m_SerializerTypeName;
		private string m_BaseSerializerTypeName;

		public DesignerSerializerAttribute(Type serializerType, Type baseSerializerType)
		{
			m_SerializerTypeName = serializerType.AssemblyQualifiedName;
			m_BaseSerializerTypeName = baseSerializerType.AssemblyQualifiedName;
		}

		public string SerializerTypeName { get { return m_SerializerTypeName; } }
		public string SerializerBaseTypeName { get { return m_BaseSerializerTypeName; } }
	}

	/// <summary>Gets and sets properties by dotted path ("Axis.X.Visible").</summary>
	public class DVS
	{
		private static object Dig(string path, object target, out PropertyInfo last)
		{
			string[] parts = path.Split('.');
			last = null;
			for (int i = 0; i < parts.Length; i++)
			{
				last = target.GetType().GetProperty(parts[i]);
				if (last == null)
					throw new ArgumentException("No property " + parts[i] + " in " + path + ".");
				if (i < parts.Length - 1)
					target = last.GetValue(target, null);
			}
			return target;
		}

		public static object DigAndGetProperty(string path, object target)
		{
			PropertyInfo pi;
			object owner = Dig(path, target, out pi);
			return pi.GetValue(owner, null);
		}

		public static object DigAndSetProperty(string path, object target, object value)
		{
			PropertyInfo pi;
			object owner = Dig(path, target, out pi);
			pi.SetValue(owner, value, null);
			return value;
		}
	}

	/// <summary>
	/// Saves and loads the settings of a chart as XML: the readable and writable simple properties
	/// (numbers, texts, colours, enumerations) of the chart and of its appearance objects.
	/// </summary>
	public class XmlPersist
	{
		private const int MaxDepth = 4;

		private static bool IsSimple(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(Color);
		}

		private static bool IsAppearance(Type t)
		{
			return t.Namespace != null && t.Namespace.StartsWith("Infragistics.UltraChart.Resources.Appearance");
		}

		private static void Write(System.Xml.XmlWriter w, object o, int depth)
		{
			foreach (PropertyInfo pi in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!pi.CanRead || pi.GetIndexParameters().Length > 0)
					continue;
				Type t = pi.PropertyType;
				if (IsSimple(t) && pi.CanWrite)
				{
					object v = pi.GetValue(o, null);
					if (v == null)
						continue;
					w.WriteStartElement(pi.Name);
					w.WriteString(TypeDescriptor.GetConverter(t).ConvertToInvariantString(v));
					w.WriteEndElement();
				}
				else if (depth < MaxDepth && IsAppearance(t))
				{
					object v = pi.GetValue(o, null);
					if (v == null)
						continue;
					w.WriteStartElement(pi.Name);
					Write(w, v, depth + 1);
					w.WriteEndElement();
				}
			}
		}

		private static void Read(System.Xml.XmlNode node, object o)
		{
			foreach (System.Xml.XmlNode child in node.ChildNodes)
			{
				if (child.NodeType != System.Xml.XmlNodeType.Element)
					continue;
				PropertyInfo pi = o.GetType().GetProperty(child.Name, BindingFlags.Public | BindingFlags.Instance);
				if (pi == null)
					continue;
				if (IsSimple(pi.PropertyType) && pi.CanWrite)
					pi.SetValue(o, TypeDescriptor.GetConverter(pi.PropertyType).ConvertFromInvariantString(child.InnerText), null);
				else if (IsAppearance(pi.PropertyType))
				{
					object v = pi.GetValue(o, null);
					if (v != null)
						Read(child, v);
				}
			}
		}

		public static void Persist(object component, System.Xml.XmlWriter w)
		{
			w.WriteStartElement("UltraChart");
			Write(w, component, 0);
			w.WriteEndElement();
			w.Flush();
		}

		public static void Persist(object component, string filePath)
		{
			using (System.Xml.XmlTextWriter w = new System.Xml.XmlTextWriter(filePath, System.Text.Encoding.UTF8))
				Persist(component, w);
		}

		public static void Persist(object component, System.IO.TextWriter textWriter)
		{
			Persist(component, new System.Xml.XmlTextWriter(textWriter));
		}

		public static void UnPersist(object component, System.Xml.XmlReader r)
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.Load(r);
			Read(doc.DocumentElement, component);
		}

		public static void UnPersist(object component, string filePath)
		{
			using (System.Xml.XmlTextReader r = new System.Xml.XmlTextReader(filePath))
				UnPersist(component, r);
		}

		public static void UnPersist(object component, System.IO.StreamReader streamReader)
		{
			UnPersist(component, new System.Xml.XmlTextReader(streamReader));
		}
	}

	/// <summary>Events of the mouse a chart interaction reacts to.</summary>
	[Flags]
	public enum InteractionEvent
	{
		None = 0, MouseMove = 1, MouseDown = 2, MouseUp = 4, MouseClick = 8, MouseWheel = 16, DoubleClick = 32
	}

	public delegate object InteractionHandler(object sender, InteractionEvent ie, MouseEventArgs e);

	/// <summary>A handler for the primitives whose path matches, on the given events.</summary>
	public class InteractionElement
	{
		public InteractionEvent FireMask;
		public Regex FireExp;
		public Delegate Handler;

		public InteractionElement(InteractionEvent fireMask, Regex fireExp, InteractionHandler handler)
		{
			FireMask = fireMask;
			FireExp = fireExp;
			Handler = handler;
		}
	}

	public delegate void RepeaterHandler(Primitive p, InteractionEvent ie, MouseEventArgs e);

	/// <summary>Delays between repeats, shrinking from 400 ms to 50 ms.</summary>
	public class ExpDecay
	{
		private int m_Count = 0;

		public int NextDelay()
		{
			int d = (int)(400 * Math.Pow(0.7, m_Count++));
			return Math.Max(50, d);
		}

		public void Reset()
		{
			m_Count = 0;
		}
	}

	/// <summary>Calls a function again and again while the mouse is held down.</summary>
	public class Repeater : IDisposable
	{
		private Timer m_Timer = new Timer();
		private bool m_Repeating = false;
		public ExpDecay DelayClass = new ExpDecay();
		public object[] Parameters = null;
		public RepeaterHandler Function = null;

		public Repeater()
		{
			m_Timer.Tick += new EventHandler(OnTick);
		}

		public bool Repeating
		{
			get { return m_Repeating; }
			set
			{
				m_Repeating = value;
				if (value)
				{
					DelayClass.Reset();
					OnTick(this, EventArgs.Empty);
				}
				else
					m_Timer.Stop();
			}
		}

		private void OnTick(object sender, EventArgs e)
		{
			m_Timer.Stop();
			if (!m_Repeating || Function == null)
				return;
			Function((Primitive)Parameters[0], (InteractionEvent)Parameters[1], (MouseEventArgs)Parameters[2]);
			m_Timer.Interval = DelayClass.NextDelay();
			if (m_Repeating)
				m_Timer.Start();
		}

		public void Dispose()
		{
			m_Timer.Dispose();
		}
	}
}

namespace Infragistics.Win.UltraWinChart.WinChartHelper.QF
{
	/// <summary>The tooltip window of the chart: shows the tooltip scene drawn by the renderer.</summary>
	public class IGWinTooltip : Control
	{
		private Infragistics.UltraChart.Core.SceneGraph m_Scene = null;
		private Infragistics.UltraChart.Render.ChartRender m_Renderer = null;

		public IGWinTooltip()
		{
			BackColor = SystemColors.Info;
			Visible = false;
		}

		public Infragistics.UltraChart.Core.SceneGraph Scene { get { return m_Scene; } set { m_Scene = value; Invalidate(); } }
		public Infragistics.UltraChart.Render.ChartRender Renderer { get { return m_Renderer; } set { m_Renderer = value; } }

		/// <summary>Puts the tooltip on the form of the chart.</summary>
		public void Attach(Control chart)
		{
			Control top = chart.FindForm();
			if (top == null)
				top = chart.Parent != null ? chart.Parent : chart;
			top.Controls.Add(this);
		}

		/// <summary>Places the tooltip at a point, kept inside the given bounds.</summary>
		public void SetLocation(Point location, Rectangle bounds)
		{
			int x = location.X;
			int y = location.Y;
			if (!bounds.IsEmpty)
			{
				if (x + Width > bounds.Right) x = bounds.Right - Width;
				if (y + Height > bounds.Bottom) y = bounds.Bottom - Height;
			}
			Location = new Point(Math.Max(0, x), Math.Max(0, y));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_Scene != null && m_Renderer != null)
				m_Renderer.RenderSceneGraph(m_Scene, e.Graphics);
		}
	}
}

namespace Infragistics.UltraChart.Resources.Editor
{
	/// <summary>Design-time editors named by the property attributes; they edit as the default editor.</summary>
	public class LineCapStyleEditor : UITypeEditor { }
	public class LineStyleEditor : UITypeEditor { }
	public class LineThicknessEditor : UITypeEditor { }
	public class AboutDialogEditor : UITypeEditor { }
	public class ChartTypeEditor : UITypeEditor { }
	public class GridEditor : UITypeEditor { }
	public class View3DEditor : UITypeEditor { }
}

namespace Infragistics.UltraChart.Shared.Exceptions
{
	/// <summary>A path (file or property path) the chart cannot use.</summary>
	public class PathInvalidException : Exception
	{
		public PathInvalidException(string message) : base(message)
		{
		}
	}
}

namespace Infragistics.UltraChart.Shared.Provider
{
	// Named by using lines of the line and pareto layers; nothing of it is used.
}
