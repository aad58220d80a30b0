using System.Data;
using System.Data.SQLite;
using CL.DBUtility;

namespace CL.SQLiteUtility
{
	/// <summary>
	/// Runs commands and adapters on SQLite.
	/// </summary>
	public sealed class SQLiteHelper : DbHelper<SQLiteHelper, SQLiteConnection, SQLiteTransaction, SQLiteCommand, SQLiteParameter, SQLiteDataAdapter>
	{
		/// <summary>
		/// SQLite has no stored procedures, and System.Data.SQLite refuses the type, so every
		/// command runs as text.
		/// </summary>
		protected override CommandType SupportedCommandType(CommandType commandType)
		{
			return CommandType.Text;
		}
	}
}
