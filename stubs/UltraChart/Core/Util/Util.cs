// Stand-in for the helpers of the UltraChart engine (Infragistics.UltraChart.Core.Util): label keyword
// replacement, text measuring, colour helpers and the colour model; written from what Infragistics.UltraChart uses.
using System;
using System.Collections;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Infragistics.UltraChart.Core.Util
{
	/// <summary>Replaces &lt;KEY&gt; and &lt;KEY:format&gt; in a label by the values of the environment.</summary>
	public class LabelFormatter
	{
		private static readonly Regex s_Keyword = new Regex("<([A-Z_0-9]+)(:([^>]*))?>");

		public static string replaceKeywords(Hashtable environment, string format)
		{
			if (format == null)
				return "";
			return s_Keyword.Replace(format, delegate(Match m)
			{
				string key = m.Groups[1].Value;
				if (environment == null || !environment.ContainsKey(key))
					return m.Value;
				object value = environment[key];
				if (value == null)
					return "";
				string fmt = m.Groups[3].Success ? m.Groups[3].Value : null;
				IFormattable f = value as IFormattable;
				if (fmt != null && f != null)
					return f.ToString(fmt, null);
				return value.ToString();
			});
		}
	}

	/// <summary>Measures text.</summary>
	public class Platform
	{
		private static Bitmap s_Bitmap = new Bitmap(1, 1);

		public static SizeF GetStringSizePixels(string text, Font font)
		{
			lock (s_Bitmap)
			{
				using (Graphics g = Graphics.FromImage(s_Bitmap))
					return g.MeasureString(text, font);
			}
		}
	}

	public class MiscFunctions
	{
		/// <summary>The colour made lighter (positive) or darker (negative) by an amount per channel.</summary>
		public static Color BrightenColor(Color color, int amount)
		{
			return Color.FromArgb(color.A, Clamp(color.R + amount), Clamp(color.G + amount), Clamp(color.B + amount));
		}

		private static int Clamp(int v)
		{
			return v < 0 ? 0 : v > 255 ? 255 : v;
		}
	}

	/// <summary>The colours of the series: one of a palette per row, or per column.</summary>
	public class ColorModel
	{
		private Color[] m_Palette = new Color[] {
			Color.SteelBlue, Color.DarkOrange, Color.ForestGreen, Color.Firebrick, Color.MediumPurple,
			Color.SaddleBrown, Color.HotPink, Color.Gray, Color.Olive, Color.DarkCyan };
		private bool m_ByColumn = false;

		public ColorModel()
		{
		}

		/// <summary>True: the colour follows the column (a column chart's value columns), else the row.</summary>
		public bool ByColumn { get { return m_ByColumn; } set { m_ByColumn = value; } }

		public Color[] Palette { get { return m_Palette; } set { m_Palette = value; } }

		public Color getFillColor(int row, int column, double value)
		{
			int i = m_ByColumn ? column : row;
			return m_Palette[Math.Abs(i) % m_Palette.Length];
		}

		public Color getOutlineColor(int row, int column, double value)
		{
			return MiscFunctions.BrightenColor(getFillColor(row, column, value), -60);
		}
	}

	/// <summary>A 4x4 transform of the 3D view; only kept, 3D is not drawn.</summary>
	public class Matrix3D
	{
		public double[,] m = new double[4, 4];

		public Matrix3D()
		{
			unit();
		}

		public void unit()
		{
			m = new double[4, 4];
			for (int i = 0; i < 4; i++)
				m[i, i] = 1;
		}

		public void scale(double x, double y, double z)
		{
			m[0, 0] *= x;
			m[1, 1] *= y;
			m[2, 2] *= z;
		}
	}
}
