// Stand-in for JRO.JetEngine (Jet Replication Objects, COM interop): CompactDatabase writes a
// compacted copy of the source connection's SQLite file into the target connection's file.
using System;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace JRO
{
	public class JetEngine
	{
		/// <summary>
		/// the "Data Source" of an OLE DB connection string
		/// </summary>
		private static string dataSource(string connection)
		{
			DbConnectionStringBuilder bld = new DbConnectionStringBuilder();
			bld.ConnectionString = connection;
			object o;
			if (!bld.TryGetValue("Data Source", out o) || o.ToString().Length == 0)
			{
				throw new ArgumentException("no Data Source in '" + connection + "'");
			}
			return Path.GetFullPath(o.ToString());
		}

		/// <summary>
		/// compacts the database of SourceConnection into the new file of DestConnection
		/// </summary>
		public void CompactDatabase(string SourceConnection, string DestConnection)
		{
			string src = dataSource(SourceConnection);
			string dst = dataSource(DestConnection);
			if (!File.Exists(src))
			{
				throw new FileNotFoundException("Could not find file '" + src + "'.", src);
			}
			if (File.Exists(dst))
			{
				throw new IOException("Database '" + dst + "' already exists.");
			}
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + src + ";Version=3;Pooling=False"))
			{
				conn.Open();
				using (SqliteCommand cmd = new SqliteCommand("VACUUM INTO ?", conn))
				{
					cmd.Parameters.Add(new SqliteParameter(System.Data.DbType.String, (object)dst));
					cmd.ExecuteNonQuery();
				}
			}
		}
	}
}
