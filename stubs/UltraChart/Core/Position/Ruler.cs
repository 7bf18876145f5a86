// Stand-in for the rulers of the UltraChart engine (Infragistics.UltraChart.Core.Position): the linear
// map of a value range onto a pixel range that the axes (and so the layers) map values with.
using System;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Core.Position
{
	/// <summary>Maps numbers linearly from [Minimum, Maximum] onto [MapMinimum, MapMaximum].</summary>
	public class NumericRuler
	{
		private double m_Minimum = 0;
		private double m_Maximum = 1;
		private double m_MapMinimum = 0;
		private double m_MapMaximum = 1;
		private object m_WindowMinimum = null;
		private object m_WindowMaximum = null;
		private NumericAxisType m_RulerType = NumericAxisType.Linear;

		public NumericRuler()
		{
		}

		/// <summary>A value as a number: numbers as they are, dates as ticks.</summary>
		protected virtual double ToDouble(object value)
		{
			if (value == null)
				return 0;
			if (value is DateTime)
				return ((DateTime)value).Ticks;
			return Convert.ToDouble(value);
		}

		protected virtual object FromDouble(double value)
		{
			return value;
		}

		/// <summary>False while no range is set (a date axis before its layer sets one).</summary>
		protected bool m_MinSet = true;
		protected bool m_MaxSet = true;

		public object Minimum
		{
			get { return m_MinSet ? FromDouble(m_Minimum) : null; }
			set { m_MinSet = value != null; m_Minimum = ToDouble(value); }
		}

		public object Maximum
		{
			get { return m_MaxSet ? FromDouble(m_Maximum) : null; }
			set { m_MaxSet = value != null; m_Maximum = ToDouble(value); }
		}
		public double MapMinimum { get { return m_MapMinimum; } set { m_MapMinimum = value; } }
		public double MapMaximum { get { return m_MapMaximum; } set { m_MapMaximum = value; } }
		public double MapRange { get { return m_MapMaximum - m_MapMinimum; } }
		public object WindowMinimum { get { return m_WindowMinimum != null ? m_WindowMinimum : Minimum; } set { m_WindowMinimum = value; } }
		public object WindowMaximum { get { return m_WindowMaximum != null ? m_WindowMaximum : Maximum; } set { m_WindowMaximum = value; } }
		public object WindowRange { get { return FromRange(ToDouble(WindowMaximum) - ToDouble(WindowMinimum)); } }
		public object TotalRange { get { return FromRange(m_Maximum - m_Minimum); } }
		public NumericAxisType RulerType { get { return m_RulerType; } set { m_RulerType = value; } }

		protected virtual object FromRange(double range)
		{
			return range;
		}

		private double Scale(double v)
		{
			if (m_RulerType == NumericAxisType.Logarithmic && v > 0)
				return Math.Log10(v);
			return v;
		}

		/// <summary>The pixel of a value.</summary>
		public double Map(object value)
		{
			double lo = Scale(ToDouble(WindowMinimum));
			double hi = Scale(ToDouble(WindowMaximum));
			double range = hi - lo;
			if (range == 0)
				range = 1;
			return m_MapMinimum + (Scale(ToDouble(value)) - lo) / range * MapRange;
		}

		/// <summary>The value at a pixel.</summary>
		public object MapInverse(double pixel)
		{
			double lo = ToDouble(WindowMinimum);
			double hi = ToDouble(WindowMaximum);
			double mapRange = MapRange == 0 ? 1 : MapRange;
			return FromDouble(lo + (pixel - m_MapMinimum) / mapRange * (hi - lo));
		}

		/// <summary>True when the value lies in the shown range.</summary>
		public bool ItemVisible(object value)
		{
			double v = ToDouble(value);
			double lo = ToDouble(WindowMinimum);
			double hi = ToDouble(WindowMaximum);
			return v >= Math.Min(lo, hi) - 1e-9 && v <= Math.Max(lo, hi) + 1e-9;
		}
	}

	/// <summary>The ruler of a date axis: values are dates.</summary>
	public class TimeRuler : NumericRuler
	{
		public TimeRuler()
		{
			m_MinSet = false;
			m_MaxSet = false;
		}

		protected override object FromDouble(double value)
		{
			return new DateTime((long)value);
		}

		protected override object FromRange(double range)
		{
			return new TimeSpan((long)range);
		}
	}
}
