/*
 * Runs SQL text and stored procedures against SQL Server, Oracle, SQLite or OLE DB through one
 * shared CLConnection. Every public operation reads _conn.DBProvider, casts the wrapped connection
 * or transaction to the provider's concrete ADO.NET type, and hands the call to that provider's
 * helper class. SqlServer, Oracle and SQLite each have their own branch, and any other provider
 * value, Access included, falls through to the OLE DB branch. When _conn.HasTransaction is true
 * the helpers get _conn.Transaction instead of _conn.Connection. The rest builds provider-specific
 * SQL fragments, checks tables and columns, and writes log rows.
 */
namespace CL.SQLiteUtility
{
	using System.Data;
	using System.Data.Common;
	using System.Data.OleDb;
	using System.Data.OracleClient;
	using System.Data.SqlClient;
	using System.Data.SQLite;
	using CL.DBUtility;
	using CL.Utility;
	using System;

	/// <summary>
	/// Base for data-access classes; subclasses reach the shared connection through the protected
	/// _conn field and the protected adapter helpers.
	/// </summary>
	public class BaseData
	{

		/// <summary>
		/// Single connection wrapper that every method reads; its DBProvider picks the branch and
		/// its HasTransaction picks connection or transaction.
		/// </summary>
		protected CLConnection _conn;

		/// <summary>
		/// Swapping the connection never replaces the field once one is held: the existing object
		/// is closed and then given the new value through Replace.
		/// </summary>
		public CLConnection Connect
		{
			get
			{
				return _conn;
			}
			set
			{
				// Same Handle means the same underlying connection, so nothing is closed or
				// replaced; value must not be null here, because value.Handle is read whenever
				// _conn is non-null.
				if (null != this._conn && _conn.Handle == value.Handle)
				{
					return;
				}
				if (null != this._conn)
				{
					// Refuses the swap while a transaction is open on the current connection, so
					// pending work is never cut off by closing it.
					if (this._conn.HasTransaction)
					{
						throw new Exception(StringDecryptor.Decrypt(2550));
					}
					if (this._conn.State == ConnectionState.Open)
					{
						// Closed before Replace so the old connection is not left open after it is
						// swapped out.
						this._conn.Close();
					}
					// Replace keeps this same _conn object in the field, while the else branch
					// below is the only place the field itself is assigned.
					this._conn.Replace(value);
				}
				else
				{
					this._conn = value;
				}
			}
		}

		/// <summary>
		/// Looks up both the connection string and the provider for dbType from PubConstant, so the
		/// two always come from the same configuration entry.
		/// </summary>
		public BaseData(DatabaseType dbType)
		{
			_conn = new CLConnection(PubConstant.GetConnectionString(dbType), PubConstant.GetDBProvider(dbType));
		}

		/// <summary>
		/// Builds a new wrapper from an explicit connection string and provider.
		/// </summary>
		public BaseData(string connectionString, DBProviderEnum dbProvider)
		{
			_conn = new CLConnection(connectionString, dbProvider);
		}

		/// <summary>
		/// Uses the given connection wrapper as the shared _conn, so transaction state on it is
		/// seen by this object too.
		/// </summary>
		public BaseData(CLConnection connection)
		{
			_conn = connection;
		}

		/// <summary>
		/// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. O'Brien
		/// becomes O''Brien; null stays null, and string concatenation then inserts nothing.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Runs plain SQL text and returns the first result as a DataTable; the branch order below
		/// is the dispatch shared by every execute method.
		/// </summary>
		public DataTable ExecuteTable(string commandText)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					// The cast through object only succeeds when the wrapped connection really is
					// a SqlConnection, so DBProvider must match the connection the wrapper holds,
					// otherwise InvalidCastException.
					return SqlHelper.ExecuteDataTable((SqlConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				return SqlHelper.ExecuteDataTable((SqlTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					return OracleHelper.ExecuteDataTable((OracleConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				return OracleHelper.ExecuteDataTable((OracleTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					return SQLiteHelper.ExecuteDataTable((SQLiteConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				return SQLiteHelper.ExecuteDataTable((SQLiteTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
			}
			// Any provider not matched above, Access included, is treated as OLE DB.
			if (!_conn.HasTransaction)
			{
				return OleDbHelper.ExecuteDataTable((OleDbConnection)(object)_conn.Connection, CommandType.Text, commandText);
			}
			return OleDbHelper.ExecuteDataTable((OleDbTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
		}

		/// <summary>
		/// Stored-procedure form; a call with only a name binds to the text overload above, because
		/// C# prefers the non-params signature, so a parameterless procedure needs an explicit
		/// empty array.
		/// </summary>
		public DataTable ExecuteTable(string spName, params DbParameter[] commandParameters)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					// The array cast checks the runtime array type: it works when the caller
					// passed, for example, a SqlParameter[] itself, and throws
					// InvalidCastException for a plain DbParameter[] even if its items are
					// SqlParameter.
					return SqlHelper.ExecuteDataTable((SqlConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (SqlParameter[])(object)commandParameters);
				}
				return SqlHelper.ExecuteDataTable((SqlTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (SqlParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					return OracleHelper.ExecuteDataTable((OracleConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (OracleParameter[])(object)commandParameters);
				}
				return OracleHelper.ExecuteDataTable((OracleTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (OracleParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					return SQLiteHelper.ExecuteDataTable((SQLiteConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (SQLiteParameter[])(object)commandParameters);
				}
				return SQLiteHelper.ExecuteDataTable((SQLiteTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (SQLiteParameter[])(object)commandParameters);
			}
			if (!_conn.HasTransaction)
			{
				return OleDbHelper.ExecuteDataTable((OleDbConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (OleDbParameter[])(object)commandParameters);
			}
			return OleDbHelper.ExecuteDataTable((OleDbTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (OleDbParameter[])(object)commandParameters);
		}

		/// <summary>
		/// Same dispatch as the text overload, with commandTimeout handed unchanged to the helper.
		/// </summary>
		public DataTable ExecuteTable(string commandText, int commandTimeout)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					return SqlHelper.ExecuteDataTable((SqlConnection)(object)_conn.Connection, CommandType.Text, commandText, commandTimeout);
				}
				return SqlHelper.ExecuteDataTable((SqlTransaction)(object)_conn.Transaction, CommandType.Text, commandText, commandTimeout);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					return OracleHelper.ExecuteDataTable((OracleConnection)(object)_conn.Connection, CommandType.Text, commandText, commandTimeout);
				}
				return OracleHelper.ExecuteDataTable((OracleTransaction)(object)_conn.Transaction, CommandType.Text, commandText, commandTimeout);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					return SQLiteHelper.ExecuteDataTable((SQLiteConnection)(object)_conn.Connection, CommandType.Text, commandText, commandTimeout);
				}
				return SQLiteHelper.ExecuteDataTable((SQLiteTransaction)(object)_conn.Transaction, CommandType.Text, commandText, commandTimeout);
			}
			if (!_conn.HasTransaction)
			{
				return OleDbHelper.ExecuteDataTable((OleDbConnection)(object)_conn.Connection, CommandType.Text, commandText, commandTimeout);
			}
			return OleDbHelper.ExecuteDataTable((OleDbTransaction)(object)_conn.Transaction, CommandType.Text, commandText, commandTimeout);
		}

		/// <summary>
		/// Stored-procedure form with a timeout; the parameter array must have the provider's own
		/// element type, as in the overload above.
		/// </summary>
		public DataTable ExecuteTable(string spName, int commandTimeout, params DbParameter[] commandParameters)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					return SqlHelper.ExecuteDataTable((SqlConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, commandTimeout, (SqlParameter[])(object)commandParameters);
				}
				return SqlHelper.ExecuteDataTable((SqlTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, commandTimeout, (SqlParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					return OracleHelper.ExecuteDataTable((OracleConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, commandTimeout, (OracleParameter[])(object)commandParameters);
				}
				return OracleHelper.ExecuteDataTable((OracleTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, commandTimeout, (OracleParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					return SQLiteHelper.ExecuteDataTable((SQLiteConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, commandTimeout, (SQLiteParameter[])(object)commandParameters);
				}
				return SQLiteHelper.ExecuteDataTable((SQLiteTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, commandTimeout, (SQLiteParameter[])(object)commandParameters);
			}
			if (!_conn.HasTransaction)
			{
				return OleDbHelper.ExecuteDataTable((OleDbConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, commandTimeout, (OleDbParameter[])(object)commandParameters);
			}
			return OleDbHelper.ExecuteDataTable((OleDbTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, commandTimeout, (OleDbParameter[])(object)commandParameters);
		}

		/// <summary>
		/// Returns every result set of the SQL text as a DataSet; dataSet is assigned in every
		/// branch, so its null start value is only returned if a helper returns null.
		/// </summary>
		public DataSet ExecuteDataset(string commandText)
		{
			DataSet dataSet = null;
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					dataSet = SqlHelper.ExecuteDataset((SqlConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				else
				{
					dataSet = SqlHelper.ExecuteDataset((SqlTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
				}
			}
			else if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					dataSet = OracleHelper.ExecuteDataset((OracleConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				else
				{
					dataSet = OracleHelper.ExecuteDataset((OracleTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
				}
			}
			else if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					dataSet = SQLiteHelper.ExecuteDataset((SQLiteConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				else
				{
					dataSet = SQLiteHelper.ExecuteDataset((SQLiteTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
				}
			}
			else if (!_conn.HasTransaction)
			{
				dataSet = OleDbHelper.ExecuteDataset((OleDbConnection)(object)_conn.Connection, CommandType.Text, commandText);
			}
			else
			{
				dataSet = OleDbHelper.ExecuteDataset((OleDbTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
			}
			return dataSet;
		}

		/// <summary>
		/// Stored-procedure DataSet form; same parameter-array rule as the ExecuteTable overloads.
		/// </summary>
		public DataSet ExecuteDataset(string spName, params DbParameter[] commandParameters)
		{
			DataSet dataSet = null;
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					dataSet = SqlHelper.ExecuteDataset((SqlConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (SqlParameter[])(object)commandParameters);
				}
				else
				{
					dataSet = SqlHelper.ExecuteDataset((SqlTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (SqlParameter[])(object)commandParameters);
				}
			}
			else if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					dataSet = OracleHelper.ExecuteDataset((OracleConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (OracleParameter[])(object)commandParameters);
				}
				else
				{
					dataSet = OracleHelper.ExecuteDataset((OracleTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (OracleParameter[])(object)commandParameters);
				}
			}
			else if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					dataSet = SQLiteHelper.ExecuteDataset((SQLiteConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (SQLiteParameter[])(object)commandParameters);
				}
				else
				{
					dataSet = SQLiteHelper.ExecuteDataset((SQLiteTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (SQLiteParameter[])(object)commandParameters);
				}
			}
			else if (!_conn.HasTransaction)
			{
				dataSet = OleDbHelper.ExecuteDataset((OleDbConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (OleDbParameter[])(object)commandParameters);
			}
			else
			{
				dataSet = OleDbHelper.ExecuteDataset((OleDbTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (OleDbParameter[])(object)commandParameters);
			}
			return dataSet;
		}

		/// <summary>
		/// Returns what the provider helper gives back for the first value of the SQL text's
		/// result.
		/// </summary>
		public object ExecuteScalar(string commandText)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					return SqlHelper.ExecuteScalar((SqlConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				return SqlHelper.ExecuteScalar((SqlTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					return OracleHelper.ExecuteScalar((OracleConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				return OracleHelper.ExecuteScalar((OracleTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					return SQLiteHelper.ExecuteScalar((SQLiteConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				return SQLiteHelper.ExecuteScalar((SQLiteTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
			}
			if (!_conn.HasTransaction)
			{
				return OleDbHelper.ExecuteScalar((OleDbConnection)(object)_conn.Connection, CommandType.Text, commandText);
			}
			return OleDbHelper.ExecuteScalar((OleDbTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
		}

		/// <summary>
		/// Stored-procedure scalar; ExecuteScalar(string) wins for a name-only call, so pass an
		/// array to reach this one.
		/// </summary>
		public object ExecuteScalar(string spName, params DbParameter[] commandParameters)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					return SqlHelper.ExecuteScalar((SqlConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (SqlParameter[])(object)commandParameters);
				}
				return SqlHelper.ExecuteScalar((SqlTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (SqlParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					return OracleHelper.ExecuteScalar((OracleConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (OracleParameter[])(object)commandParameters);
				}
				return OracleHelper.ExecuteScalar((OracleTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (OracleParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					return SQLiteHelper.ExecuteScalar((SQLiteConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (SQLiteParameter[])(object)commandParameters);
				}
				return SQLiteHelper.ExecuteScalar((SQLiteTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (SQLiteParameter[])(object)commandParameters);
			}
			if (!_conn.HasTransaction)
			{
				return OleDbHelper.ExecuteScalar((OleDbConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (OleDbParameter[])(object)commandParameters);
			}
			return OleDbHelper.ExecuteScalar((OleDbTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (OleDbParameter[])(object)commandParameters);
		}

		/// <summary>
		/// Lets the caller pick the CommandType, so parameterised SQL text can be run, not only
		/// stored procedures.
		/// </summary>
		public object ExecuteScalar(string commandText, CommandType commandType, params DbParameter[] commandParameters)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					return SqlHelper.ExecuteScalar((SqlConnection)(object)_conn.Connection, commandType, commandText, (SqlParameter[])(object)commandParameters);
				}
				return SqlHelper.ExecuteScalar((SqlTransaction)(object)_conn.Transaction, commandType, commandText, (SqlParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					return OracleHelper.ExecuteScalar((OracleConnection)(object)_conn.Connection, commandType, commandText, (OracleParameter[])(object)commandParameters);
				}
				return OracleHelper.ExecuteScalar((OracleTransaction)(object)_conn.Transaction, commandType, commandText, (OracleParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					return SQLiteHelper.ExecuteScalar((SQLiteConnection)(object)_conn.Connection, commandType, commandText, (SQLiteParameter[])(object)commandParameters);
				}
				return SQLiteHelper.ExecuteScalar((SQLiteTransaction)(object)_conn.Transaction, commandType, commandText, (SQLiteParameter[])(object)commandParameters);
			}
			if (!_conn.HasTransaction)
			{
				return OleDbHelper.ExecuteScalar((OleDbConnection)(object)_conn.Connection, commandType, commandText, (OleDbParameter[])(object)commandParameters);
			}
			return OleDbHelper.ExecuteScalar((OleDbTransaction)(object)_conn.Transaction, commandType, commandText, (OleDbParameter[])(object)commandParameters);
		}

		/// <summary>
		/// Returns an open reader from the helper; the caller is responsible for disposing it.
		/// </summary>
		public DbDataReader ExecuteReader(string commandText)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					return SqlHelper.ExecuteReader((SqlConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				return SqlHelper.ExecuteReader((SqlTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					return OracleHelper.ExecuteReader((OracleConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				return OracleHelper.ExecuteReader((OracleTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					return SQLiteHelper.ExecuteReader((SQLiteConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				return SQLiteHelper.ExecuteReader((SQLiteTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
			}
			if (!_conn.HasTransaction)
			{
				return OleDbHelper.ExecuteReader((OleDbConnection)(object)_conn.Connection, CommandType.Text, commandText);
			}
			return OleDbHelper.ExecuteReader((OleDbTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
		}

		/// <summary>
		/// Runs SQL text and returns the helper's affected-row count.
		/// </summary>
		public int ExecuteNonQuery(string commandText)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					return SqlHelper.ExecuteNonQuery((SqlConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				return SqlHelper.ExecuteNonQuery((SqlTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					return OracleHelper.ExecuteNonQuery((OracleConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				return OracleHelper.ExecuteNonQuery((OracleTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					return SQLiteHelper.ExecuteNonQuery((SQLiteConnection)(object)_conn.Connection, CommandType.Text, commandText);
				}
				return SQLiteHelper.ExecuteNonQuery((SQLiteTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
			}
			if (!_conn.HasTransaction)
			{
				return OleDbHelper.ExecuteNonQuery((OleDbConnection)(object)_conn.Connection, CommandType.Text, commandText);
			}
			return OleDbHelper.ExecuteNonQuery((OleDbTransaction)(object)_conn.Transaction, CommandType.Text, commandText);
		}

		/// <summary>
		/// Text form with a timeout passed through unchanged.
		/// </summary>
		public int ExecuteNonQuery(string commandText, int commandTimeout)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					return SqlHelper.ExecuteNonQuery((SqlConnection)(object)_conn.Connection, CommandType.Text, commandText, commandTimeout);
				}
				return SqlHelper.ExecuteNonQuery((SqlTransaction)(object)_conn.Transaction, CommandType.Text, commandText, commandTimeout);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					return OracleHelper.ExecuteNonQuery((OracleConnection)(object)_conn.Connection, CommandType.Text, commandText, commandTimeout);
				}
				return OracleHelper.ExecuteNonQuery((OracleTransaction)(object)_conn.Transaction, CommandType.Text, commandText, commandTimeout);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					return SQLiteHelper.ExecuteNonQuery((SQLiteConnection)(object)_conn.Connection, CommandType.Text, commandText, commandTimeout);
				}
				return SQLiteHelper.ExecuteNonQuery((SQLiteTransaction)(object)_conn.Transaction, CommandType.Text, commandText, commandTimeout);
			}
			if (!_conn.HasTransaction)
			{
				return OleDbHelper.ExecuteNonQuery((OleDbConnection)(object)_conn.Connection, CommandType.Text, commandText, commandTimeout);
			}
			return OleDbHelper.ExecuteNonQuery((OleDbTransaction)(object)_conn.Transaction, CommandType.Text, commandText, commandTimeout);
		}

		/// <summary>
		/// Only SQL Server and Oracle call their helpers here; SQLite and OLE DB are forwarded to
		/// the CommandType overload below.
		/// </summary>
		public int ExecuteNonQuery(string spName, params DbParameter[] commandParameters)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					return SqlHelper.ExecuteNonQuery((SqlConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (SqlParameter[])(object)commandParameters);
				}
				return SqlHelper.ExecuteNonQuery((SqlTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (SqlParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					return OracleHelper.ExecuteNonQuery((OracleConnection)(object)_conn.Connection, CommandType.StoredProcedure, spName, (OracleParameter[])(object)commandParameters);
				}
				return OracleHelper.ExecuteNonQuery((OracleTransaction)(object)_conn.Transaction, CommandType.StoredProcedure, spName, (OracleParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				// SQLite is sent as CommandType.Text, so for SQLite spName is run as a SQL
				// statement rather than as a procedure name.
				return ExecuteNonQuery(spName, CommandType.Text, commandParameters: commandParameters);
			}
			// Named commandParameters makes this bind to the (string, CommandType, params)
			// overload, which handles the OLE DB transaction choice.
			return ExecuteNonQuery(spName, CommandType.StoredProcedure, commandParameters: commandParameters);
		}

		/// <summary>
		/// General non-query with caller-chosen CommandType; also the target of the two forwarding
		/// calls above.
		/// </summary>
		public int ExecuteNonQuery(string commandText, CommandType commandType, params DbParameter[] commandParameters)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					return SqlHelper.ExecuteNonQuery((SqlConnection)(object)_conn.Connection, commandType, commandText, (SqlParameter[])(object)commandParameters);
				}
				return SqlHelper.ExecuteNonQuery((SqlTransaction)(object)_conn.Transaction, commandType, commandText, (SqlParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					return OracleHelper.ExecuteNonQuery((OracleConnection)(object)_conn.Connection, commandType, commandText, (OracleParameter[])(object)commandParameters);
				}
				return OracleHelper.ExecuteNonQuery((OracleTransaction)(object)_conn.Transaction, commandType, commandText, (OracleParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					return SQLiteHelper.ExecuteNonQuery((SQLiteConnection)(object)_conn.Connection, commandType, commandText, (SQLiteParameter[])(object)commandParameters);
				}
				return SQLiteHelper.ExecuteNonQuery((SQLiteTransaction)(object)_conn.Transaction, commandType, commandText, (SQLiteParameter[])(object)commandParameters);
			}
			if (!_conn.HasTransaction)
			{
				return OleDbHelper.ExecuteNonQuery((OleDbConnection)(object)_conn.Connection, commandType, commandText, (OleDbParameter[])(object)commandParameters);
			}
			return OleDbHelper.ExecuteNonQuery((OleDbTransaction)(object)_conn.Transaction, commandType, commandText, (OleDbParameter[])(object)commandParameters);
		}

		/// <summary>
		/// Full form with both command type and timeout, following the same provider and
		/// transaction dispatch.
		/// </summary>
		public int ExecuteNonQuery(string commandText, CommandType commandType, int commandTimeout, params DbParameter[] commandParameters)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!_conn.HasTransaction)
				{
					return SqlHelper.ExecuteNonQuery((SqlConnection)(object)_conn.Connection, commandType, commandText, commandTimeout, (SqlParameter[])(object)commandParameters);
				}
				return SqlHelper.ExecuteNonQuery((SqlTransaction)(object)_conn.Transaction, commandType, commandText, commandTimeout, (SqlParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (!_conn.HasTransaction)
				{
					return OracleHelper.ExecuteNonQuery((OracleConnection)(object)_conn.Connection, commandType, commandText, commandTimeout, (OracleParameter[])(object)commandParameters);
				}
				return OracleHelper.ExecuteNonQuery((OracleTransaction)(object)_conn.Transaction, commandType, commandText, commandTimeout, (OracleParameter[])(object)commandParameters);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (!_conn.HasTransaction)
				{
					return SQLiteHelper.ExecuteNonQuery((SQLiteConnection)(object)_conn.Connection, commandType, commandText, commandTimeout, (SQLiteParameter[])(object)commandParameters);
				}
				return SQLiteHelper.ExecuteNonQuery((SQLiteTransaction)(object)_conn.Transaction, commandType, commandText, commandTimeout, (SQLiteParameter[])(object)commandParameters);
			}
			if (!_conn.HasTransaction)
			{
				return OleDbHelper.ExecuteNonQuery((OleDbConnection)(object)_conn.Connection, commandType, commandText, commandTimeout, (OleDbParameter[])(object)commandParameters);
			}
			return OleDbHelper.ExecuteNonQuery((OleDbTransaction)(object)_conn.Transaction, commandType, commandText, commandTimeout, (OleDbParameter[])(object)commandParameters);
		}

		/// <summary>
		/// Builds an adapter for tableName through the provider helper; here the transaction test
		/// comes first, but the choice is the same as in the execute methods.
		/// </summary>
		protected DbDataAdapter CreateDataAdapter(string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (_conn.HasTransaction)
				{
					return SqlHelper.CreateAdapter((SqlTransaction)(object)_conn.Transaction, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
				}
				return SqlHelper.CreateAdapter((SqlConnection)(object)_conn.Connection, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				if (_conn.HasTransaction)
				{
					return OracleHelper.CreateAdapter((OracleTransaction)(object)_conn.Transaction, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
				}
				return OracleHelper.CreateAdapter((OracleConnection)(object)_conn.Connection, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (_conn.HasTransaction)
				{
					return SQLiteHelper.CreateAdapter((SQLiteTransaction)(object)_conn.Transaction, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
				}
				return SQLiteHelper.CreateAdapter((SQLiteConnection)(object)_conn.Connection, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
			}
			if (_conn.HasTransaction)
			{
				return OleDbHelper.CreateAdapter((OleDbTransaction)(object)_conn.Transaction, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
			}
			return OleDbHelper.CreateAdapter((OleDbConnection)(object)_conn.Connection, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
		}

		/// <summary>
		/// Writes the table's pending row changes through the adapter; the adapter must be the
		/// provider's own adapter type, or the cast throws InvalidCastException.
		/// </summary>
		protected void UpdateDataSet(DbDataAdapter dataAdapter, DataTable dataTable, string tableName)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				SqlHelper.UpdateDataset((SqlDataAdapter)(object)dataAdapter, dataTable, tableName);
			}
			else if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				OracleHelper.UpdateDataset((OracleDataAdapter)(object)dataAdapter, dataTable, tableName);
			}
			else if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				SQLiteHelper.UpdateDataset((SQLiteDataAdapter)(object)dataAdapter, dataTable, tableName);
			}
			else
			{
				OleDbHelper.UpdateDataset((OleDbDataAdapter)(object)dataAdapter, dataTable, tableName);
			}
		}

		/// <summary>
		/// Saves dataTable to tableName without a caller-supplied adapter, creating one with an
		/// empty filter field and primary-key updates allowed.
		/// </summary>
		public void UpdateDataTableNoDataAdpater(DataTable dataTable, string tableName)
		{
			try
			{
				// The adapter is built from the current connection state, so inside a transaction
				// its commands are created on _conn.Transaction.
				DbDataAdapter dataAdapter = this.CreateDataAdapter(tableName, string.Empty, true);
				this.UpdateDataSet(dataAdapter, dataTable, tableName);
				// Inside a transaction the row states stay pending, so the table still shows its
				// changes until the caller accepts them; outside one they are accepted at once.
				if (!this._conn.HasTransaction)
				{
					dataTable.AcceptChanges();
				}
			}
			catch
			{
				// Rethrows unchanged, keeping the original stack trace.
				throw;
			}
		}

		/// <summary>
		/// Prepares an adapter built earlier so it runs on the current connection and transaction
		/// before an update.
		/// </summary>
		protected void RepaireDataAdapterTransaction(DbDataAdapter dataAdapter)
		{
			// For a passive connection, an adapter whose select command has an empty connection
			// string is moved, all four commands, onto _conn.Connection; the four commands must be
			// non-null.
			if (this._conn.IsPassivityConnect && dataAdapter.SelectCommand.Connection.ConnectionString.Length == 0)
			{
				dataAdapter.SelectCommand.Connection = this._conn.Connection;
				dataAdapter.UpdateCommand.Connection = this._conn.Connection;
				dataAdapter.InsertCommand.Connection = this._conn.Connection;
				dataAdapter.DeleteCommand.Connection = this._conn.Connection;
			}
			// A transaction is attached when the select command has none or holds one whose
			// Connection is null, as ADO.NET transactions report after commit or rollback.
			if (this._conn.HasTransaction && (dataAdapter.SelectCommand.Transaction == null || dataAdapter.SelectCommand.Transaction.Connection == null))
			{
				dataAdapter.SelectCommand.Transaction = this._conn.Transaction;
				dataAdapter.UpdateCommand.Transaction = this._conn.Transaction;
				dataAdapter.InsertCommand.Transaction = this._conn.Transaction;
				dataAdapter.DeleteCommand.Transaction = this._conn.Transaction;
			}
		}

		/// <summary>
		/// Saves through a caller-supplied adapter, first binding it to the current connection and
		/// transaction.
		/// </summary>
		public void UpdateDataTable(DbDataAdapter dataAdapter, DataTable dataTable, string tableName)
		{
			try
			{
				this.RepaireDataAdapterTransaction(dataAdapter);
				this.UpdateDataSet(dataAdapter, dataTable, tableName);
				// Same acceptance rule as UpdateDataTableNoDataAdpater: changes are accepted only
				// when no transaction is open.
				if (!this._conn.HasTransaction)
				{
					dataTable.AcceptChanges();
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Starts a transaction on the shared connection; the execute methods route through
		/// _conn.Transaction whenever _conn.HasTransaction is true.
		/// </summary>
		public DbTransaction BeginTran()
		{
			return _conn.BeginTransaction();
		}

		public DbTransaction BeginTran(IsolationLevel iso)
		{
			return _conn.BeginTransaction(iso);
		}

		/// <summary>
		/// Virtual so a subclass can add work around the commit; the call itself goes to the shared
		/// connection.
		/// </summary>
		public virtual void CommitTran()
		{
			_conn.Commit();
		}

		/// <summary>
		/// Virtual like CommitTran; rolls back on the shared connection.
		/// </summary>
		public virtual void RollbackTran()
		{
			_conn.Rollback();
		}

		/// <summary>
		/// Asks the database for its current time with a provider-specific query and returns it as
		/// a string.
		/// </summary>
		public string ServerTime
		{
			get
			{
				if (_conn.DBProvider == DBProviderEnum.SqlServer)
				{
					// The SQL Server result is cast directly to string, so that query must return
					// a string value; the other branches convert through
					// TypeConvert.ToDateTimeString.
					return (string)ExecuteScalar(StringDecryptor.Decrypt(2578));
				}
				if (_conn.DBProvider == DBProviderEnum.Oracle)
				{
					return TypeConvert.ToDateTimeString(ExecuteScalar(StringDecryptor.Decrypt(2666)));
				}
				if (_conn.DBProvider == DBProviderEnum.SQLite)
				{
					return TypeConvert.ToDateTimeString(ExecuteScalar(StringDecryptor.Decrypt(2698)));
				}
				return TypeConvert.ToDateTimeString(ExecuteScalar(StringDecryptor.Decrypt(2794)));
			}
		}

		/// <summary>
		/// Joins the login date, formatted with a fixed pattern, to the tail of the server time
		/// string.
		/// </summary>
		public string LocalTime
		{
			get
			{
				string serverTime = ServerTime;
				// Substring(11) keeps the server string from index 11 on; a server string shorter
				// than 11 characters throws ArgumentOutOfRangeException, and exactly 11 gives an
				// empty tail.
				return LoginInformation.LoginDate.ToString(StringDecryptor.Decrypt(2818)) + serverTime.Substring(11);
			}
		}

		/// <summary>
		/// Returns provider-specific SQL text that InsertLog splices into its statement, so the
		/// logged time comes from the database rather than the client.
		/// </summary>
		public string ServerTimeFunctionName
		{
			get
			{
				if (_conn.DBProvider == DBProviderEnum.SqlServer)
				{
					return StringDecryptor.Decrypt(2844);
				}
				if (_conn.DBProvider == DBProviderEnum.Oracle)
				{
					return StringDecryptor.Decrypt(2866);
				}
				if (_conn.DBProvider == DBProviderEnum.SQLite)
				{
					return StringDecryptor.Decrypt(2884);
				}
				return StringDecryptor.Decrypt(2966);
			}
		}

		/// <summary>
		/// Checks a table by running a scalar query with the quote-escaped name; only a null result
		/// counts as missing.
		/// </summary>
		public bool ExistTable(string tableName)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (ExecuteScalar(StringDecryptor.Decrypt(2976) + EscapeSqlLiteral(tableName) + StringDecryptor.Decrypt(3054)) != null)
				{
					return true;
				}
				return false;
			}
			if (_conn.DBProvider == DBProviderEnum.SQLite)
			{
				if (ExecuteScalar(StringDecryptor.Decrypt(3088) + EscapeSqlLiteral(tableName) + StringDecryptor.Decrypt(3232)) != null)
				{
					return true;
				}
				return false;
			}
			// Any provider other than SQL Server and SQLite gets true without a query.
			return true;
		}

        /// <summary>
        /// Checks a column by query on SQL Server and by schema lookup on Access and SQLite; any
        /// other provider gets true without a check.
        /// </summary>
        public bool ExistCol(string tableName, string colname)
        {
            if (this._conn.DBProvider == DBProviderEnum.SqlServer)
            {
                return (ExecuteScalar(StringDecryptor.Decrypt(3238) + EscapeSqlLiteral(colname) + StringDecryptor.Decrypt(3316) + EscapeSqlLiteral(tableName) + StringDecryptor.Decrypt(3360)) != null);
            }
            if (this._conn.DBProvider == DBProviderEnum.Access)
            {
                // openedHere records whether this method opened the connection, so the finally block
                // closes only what it opened. A connection the caller already had open, and any
                // transaction on it, is left as it was.
                bool openedHere = false;
                if (this._conn.State == ConnectionState.Closed)
                {
                    openedHere = true;
                    this._conn.Open();
                }
                try
                {
                    // The restriction array follows the OLE DB Columns order of catalog, schema,
                    // table and column, so only tableName narrows the rows; the column is matched
                    // client-side.
                    DataTable schema = ((OleDbConnection)(object)this._conn.Connection).GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, tableName, null });
                    return ContainsColumnName(schema, colname);
                }
                catch
                {
                    // Rethrows unchanged; the finally block below still closes a connection opened
                    // here.
                    throw;
                }
                finally
                {
                    if (openedHere)
                    {
                        this._conn.Close();
                    }
                }
            }
            if (this._conn.DBProvider == DBProviderEnum.SQLite)
            {
                // Same open-and-close-if-opened-here rule as the Access branch.
                bool openedHere = false;
                if (this._conn.State == ConnectionState.Closed)
                {
                    openedHere = true;
                    this._conn.Open();
                }
                try
                {
                    // GetSchema takes the same four-slot restriction order, with only the table
                    // name filled in.
                    DataTable schema = ((SQLiteConnection)(object)this._conn.Connection).GetSchema("Columns", new string[] { null, null, tableName, null });
                    return ContainsColumnName(schema, colname);
                }
                finally
                {
                    if (openedHere)
                    {
                        this._conn.Close();
                    }
                }
            }
            // Access and SQLite return from their branches, so this line is reached by Oracle and
            // other providers only.
            return true;
        }

		/// <summary>
		/// Scans schema rows for colname in the COLUMN_NAME column, ignoring case: "Name" matches
		/// "NAME"; a null table yields false.
		/// </summary>
		private static bool ContainsColumnName(DataTable schema, string colname)
		{
			if (schema == null)
			{
				return false;
			}
			foreach (DataRow row in schema.Rows)
			{
				// Convert.ToString turns a DBNull cell into an empty string, so such rows never
				// match a non-empty name.
				if (string.Equals(Convert.ToString(row["COLUMN_NAME"]), colname, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Produces a provider-specific SQL date literal; date must not be null, because its Length
		/// is read first.
		/// </summary>
		public string GetDateFilterInSql(string date)
		{
			// Empty input returns a fixed literal instead of a wrapped value.
			if (date.Length == 0)
			{
				return StringDecryptor.Decrypt(3460);
			}
			// Escaped before wrapping, so a quote inside date is doubled and does not end the
			// literal early.
			date = EscapeSqlLiteral(date);
			// SQL Server and the fall-through case wrap the date in the same piece on both sides;
			// Oracle uses different pieces, and Access one piece of its own on both sides.
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				return StringDecryptor.Decrypt(3232) + date + StringDecryptor.Decrypt(3232);
			}
			if (_conn.DBProvider == DBProviderEnum.Oracle)
			{
				return StringDecryptor.Decrypt(3472) + date + StringDecryptor.Decrypt(3492);
			}
			if (_conn.DBProvider == DBProviderEnum.Access)
			{
				return StringDecryptor.Decrypt(3544) + date + StringDecryptor.Decrypt(3544);
			}
			return StringDecryptor.Decrypt(3232) + date + StringDecryptor.Decrypt(3232);
		}

		/// <summary>
		/// Returns the SQL text for a boolean; false gives the same text for every provider, and
		/// true differs only for Access.
		/// </summary>
		public string GetBooleanValueInSql(bool value)
		{
			if (_conn.DBProvider == DBProviderEnum.SqlServer)
			{
				if (!value)
				{
					return StringDecryptor.Decrypt(1814);
				}
				return StringDecryptor.Decrypt(1820);
			}
			if (_conn.DBProvider == DBProviderEnum.Access)
			{
				if (!value)
				{
					return StringDecryptor.Decrypt(1814);
				}
				return StringDecryptor.Decrypt(3550);
			}
			// Oracle, SQLite and OLE DB other than Access share SQL Server's texts.
			if (!value)
			{
				return StringDecryptor.Decrypt(1814);
			}
			return StringDecryptor.Decrypt(1820);
		}

		/// <summary>
		/// Table hint text for SQL Server; every other provider gets an empty string, so callers
		/// can append it unconditionally.
		/// </summary>
		public string GetWithNoLockInSqlString
		{
			get
			{
				if (_conn.DBProvider == DBProviderEnum.SqlServer)
				{
					return StringDecryptor.Decrypt(3558);
				}
				if (_conn.DBProvider == DBProviderEnum.Access)
				{
					return "";
				}
				return "";
			}
		}

		/// <summary>
		/// Row-lock hint with the same rule: only SQL Server returns non-empty text.
		/// </summary>
		public string GetWithRowLockInSqlString
		{
			get
			{
				if (_conn.DBProvider == DBProviderEnum.SqlServer)
				{
					return StringDecryptor.Decrypt(2466);
				}
				if (_conn.DBProvider == DBProviderEnum.Access)
				{
					return "";
				}
				return "";
			}
		}

		/// <summary>
		/// Writes one log row by concatenating fixed SQL pieces, the server-time function name and
		/// four quote-escaped values; the user shown is the logged-in user from LoginInformation.
		/// </summary>
		public void InsertLog(string objectname, string objectvalue, string descript)
		{
			ExecuteNonQuery(StringDecryptor.Decrypt(3592) + this.ServerTimeFunctionName + StringDecryptor.Decrypt(3736) + EscapeSqlLiteral(LoginInformation.LoginUserShowName) + StringDecryptor.Decrypt(3746) + EscapeSqlLiteral(objectname) + StringDecryptor.Decrypt(3746) + EscapeSqlLiteral(objectvalue) + StringDecryptor.Decrypt(3746) + EscapeSqlLiteral(descript) + StringDecryptor.Decrypt(3360));
		}

		/// <summary>
		/// Same statement as the overload above, with the user name supplied by the caller instead
		/// of LoginInformation.
		/// </summary>
		public void InsertLog(string objectname, string objectvalue, string descript, string user)
		{
			ExecuteNonQuery(StringDecryptor.Decrypt(3592) + this.ServerTimeFunctionName + StringDecryptor.Decrypt(3736) + EscapeSqlLiteral(user) + StringDecryptor.Decrypt(3746) + EscapeSqlLiteral(objectname) + StringDecryptor.Decrypt(3746) + EscapeSqlLiteral(objectvalue) + StringDecryptor.Decrypt(3746) + EscapeSqlLiteral(descript) + StringDecryptor.Decrypt(3360));
		}

		/// <summary>
		/// Uses the primary-key field as the displayed field too.
		/// </summary>
		public void InsertLog(DataRow rowMain, string voucherName, string primaryFieldName, CL.Entity.DataState state)
		{
			this.InsertLog(rowMain, voucherName, primaryFieldName, primaryFieldName, state);
		}

		/// <summary>
		/// Builds log text from a row according to state; states other than Insert, Update and
		/// Delete write nothing.
		/// </summary>
		public void InsertLog(DataRow rowMain, string voucherName, string primaryFieldName, string showFieldName, CL.Entity.DataState state)
		{
			// showFieldName must not be null, since its Length is read; an empty name falls back
			// to the primary-key field.
			if (showFieldName.Length == 0)
			{
				showFieldName = primaryFieldName;
			}
			if (state == CL.Entity.DataState.Insert)
			{
				// For an insert the row's current values are logged.
				this.InsertLog(voucherName, rowMain[primaryFieldName].ToString(), StringDecryptor.Decrypt(3756) + rowMain[showFieldName].ToString());
			}
			else if (state == CL.Entity.DataState.Update)
			{
				// Needs the row's Original version, which an Added row lacks
				// (VersionNotFoundException); the new value is appended only when it differs, e.g.
				// "A" to "B" logs both, "A" to "A" logs only "A".
				this.InsertLog(voucherName, rowMain[primaryFieldName].ToString(), StringDecryptor.Decrypt(3766) + rowMain[showFieldName, DataRowVersion.Original].ToString() + ((rowMain[showFieldName, DataRowVersion.Original].ToString() != rowMain[showFieldName].ToString()) ? (StringDecryptor.Decrypt(3776) + rowMain[showFieldName].ToString()) : ""));
			}
			else if (state == CL.Entity.DataState.Delete)
			{
				// Reads Original for both fields because a deleted row's current values are
				// inaccessible and throw DeletedRowInaccessibleException.
				this.InsertLog(voucherName, rowMain[primaryFieldName, DataRowVersion.Original].ToString(), StringDecryptor.Decrypt(3794) + rowMain[showFieldName, DataRowVersion.Original].ToString());
			}
		}
	}

}
