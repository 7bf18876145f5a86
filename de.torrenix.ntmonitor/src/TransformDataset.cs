using System;
using System.Data;
using System.Collections;
using System.Globalization;
using System.Threading;

namespace de.torrenix.ntmonitor
{
	/// <summary>
	///  Transform a dataset with e.g. columns X, Z, ColA, ColB to 
	///  a dataset with X, ColZ1, ColA, ColZ2, ColA, ... ColZn, ColA
	/// </summary>
	public class TransformDataset : IDisposable
	{
		private DataSet dsOrg = null;
		private string colZDim = "";
		private string colXDim = "";
		private string srcTable = "";
		private ArrayList includeCols = new ArrayList();
		private DataSet dsTransformed = null;
		private string m_Filter = "";
		/// <summary>
		/// The event starts set so that the first initTable call does not block. It is reset while
		/// a rebuild runs and set again in initTable's finally.
		/// </summary>
		private ManualResetEvent m_InitDone = new ManualResetEvent(true);

		/// <summary>
		/// Creates a transformed dataset that updates
		/// itself when underlying dataset changes
		/// </summary>
		/// <param name="ds"></param>
		/// <param name="table"></param>
		/// <param name="xDim"></param>
		/// <param name="zDim"></param>
		/// <param name="dataCols"></param>
		public TransformDataset(DataSet ds, string table, 
					string xDim, string zDim, ArrayList dataCols,
					bool autoRowUpdate)
			:this(ds, table, xDim, zDim, dataCols)
		{
			if(autoRowUpdate)
			{
				// These handlers stay attached until Dispose, so each change to the source table
				// rebuilds or patches the transformed table on the thread that made the change.
				dsOrg.Tables[srcTable].RowChanged += 
					new DataRowChangeEventHandler(srcTable_RowChanged);
				dsOrg.Tables[srcTable].RowDeleted += 
					new DataRowChangeEventHandler(srcTable_RowDeleted);
			}			
		}

		/// <summary>
		/// Creates a transformed dataset
		/// </summary>
		/// <param name="ds"></param>
		/// <param name="table"></param>
		/// <param name="xDim"></param>
		/// <param name="zDim"></param>
		/// <param name="dataCols"></param>
		public TransformDataset(DataSet ds, string table, 
						string xDim, string zDim, ArrayList dataCols)
		{
			dsOrg = ds;
			colZDim = zDim;
			colXDim = xDim;
			srcTable = table;
			DataTable tbl = new DataTable(srcTable + "_" + colXDim + "_" + colZDim);
			dsTransformed = new DataSet(tbl.TableName);
			dsTransformed.Tables.Add(tbl);
			foreach(string col in dataCols)
			{
				includeCols.Add(col);
			}
			initTable();
		}

		/// <summary>
		/// The first and single table from the dataset
		/// </summary>
		public DataTable TransformedTable
		{
			get
			{
				return TransformedDataSet.Tables[0];
			}
		}

		public DataSet TransformedDataSet
		{			
			get
			{
				return dsTransformed;
			}
		}

		/// <summary>
		/// Inites the table.
		/// Call this to make a new query to underlying 
		/// database (but after setting new filters)
		/// </summary>
		public void RefreshTable()
		{
			// Any failure is swallowed here and in initTable, which can leave the table partly
			// filled without any signal to the caller.
			try
			{
				initTable();
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Init the transformed table 
		/// </summary>
		private void initTable()
		{
			try
			{
				// RowChanged already holds this lock when it reaches initTable through
				// doNecessaryUpdates. Monitor is reentrant, so the nested lock succeeds on the
				// same thread.
				lock(this)
				{
					try
					{
                        m_InitDone.WaitOne();
						m_InitDone.Reset();
						// The X column is created only once. Later refreshes keep the existing Z
						// columns and only refill the rows.
						if(TransformedTable.Columns.Count == 0)
						{
							DataColumn colX = new DataColumn(colXDim,
								dsOrg.Tables[srcTable].Columns[colXDim].DataType);
							colX.AllowDBNull = false;
							// The X column is the only primary key, which lets Rows.Find look up a
							// row by its timestamp and rejects duplicate X values.
							colX.Unique = true;
							TransformedTable.Columns.Add(colX);
							DataColumn[] pks = null;
							if(TransformedTable.Columns.Count > 0)
							{
								pks = new DataColumn[TransformedTable.Columns.Count];
								for(int i = 0; i < TransformedTable.Columns.Count; i++)
								{
									pks[i] = TransformedTable.Columns[i];
								}
								TransformedTable.PrimaryKey = pks;
							}
						}
						initXDim();
						initZDim();
					}
					finally
					{
					}
				}
			}
			catch(Exception)
			{
			}
			finally
			{
				m_InitDone.Set();
			}
		}

		public string FilterX
		{
			get
			{
				return m_Filter;
			}
			set
			{
				m_Filter = value;
			}
		}

		/// <summary>
		/// Create and fill in X Dimension Col in transformed
		/// </summary>
		private void initXDim()
		{
			TransformedTable.Clear();
			// The SortedList makes each X value appear once and sorts them in ascending order.
			// Keys must be mutually comparable and non-null.
			SortedList xDim = new SortedList();
			// FilterX limits which X rows are created. Z columns are still discovered from all
			// source rows in initZDim.
			if(FilterX.Length > 0) 
			{
				DataRow[] rows = dsOrg.Tables[srcTable].Select(FilterX);
				foreach(DataRow row in rows)
				{
					object val = row[colXDim];
					if(!xDim.ContainsKey(val))
					{
						xDim.Add(val, null);
					}
				}
			}
			else
			{
				DataRowCollection rows = dsOrg.Tables[srcTable].Rows;
				foreach(DataRow row in rows)
				{
					if(row.RowState == DataRowState.Deleted)
					{
						continue;
					}
					object val = row[colXDim];
					if(!xDim.ContainsKey(val))
					{
						xDim.Add(val, null);
					}
				}
			}
			foreach(object val in xDim.Keys)
			{
				DataRow row = TransformedTable.NewRow();
				row[colXDim] = val;
				TransformedTable.Rows.Add(row);
			}
		}

		/// <summary>
		/// Retrieve all col names that match the given one
		/// </summary>
		/// <param name="colName"></param>
		/// <returns></returns>
		public string[] GetMatchingColNames(string colName)
		{
			ArrayList retVal = new ArrayList();
			if(TransformedTable.Rows.Count > 0)
			{
				foreach(DataColumn col in TransformedTable.Columns)
				{
					// This is a substring match, so a data column name such as "P" also matches
					// the X column and every label that contains "P". No names come back while the
					// table has no rows.
					if(col.ColumnName.IndexOf(colName) > -1)
					{
						retVal.Add(col.ColumnName);
					}
				}
			}
			return (string[])retVal.ToArray(typeof(string));
		}

		/// <summary>
		/// Read all distinct Z Dim values in source table
		/// </summary>
		private void initZDim()
		{
			ArrayList colZIds = new ArrayList();
			foreach(DataRow rowSrc in dsOrg.Tables[srcTable].Rows)
			{
				if(rowSrc.RowState == DataRowState.Deleted)
				{
					continue;
				}
				object colZId = rowSrc[colZDim];
				if(!colZIds.Contains(colZId))
				{
					colZIds.Add(colZId);
				}
			}
			foreach(object colZId in colZIds)
			{
				updateColumns(colZId);
			}
		}


		/// <summary>
		/// Check, if a certain column exists
		/// </summary>
		/// <param name="colZIdLabel"></param>
		/// <returns></returns>
		private bool ZColExist(string colZIdLabel)
		{
			return TransformedTable.Columns.Contains(colZIdLabel);
		}

		/// <summary>
		/// Create a column label that can uniquely
		/// be referenced
		/// </summary>
		/// <param name="colZId">A ZDim value</param>
		/// <param name="dataCol">Id of a data col</param>
		/// <returns></returns>
		private string ZColLabel(object colZId, string dataCol)
		{
			string retVal = "";
			if(null != colZId 
				&& colZId.ToString().Trim().Length > 0)
			{
				// Labels have the form "<zValue>\n<dataCol>". For example, Z value 7 with data
				// column "Pac" gives "7\nPac". A null or blank Z value gives an empty label, and
				// addColumn then skips it.
				retVal = string.Format("{0}\n{1}", colZId, dataCol);
			}
			return retVal;
		}

		/// <summary>
		/// Add a new Z dim based column
		/// </summary>
		/// <param name="label"></param>
		/// <param name="srcColumn"></param>
		private void addColumn(string label, string srcColumn)
		{
			DataColumn colZIdA = dsOrg.Tables[srcTable].Columns[srcColumn];
			if(null != label 
				&& null != colZIdA
				&& label.Length > 0 
				&& srcColumn.Length > 0)
			{
				DataColumn colZ = new DataColumn(label, colZIdA.DataType);
				TransformedTable.Columns.Add(colZ);
			}
		}

		/// <summary>
		/// Update columns
		/// </summary>
		/// <param name="colZId"></param>
		private void updateColumns(object colZId)
		{
			// Single quotes are doubled for the DataTable expression syntax. For example, O'Neil
			// becomes 'O''Neil'.
			string filter = colZDim + " = '" + Convert.ToString(colZId).Replace("'", "''") + "'";
			if(FilterX.Length > 0)
			{
				filter = filter + " AND " + FilterX;
			}
			DataRow[] rowsSrc = dsOrg.Tables[srcTable].Select(filter);
			if(rowsSrc != null 
				&& rowsSrc.Length > 0)
			{
				foreach(string dataCol in includeCols)
				{
					string colZIdLabel = ZColLabel(colZId, dataCol);
					if(colZIdLabel.Length == 0)
					{
						continue;
					}
					if(!ZColExist(colZIdLabel))
					{
						addColumn(colZIdLabel, dataCol);
					}
					foreach(DataRow rowSrc in rowsSrc)
					{
						// This looks up by primary key, which is possible only because the X
						// column is the sole key.
						DataRow rowDest = TransformedTable.Rows.Find(rowSrc[colXDim]);
						if(null == rowDest)
						{
							//create new row
							rowDest = TransformedTable.NewRow();
							rowDest[colXDim] = rowSrc[colXDim];
							//add other dims...

							// ... for all col Id Z columns
							foreach(string colId in includeCols)
							{
								string tmpColZLabel = ZColLabel(rowSrc[colZDim], colId);
								if(ZColExist(tmpColZLabel))
								{
									rowDest[tmpColZLabel] = rowSrc[colId];
								}
							}
							//...and value
							rowDest[colZIdLabel] = rowSrc[dataCol];
							TransformedTable.Rows.Add(rowDest);
						}
						else
						{
							rowDest[colZIdLabel] = rowSrc[dataCol];
						}
					}
				}
			}
		}

		/// <summary>
		/// Update row in updated dataset based on a row from source dataset
		/// </summary>
		/// <param name="rowSrc"></param>
		private void updateRow(DataRow rowSrc)
		{
			DateTimeFormatInfo di = CultureInfo.CurrentCulture.DateTimeFormat;
			DateTime dtSrc = (DateTime)(rowSrc[colXDim]);
			// Truncating to whole seconds and adding 1 gives a window of [second, second+1). For
			// example, 12:00:05.300 matches rows from 12:00:05 up to but not including 12:00:06.
			DateTime dtFrom = new DateTime(dtSrc.Year, dtSrc.Month, dtSrc.Day, 
				dtSrc.Hour, dtSrc.Minute, dtSrc.Second);
			DateTime dtTo = new DateTime(dtSrc.Year, dtSrc.Month, dtSrc.Day, 
									dtSrc.Hour, dtSrc.Minute, dtSrc.Second).AddSeconds(1);
			string filter = colXDim + " >= #" 
						+ dtFrom.ToString(di.SortableDateTimePattern)
						+ "# AND " + colXDim + " < #" 
						+ dtTo.ToString(di.SortableDateTimePattern)
						+ "#";
			
			DataRow[] rowDests = null;
			try
			{
				rowDests = TransformedTable.Select(filter);
			}
			catch(Exception)
			{
			}
			// When exactly one row falls in the window, it is updated even if its timestamp
			// differs by a fraction of a second.
			if(null != rowDests && rowDests.Length == 1)
			{
				foreach(DataRow rowDest in rowDests)
				{
					foreach(string dataCol in includeCols)
					{
						string colZIdLabel = ZColLabel(rowSrc[colZDim], dataCol);
						rowDest[colZIdLabel] = rowSrc[dataCol];
					}
				}
			}
				//Case: any row fits into time frame
			else if(null != rowDests && rowDests.Length > 1)
			{
				foreach(DataRow rowDest in rowDests)
				{
					//Apply updated data only to row whose 
					//time stamp matches src time stamp exactly
					if(rowDest[colXDim].Equals(rowSrc[colXDim]))
					{
						foreach(string dataCol in includeCols)
						{
							string colZIdLabel = ZColLabel(rowSrc[colZDim], dataCol);
							rowDest[colZIdLabel] = rowSrc[dataCol];
						}
					}
				}
			}
				//Case: No Row fits into time frame 
				//-> Case: New time records arrived
				//   or old records replaced
				//-> now we can simply append a new row
			else
			{
                DataRow rowDest = TransformedTable.NewRow();
				rowDest[colXDim] = rowSrc[colXDim];
				foreach(string dataCol in includeCols)
				{
					string colZIdLabel = ZColLabel(rowSrc[colZDim], dataCol);
					rowDest[colZIdLabel] = rowSrc[dataCol];
				}
                TransformedTable.Rows.Add(rowDest);
			}
		}

		/// <summary>
		/// Check, if there are new X or Z dims
		/// </summary>
		/// <param name="rowSrc"></param>
		private void doNecessaryUpdates(DataRow rowSrc)
		{
			lock(this)
			{
				try
				{
					// This uses only the first data column to decide whether the Z value is
					// already known, and it throws if includeCols is empty; that exception is
					// swallowed below. An unknown Z value causes a full rebuild.
					string inclCol = includeCols[0].ToString();
					string colZLabel = ZColLabel(rowSrc[colZDim], inclCol);
					if(ZColExist(colZLabel))
					{
						updateRow(rowSrc);
					}
					else
					{
						initTable();
					}
				}
				catch(Exception)
				{
				}
				finally
				{
				}
			}
		}

		/// <summary>
		/// Called when the source dataset has changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void srcTable_RowChanged(object sender, DataRowChangeEventArgs e)
		{

			lock(this)
			{
				//Check the required updates
				if(e.Action == DataRowAction.Change
					|| e.Action == DataRowAction.Add)
				{
					doNecessaryUpdates(e.Row);
				}
			}
		}

		/// <summary>
		/// Called when the source dataset has changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void srcTable_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			//too costly, need a more fine-grained way to update single rows
			//and too error-prone, sometimes deleted rows survive
			initTable();
		}

		private delegate void doNecessaryUpdatesDelegate(DataRow rowSrc);

		public void Dispose()
		{
			//Release monitoring of underlying dataset
			dsOrg.Tables[srcTable].RowChanged -= 
				new DataRowChangeEventHandler(srcTable_RowChanged);
			dsOrg.Tables[srcTable].RowDeleted -= 
				new DataRowChangeEventHandler(srcTable_RowDeleted);
			dsTransformed.Dispose();
			includeCols.Clear();
		}
	}
}
