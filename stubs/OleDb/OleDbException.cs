// Stand-in for System.Data.OleDb.OleDbException: carries the message of the SQLite error.
using System;
using System.Data.Common;

namespace System.Data.OleDb
{
	[Serializable]
	public sealed class OleDbException : DbException
	{
		public OleDbException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
