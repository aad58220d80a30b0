using System.Data.SqlClient;

namespace CL.DBUtility
{
	/// <summary>
	/// Runs commands and adapters on SQL Server.
	/// </summary>
	public sealed class SqlHelper : DbHelper<SqlHelper, SqlConnection, SqlTransaction, SqlCommand, SqlParameter, SqlDataAdapter>
	{
	}
}
