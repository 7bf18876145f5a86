// Stand-in for System.Data.OleDb.OleDbCommandBuilder: DbCommandBuilder's INSERT/UPDATE/DELETE
// generation from the select's schema (Jet style '?' placeholders, SourceColumn = column name,
// autonumber key left out of INSERT).
using System;
using System.Data;
using System.Data.Common;

namespace System.Data.OleDb
{
	public sealed class OleDbCommandBuilder : DbCommandBuilder
	{
		public OleDbCommandBuilder(OleDbDataAdapter adapter)
		{
			// nur der Schlüssel in der WHERE-Klausel: Datum und Double vergleichen sich in SQLite als Text/REAL
			this.ConflictOption = ConflictOption.OverwriteChanges;
			this.DataAdapter = adapter;
		}

		public new OleDbCommand GetInsertCommand()
		{
			return (OleDbCommand)base.GetInsertCommand();
		}

		public new OleDbCommand GetUpdateCommand()
		{
			return (OleDbCommand)base.GetUpdateCommand();
		}

		public new OleDbCommand GetDeleteCommand()
		{
			return (OleDbCommand)base.GetDeleteCommand();
		}

		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
		{
		}

		protected override string GetParameterName(int parameterOrdinal)
		{
			return "p" + parameterOrdinal.ToString();
		}

		protected override string GetParameterName(string parameterName)
		{
			return parameterName;
		}

		protected override string GetParameterPlaceholder(int parameterOrdinal)
		{
			return "?";
		}

		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			OleDbDataAdapter da = (OleDbDataAdapter)adapter;
			if (adapter == base.DataAdapter)
			{
				da.RowUpdating -= new OleDbRowUpdatingEventHandler(rowUpdating);
			}
			else
			{
				da.RowUpdating += new OleDbRowUpdatingEventHandler(rowUpdating);
			}
		}

		private void rowUpdating(object sender, OleDbRowUpdatingEventArgs e)
		{
			base.RowUpdatingHandler(e);
		}
	}
}
