// Stand-in for the chart data of the UltraChart engine (Infragistics.UltraChart.Data): the table of
// values the layers read, made from a bound DataTable (label column plus numeric columns).
using System;
using System.Collections;
using System.Data;

namespace Infragistics.UltraChart.Data
{
	/// <summary>The values of a chart: rows (series or groups) by columns (items).</summary>
	public interface IChartData
	{
		int GetRowCount();
		int GetColumnCount();
		double GetValue(int row, int column);
		object GetObjectValue(int row, int column);
		string GetRowLabel(int row);
		string GetColumnLabel(int column);
		double GetDataMin();
		double GetDataMax();
		double GetDataMinColumn(int column);
		double GetDataMaxColumn(int column);
		double GetDataMaxRow(int row);
		bool IsColumnNumeric(int column);
		bool IsColumnDateTime(int column);
	}

	/// <summary>Chooses which columns of the source reach the layers.</summary>
	public interface IChartDataFilter
	{
		void IncludeColumn(int column, bool include);
		bool GetZeroAlignment();
	}

	/// <summary>
	/// The numeric columns of a DataTable as chart data. The row labels come from the label column;
	/// with SwapRowsAndColumns each numeric column is a row (a series) and each table row a column.
	/// </summary>
	public class DataTableChartData : IChartData, IChartDataFilter
	{
		private DataTable m_Table;
		private int m_LabelColumn;
		private bool m_Swap;
		private Hashtable m_Included = new Hashtable();
		private int[] m_Columns;
		private bool m_ZeroAligned = false;

		public DataTableChartData(DataTable table, int labelColumn, bool swapRowsAndColumns)
		{
			m_Table = table;
			m_LabelColumn = labelColumn;
			m_Swap = swapRowsAndColumns;
			Refresh();
		}

		public void IncludeColumn(int column, bool include)
		{
			m_Included[column] = include;
			Refresh();
		}

		public void SetZeroAlignment(bool zeroAligned)
		{
			m_ZeroAligned = zeroAligned;
		}

		public bool GetZeroAlignment()
		{
			return m_ZeroAligned;
		}

		private void Refresh()
		{
			ArrayList cols = new ArrayList();
			for (int c = 0; c < m_Table.Columns.Count; c++)
			{
				bool numeric = IsNumericType(m_Table.Columns[c].DataType);
				bool include = numeric && c != m_LabelColumn;
				if (m_Included.ContainsKey(c))
					include = (bool)m_Included[c];
				if (include)
					cols.Add(c);
			}
			m_Columns = (int[])cols.ToArray(typeof(int));
		}

		private static bool IsNumericType(Type t)
		{
			return t == typeof(double) || t == typeof(float) || t == typeof(decimal) || t == typeof(int)
				|| t == typeof(long) || t == typeof(short) || t == typeof(byte) || t == typeof(DateTime);
		}

		private int TableRow(int row, int column) { return m_Swap ? column : row; }
		private int TableColumn(int row, int column) { return m_Columns[m_Swap ? row : column]; }

		public int GetRowCount() { return m_Swap ? m_Columns.Length : m_Table.Rows.Count; }
		public int GetColumnCount() { return m_Swap ? m_Table.Rows.Count : m_Columns.Length; }

		public object GetObjectValue(int row, int column)
		{
			object o = m_Table.Rows[TableRow(row, column)][TableColumn(row, column)];
			return o == DBNull.Value ? null : o;
		}

		public double GetValue(int row, int column)
		{
			object o = GetObjectValue(row, column);
			if (o == null)
				return 0;
			if (o is DateTime)
				return ((DateTime)o).Ticks;
			return Convert.ToDouble(o);
		}

		private string TableRowLabel(int tableRow)
		{
			if (m_LabelColumn < 0 || m_LabelColumn >= m_Table.Columns.Count)
				return "Row " + (tableRow + 1);
			return Convert.ToString(m_Table.Rows[tableRow][m_LabelColumn]);
		}

		public string GetRowLabel(int row)
		{
			return m_Swap ? m_Table.Columns[m_Columns[row]].ColumnName : TableRowLabel(row);
		}

		public string GetColumnLabel(int column)
		{
			return m_Swap ? TableRowLabel(column) : m_Table.Columns[m_Columns[column]].ColumnName;
		}

		public double GetDataMin()
		{
			double min = double.MaxValue;
			for (int r = 0; r < GetRowCount(); r++)
				for (int c = 0; c < GetColumnCount(); c++)
					if (IsColumnNumeric(c) && !IsColumnDateTime(c))
						min = Math.Min(min, GetValue(r, c));
			return min == double.MaxValue ? 0 : min;
		}

		public double GetDataMax()
		{
			double max = double.MinValue;
			for (int r = 0; r < GetRowCount(); r++)
				for (int c = 0; c < GetColumnCount(); c++)
					if (IsColumnNumeric(c) && !IsColumnDateTime(c))
						max = Math.Max(max, GetValue(r, c));
			return max == double.MinValue ? 0 : max;
		}

		public double GetDataMinColumn(int column)
		{
			double min = double.MaxValue;
			for (int r = 0; r < GetRowCount(); r++)
				min = Math.Min(min, GetValue(r, column));
			return min == double.MaxValue ? 0 : min;
		}

		public double GetDataMaxColumn(int column)
		{
			double max = double.MinValue;
			for (int r = 0; r < GetRowCount(); r++)
				max = Math.Max(max, GetValue(r, column));
			return max == double.MinValue ? 0 : max;
		}

		public double GetDataMaxRow(int row)
		{
			double max = double.MinValue;
			for (int c = 0; c < GetColumnCount(); c++)
				max = Math.Max(max, GetValue(row, c));
			return max == double.MinValue ? 0 : max;
		}

		public bool IsColumnNumeric(int column)
		{
			return m_Swap || IsNumericType(m_Table.Columns[m_Columns[column]].DataType);
		}

		public bool IsColumnDateTime(int column)
		{
			return !m_Swap && m_Table.Columns[m_Columns[column]].DataType == typeof(DateTime);
		}
	}
}

namespace Infragistics.UltraChart.Data
{
	/// <summary>Made once by UltraChart's constructor; the chart shows no data until it is bound.</summary>
	public class ChartDemoData
	{
		public ChartDemoData()
		{
		}
	}
}
