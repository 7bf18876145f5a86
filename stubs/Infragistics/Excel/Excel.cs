// Stand-in for Infragistics.Excel (not available from any registry): a workbook of worksheets with
// rows of cells, written as a real .xls file through NPOI (HSSF).
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Infragistics.Excel
{
	/// <summary>A cell; setting Value writes it into the sheet (numbers as numbers, dates as dates).</summary>
	public class WorksheetCell
	{
		private Workbook m_Book;
		private IRow m_Row;
		private int m_Index;

		internal WorksheetCell(Workbook book, IRow row, int index)
		{
			m_Book = book;
			m_Row = row;
			m_Index = index;
		}

		public object Value
		{
			get
			{
				ICell c = m_Row.GetCell(m_Index);
				if (c == null) return null;
				if (c.CellType == CellType.Numeric) return c.NumericCellValue;
				if (c.CellType == CellType.Boolean) return c.BooleanCellValue;
				return c.StringCellValue;
			}
			set
			{
				ICell c = m_Row.GetCell(m_Index) ?? m_Row.CreateCell(m_Index);
				if (value == null || value == DBNull.Value)
					c.SetCellValue("");
				else if (value is DateTime)
				{
					c.SetCellValue((DateTime)value);
					c.CellStyle = m_Book.DateStyle;
				}
				else if (value is bool)
					c.SetCellValue((bool)value);
				else if (value is byte || value is sbyte || value is short || value is ushort || value is int || value is uint
					|| value is long || value is ulong || value is float || value is double || value is decimal)
					c.SetCellValue(Convert.ToDouble(value));
				else
					c.SetCellValue(value.ToString());
			}
		}
	}

	/// <summary>Cells of a row by column index.</summary>
	public class WorksheetCellCollection
	{
		private Workbook m_Book;
		private IRow m_Row;

		internal WorksheetCellCollection(Workbook book, IRow row)
		{
			m_Book = book;
			m_Row = row;
		}

		public WorksheetCell this[int index] { get { return new WorksheetCell(m_Book, m_Row, index); } }
	}

	/// <summary>A row of a worksheet.</summary>
	public class WorksheetRow
	{
		private Workbook m_Book;
		private IRow m_Row;

		internal WorksheetRow(Workbook book, IRow row)
		{
			m_Book = book;
			m_Row = row;
		}

		public WorksheetCellCollection Cells { get { return new WorksheetCellCollection(m_Book, m_Row); } }
	}

	/// <summary>Rows of a worksheet by index (created on first use).</summary>
	public class WorksheetRowCollection
	{
		private Workbook m_Book;
		private ISheet m_Sheet;

		internal WorksheetRowCollection(Workbook book, ISheet sheet)
		{
			m_Book = book;
			m_Sheet = sheet;
		}

		public WorksheetRow this[int index]
		{
			get { return new WorksheetRow(m_Book, m_Sheet.GetRow(index) ?? m_Sheet.CreateRow(index)); }
		}
	}

	/// <summary>A worksheet.</summary>
	public class Worksheet
	{
		private Workbook m_Book;
		private ISheet m_Sheet;

		internal Worksheet(Workbook book, ISheet sheet)
		{
			m_Book = book;
			m_Sheet = sheet;
		}

		public string Name { get { return m_Sheet.SheetName; } }
		public WorksheetRowCollection Rows { get { return new WorksheetRowCollection(m_Book, m_Sheet); } }

		/// <summary>Fits the width of the first columns to their content.</summary>
		internal void AutoSizeColumns(int count)
		{
			for (int i = 0; i < count; i++)
				m_Sheet.AutoSizeColumn(i);
		}
	}

	/// <summary>The worksheets of a workbook.</summary>
	public class WorksheetCollection
	{
		private Workbook m_Book;

		internal WorksheetCollection(Workbook book)
		{
			m_Book = book;
		}

		public int Count { get { return m_Book.Book.NumberOfSheets; } }
		public Worksheet this[int index] { get { return new Worksheet(m_Book, m_Book.Book.GetSheetAt(index)); } }

		public Worksheet Add(string name)
		{
			return new Worksheet(m_Book, m_Book.Book.CreateSheet(name));
		}
	}

	/// <summary>A workbook in the Excel 97-2003 (.xls) format.</summary>
	public class Workbook
	{
		private HSSFWorkbook m_Book = new HSSFWorkbook();
		private ICellStyle m_DateStyle;

		internal HSSFWorkbook Book { get { return m_Book; } }

		internal ICellStyle DateStyle
		{
			get
			{
				if (m_DateStyle == null)
				{
					m_DateStyle = m_Book.CreateCellStyle();
					m_DateStyle.DataFormat = m_Book.CreateDataFormat().GetFormat("dd.mm.yyyy hh:mm");
				}
				return m_DateStyle;
			}
		}

		public WorksheetCollection Worksheets { get { return new WorksheetCollection(this); } }

		public void Save(string fileName)
		{
			using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				m_Book.Write(fs);
		}
	}
}
