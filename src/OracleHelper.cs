using System.Data.OracleClient;

namespace CL.DBUtility
{
	/// <summary>
	/// Runs commands and adapters on Oracle, whose parameters are marked :name.
	/// </summary>
	public sealed class OracleHelper : DbHelper<OracleHelper, OracleConnection, OracleTransaction, OracleCommand, OracleParameter, OracleDataAdapter>
	{
		protected override string ParameterMarker(int index)
		{
			return ":p" + index;
		}
	}
}
