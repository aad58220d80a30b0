using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace CL.DBUtility
{
	/// <summary>
	/// The logic of SqlHelper, OracleHelper, OleDbHelper and SQLiteHelper, written once over the
	/// System.Data.Common base classes; each of them names its provider's types. A command runs on
	/// the given connection, or inside the given transaction on its connection. A closed
	/// connection is opened for the call and closed after it; an open one is left open.
	/// </summary>
	public abstract class DbHelper<THelper, TConnection, TTransaction, TCommand, TParameter, TAdapter>
		where THelper : DbHelper<THelper, TConnection, TTransaction, TCommand, TParameter, TAdapter>, new()
		where TConnection : DbConnection
		where TTransaction : DbTransaction
		where TCommand : DbCommand, new()
		where TParameter : DbParameter
		where TAdapter : DbDataAdapter, new()
	{
		private static readonly THelper Provider = new THelper();

		/// <summary>
		/// What stands for the index'th parameter in the SQL that CreateAdapter writes.
		/// </summary>
		protected virtual string ParameterMarker(int index)
		{
			return "@p" + index;
		}

		/// <summary>
		/// The command type that the provider runs for the one asked.
		/// </summary>
		protected virtual CommandType SupportedCommandType(CommandType commandType)
		{
			return commandType;
		}

		public static DataTable ExecuteDataTable(TConnection connection, CommandType commandType, string commandText, params TParameter[] commandParameters)
		{
			return Run(connection, null, commandType, commandText, null, commandParameters, FillTable);
		}

		public static DataTable ExecuteDataTable(TConnection connection, CommandType commandType, string commandText, int commandTimeout, params TParameter[] commandParameters)
		{
			return Run(connection, null, commandType, commandText, commandTimeout, commandParameters, FillTable);
		}

		public static DataTable ExecuteDataTable(TTransaction transaction, CommandType commandType, string commandText, params TParameter[] commandParameters)
		{
			return Run(transaction.Connection, transaction, commandType, commandText, null, commandParameters, FillTable);
		}

		public static DataTable ExecuteDataTable(TTransaction transaction, CommandType commandType, string commandText, int commandTimeout, params TParameter[] commandParameters)
		{
			return Run(transaction.Connection, transaction, commandType, commandText, commandTimeout, commandParameters, FillTable);
		}

		public static DataSet ExecuteDataset(TConnection connection, CommandType commandType, string commandText, params TParameter[] commandParameters)
		{
			return Run(connection, null, commandType, commandText, null, commandParameters, FillDataSet);
		}

		public static DataSet ExecuteDataset(TTransaction transaction, CommandType commandType, string commandText, params TParameter[] commandParameters)
		{
			return Run(transaction.Connection, transaction, commandType, commandText, null, commandParameters, FillDataSet);
		}

		public static object ExecuteScalar(TConnection connection, CommandType commandType, string commandText, params TParameter[] commandParameters)
		{
			return Run(connection, null, commandType, commandText, null, commandParameters, command => command.ExecuteScalar());
		}

		public static object ExecuteScalar(TTransaction transaction, CommandType commandType, string commandText, params TParameter[] commandParameters)
		{
			return Run(transaction.Connection, transaction, commandType, commandText, null, commandParameters, command => command.ExecuteScalar());
		}

		public static int ExecuteNonQuery(TConnection connection, CommandType commandType, string commandText, params TParameter[] commandParameters)
		{
			return Run(connection, null, commandType, commandText, null, commandParameters, command => command.ExecuteNonQuery());
		}

		public static int ExecuteNonQuery(TConnection connection, CommandType commandType, string commandText, int commandTimeout, params TParameter[] commandParameters)
		{
			return Run(connection, null, commandType, commandText, commandTimeout, commandParameters, command => command.ExecuteNonQuery());
		}

		public static int ExecuteNonQuery(TTransaction transaction, CommandType commandType, string commandText, params TParameter[] commandParameters)
		{
			return Run(transaction.Connection, transaction, commandType, commandText, null, commandParameters, command => command.ExecuteNonQuery());
		}

		public static int ExecuteNonQuery(TTransaction transaction, CommandType commandType, string commandText, int commandTimeout, params TParameter[] commandParameters)
		{
			return Run(transaction.Connection, transaction, commandType, commandText, commandTimeout, commandParameters, command => command.ExecuteNonQuery());
		}

		/// <summary>
		/// The reader is left open for the caller. Where this call opened the connection, closing
		/// the reader closes it.
		/// </summary>
		public static DbDataReader ExecuteReader(TConnection connection, CommandType commandType, string commandText, params TParameter[] commandParameters)
		{
			return Read(connection, null, commandType, commandText, commandParameters);
		}

		public static DbDataReader ExecuteReader(TTransaction transaction, CommandType commandType, string commandText, params TParameter[] commandParameters)
		{
			return Read(transaction.Connection, transaction, commandType, commandText, commandParameters);
		}

		/// <summary>
		/// An adapter with all four commands set. The select reads the table's rows, or, when
		/// selectCommandFilterField is given, those whose field equals its one parameter. Insert,
		/// update and delete go by the table's primary key; update changes key columns only when
		/// allowUpdatePrimaryKey is true.
		/// </summary>
		public static TAdapter CreateAdapter(TConnection connection, string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
		{
			return NewAdapter(connection, null, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
		}

		/// <summary>
		/// As the connection overload, with all four commands bound to the transaction.
		/// </summary>
		public static TAdapter CreateAdapter(TTransaction transaction, string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
		{
			return NewAdapter(transaction.Connection, transaction, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
		}

		/// <summary>
		/// Writes the table's changes through the adapter, whose commands name the table. The rows
		/// keep their states: accepting them is left to the caller.
		/// </summary>
		public static void UpdateDataset(TAdapter dataAdapter, DataTable dataTable, string tableName)
		{
			dataAdapter.AcceptChangesDuringUpdate = false;
			dataAdapter.Update(dataTable);
		}

		private static T Run<T>(DbConnection connection, DbTransaction transaction, CommandType commandType, string commandText, int? commandTimeout, TParameter[] commandParameters, Func<TCommand, T> execute)
		{
			TCommand command = NewCommand(connection, transaction, commandType, commandText, commandTimeout, commandParameters);
			bool mustClose = connection.State == ConnectionState.Closed;
			try
			{
				if (mustClose)
				{
					connection.Open();
				}
				return execute(command);
			}
			finally
			{
				// The caller's parameters are let go, so that they can be given to another command.
				command.Parameters.Clear();
				command.Dispose();
				if (mustClose)
				{
					connection.Close();
				}
			}
		}

		private static DbDataReader Read(DbConnection connection, DbTransaction transaction, CommandType commandType, string commandText, TParameter[] commandParameters)
		{
			TCommand command = NewCommand(connection, transaction, commandType, commandText, null, commandParameters);
			bool mustClose = connection.State == ConnectionState.Closed;
			try
			{
				if (mustClose)
				{
					connection.Open();
				}
				return command.ExecuteReader(mustClose ? CommandBehavior.CloseConnection : CommandBehavior.Default);
			}
			catch
			{
				if (mustClose)
				{
					connection.Close();
				}
				throw;
			}
		}

		private static DataTable FillTable(TCommand command)
		{
			DataTable dataTable = new DataTable();
			new TAdapter { SelectCommand = command }.Fill(dataTable);
			return dataTable;
		}

		private static DataSet FillDataSet(TCommand command)
		{
			DataSet dataSet = new DataSet();
			new TAdapter { SelectCommand = command }.Fill(dataSet);
			return dataSet;
		}

		private static TCommand NewCommand(DbConnection connection, DbTransaction transaction, CommandType commandType, string commandText, int? commandTimeout, TParameter[] commandParameters)
		{
			TCommand command = new TCommand();
			command.Connection = connection;
			command.Transaction = transaction;
			command.CommandType = Provider.SupportedCommandType(commandType);
			command.CommandText = commandText;
			if (commandTimeout.HasValue)
			{
				command.CommandTimeout = commandTimeout.Value;
			}
			if (commandParameters != null)
			{
				command.Parameters.AddRange(commandParameters);
			}
			return command;
		}

		private static TAdapter NewAdapter(DbConnection connection, DbTransaction transaction, string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
		{
			TAdapter adapter = new TAdapter();
			adapter.SelectCommand = NewCommand(connection, transaction, CommandType.Text, "SELECT * FROM " + tableName, null, null);
			DataTable schema = new DataTable();
			adapter.FillSchema(schema, SchemaType.Source);
			DataColumn[] primaryKey = schema.PrimaryKey;
			if (!string.IsNullOrEmpty(selectCommandFilterField))
			{
				adapter.SelectCommand.CommandText += " WHERE " + selectCommandFilterField + " = " + AddParameter(adapter.SelectCommand, selectCommandFilterField, DataRowVersion.Current);
			}

			adapter.InsertCommand = NewCommand(connection, transaction, CommandType.Text, null, null, null);
			adapter.UpdateCommand = NewCommand(connection, transaction, CommandType.Text, null, null, null);
			adapter.DeleteCommand = NewCommand(connection, transaction, CommandType.Text, null, null, null);
			List<string> columns = new List<string>();
			List<string> values = new List<string>();
			List<string> assignments = new List<string>();
			foreach (DataColumn column in schema.Columns)
			{
				if (column.AutoIncrement)
				{
					continue;
				}
				columns.Add(column.ColumnName);
				values.Add(AddParameter(adapter.InsertCommand, column.ColumnName, DataRowVersion.Current));
				if (allowUpdatePrimaryKey || Array.IndexOf(primaryKey, column) < 0)
				{
					assignments.Add(column.ColumnName + " = " + AddParameter(adapter.UpdateCommand, column.ColumnName, DataRowVersion.Current));
				}
			}
			adapter.InsertCommand.CommandText = "INSERT INTO " + tableName + " (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", values) + ")";
			adapter.UpdateCommand.CommandText = "UPDATE " + tableName + " SET " + string.Join(", ", assignments) + KeyFilter(adapter.UpdateCommand, primaryKey);
			adapter.DeleteCommand.CommandText = "DELETE FROM " + tableName + KeyFilter(adapter.DeleteCommand, primaryKey);
			return adapter;
		}

		/// <summary>
		/// The WHERE clause that finds a row by its original primary key.
		/// </summary>
		private static string KeyFilter(DbCommand command, DataColumn[] primaryKey)
		{
			List<string> conditions = new List<string>();
			foreach (DataColumn column in primaryKey)
			{
				conditions.Add(column.ColumnName + " = " + AddParameter(command, column.ColumnName, DataRowVersion.Original));
			}
			return " WHERE " + string.Join(" AND ", conditions);
		}

		/// <summary>
		/// Adds a parameter bound to the row's column and returns its marker.
		/// </summary>
		private static string AddParameter(DbCommand command, string sourceColumn, DataRowVersion sourceVersion)
		{
			DbParameter parameter = command.CreateParameter();
			parameter.ParameterName = Provider.ParameterMarker(command.Parameters.Count);
			parameter.SourceColumn = sourceColumn;
			parameter.SourceVersion = sourceVersion;
			command.Parameters.Add(parameter);
			return parameter.ParameterName;
		}
	}
}
