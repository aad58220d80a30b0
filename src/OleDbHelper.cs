using System.Data.OleDb;

namespace CL.DBUtility
{
	/// <summary>
	/// Runs commands and adapters through OLE DB (Access and any other provider), whose
	/// parameters are marked ? and taken in order.
	/// </summary>
	public sealed class OleDbHelper : DbHelper<OleDbHelper, OleDbConnection, OleDbTransaction, OleDbCommand, OleDbParameter, OleDbDataAdapter>
	{
		protected override string ParameterMarker(int index)
		{
			return "?";
		}
	}
}
