// Stand-in for System.Data.OleDb.OleDbType: the members the code names (values as in OLE DB).
namespace System.Data.OleDb
{
	public enum OleDbType
	{
		Integer = 3,
		Double = 5,
		Date = 7,
		DBDate = 133,
		VarWChar = 202
	}
}
