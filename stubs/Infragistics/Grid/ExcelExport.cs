// Stand-in for Infragistics.Win.UltraWinGrid.ExcelExport (not available from any registry): writes the
// visible columns (captions in the first row) and the rows of a grid, in shown order, into an .xls file.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Infragistics.Excel;

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
	public class UltraGridExcelExporter : Component
	{
		public UltraGridExcelExporter()
		{
		}

		public UltraGridExcelExporter(IContainer container) : this()
		{
			container.Add(this);
		}

		/// <summary>Writes the grid into a new workbook and saves it as fileName.</summary>
		public Workbook Export(UltraGrid grid, string fileName)
		{
			Workbook book = Export(grid);
			book.Save(fileName);
			return book;
		}

		public Workbook Export(UltraGrid grid)
		{
			Workbook book = new Workbook();
			Worksheet sheet = book.Worksheets.Add("Sheet1");
			UltraGridLayout layout = grid.DisplayLayout;
			List<UltraGridColumn> cols = layout.VisibleColumns();
			for (int c = 0; c < cols.Count; c++)
				sheet.Rows[0].Cells[c].Value = cols[c].Header.Caption;
			DataView view = layout.View;
			for (int r = 0; view != null && r < view.Count; r++)
			{
				WorksheetRow row = sheet.Rows[r + 1];
				for (int c = 0; c < cols.Count; c++)
				{
					object v = view[r][cols[c].Key];
					if (cols[c].ValueList != null)
						v = cols[c].FormatValue(v);
					row.Cells[c].Value = v;
				}
			}
			sheet.AutoSizeColumns(cols.Count);
			return book;
		}
	}
}
